using Xunit;

namespace Game.Tests
{
    public class BacklogMenuTests
    {
        private const string Next = "click Canvas/AdventureSceneController/ClickArea; wait 120; ";
        private const string Hub = GameRun.ToTitle + "click Canvas/TitleController/title_btn_start; wait 300; " + Next + Next + "click Canvas/SelectObject/selection#";
        private const string Popup = "rclick; wait 60; click Canvas/PopUpMenuController/UI/";
        private const string Log = "Canvas/BacklogController/LogPanelView/Content/BacklogController";
        private const string Text = "MessageTextController/Text: text=";

        [Fact]
        public void AfterThreeMessagesTheBacklogListsThemInOrderAndClosingGoesOnWhereThePlayerWas()
        {
            using (GameRun game = new GameRun())
            {
                string[] screens = GameRun.Screens(game.Play(Hub + "1; wait 120; key Backspace; wait 60; screen; rclick; wait 30; screen; " + Next + "screen"));

                Assert.Contains(Log + "0/Text: text=\"ようこそ。ここは動作確認のためのシナリオです。\\n\"", screens[0]);
                Assert.Contains(Log + "0/NamePlate: text=\"ナビ\"", screens[0]);
                Assert.Contains(Log + "1/Text: text=\"クリックで次の文へ進みます。\\n\"", screens[0]);
                Assert.Contains(Log + "2/Text: text=\"会話のテストです。\\n名前と本文がウィンドウに出ます。\\n\"", screens[0]);
                Assert.Contains(Log + "2/NamePlate: text=\"ナビ\"", screens[0]);
                Assert.DoesNotContain(Log + "3", screens[0]);
                Assert.Contains("Canvas/BacklogController/Scrollbar: sprite= alpha=1 value=0", screens[0]);
                // The message window is hidden while the backlog is open.
                Assert.DoesNotContain("MessageWindowObject/UIObject", screens[0]);
                // A right click closes it on the message shown before, and the next click goes on.
                Assert.DoesNotContain("BacklogController", screens[1]);
                Assert.Contains(Text + "\"会話のテストです。\\n名前と本文がウィンドウに出ます。\"", screens[1]);
                Assert.Contains(Text + "\"訪問回数 : 1\"", screens[2]);
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }

        [Fact]
        public void RightClicksCloseThePopupAndHelpAndTheTitleAndExitDialogsFollowTheSetting()
        {
            using (GameRun game = new GameRun())
            {
                // The setting on (new user): the popup's back button and a right click close it
                // and help, and the next click goes on; the title button and quit ask first, No
                // keeps the game, Yes goes to the title with the graphics cleared.
                string[] screens = GameRun.Screens(game.Play(Hub + "2; wait 200; " + Next + Popup + "BackButton; wait 30; " + Next
                    + Popup + "HelpButton; wait 120; screen; rclick; wait 120; screen; "
                    + Popup + "TitleButton; wait 60; screen; click Canvas/TitleButton_Click/NoButton; wait 60; rclick; wait 30; screen; "
                    + "quit; wait 30; screen; click SceneManager/FadeCanvas/ExitButton_Click/NoButton; wait 60; "
                    + Popup + "TitleButton; wait 60; click Canvas/TitleButton_Click/YesButton; wait 200; screen"));

                Assert.Contains("Canvas/HelpSceneController/InfoImageObject/help/help_page1: sprite= alpha=1", screens[0]);
                Assert.DoesNotContain("HelpSceneController", screens[1]);
                Assert.Contains("Canvas/GraphicController/", screens[1]);
                Assert.Contains("Canvas/TitleButton_Click/Text: text=\"タイトル画面に戻りますか？\"", screens[2]);
                Assert.DoesNotContain("PopUpMenuController", screens[3]);
                Assert.Contains(Text + "\"アオイは笑顔に", screens[3]);
                Assert.Contains("ExitButton_Click/Text: text=\"ゲームを終了しますか？\"", screens[4]);
                Assert.Contains("Canvas/TitleController/title_btn_start: sprite= alpha=1", screens[5]);
                Assert.DoesNotContain("Canvas/GraphicController/", screens[5]);
                Assert.DoesNotContain("Exception", game.Errors.ToString());

                // The setting off and the config's exit button: the program ends at once, and the
                // next start reads the setting back. The title button goes straight to the title
                // with the BGM stopped, and the title's exit button ends the program.
                string system = "click Canvas/ConfigController/ConfigScene/SystemConfig/";
                Assert.Empty(game.Play(GameRun.ToTitle + "click Canvas/TitleController/title_btn_config; wait 120; click Canvas/ConfigController/CommonSystemPanel/PageTab/System; wait 30; "
                    + system + "Item1/ToggleButton/Off; wait 10; " + system + "SystemCommonUI/SystemButtonGrid/ExitButton; wait 30; screen"));
                screens = GameRun.Screens(game.Play(Hub + "3; wait 120; screen; click Canvas/AdventureSceneController/MessageWindowObject/UIObject/MessageWindowButton/TitleButton; wait 200; screen; "
                    + "click Canvas/TitleController/title_btn_exit; wait 30; screen"));
                Assert.Contains("audio AudioManager/: clip=bgm_snd_a", screens[0]);
                Assert.DoesNotContain("TitleButton_Click", screens[1]);
                Assert.Contains("Canvas/TitleController/title_btn_start: sprite= alpha=1", screens[1]);
                Assert.DoesNotContain("bgm_snd_a", screens[1]);
                Assert.Equal(2, screens.Length);
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }
    }
}
