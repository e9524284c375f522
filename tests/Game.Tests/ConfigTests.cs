/*
 * Opens the config screen from the title in a separate game process, changes sound, voice and
 * system settings by scripted clicks, and checks each "screen" snapshot in order. A second run on
 * the same GameRun shares its home folder, so it shows what the first run left saved.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class ConfigTests
    {
        private const string Open = GameRun.ToTitle + "click Canvas/TitleController/title_btn_config; wait 120; ";
        private const string Tab = "click Canvas/ConfigController/CommonSystemPanel/PageTab/";
        private const string Page = "Canvas/ConfigController/ConfigScene/";

        /// <summary>
        /// Builds "click PATH; wait 3; " repeated the given number of times; zero gives an empty
        /// string. The short wait lets each click settle before the next one.
        /// </summary>
        private static string Clicks(string path, int times)
        {
            return string.Concat(Enumerable.Repeat("click " + path + "; wait 3; ", times));
        }

        [Fact]
        public void VolumesStayInRangeMutesSilenceAVoiceTakesItsCharactersVolumeTheNextStartKeepsThemAndButtonsSound()
        {
            using (GameRun game = new GameRun())
            {
                string sound = Page + "SoundConfig/";
                string output = game.Play(Open + Tab + "Sound; wait 30; "
                    + Clicks(sound + "Item0/VolumeSlider/UpButton", 2) + Clicks(sound + "Item1/VolumeSlider/DownButton", 3) + "screen; "
                    + "click " + sound + "Item1/ToggleButton/Off; wait 3; screen; "
                    + "click " + sound + "Item1/ToggleButton/On; wait 3; click " + sound + "Item0/ToggleButton/Off; wait 3; screen; "
                    + "click " + sound + "Item0/ToggleButton/On; wait 3; " + Tab + "Voice; wait 30; " + Clicks(Page + "VoiceConfig/Item3/SliderObject/DownButton", 2)
                    + "click " + Page + "VoiceConfig/Item3/ButtonObject/TestButton; wait 3; screen; "
                    + Tab + "System; wait 30; click " + Page + "SystemConfig/Item7/ToggleButton/Size2; wait 3; screen; quit");
                string[] screens = GameRun.Screens(output);

                Assert.Contains(sound + "Item0/SliderText: text=\"100\"", screens[0]);
                Assert.Contains(sound + "Item1/SliderText: text=\"77\"", screens[0]);
                // Carriage returns are stripped so that the newline right after 0.77 shows the BGM
                // line carries no mute flag.
                Assert.Contains("clip=bgm_title volume=0.77\n", screens[0].Replace("\r", ""));
                Assert.Contains("clip=bgm_title volume=0.77 mute", screens[1]);
                // With Item1 switched back on and Item0 switched off, the BGM still reports mute.
                Assert.Contains("clip=bgm_title volume=0.77 mute", screens[2]);
                Assert.Contains(Page + "VoiceConfig/Item3/TextMesh/SliderValue: text=\"98\"", screens[3]);
                // After two Down clicks Item3 reads 98, and the test voice plays at volume 0.98.
                Assert.Contains(screens[3].Split('\n'), line => line.StartsWith("audio AudioManager/VoiceController:") && line.TrimEnd().EndsWith(" volume=0.98"));
                // The last system sound (on the newest channel) is the second resolution button's hover:
                // the page's cursor sound.
                Assert.Contains("clip=sysse_cursor", screens[4].Split('\n').Last(line => line.StartsWith("audio AudioManager/SystemSeController:")));

                // Uses the same Home as the first run, so the saved settings are read back.
                output = game.Play(Open + Tab + "Sound; wait 30; screen");
                Assert.Contains(sound + "Item1/SliderText: text=\"77\"", output);
                Assert.Contains("audio AudioManager/: clip=bgm_title volume=0.77", output);
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }
    }
}
