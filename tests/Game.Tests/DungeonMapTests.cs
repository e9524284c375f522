using Xunit;

namespace Game.Tests
{
    public class DungeonMapTests
    {
        private const string Next = "click Canvas/AdventureSceneController/ClickArea; wait 200; ";
        private const string Map = "Canvas/GameSceneParent/MapSceneController/";
        private const string Rooms = Map + "RoomArea/Roomdungeon_room_";

        [Fact]
        public void TheDungeonChoiceOpensTheFloorMapWhereLinkedRoomsCostATurnItemsAreUsedAndAFullChaosGaugeEndsBadly()
        {
            using (GameRun game = new GameRun())
            {
                string output = game.Play(
                    GameRun.ToTitle +
                    "click Canvas/TitleController/title_btn_start; wait 300; " + Next + Next +
                    "click Canvas/SelectObject/selection#4; wait 200; " + Next + "wait 100; screen; " +
                    "click " + Rooms + "4/map_room; click " + Rooms + "2/map_room; wait 30; screen; " +
                    "click map_sel_2; wait 100; screen; " +
                    "click " + Map + "map_item_01; wait 60; click Canvas/msg_use_item/YesButton; wait 60; click " + Map + "map_item_01; screen; " +
                    "wait 60; click " + Rooms + "4/map_room; wait 200; screen; " + Next + "wait 100; screen; " +
                    "click " + Rooms + "6/map_room; wait 200; " + Next + "click Canvas/SelectObject/selection#2; wait 200; screen; " + Next + "wait 300; screen");
                string[] screens = GameRun.Screens(output);

                // dungeon.snr: \FLOORSET("8000") and \MAP open floor 8000 with its name, BGM and rooms, and
                // the run state the script set (max HP +10, one more item slot, three items, a skill).
                Assert.Contains(Map + "map_floorname_text: text=\"試しの迷宮　地下一階\"", screens[0]);
                Assert.Contains("audio AudioManager/: clip=bgm_dungeon", screens[0]);
                for (int room = 1; room <= 7; room++)
                {
                    Assert.Contains(Rooms + room + "/map_room: sprite= alpha=1", screens[0]);
                }
                foreach (string text in new[] { "hp_now: text=\"10\"", "hp_max: text=\"20\"", "ap_now: text=\"4\"", "food_now: text=\"10\"", "atk: text=\"12\"" })
                {
                    Assert.Contains(Map + "map_" + text, screens[0]);
                }
                Assert.Contains(Map + "icon/icon_skill_8001:", screens[0]);
                Assert.Contains(Map + "map_item_04:", screens[0]);
                Assert.DoesNotContain(Map + "map_item_05:", screens[0]);

                // Room 4 is not linked from room 1; room 2 is, and opens its choice window.
                Assert.Contains("error: click " + Rooms + "4/map_room: not hit", screens[1]);
                Assert.Contains("MapEvent/map_event_text: text=\"澄んだ泉がある。どうする？\"", screens[1]);
                Assert.Contains("MapEvent/map_sel_text_2: text=\"水を飲む\"", screens[1]);

                // The choice heals 10 (SelText 51) and the turn costs one food.
                Assert.Contains("NoticeWindowController/Text: text=\"泉の水を飲んだ。体力が10回復した。\"", screens[2]);
                Assert.Contains(Map + "map_hp_now: text=\"20\"", screens[2]);
                Assert.Contains(Map + "map_food_now: text=\"9\"", screens[2]);
                Assert.DoesNotContain("MapEvent", screens[2]);

                // The food in slot 1 is used after the dialog (+5 food) and the potion moves up to slot 1.
                Assert.Contains(Map + "map_food_now: text=\"14\"", screens[3]);
                Assert.Contains("InfoItemWindow/map_item_name: text=\"傷薬\"", screens[3]);

                // Room 4, linked from room 2, plays its script scene, whose \MAP goes back to the map.
                Assert.Contains("MessageTextController/Text: text=\"誰かの話し声が聞こえる……気のせいだったようだ。\"", screens[4]);
                Assert.Contains(Map + "map_food_now: text=\"13\"", screens[5]);

                // Room 6, the guide: staying (dungeon_chara.snr's second choice) sets $flg_bad_on and
                // $flg_mor_nokill and fills the gauge: １１バッド＿０１.snr plays, then goes back to the title.
                Assert.Contains("MessageTextController/Text: text=\"混沌に呑まれ、迷宮から戻ることはなかった……。\"", screens[6]);
                Assert.Contains("Canvas/TitleController/title_btn_start:", screens[7]);
                Assert.DoesNotContain("Exception", game.Errors.ToString());
            }
        }
    }
}
