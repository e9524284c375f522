using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class DebugTests
    {
        private const string Screen = "Canvas/DebugSceneController/";

        [Fact]
        public void DebugScreenListsTheLabelsOfTheScriptsAndAClickStartsTheScriptThere()
        {
            using (GameRun game = new GameRun())
            {
                // The shipped Assets with debugmode=1, as the game's own developers run it.
                string assets = game.CopyAssets(true);
                string[] files = Directory.GetFiles(Path.Combine(assets, "StreamingAssets/scripts"), "*.snr").Select(Path.GetFileName).OrderBy(x => x, StringComparer.OrdinalIgnoreCase).ToArray();
                string[] start = File.ReadAllLines(Path.Combine(assets, "StreamingAssets/scripts/start.snr"));
                string[] labels = start.Where(x => x.StartsWith(":") && !x.StartsWith(":@")).Select(x => x.Substring(1)).ToArray();

                string output = game.Play(GameRun.ToTitle + "key LeftShift; wait 60; screen; "
                    + "click " + Screen + "ScrollRect/Content/DebugSceneButton(Clone)#" + (Array.IndexOf(files, "start.snr") + 1) + "; screen; "
                    + "click " + Screen + "ScrollRect2/Content/" + Array.IndexOf(labels, "talk") + "; wait 120; screen; key F12");
                string[] screens = GameRun.Screens(output);

                // One button per script file, in name order; start.snr's shows one per global label in it.
                Assert.Equal(files, Shown(screens[0], "ScrollRect/Content/DebugSceneButton\\(Clone\\)"));
                Assert.Equal(labels, Shown(screens[1], "ScrollRect2/Content/\\d+"));

                // The label "talk" starts the adventure there: its first message is from below the label.
                Assert.DoesNotContain(Screen, screens[2]);
                string shown = Regex.Match(screens[2], "MessageTextController/Text: text=\"([^\"\\\\]+)").Groups[1].Value;
                Assert.NotEmpty(shown);
                Assert.Contains(shown, start.SkipWhile(x => x != ":talk"));
                Assert.DoesNotContain(shown, start.TakeWhile(x => x != ":talk"));

                // The scene's lists show the labels and variables that GlobalManager gathered from the scripts.
                Assert.Matches("GlobalManager/LabelList: text=\"[^\"]*GLOBAL[^\"]*\\\\ntalk : [^\"]*start.snr", screens[0]);
                Assert.Matches("GlobalManager/VariableList: text=\"[^\"]*Global_Permans1[^\"]*\\\\n\\$visits : 0", screens[0]);

                // F12 writes the variables out.
                Assert.Contains("*Permans変数*", File.ReadAllText(Path.Combine(assets, "StreamingAssets/CheckDebugVariable.txt")));
                Assert.DoesNotContain("Exception", game.Errors.ToString());

                // On the title, Z opens the map with the code's test data (floor 1: gamedata.debugkeys.sql).
                output = game.Play(GameRun.ToTitle + "key Z; wait 200; screen");
                Assert.Contains("MapSceneController/map_floorname_text: text=\"テスト階層\"", output);
                // Its charm (item 4, atk +2) counts on the map, as the held items' buffs do.
                Assert.Contains("MapSceneController/map_atk_bonus: text=\"+2\"", output);
                Assert.DoesNotContain("Exception", game.Errors.ToString());

                // A missing sound shows on the debug telop, and F11 writes the in-game variables out then.
                File.Delete(Path.Combine(assets, "StreamingAssets/sound/bgm/bgm_snd_a.ogg"));
                output = game.Play(GameRun.ToTitle + "click Canvas/TitleController/title_btn_start; wait 300; "
                    + "click Canvas/AdventureSceneController/ClickArea; wait 90; click Canvas/AdventureSceneController/ClickArea; wait 90; click Canvas/SelectObject/selection#3; wait 60; screen; key F11");
                Assert.Contains("DebugTelop/DebugText: text=\"BGM：bgm_snd_aがありませんでした\"", output);
                Assert.Contains("*Ingame変数*", File.ReadAllText(Path.Combine(assets, "StreamingAssets/CheckDebugImage.txt")));
            }
        }

        private static string[] Shown(string screen, string button)
        {
            return Regex.Matches(screen, Regex.Escape(Screen) + button + "/Text: text=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }
    }
}
