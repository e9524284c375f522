/*
 * A save snapshot of MapListManager that SetSaveList reads back. The constructor assigns each
 * member from the manager, so the dictionaries are shared with the manager, and later changes
 * through it show up here. s_floorRoomList is never assigned, so it stays null and a restore hands
 * the manager a null floor-room list. s_stageBg and s_statusVariable are captured here but are not
 * read back by SetSaveList.
 */
using CaltaDex;
using System.Collections.Generic;

namespace Labyrinth
{
    public class MapSaveList
    {
        public MapSaveList(MapListManager mapListManager)
        {
            s_date = mapListManager.s_date;
            s_stageList = mapListManager.s_stageList;
            s_stageBg = mapListManager.s_stagebg;
            s_enemyData = mapListManager.s_enemyData;
            s_clearCharaEvent = mapListManager.s_clearCharaEvent;
            s_roomEventList = mapListManager.s_roomEventList;
            s_haveItemList = mapListManager.s_haveItemList;
            s_haveSkillList = mapListManager.s_haveSkillList;
            s_playerState = mapListManager.s_playerState;
            s_statusVariable = mapListManager.s_statusVariable;
        }

        public MapList.S_Date s_date { get; private set; }
        public MapList.S_StageList s_stageList { get; private set; }
        public MapList.S_EnemyData s_enemyData { get; private set; }
        public Dictionary<int, MapList.S_ClearCharaEvent> s_clearCharaEvent { get; private set; }
        public MapList.S_PlayerState s_playerState { get; private set; }
        public Dictionary<int, MapList.S_HaveSkillList> s_haveSkillList { get; private set; }
        public Dictionary<int, MapList.S_HaveItemList> s_haveItemList { get; private set; }
        public Dictionary<int, MapList.S_RoomEventList> s_roomEventList { get; private set; }
        public Dictionary<int, MapList.S_StageBg> s_stageBg { get; private set; }
        public Dictionary<int, MapList.S_StatusVariable> s_statusVariable { get; private set; }
        public Dictionary<int, MapList.S_FloorRoomList> s_floorRoomList { get; private set; }
    }
}
