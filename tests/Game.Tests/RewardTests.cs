using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class RewardTests
    {
        private const string Next = "click Canvas/AdventureSceneController/ClickArea; wait 200; ";
        private const string Map = "Canvas/GameSceneParent/MapSceneController/";
        private const string Rooms = Map + "RoomArea/Roomdungeon_room_";
        private const string Skill = "Canvas/GameSceneParent/SkillGetScreen/skill_canvas/";
        private const string Treasure = "Canvas/GameSceneParent/TreasureGetScreen/skill_canvas/";

        // New game, the hub's dungeon, rooms 2 (a choice), 4 (a script scene) and 5: the battle with
        // enemy 9001, won in four turns of a slash (skill slot 2), then the click after the victory.
        private const string ToSkillScreen =
            GameRun.ToTitle +
            "click Canvas/TitleController/title_btn_start; wait 300; " + Next + Next +
            "click Canvas/SelectObject/selection#4; wait 200; " + Next + "wait 100; " +
            "click " + Rooms + "2/map_room; wait 30; click map_sel_2; wait 100; click " + Rooms + "4/map_room; wait 200; " + Next + "wait 100; " +
            "click " + Rooms + "5/map_room; wait 300; " +
            "click battle_skill_2; click battle_btn_decision; wait 800; click battle_skill_2; click battle_btn_decision; wait 800; " +
            "click battle_skill_2; click battle_btn_decision; wait 800; click battle_skill_2; click battle_btn_decision; wait 800; " +
            "click battle_btn_decision; wait 300; screen; ";

        [Fact]
        public void WonBattleOffersTheEnemysRewardSkillsAndTakingOneAddsItToThePlayersSkills()
        {
            using (GameRun game = new GameRun())
            {
                string[] screens = GameRun.Screens(game.Play(ToSkillScreen + "click " + Skill + "icon/icon_skill_drain#1; wait 60; screen; " +
                    "click Canvas/mgs_skill_check/YesButton; wait 10; screen; wait 250; screen"));

                // One reward rolled from each of enemy 9001's pools (drain or charge, charge or guard, guard
                // or drain; the stand-in's Random starts from a fixed seed), then the held skills 1 and 8001.
                string[] icons = Icons(screens[0], Skill);
                Assert.Equal(new[] { "icon_skill_drain", "icon_skill_charge", "icon_skill_guard", "icon_skill_attack", "icon_skill_8001" }, icons);

                Assert.Contains("Canvas/mgs_skill_check/Text: text=\"", screens[1]);
                Assert.Contains("NoticeWindowController/Text: text=\"", screens[2]);
                Assert.DoesNotContain("SkillGetScreen", screens[3]);
                Assert.Equal(icons.Skip(3).Concat(new[] { icons[0] }), Icons(screens[3], Map));
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }

        [Fact]
        public void FullSlotsAskWhatToGiveUp()
        {
            using (GameRun game = new GameRun())
            {
                // Three item and three skill slots, all held; the exit room's chest 10001 can only give
                // the elixir.
                OnlyTheDrainAndBefore(game, "\\maxItemslot(\"-1\")\n\\getSkill(\"61\")\n",
                    "UPDATE db_treasure SET itemid2rate = 0 WHERE id = 10001; UPDATE db_event SET treasureid = 10001 WHERE id = 8007;");

                string[] screens = GameRun.Screens(game.Play(ToSkillScreen +
                    "click " + Skill + "icon/icon_skill_drain#1; wait 60; click Canvas/mgs_skill_check/YesButton; wait 60; screen; " +
                    "click Canvas/mgs_skill_overwrite/OkButton; wait 60; click " + Skill + "icon/icon_skill_poison#1; wait 250; screen; " +
                    "click " + Rooms + "7/map_room; wait 60; click map_sel_3; wait 200; screen; " +
                    "click " + Treasure + "icon/icon_item_10001#1; wait 60; click Canvas/mgs_item_check/YesButton; wait 60; screen; " +
                    "click Canvas/mgs_item_overwrite/OkButton; wait 60; click " + Treasure + "icon/icon_item_8002#1; wait 250; click " + Map + "map_item_02; screen"));

                // The three rewards, then the held skills 1, 8001 and 61; taking the drain asks which held
                // one to forget: the poison in slot 3.
                string[] icons = Icons(screens[0], Skill);
                Assert.Equal(new[] { "icon_skill_drain", "icon_skill_attack", "icon_skill_8001", "icon_skill_poison" }, icons.Take(1).Concat(icons.Skip(3)));
                Assert.Contains("Canvas/mgs_skill_overwrite/Text: text=\"", screens[1]);
                Assert.Equal(new[] { "icon_skill_attack", "icon_skill_8001", "icon_skill_drain" }, Icons(screens[2], Map));

                // The chest's item, then the held ones (slots from 1); it takes the potion's slot 2.
                Assert.Equal(new[] { "icon_item_10001", "icon_item_8001", "icon_item_8002", "icon_item_8003" }, Icons(screens[3], Treasure));
                Assert.Contains("Canvas/mgs_item_overwrite/Text: text=\"", screens[4]);
                Assert.Contains(Map + "InfoItemWindow/map_item_name: text=\"霊薬\"", screens[5]);
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }

        [Fact]
        public void TakingTheSkillOfAHeldOneRaisesItOneLevel()
        {
            using (GameRun game = new GameRun())
            {
                // The drain at level 2 (9002) held.
                OnlyTheDrainAndBefore(game, "\\getSkill(\"9002\")\n", "");

                string[] screens = GameRun.Screens(game.Play(ToSkillScreen + "click " + Skill + "icon/icon_skill_drain#1; wait 60; screen; " +
                    "click Canvas/mgs_skill_check/YesButton; wait 10; screen; wait 450; click " + Map + "icon/icon_skill_drain#1; wait 10; screen"));

                // The offer shows as the drain at level 3; taking it raises the held drain to level 3.
                Assert.Contains(Skill + "InfoSkillWindow/skill_skillinfo_name: text=\"吸血\"", screens[1]);
                Assert.Contains(Skill + "InfoSkillWindow/skill_skillinfo_level: text=\"3\"", screens[1]);
                Assert.Contains("NoticeWindowController/Text: text=\"吸血のレベルが上がりました。\"", screens[2]);
                Assert.Contains(Map + "InfoSkillWindow/map_skill_name: text=\"吸血\"", screens[3]);
                Assert.Contains(Map + "InfoSkillWindow/map_skill_level: text=\"3\"", screens[3]);
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }

        [Fact]
        public void TakingTheSkillOfOneHeldAtLevelFiveAddsNoSecondCopy()
        {
            using (GameRun game = new GameRun())
            {
                // Four skill slots, the drain at level 5 (9005) held.
                OnlyTheDrainAndBefore(game, "\\maxSkillslot(\"1\")\n\\getSkill(\"9005\")\n", "");

                string[] screens = GameRun.Screens(game.Play(ToSkillScreen + "click " + Skill + "icon/icon_skill_drain#1; wait 60; " +
                    "click Canvas/mgs_skill_check/YesButton; wait 460; screen"));

                // The fourth slot stays empty.
                Assert.Equal(new[] { "icon_skill_attack", "icon_skill_8001", "icon_skill_drain", "icon_skill_null" }, Icons(screens[1], Map));
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }

        // A copy of Assets whose enemy pool 1 can only give the drain and whose dungeon.snr runs these
        // lines before its floor, with these SQL lines on gamedata.
        private static void OnlyTheDrainAndBefore(GameRun game, string lines, string sql)
        {
            string script = Path.Combine(game.CopyAssets(), "StreamingAssets/scripts/dungeon.snr");
            File.WriteAllText(script, File.ReadAllText(script).Replace("\\FLOORSET(", lines + "\\FLOORSET("));
            game.Sql("gamedata", "UPDATE db_rewardskill SET skillid2rate = 0 WHERE id = 9001; " + sql);
        }

        // The icons shown under a screen, in hierarchy order (an icon's object takes its sprite's name).
        private static string[] Icons(string screen, string under)
        {
            return Regex.Matches(screen, Regex.Escape(under) + "icon/(\\w+): sprite=").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }
    }
}
