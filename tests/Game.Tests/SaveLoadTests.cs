using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MsgPack;
using Xunit;

namespace Game.Tests
{
    public class SaveLoadTests
    {
        private const string Next = "click Canvas/AdventureSceneController/ClickArea; wait 90; ";
        private const string Window = "Canvas/AdventureSceneController/MessageWindowObject/UIObject/MessageWindowButton/";
        private const string Screen = "Canvas/SaveLoadController/";
        private const string Slot1 = "NormalSavePanelView/NormalSave1/";

        // A scene of its own: $n is 6 at the second message and 106 at the third.
        private const string Script = "EXTERN INGAME $n = 1\n\\MSG(\"open\",500)\n\\text\n一つ目\n\\endtext\n$n += 5\n\\AUTOSAVE\n\\text\n二つ目\n\\endtext\n"
            + "値 : $n\n$n += 100\n\\text\n三つ目\n\\endtext\n値 : $n\n";

        [Fact]
        public void ASaveInASlotComesBackFromTheTitlesLoadAndContinueWithItsMessageAndVariables()
        {
            using (GameRun game = new GameRun())
            {
                string assets = game.CopyAssets();
                File.WriteAllText(Path.Combine(assets, "StreamingAssets/scripts/start.snr"), Script);

                string[] screens = GameRun.Screens(game.Play(GameRun.ToTitle + "click Canvas/TitleController/title_btn_start; wait 300; " + Next
                    + "click " + Window + "SaveButton; wait 200; click " + Screen + "SaveController/" + Slot1 + "BackGround#1; wait 60; screen; "
                    + "click Canvas/SaveButton_Click/YesButton; wait 300; screen; "
                    + "click " + Screen + "CommonSystem/SystemCommonUI/SystemButtonGrid/BackButton; wait 200; " + Next + Next
                    + "click " + Window + "TitleButton; wait 60; click Canvas/TitleButton_Click/YesButton; wait 300; "
                    + "click Canvas/TitleController/title_btn_load; wait 200; click " + Screen + "LoadController/NormalSavePanelView/NormalSave2/BackGround#1; wait 60; screen; "
                    + "click " + Screen + "LoadController/" + Slot1 + "BackGround#1; wait 60; click Canvas/LoadButton_Click/YesButton; wait 300; screen; " + Next + "screen"));

                // A click on a slot asks first; then the slot shows the screenshot, the message and the date.
                Assert.Contains("Canvas/SaveButton_Click/Text: text=\"セーブしますか？\"", screens[0]);
                Assert.Contains(Screen + "SaveController/" + Slot1 + "ForePanel/System.Byte[]: sprite=", screens[1]);
                Assert.Contains(Screen + "SaveController/" + Slot1 + "ForePanel/MessageText: text=\"二つ目\\n\"", screens[1]);
                Assert.Matches(Slot1 + "ForePanel/DateText: text=\"[^\"]+\"", screens[1]);

                // The file: MessagePack in AES, with the thumbnail resized to sl_area_thumbnail (192 x 108).
                PackSaveData save = Read(Path.Combine(game.SaveFolder, "Save001.dat"));
                Assert.Equal("6", save.saveVariableData.saveIngames["$n"]);
                Assert.Equal(new byte[] { 0, 0, 0, 192, 0, 0, 0, 108 }, save.SavePanelThumbnail.Skip(16).Take(8));
                // \AUTOSAVE saved at the next \endtext, into the quick slots.
                Assert.True(File.Exists(Path.Combine(game.SaveFolder, "QuickSave001.dat")));

                // Played on to $n = 106 and back at the title: an empty slot does nothing, slot 1
                // brings back its message, and the script goes on from there with $n = 6.
                Assert.DoesNotContain("LoadButton_Click", screens[2]);
                Assert.Equal("二つ目\\n", Text(screens[3]));
                Assert.Equal("値 : 6", Text(screens[4]));
                Assert.DoesNotContain("Exception", game.Errors.ToString());

                // A new start: the title's continue takes the newest save.
                screens = GameRun.Screens(game.Play(GameRun.ToTitle + "click Canvas/TitleController/title_btn_restart; wait 300; screen; " + Next + "screen"));
                Assert.Equal("二つ目\\n", Text(screens[0]));
                Assert.Equal("値 : 6", Text(screens[1]));
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }

        [Fact]
        public void QuickSavesRingOverTheQuickSlotsAndQuickLoadTakesTheNewest()
        {
            using (GameRun game = new GameRun())
            {
                // Three quick slots (sl_area_qsaveloadvalue): the 4th and 5th saves go over the oldest.
                string quickSave = "click " + Window + "QuickSaveButton; wait 60; click Canvas/SaveButton_Click/YesButton; wait 60; ";
                string output = game.Play(GameRun.ToTitle + "click Canvas/TitleController/title_btn_start; wait 300; "
                    + quickSave + quickSave + quickSave + quickSave + Next + quickSave + Next + Next + "click " + Window + "QuickLoadButton; wait 300; screen");

                string[] byAge = Directory.GetFiles(game.SaveFolder, "QuickSave*.dat").OrderBy(File.GetLastWriteTimeUtc).Select(Path.GetFileName).ToArray();
                Assert.Equal(new[] { "QuickSave003.dat", "QuickSave001.dat", "QuickSave002.dat" }, byAge);
                Assert.Equal("クリックで次の文へ進みます。\\n", Text(output));
                Assert.DoesNotContain("Exception", game.Errors.ToString());

                // After a quick load, a new game from the title starts at the top, not at the save.
                output = game.Play(GameRun.ToTitle + "click Canvas/TitleController/title_btn_start; wait 300; " + quickSave + Next
                    + "click " + Window + "QuickLoadButton; wait 300; click " + Window + "TitleButton; wait 60; click Canvas/TitleButton_Click/YesButton; wait 300; "
                    + "click Canvas/TitleController/title_btn_start; wait 300; screen");
                Assert.Equal("ようこそ。ここは動作確認のためのシナリオです。", Text(output));
            }
        }

        private static PackSaveData Read(string file)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
            {
                string iv = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
                byte[] data;
                new DataEncrypt().DecryptAes(reader.ReadBytes(reader.ReadInt32()), iv, out data);
                return new ObjectPacker().Unpack<PackSaveData>(data);
            }
        }

        private static string Text(string screen)
        {
            return Regex.Match(screen, "MessageTextController/Text: text=\"([^\"]*)\"").Groups[1].Value;
        }
    }
}
