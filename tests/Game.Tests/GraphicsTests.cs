using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class GraphicsTests
    {
        private const string Next = "click Canvas/AdventureSceneController/ClickArea; wait 200; ";
        private const string Graphics = "Canvas/GraphicController/ScreenBase/";
        private const string Face = "MessageWindowController/CharacterIcon/";

        [Fact]
        public void TheGraphicsChoiceShowsBackgroundsStandsWithFacesAndTheEventCgAndClearsThem()
        {
            using (GameRun game = new GameRun())
            {
                string[] screens = GameRun.Screens(game.Play(
                    GameRun.ToTitle +
                    "click Canvas/TitleController/title_btn_start; wait 300; " + Next + Next +
                    "click Canvas/SelectObject/selection#2; wait 200; screen; " +
                    "click Canvas/AdventureSceneController/ClickArea; wait 10; screen; wait 200; screen; " +
                    Next + "screen; click Canvas/AdventureSceneController/ClickArea; wait 60; screen; wait 140; screen; " +
                    Next + "screen; " + Next + Next + "screen; " + Next + "screen; " + Next + "screen"));

                // \CG(PosBg,1,bg_room) and \DISP: the background in the back screen.
                Assert.Contains(Graphics + "PosBg/SpNonObject/GraphicBase/BodyBase/", screens[0]);
                Assert.Contains("gis/bg/bg_room: sprite= alpha=1", screens[0]);

                // \CG(SpA,1,aoi_uniform,デフォルト), \DISP(BLEND,500): body and face layers fade in, and the
                // message window's face panel shows the speaker.
                Assert.Matches("SpAObject/GraphicBase/BodyBase/[^:]*gis/stand/aoi_body: sprite= alpha=0\\.[0-9]+", screens[1]);
                foreach (string part in new[] { "BodyBase/[^:]*gis/stand/aoi_body", "FaceBase/[^:]*gis/stand/aoi_eye_normal", "FaceBase/[^:]*gis/stand/aoi_mouth_normal" })
                {
                    Assert.Matches("SpAObject/GraphicBase/" + part + ": sprite= alpha=1", screens[2]);
                }
                Assert.Contains("NamePlate: text=\"Aoi\"", screens[2]);
                Assert.Matches(Face + "BodyParts/[^:]*gis/face/aoi_body:", screens[2]);
                Assert.Matches(Face + "FaceParts/[^:]*gis/face/aoi_eye_normal:", screens[2]);

                // Aoi's face changes, Ren comes in front of her at layer 2, the face panel follows Ren.
                Assert.Matches("SpAObject/GraphicBase/FaceBase/[^:]*gis/stand/aoi_eye_smile: sprite= alpha=1", screens[3]);
                Assert.DoesNotContain("gis/stand/aoi_eye_normal", screens[3]);
                int bg = screens[3].IndexOf("gis/bg/bg_room"), aoi = screens[3].IndexOf("gis/stand/aoi_body"), ren = screens[3].IndexOf("gis/stand/ren_body");
                Assert.True(bg < aoi && aoi < ren, "back to front: background, SpA (layer 1), SpB (layer 2)");
                Assert.Matches(Face + "BodyParts/[^:]*gis/face/ren_body:", screens[3]);
                Assert.DoesNotMatch(Face + "BodyParts/[^:]*gis/face/aoi_body:", screens[3]);

                // \ACTPLAY(1) waits for the longer move (1 s), \SYNCRO(ScreenQuake,ON) for the quake (0.5 s);
                // then \FILTER(SpA,GrayScale,..) greys Aoi alone.
                Assert.DoesNotContain("mat=", screens[4]);
                Assert.Contains("text=\"アオイは笑顔に、レンが右に現れました。\"", screens[4]);
                Assert.Equal(3, Regex.Matches(screens[5], "SpAObject/GraphicBase/[^:]*: sprite= alpha=1 mat=GrayScale").Count);
                Assert.Equal(3, Regex.Matches(screens[5], "mat=").Count);
                Assert.Contains("text=\"二人が寄って、画面が揺れ、アオイが灰色になりました。\"", screens[5]);

                // \CLEAR(SpB,300,1) removes Ren; Aoi stays.
                Assert.DoesNotContain("SpBObject", screens[6]);
                Assert.Contains("gis/stand/aoi_body: sprite= alpha=1", screens[6]);
                Assert.Contains("text=\"レンを消しました。\"", screens[6]);

                // The evening street's colour filter (Multiply) tints the stand, not the background itself.
                Assert.Contains("gis/bg/bg_street: sprite= alpha=1\n", screens[7].Replace("\r", ""));
                Assert.Contains("gis/stand/aoi_body: sprite= alpha=1 mat=Multiply", screens[7]);

                // A new background with BLEND, then the event CG with WIPE replace everything before them.
                Assert.Contains("gis/ev/ev_graphics01: sprite= alpha=1", screens[8]);
                Assert.DoesNotContain("gis/stand/", screens[8]);
                Assert.DoesNotContain("gis/bg/", screens[8]);

                // \CLEAR(PosAll,300,1) removes it too.
                Assert.DoesNotContain(Graphics + "Pos", screens[9]);
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }
    }
}
