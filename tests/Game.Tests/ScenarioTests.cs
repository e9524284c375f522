using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class ScenarioTests
    {
        private const string NewGame = GameRun.ToTitle + "click Canvas/TitleController/title_btn_start; ";
        private const string Click = "click Canvas/AdventureSceneController/ClickArea; ";
        private const string Next = Click + "wait 90; screen; ";
        private const string Hub = NewGame + "wait 150; " + Click + "wait 90; " + Click + "wait 90; click Canvas/SelectObject/selection#1; wait 100; screen; ";
        private const string Yes = "click Canvas/DialogObject/YesButton; wait 100; screen; ";

        [Fact]
        public void NewGameShowsTheFirstMessageAClickGoesOnAndAChoiceJumpsToItsLabel()
        {
            using (GameRun game = new GameRun())
            {
                string[] screens = GameRun.Screens(game.Play(NewGame + "wait 80; screen; " + Click + "screen; " + Click + "wait 5; screen; "
                    + "wait 90; " + Click + "wait 60; screen; click Canvas/SelectObject/selection#1; wait 100; screen"));

                // The first \text block types out under the speaker's name; a click shows all of it.
                Assert.Contains("NamePlate: text=\"ナビ\"", screens[0]);
                string first = "ようこそ。ここは動作確認のためのシナリオです。", typed = Text(screens[0]);
                Assert.True(typed.Length > 0 && typed.Length < first.Length && first.StartsWith(typed), typed);
                Assert.Equal(first, Text(screens[1]));

                // The next click goes on to the next block, a narration with no name, typed again.
                Assert.Contains("NamePlate: text=\"\"", screens[2]);
                Assert.True("クリックで次の文へ進みます。".StartsWith(Text(screens[2])) && Text(screens[2]).Length < 14);

                // The hub menu shows its choices in order; a click on the first jumps to :talk.
                Assert.Equal(new[] { "会話とスクリプト", "グラフィック", "サウンド", "ダンジョン", "回想" }, Choices(screens[3]));
                Assert.Equal("会話のテストです。\\n名前と本文がウィンドウに出ます。", Text(screens[4]));
                Assert.Empty(Choices(screens[4]));
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }

        [Fact]
        public void TheTalkSceneFollowsTheScriptsVariablesBranchesSubroutinesMacrosAndDialogs()
        {
            using (GameRun game = new GameRun())
            {
                string[] screens = GameRun.Screens(game.Play(Hub + string.Concat(Enumerable.Repeat(Next, 19)) + Yes + Next
                    // Again: Ctrl held skips the lines read before, up to the first unread one and then to the dialog.
                    + "click Canvas/SelectObject/selection#1; wait 90; hold LeftControl 100; screen; " + Next + "hold LeftControl 300; screen; " + Yes + Next
                    + "click Canvas/SelectObject/selection#3; wait 200; click Canvas/TitleController/title_btn_extra; wait 200; screen"));
                string[] shown = screens.Select(Text).ToArray();

                // LOCAL, EXTERN INGAME and EXTERN PERMAN variables with $ arithmetic, string and bit
                // operations, shown by " : $"; the else branch on the first visit.
                Assert.Equal(new[] { "訪問回数 : 1", "はじめまして。", "カウント : 10", "スコア : 6", "マスク : 30", "呼び名 : ナビさん" }, shown.Skip(1).Take(6));
                // \GOSUB nested in one file returns in order; a macro takes its argument or its default.
                Assert.Equal(new[] { "ここはサブルーチンです。", "入れ子のサブルーチンです。", "入れ子から戻りました。", "サブルーチンから戻りました。",
                    "マクロのあいさつです。", "あいさつの相手 : プレイヤー", "マクロのあいさつです。", "あいさつの相手 : みなさん" }, shown.Skip(7).Take(8));
                // \NOTICE and \DIALOG; a click beside the dialog does not pass it, "yes" jumps to its
                // label, then the menu at the end of the scene.
                Assert.Contains("Canvas/NoticeWindow/Text: text=\"お知らせのテストです。\"", screens[18]);
                Assert.Contains("Canvas/DialogObject/Text: text=\"ダイアログのテストです。続けますか？\"", screens[18]);
                Assert.Contains("Canvas/DialogObject/", screens[19]);
                Assert.Equal("", shown[19]);
                Assert.Equal("「はい」が選ばれました。", shown[20]);
                Assert.Equal(new[] { "もう一度", "メニューへ", "タイトルへ" }, Choices(screens[21]));

                // The second time: the permanent count went up and the if branch is taken; the skip
                // stops there, unread, and later at the dialog, which holds until it is answered.
                Assert.Equal(new[] { "訪問回数 : 2", "また来てくれましたね。" }, shown.Skip(22).Take(2));
                Assert.Contains("Canvas/DialogObject/", screens[24]);
                Assert.Equal("「はい」が選ばれました。", shown[25]);
                Assert.Equal("$visits=2", File.ReadAllText(Path.Combine(game.SaveFolder, "PermanVal.sav")).Trim('\uFEFF', '\r', '\n'));

                // \JUMPTOTITLE from the menu; the title's extra starts at the label エクストラ.
                Assert.Equal("おまけのシナリオです。", shown[27]);
                Assert.DoesNotContain("Exception", game.Errors.ToString());

                // A later start keeps the permanent variable; in-game ones begin again from the script.
                shown = GameRun.Screens(game.Play(Hub + Next + Next + Next + Next)).Select(Text).ToArray();
                Assert.Equal(new[] { "訪問回数 : 3", "また来てくれましたね。", "カウント : 10", "スコア : 6" }, shown.Skip(1).Take(4));
            }
        }

        [Fact]
        public void AOneLineCommentHidesOnlyItselfAndAnElseIfWithAndNeedsBothParts()
        {
            using (GameRun game = new GameRun())
            {
                // This copy's talk scene has a /* */ comment on one line, then an else if whose first
                // part is false and whose second is true ($score is 10, $mask 12).
                string script = Path.Combine(game.CopyAssets(), "StreamingAssets/scripts/start.snr");
                File.WriteAllText(script, File.ReadAllText(script).Replace("訪問回数 : $visits\n", "/* 一行のコメント */\n訪問回数 : $visits\n"
                    + "if( $visits >= 5 ) {\n\\text(NAVI)\n五回目です。\n\\endtext\n}\n"
                    + "else if( $score == 99 && $mask == 12 ) {\n\\text(NAVI)\n両方の条件が合いました。\n\\endtext\n}\n"
                    + "else {\n\\text(NAVI)\n条件が合いませんでした。\n\\endtext\n}\n"));
                string[] shown = GameRun.Screens(game.Play(Hub + Next + Next + Next)).Select(Text).ToArray();

                Assert.Equal(new[] { "訪問回数 : 1", "条件が合いませんでした。", "はじめまして。" }, shown.Skip(1).Take(3));
            }
        }

        private static string Text(string screen)
        {
            return Regex.Match(screen, "MessageTextController/Text: text=\"([^\"]*)\"").Groups[1].Value;
        }

        private static string[] Choices(string screen)
        {
            return Regex.Matches(screen, "Canvas/SelectObject/selection/Text: text=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }
    }
}
