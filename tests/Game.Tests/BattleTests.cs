using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Labyrinth;
using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        private const string Battle = "Canvas/GameSceneParent/BattleSceneController/battle_canvas/";

        [Fact]
        public void BattleOfTheDebugKeyEndsInVictoryAndHandsOverToTheEnemysWinScenario()
        {
            using (GameRun game = new GameRun())
            {
                // The title's debug key C fights enemy 1 (24 HP, atk 6, def 1) with a player of 50/123
                // HP, atk 10, def 2, 4 AP. Skill slot 2 raises atk by 5 and evades the next hit (1 AP),
                // slot 3 hits for 60 %, poisons and lowers def by 30 % (2 AP). The enemy charges (x1.5),
                // then strikes twice.
                string assets = game.CopyAssets(true);

                string[] screens = GameRun.Screens(game.Play(GameRun.ToTitle + "key C; wait 250; screen; "
                    + "click battle_skill_3; click battle_btn_decision; wait 800; screen; "
                    + "click battle_skill_3; click battle_btn_decision; wait 800; screen; "
                    + "click battle_skill_2; click battle_skill_3; click battle_btn_decision; wait 800; screen; "
                    + "click battle_btn_decision; wait 300; screen"));

                Assert.Equal("スライム", Text(screens[0], "battle_enemyname"));
                Assert.Equal(new[] { "24", "24", "50", "123", "4" }, new[] { "battle_ehp_now", "battle_ehp_max", "battle_hp_now", "battle_hp_max", "battle_ap_now" }.Select(x => Text(screens[0], x)));
                Assert.Equal(new[] { "力を溜める", "体当たり" }, new[] { "battle_eaction_now", "battle_eaction_next" }.Select(x => Text(screens[0], x)));

                // Turn 1: 10 x 60 % = 6 against def 1 lowered by 1; the poison takes 24 / 20 = 1 at the
                // turn's end; AP 4 - 2 + 3.
                Assert.Equal(new[] { "2", "17", "-1", "50", "5" }, new[] { "battle_turn", "battle_ehp_now", "battle_edef_bonus", "battle_hp_now", "battle_ap_now" }.Select(x => Text(screens[1], x)));
                // Turn 2: the charged strike, 6 x 1.5 - def 2.
                Assert.Equal(new[] { "10", "43" }, new[] { "battle_ehp_now", "battle_hp_now" }.Select(x => Text(screens[2], x)));
                // The enemy's BGM (a 3 s clip) still plays 1850 frames in: it loops.
                Assert.Contains("audio AudioManager/: clip=bgm_battle", screens[2]);
                // Turn 3: (10 + 5) x 60 % leaves 1 HP, the strike is evaded, the poison ends the battle.
                Assert.Equal(new[] { "0", "43", "+5" }, new[] { "battle_ehp_now", "battle_hp_now", "battle_atk_bonus" }.Select(x => Text(screens[3], x)));
                Assert.Single(Regex.Matches(screens[3], "PlayerVictoryBanner"));

                // A click: enemy 1 wins to the label :dungeon, whose first line the adventure shows.
                string[] script = File.ReadAllLines(Path.Combine(assets, "StreamingAssets/scripts/dungeon.snr"));
                string first = script.SkipWhile(x => x.Trim() != ":dungeon").First(x => x.Length > 0 && !x.StartsWith("\\") && !x.StartsWith(":"));
                Assert.DoesNotContain("BattleSceneController", screens[4]);
                Assert.Contains("MessageTextController/Text: text=\"" + first.Trim() + "\"", screens[4]);
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }

        [Fact]
        public void EnemyRunsItsTenActionsInTurnWithTheNextOneAhead()
        {
            MapList.S_EnemyData enemy = new MapList.S_EnemyData();
            enemy.SetEnemyActionId(1);
            enemy.SetNextActionId(2);
            for (int turn = 2; turn <= 12; turn++)
            {
                enemy.SetPulsEnemyActionId();
                int now = (turn - 1) % 10 + 1;
                Assert.Equal(now, enemy.GetEnemyActionId);
                Assert.Equal(now % 10 + 1, enemy.GetNextActionId);
            }
        }

        [Fact]
        public void TheResetAfterABattleClearsTheEnemysDefenceDebuff()
        {
            // Skill 3 left the enemy's def lowered by 30 %; the next battle's def buff counts alone.
            MapList.S_EnemyData enemy = new MapList.S_EnemyData();
            enemy.SetDeBuffdef(-1);
            enemy.SetDeBuffDefTurn(2);
            enemy.SetInitState();
            enemy.SetBuffDef(3);
            enemy.SetBuffDeBuffDef();
            Assert.Equal(3, enemy.GetBuffDeBuffDef);
        }

        private static string Text(string screen, string name)
        {
            Match m = Regex.Match(screen, Regex.Escape(Battle + name) + ": text=\"([^\"]*)\"");
            Assert.True(m.Success, name + " not shown");
            return m.Groups[1].Value;
        }
    }
}
