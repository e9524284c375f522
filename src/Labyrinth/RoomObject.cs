/*
 * Builds one room button on a labyrinth floor map from database records and shared MapListManager
 * state. Initialize finds the room's Room record. It then either reuses the event already stored
 * for that room number in s_roomEventList, or draws one from the room's event slots through the
 * static Probability2 to Probability5 helpers, which store their pick with SetRoomEvent. From that
 * event it sets the button icon and whether the button can be pressed. RoomActive enables the
 * button only when this room is listed as a next room of the player's current room, and callers
 * attach enter, exit and click handlers through the SetOn methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;

namespace Labyrinth
{
    public class RoomObject : UIBaseObjectController
    {
        /// <summary>
        /// Button assigned in the Inspector. Every icon change and interactivity toggle in this
        /// class goes through it, and its object name is the prefix of the base icon key built in
        /// Initialize.
        /// </summary>
        [SerializeField]
        private ButtonController roomIconButtonArea; //ボタンコンポーネント

        //読込先ディレクトリ
        private const string directoryName = "map/";
        /// <summary>
        /// Folder prefix joined to icon names taken from event and chara-event records; the blank
        /// icon path "icon/map_icon_blank" used below spells out the same prefix by hand.
        /// </summary>
        private const string directoryiconName = "icon/";

        // <summary>
        // 部屋を初期化します
        // </summary>
        public void Initialize(MapList.S_FloorRoomList floorRoom)
        {
            // Matches on both floor id and room name, so two floors can reuse a room name. The
            // branches below read eventid fields from roomData without a null check, so a matching
            // record is expected to exist.
            Room roomData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetRoom()
                .Find(x => { if (x.floorid == floorRoom.floorId) { if (x.name == floorRoom.name) { return true; } return false; } return false; });
            // Room numbers below 10 get a zero-padded key: with a button named "room" and roomNum
            // 7 the key is "room_07", while roomNum 12 gives "room_12" in the else branch.
            if (floorRoom.roomNum < 10)
            {
                // Applies the base look from the database before any SetupComponent call in this
                // method, which then replaces the icon with the event-specific one where a branch
                // sets one.
                DBUtility_Labyrinth.Instance.UISetupFromDB(roomIconButtonArea, directoryiconName, roomIconButtonArea.name + "_0" + floorRoom.roomNum, string.Empty); //初期設定
                // A list at least roomNum long is taken to mean this room's event was chosen
                // earlier, so the stored entry is reused instead of drawing again. With Count 5
                // and roomNum 3 the stored event is shown; with Count 2 a new event is drawn.
                if (MapListManager.Instance.s_roomEventList.Count >= floorRoom.roomNum)
                {
                    // The record for eventid1 only decides which of the two branches runs; both
                    // branches take the icon from the stored s_roomEventList entry, not from this
                    // record.
                    var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);

                    if (eventData.charaid == 0)
                    {
                        // The stored entry at index roomNum supplies the icon name.
                        roomIconButtonArea.SetupComponent(directoryiconName + MapListManager.Instance.s_roomEventList[floorRoom.roomNum].icon);
                    }
                    else
                    {
                        roomIconButtonArea.SetupComponent(directoryiconName + MapListManager.Instance.s_roomEventList[floorRoom.roomNum].icon);
                    }
                }
                else
                {
                    //抽選
                    if (roomData.eventid2 == 0)
                    {
                        //choice1のみ
                        if (roomData.eventid1 != 0)
                        {
                            // eventid2 is 0 here, so eventid1 is the only candidate and no random
                            // draw is needed. The event is stored with SetRoomEvent, so a later
                            // Initialize for this room takes the reuse branch.
                            var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);

                            //設定
                            MapListManager.Instance.SetRoomEvent(eventData, floorRoom.roomNum);

                            // A charaid of 0 means no character is tied to the event, and the
                            // event's own icon is used.
                            if (eventData.charaid == 0)
                            {
                                roomIconButtonArea.SetupComponent(directoryiconName + eventData.icon);
                            }
                            else
                            {
                                //キャラが存在する場合
                                List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                // Walks the character's events in list order and shows the icon of
                                // the first one whose clear variable in d_variableValue is 0. If
                                // none is 0, the icon from UISetupFromDB stays. variableValue is
                                // read without a null check, so every clearvariable needs an
                                // entry.
                                foreach (CharaEvent charaevent in charaEventlist)
                                {
                                    //各部屋ごとの固有番号を基にクリア情報を格納する
                                    MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                    if (variableValue.variablevalue == 0)
                                    {
                                        roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With eventid1 also 0, the lookup uses id 0, and whatever it returns
                            // is still stored so the room counts as explored. The icon is the
                            // blank one.
                            var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);

                            MapListManager.Instance.SetRoomEvent(eventData, floorRoom.roomNum);
                            roomIconButtonArea.SetupComponent("icon/map_icon_blank");
                        }

                    }
                    else
                    {
                        // The highest-numbered non-zero slot decides how many candidates enter the
                        // draw. With eventid1 to eventid3 set and eventid4 and eventid5 at 0,
                        // Probability3 picks among the first three. The helper also draws from
                        // every lower slot as it stands, so a 0 in a lower slot is looked up as
                        // event id 0.
                        if (roomData.eventid5 != 0)
                        {
                            // The helper writes its pick into s_roomEventList through
                            // SetRoomEvent. The read on the next line depends on this call coming
                            // first.
                            Probability5(roomData, floorRoom.roomNum);

                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];
                            // Skips icon setup when the entry at this index is null, leaving the
                            // base icon from UISetupFromDB.
                            if (roomEventList != null)
                            {
                                // The stored list entry carries charaid and icon itself, so no
                                // second database lookup is needed here.
                                var eventData = roomEventList;

                                if (eventData.charaid == 0)
                                {
                                    roomIconButtonArea.SetupComponent(directoryiconName + roomEventList.icon);
                                }
                                else
                                {
                                    //キャラが存在する場合
                                    List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                    // Unlike the loop in the single-candidate branch above, this
                                    // one shows the icon of the first chara event whose clear
                                    // variable is non-zero. If none is, the base icon stays.
                                    foreach (CharaEvent charaevent in charaEventlist)
                                    {
                                        //各部屋ごとの固有番号を基にクリア情報を格納する
                                        MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                        if (variableValue.variablevalue != 0)
                                        {
                                            roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        else if (roomData.eventid4 != 0)
                        {
                            // Four candidates, drawn in 25-point bands; for example, a roll of 60
                            // picks eventid3.
                            Probability4(roomData, floorRoom.roomNum);

                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];
                            if (roomEventList != null)
                            {
                                var eventData = roomEventList;

                                if (eventData.charaid == 0)
                                {
                                    roomIconButtonArea.SetupComponent(directoryiconName + roomEventList.icon);
                                }
                                else
                                {
                                    //キャラが存在する場合
                                    List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                    foreach (CharaEvent charaevent in charaEventlist)
                                    {
                                        //各部屋ごとの固有番号を基にクリア情報を格納する
                                        MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                        if (variableValue.variablevalue != 0)
                                        {
                                            roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        else if (roomData.eventid3 != 0)
                        {
                            // Three candidates of about a third each; for example, a roll of 50
                            // falls in (33, 66) and picks eventid2.
                            Probability3(roomData, floorRoom.roomNum);

                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];
                            if (roomEventList != null)
                            {
                                //データ取得
                                var eventData = roomEventList;

                                if (eventData.charaid == 0)
                                {
                                    roomIconButtonArea.SetupComponent(directoryiconName + roomEventList.icon);
                                }
                                else
                                {
                                    //キャラが存在する場合
                                    List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                    foreach (CharaEvent charaevent in charaEventlist)
                                    {
                                        //各部屋ごとの固有番号を基にクリア情報を格納する
                                        MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                        if (variableValue.variablevalue != 0)
                                        {
                                            roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        else if (roomData.eventid2 != 0)
                        {
                            // Two candidates split at 50: a roll of 20 picks eventid1, and a roll
                            // of 70 picks eventid2.
                            Probability2(roomData, floorRoom.roomNum);



                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];
                            if (roomEventList != null)
                            {
                                //データ取得
                                var eventData = roomEventList;

                                if (eventData.charaid == 0)
                                {
                                    roomIconButtonArea.SetupComponent(directoryiconName + roomEventList.icon);
                                }
                                else
                                {
                                    //キャラが存在する場合
                                    List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                    foreach (CharaEvent charaevent in charaEventlist)
                                    {
                                        //各部屋ごとの固有番号を基にクリア情報を格納する
                                        MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                        if (variableValue.variablevalue != 0)
                                        {
                                            roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (roomData.eventid1 != 0)
                        {
                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];

                            //データ取得
                            var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);

                            if (eventData.charaid == 0)
                            {
                                roomIconButtonArea.SetupComponent(directoryiconName + roomEventList.icon);
                            }
                            else
                            {
                                //キャラが存在する場合
                                List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                foreach (CharaEvent charaevent in charaEventlist)
                                {
                                    //各部屋ごとの固有番号を基にクリア情報を格納する
                                    MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                    if (variableValue.variablevalue != 0)
                                    {
                                        roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (roomData.eventid1 == 0)
                        {
                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];

                            roomIconButtonArea.SetupComponent("icon/map_icon_blank");
                        }
                    }
                }
            }
            else
            {
                // Room numbers of 10 and up use the number as is, so roomNum 12 gives the key
                // "room_12" for a button named "room".
                DBUtility_Labyrinth.Instance.UISetupFromDB(roomIconButtonArea, directoryiconName, roomIconButtonArea.name + "_" + floorRoom.roomNum, string.Empty); //初期設定
                //探索済みかどうか
                if (MapListManager.Instance.s_roomEventList.Count >= floorRoom.roomNum)
                {
                    // Here the stored entry alone supplies charaid and icon; no database event
                    // lookup is done in this branch.
                    MapList.S_RoomEventList eventData = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];

                    // A charaid of 0 shows the stored event's own icon.
                    if (eventData.charaid == 0)
                    {
                        roomIconButtonArea.SetupComponent(directoryiconName + eventData.icon);
                    }
                    else
                    {
                        //キャラが存在する場合
                        List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                        // Takes the first chara event of this character whose clear variable is
                        // non-zero. With none, the base icon from UISetupFromDB stays.
                        foreach (CharaEvent charaevent in charaEventlist)
                        {
                            //各部屋ごとの固有番号を基にクリア情報を格納する
                            MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                            if (variableValue.variablevalue != 0)
                            {
                                roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                break;
                            }
                        }
                    }

                }
                else
                {
                    //抽選
                    if (roomData.eventid2 == 0)
                    {
                        //choice1のみ
                        if (roomData.eventid1 != 0)
                        {
                            // Same single-candidate path as for rooms below 10: eventid1's event
                            // is stored so this room takes the reuse branch next time.
                            var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);

                            //設定
                            MapListManager.Instance.SetRoomEvent(eventData, floorRoom.roomNum);

                            if (eventData.charaid == 0)
                            {
                                roomIconButtonArea.SetupComponent(directoryiconName + eventData.icon);
                            }
                            else
                            {
                                //キャラが存在する場合
                                List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                foreach (CharaEvent charaevent in charaEventlist)
                                {
                                    //各部屋ごとの固有番号を基にクリア情報を格納する
                                    MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                    // In this branch the first chara event with a non-zero clear
                                    // variable supplies the icon.
                                    if (variableValue.variablevalue != 0)
                                    {
                                        roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The id 0 lookup result is stored so the room counts as explored, and
                            // the room shows the blank icon.
                            var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);
                            MapListManager.Instance.SetRoomEvent(eventData, floorRoom.roomNum);
                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];
                            roomIconButtonArea.SetupComponent("icon/map_icon_blank");
                        }

                    }
                    else
                    {

                        // Same cascade as for rooms below 10: the highest non-zero slot picks the
                        // Probability helper, whose stored result is read back on the following
                        // lines.
                        if (roomData.eventid5 != 0)
                        {
                            Probability5(roomData, floorRoom.roomNum);

                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];
                            if (roomEventList != null)
                            {
                                var eventData = roomEventList;

                                if (eventData.charaid == 0)
                                {
                                    roomIconButtonArea.SetupComponent(directoryiconName + roomEventList.icon);
                                }
                                else
                                {
                                    //キャラが存在する場合
                                    List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                    foreach (CharaEvent charaevent in charaEventlist)
                                    {
                                        //各部屋ごとの固有番号を基にクリア情報を格納する
                                        MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                        if (variableValue.variablevalue != 0)
                                        {
                                            roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        else if (roomData.eventid4 != 0)
                        {
                            // Four-slot draw; for example, a roll of 80 falls in (75, 100] and
                            // picks eventid4.
                            Probability4(roomData, floorRoom.roomNum);

                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];
                            if (roomEventList != null)
                            {
                                var eventData = roomEventList;

                                if (eventData.charaid == 0)
                                {
                                    roomIconButtonArea.SetupComponent(directoryiconName + roomEventList.icon);
                                }
                                else
                                {
                                    //キャラが存在する場合
                                    List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                    foreach (CharaEvent charaevent in charaEventlist)
                                    {
                                        //各部屋ごとの固有番号を基にクリア情報を格納する
                                        MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                        if (variableValue.variablevalue != 0)
                                        {
                                            roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        else if (roomData.eventid3 != 0)
                        {
                            // Three-slot draw; for example, a roll of 90 picks eventid3.
                            Probability3(roomData, floorRoom.roomNum);

                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];
                            if (roomEventList != null)
                            {
                                //データ取得
                                var eventData = roomEventList;

                                if (eventData.charaid == 0)
                                {
                                    roomIconButtonArea.SetupComponent(directoryiconName + roomEventList.icon);
                                }
                                else
                                {
                                    //キャラが存在する場合
                                    List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                    foreach (CharaEvent charaevent in charaEventlist)
                                    {
                                        //各部屋ごとの固有番号を基にクリア情報を格納する
                                        MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                        if (variableValue.variablevalue != 0)
                                        {
                                            roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        else if (roomData.eventid2 != 0)
                        {
                            // Two-slot draw; for example, a roll of 49 picks eventid1.
                            Probability2(roomData, floorRoom.roomNum);

                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];
                            if (roomEventList != null)
                            {
                                //データ取得
                                var eventData = roomEventList;

                                if (eventData.charaid == 0)
                                {
                                    roomIconButtonArea.SetupComponent(directoryiconName + roomEventList.icon);
                                }
                                else
                                {
                                    //キャラが存在する場合
                                    List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                    foreach (CharaEvent charaevent in charaEventlist)
                                    {
                                        //各部屋ごとの固有番号を基にクリア情報を格納する
                                        MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                        if (variableValue.variablevalue != 0)
                                        {
                                            roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (roomData.eventid1 != 0)
                        {
                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];

                            //データ取得
                            var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);

                            if (eventData.charaid == 0)
                            {
                                roomIconButtonArea.SetupComponent(directoryiconName + roomEventList.icon);
                            }
                            else
                            {
                                //キャラが存在する場合
                                List<CharaEvent> charaEventlist = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.charaId == eventData.charaid);

                                foreach (CharaEvent charaevent in charaEventlist)
                                {
                                    //各部屋ごとの固有番号を基にクリア情報を格納する
                                    MapList.D_VariableValue variableValue = MapListManager.Instance.d_variableValue.Find(x => x.variablename == charaevent.clearvariable);

                                    if (variableValue.variablevalue != 0)
                                    {
                                        roomIconButtonArea.SetupComponent(directoryiconName + charaevent.icon);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (roomData.eventid1 == 0)
                        {
                            MapList.S_RoomEventList roomEventList = MapListManager.Instance.s_roomEventList[floorRoom.roomNum];
                            roomIconButtonArea.SetupComponent("icon/map_icon_blank");
                        }
                    }

                }
            }

            // A current room id of 0 means the player has not entered any room yet, so only room 1
            // can be pressed. On a fresh floor, room 1 is enabled and rooms 2 and up are disabled.
            if (MapListManager.Instance.s_playerState.GetNowRoomId == 0)
            {
                if (floorRoom.roomNum == 1)
                {
                    roomIconButtonArea.SetInteractive(true);
                }
                else
                {
                    roomIconButtonArea.SetInteractive(false);
                }
            }
            else
            {
                // Once the player is in a room, reachability from that room decides instead.
                RoomActive(floorRoom.roomNum);
            }
        }
        /// <summary>
        /// Enables the button when the room at index roomId in s_floorRoomList is nextroom1,
        /// nextroom2 or nextroom3 of the player's current room, and disables it otherwise. The
        /// current room is found by indexing s_floorRoomList with GetNowRoomId and matching that
        /// entry's roomId against Room.id, so the list indices must line up with the ids kept in
        /// s_playerState.
        /// </summary>
        public void RoomActive(int roomId)
        {
            //最初の部屋(１番)だったら
            if (MapListManager.Instance.s_playerState.GetNowRoomId == 0)
            {
                // Handles the start-of-floor case: this enables whichever room it is called on,
                // while Initialize limits that case to room 1.
                roomIconButtonArea.SetInteractive(true);
                return;
            }

            //いまいる部屋のRoomDataを取得する
            Room nowRoomData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetRoom().Find(x => x.id == MapListManager.Instance.s_floorRoomList[MapListManager.Instance.s_playerState.GetNowRoomId].roomId);

            // roomId is an index into s_floorRoomList (Initialize passes roomNum), while the
            // comparisons below use the entry's roomId field. For example, index 4 holding roomId
            // 27 is enabled when the current room's nextroom2 is 27.
            MapList.S_FloorRoomList roomdata = MapListManager.Instance.s_floorRoomList[roomId];

            //移動可能な部屋だったら
            if (roomdata.roomId == nowRoomData.nextroom3)
            {
                // Any of the three matches enables the button; the early return here and the
                // fall-through of the other two matches end the same way.
                roomIconButtonArea.SetInteractive(true);
                return;
            }
            else if (roomdata.roomId == nowRoomData.nextroom2)
            {
                roomIconButtonArea.SetInteractive(true);
            }
            else if (roomdata.roomId == nowRoomData.nextroom1)
            {
                roomIconButtonArea.SetInteractive(true);
            }
            else
            {
                // A room that is none of the three next rooms is disabled, including the room the
                // player is in unless that room lists itself.
                roomIconButtonArea.SetInteractive(false);
            }

        }


        /// <summary>
        /// Draws one of five event slots with a roll in [0, 100] (Unity's Random.value includes
        /// both 0 and 1) and stores the chosen event for roomnum through SetRoomEvent. The bands
        /// are (80, 100] for eventid5, (60, 80) for eventid4, (40, 60) for eventid3, (20, 40) for
        /// eventid2 and [0, 20) for eventid1, about 20 percent each. A Random.value of 0.73 gives a
        /// roll of 73 and picks eventid4.
        /// </summary>
        public static bool Probability5(Room roomData, int roomnum)
        {

            //乱数によって変わる
            var rand = UnityEngine.Random.value * 100;
            float max = 100;

            // The top band includes 100, so a Random.value of exactly 1 still lands here.
            if (rand <= max && 80f < rand)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid5);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);

                return true;
            }
            else if (rand < 80 && rand > 60f)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid4);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);

                return true;
            }
            else if (rand < 60 && rand > 40f)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid3);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);

                return true;
            }
            else if (rand < 40 && rand > 20f)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid2);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);

                return true;
            }
            else if (rand < 20 && rand >= 0f)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);

                return true;
            }

            // Reached only when the roll equals 80, 60, 40 or 20 exactly, since the comparisons on
            // both sides of those edges are strict; no event is stored then.
            return false;
        }

        /// <summary>
        /// Same draw over four slots in 25-point bands: (75, 100] for eventid4, (50, 75) for
        /// eventid3, (25, 50) for eventid2 and [0, 25) for eventid1. A roll of 30 picks eventid2.
        /// </summary>
        public static bool Probability4(Room roomData, int roomnum)
        {

            //乱数によって変わる
            var rand = UnityEngine.Random.value * 100;
            float max = 100;

            if (rand <= max && 75f < rand)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid4);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);

                return true;
            }
            else if (rand < 75 && rand > 50f)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid3);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);

                return true;
            }
            else if (rand < 50 && rand > 25f)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid2);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);

                return true;
            }
            else if (rand < 25 && rand >= 0f)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);

                return true;
            }

            // Reached only for a roll of exactly 75, 50 or 25, with no event stored.
            return false;
        }


        /// <summary>
        /// Three-slot draw with bands (66, 100] for eventid3, (33, 66) for eventid2 and [0, 33) for
        /// eventid1. The top band is 34 points wide against 33 for the others. A roll of 10 picks
        /// eventid1.
        /// </summary>
        public static bool Probability3(Room roomData, int roomnum)
        {
            //乱数によって変わる
            var rand = UnityEngine.Random.value * 100;
            float max = 100;

            if (rand <= max && 66f < rand)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid3);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);
                return true;
            }
            else if (rand < 66 && rand > 33f)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid2);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);
                return true;
            }
            else if (rand < 33 && rand >= 0f)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);
                return true;
            }
            // Only a roll of exactly 66 or 33 gets here.
            return false;
        }

        /// <summary>
        /// Two-slot draw split at 50: (50, 100] for eventid2 and [0, 50) for eventid1. A roll of
        /// exactly 50.0 matches neither band and returns false without storing an event.
        /// </summary>
        public static bool Probability2(Room roomData, int roomnum)
        {
            //乱数によって変わる
            var rand = UnityEngine.Random.value * 100;
            float max = 100;

            if (rand <= max && 50f < rand)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid2);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);
                return true;
            }
            else if (rand < 50 && rand >= 0f)
            {
                var eventData = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetEvent().Find(x => x.id == roomData.eventid1);

                //設定
                MapListManager.Instance.SetRoomEvent(eventData, roomnum);
                return true;
            }

            return false;
        }
        private void NextRoom(bool a)
        {
            roomIconButtonArea.SetInteractive(a);
        }

        /// <summary>
        /// Each call adds one more listener rather than replacing the previous one, so calling it
        /// twice runs both handlers. The null-conditional call inside the wrapper means a null
        /// method is registered without failing when the event fires.
        /// </summary>
        public void SetOnEnter(UnityEngine.Events.UnityAction method)
        {
            roomIconButtonArea.onEnter.AddListener(() => method?.Invoke());
        }
        /// <summary>
        /// Same pattern for the exit event: listeners accumulate, one per call.
        /// </summary>
        public void SetOnExit(UnityEngine.Events.UnityAction method)
        {
            roomIconButtonArea.onExit.AddListener(() => method?.Invoke());
        }
        /// <summary>
        /// Same pattern for clicks. Initialize does not touch these listeners, so re-initializing a
        /// room keeps the handlers already added.
        /// </summary>
        public void SetOnClick(UnityEngine.Events.UnityAction method)
        {
            roomIconButtonArea.onClick.AddListener(() => method?.Invoke());
        }

        /// <summary>
        /// ランダム配列を作成する
        /// </summary>
        /// <returns>ランダムになった配列</returns>
        /// <param name="max">配列の要素数</param>
        public int[] uniqRandAry(int max)
        {
            // Shuffles the numbers 1 to max by sorting on a fresh Guid per element, giving a
            // random permutation; max 4 may yield {3, 1, 4, 2}. A max of 0 gives an empty array,
            // and a negative max makes Enumerable.Range throw ArgumentOutOfRangeException.
            int[] _bases = Enumerable.Range(1, max).OrderBy(n => Guid.NewGuid()).ToArray();
            // The array already holds exactly max elements, so Take(max) copies all of them.
            int[] result = _bases.Take(max).ToArray();
            return result;
        }
        // Update is called once per frame

        private void Update()
        {

        }
    }
}
