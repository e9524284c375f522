/*
 * Drives a scripted game run from boot to title, checking that the boot logo shows before the
 * title screen, that the title buttons and title music follow, that user data is saved, and that a
 * second start reaches the title without exceptions.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        private static readonly string[] TitleButtons =
        {
            "title_btn_start", "title_btn_restart", "title_btn_load", "title_btn_extra", "title_btn_config",
            "title_btn_exit", "title_btn_visual", "title_btn_event", "title_btn_music",
        };

        [Fact]
        public void BootShowsTheLogosAndTwoClicksReachTheTitle()
        {
            using (GameRun game = new GameRun())
            {
                string output = game.Play("wait 60; screen; click Canvas/BootController; wait 120; click Canvas/BootController; wait 300; screen");

                // Output before the first title entry must hold the boot logo, and output after it
                // must hold the buttons; with no title entry IndexOf gives -1 and Substring
                // throws.
                int title = output.IndexOf("Canvas/TitleController");
                Assert.Contains("Canvas/BootController/logo/boot_main_image1: sprite= alpha=1", output.Substring(0, title));
                foreach (string button in TitleButtons)
                {
                    Assert.Contains("Canvas/TitleController/" + button + ": sprite= alpha=1", output.Substring(title));
                }
                Assert.Contains("clip=bgm_title", output.Substring(title));
                Assert.True(File.Exists(Path.Combine(game.SaveFolder, "UserSaveData.dat")));

                // A later start reads the user data back and reaches the title again.
                output = game.Play(GameRun.ToTitle + "screen");
                Assert.Contains("Canvas/TitleController/title_btn_start: sprite= alpha=1", output);
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }
    }
}
