using System.IO;
using System.Text;
using Xunit;

namespace Game.Tests
{
    public class SoundTests
    {
        private const string Boot = GameRun.ToTitle + "click Canvas/TitleController/title_btn_start; wait 200; ";
        private const string Hub = "click Canvas/AdventureSceneController/ClickArea; wait 60; click Canvas/AdventureSceneController/ClickArea; wait 60; click Canvas/SelectObject/selection#3; ";
        private const string Next = "click Canvas/AdventureSceneController/ClickArea; ";
        private const string Text = "MessageTextController/Text: text=";

        [Fact]
        public void SoundsPlayAtTheConfiguredVolumesAndWaitsHoldTheScript()
        {
            using (GameRun game = new GameRun())
            {
                // A new user's config comes from the inisetting rows: master 50, BGM 60, SE 40,
                // ambience 20, voice 80, the voice group 3 character 50, system SE off.
                // The chime is played with the volume argument 50.
                string script = Path.Combine(game.CopyAssets(), "StreamingAssets/scripts/sound.snr");
                File.WriteAllText(script, File.ReadAllText(script).Replace("\\SE_PLAY(1,\"se_snd_chime\")", "\\SE_PLAY(1,\"se_snd_chime\",1,50)"));
                game.Sql("arkadvdata",
                    "UPDATE inisetting SET inisetvalue = '50' WHERE taskname IN ('vol_master', 'voc_chara3');"
                    + "UPDATE inisetting SET inisetvalue = '60' WHERE taskname = 'vol_bgm';"
                    + "UPDATE inisetting SET inisetvalue = '40' WHERE taskname = 'vol_soundeffect';"
                    + "UPDATE inisetting SET inisetvalue = '20' WHERE taskname = 'vol_ambient';"
                    + "UPDATE inisetting SET inisetvalue = '80' WHERE taskname = 'vol_voice';"
                    + "UPDATE inisetting SET inisetflag = 0 WHERE taskname = 'vol_syseffect';");

                // New game, the hub's "サウンド"; a step a click, past the BGM's 3 s fade-in first.
                StringBuilder commands = new StringBuilder(Boot + Hub + "wait 60; screen; wait 180; ");
                commands.Append(Next + "wait 90; screen; " + Next + "wait 30; screen; " + Next + "wait 30; screen; " + Next + "wait 90; screen; " + Next + "wait 90; screen; ");
                // \SE_PLAY then \SE_WAIT: the 3 s chime holds the next text until it ends.
                commands.Append(Next + "wait 60; screen; wait 240; screen; " + Next + "wait 60; screen; " + Next + "wait 60; screen; ");
                commands.Append(Next + "wait 60; " + Next + "wait 90; " + Next + "wait 60; screen; " + Next + "wait 60; screen; wait 200; screen");
                string[] screens = GameRun.Screens(game.Play(commands.ToString()));

                // Master 50 x BGM 60 x the command's 100 % x the row's 100 %.
                Plays("SystemSeController: clip=sysse_click1 volume=0 mute", screens[0]);
                Assert.Contains(Text + "\"BGMを鳴らしました。\"", screens[0]);
                Plays("AudioManager/: clip=bgm_snd_a volume=0.3", screens[0]);
                Plays("clip=bgm_snd_a volume=0.15", screens[1]);
                Assert.DoesNotContain("clip=bgm_", screens[2]);
                Plays("clip=bgm_snd_a volume=0.15", screens[3]);
                // The intro, then its loop (scheduled for the intro's end), at the row's 50 %.
                Plays("clip=bgm_snd_b volume=0.15", screens[4]);
                Plays("clip=bgm_snd_b_loop volume=0.15", screens[4]);
                Assert.Contains(Text + "\"BGMを1秒かけて止めました。\"", screens[5]);
                Assert.DoesNotContain("clip=bgm_", screens[5]);
                Assert.Contains(Text + "\"BGMを1秒かけて止めました。\"", screens[6]);
                // The argument's 50 % x master 50 x SE 40.
                Plays("clip=se_snd_chime volume=0.1", screens[6]);
                Assert.Contains(Text + "\"チャイムが鳴り終わるまで待ちました。\"", screens[7]);
                Assert.DoesNotContain("se_snd_chime", screens[7]);
                // \SE_VOLUME 50 % x the row's 50 %; ambience 50 x 20; a voice 50 % x master 50 x voice 80.
                Plays("clip=se_snd_knock volume=0.05", screens[8]);
                Plays("AmbientSeController: clip= volume=0.1", screens[9]);
                Plays("amb_snd_rain: clip= volume=0.1", screens[10]);
                Plays("clip=kana0001 volume=0.2", screens[11]);
                Assert.Contains("NamePlate: text=\"Kana\"", screens[12]);
                Plays("clip=kana0002 volume=0.2", screens[12]);
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }

        /// <summary>A sound playing at exactly this volume (and muted only where the line says so).</summary>
        private static void Plays(string sound, string screen)
        {
            Assert.Contains(sound + System.Environment.NewLine, screen);
        }
    }
}
