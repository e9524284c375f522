/*
 * Holds the state of a labyrinth run in one lazily created instance. That state is the stage,
 * date, player and enemy data, plus int-keyed dictionaries for cleared character events, room
 * events, held items and skills, backgrounds, status variables and floor rooms. d_variableValue
 * mirrors named in-game variables parsed from GlobalManager's GetAllIngames. CharaEventData reads
 * those values to record cleared character events, and NextTurn runs that check before it
 * refreshes the values. SetSaveList swaps in the state held by a MapSaveList. The item and skill
 * methods fill the held lists under keys counted from 1 and capped by player slots, and SetItem
 * rebuilds item buffs from whatever is held.
 */
using System.Collections.Generic;
using CaltaDex;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Labyrinth
{
    public class MapListManager
    {
        static MapListManager instance = null;

        public MapListManager()
        {
            // Every collection starts empty, so the Add calls below work on a fresh instance until
            // SetSaveList replaces the references.
            d_variableValue = new List<MapList.D_VariableValue>();
            s_stageList = new MapList.S_StageList();
            s_date = new MapList.S_Date();
            s_playerState = new MapList.S_PlayerState();
            s_enemyData = new MapList.S_EnemyData();
            s_statusVariable = new Dictionary<int, MapList.S_StatusVariable>();
            s_clearCharaEvent = new Dictionary<int, MapList.S_ClearCharaEvent>();
            s_haveItemList = new Dictionary<int, MapList.S_HaveItemList>();
            s_haveSkillList = new Dictionary<int, MapList.S_HaveSkillList>();
            s_roomEventList = new Dictionary<int, MapList.S_RoomEventList>();
            s_floorRoomList = new Dictionary<int, MapList.S_FloorRoomList>();
            s_stagebg = new Dictionary<int, MapList.S_StageBg>();
        }

        #region public

        /// <summary>
        /// The first read creates the instance, and every later read returns that same object.
        /// </summary>
        public static MapListManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MapListManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Each entry stores a D_VariableValueSetState id telling which character-event column
        /// named it, the variable name, and its last parsed int value.
        /// </summary>
        public List<MapList.D_VariableValue> d_variableValue { get; private set; }//エリア踏んだら使う変数

        public MapList.S_Date s_date { get; private set; }
        public MapList.S_StageList s_stageList { get; private set; }
        public MapList.S_PlayerState s_playerState { get; private set; }
        public MapList.S_EnemyData s_enemyData { get; private set; }
        public Dictionary<int, MapList.S_ClearCharaEvent> s_clearCharaEvent { get; private set; }
        public Dictionary<int, MapList.S_RoomEventList> s_roomEventList { get; private set; }
        public Dictionary<int, MapList.S_HaveItemList> s_haveItemList { get; private set; }//マス目ごとのだけど使わない予定
        public Dictionary<int, MapList.S_HaveSkillList> s_haveSkillList { get; private set; }
        public Dictionary<int, MapList.S_StageBg> s_stagebg { get; private set; }
        public Dictionary<int, MapList.S_StatusVariable> s_statusVariable { get; private set; }
        public Dictionary<int, MapList.S_FloorRoomList> s_floorRoomList { get; private set; }

        #endregion //public

        #region セーブ用

        /// <summary>
        /// Nine members are replaced by the save's references; s_stagebg and s_statusVariable keep
        /// their current dictionaries.
        /// </summary>
        public void SetSaveList(MapSaveList mapSaveList)
        {
            s_date = mapSaveList.s_date;
            s_enemyData = mapSaveList.s_enemyData;
            s_stageList = mapSaveList.s_stageList;
            s_roomEventList = mapSaveList.s_roomEventList;
            s_haveItemList = mapSaveList.s_haveItemList;
            s_haveSkillList = mapSaveList.s_haveSkillList;
            s_playerState = mapSaveList.s_playerState;
            s_clearCharaEvent = mapSaveList.s_clearCharaEvent;
            s_floorRoomList = mapSaveList.s_floorRoomList;

            // Emptying the list makes SetD_VariableValue take its first-run branch, which rebuilds
            // the entries from the character-event table instead of updating stale ones.
            d_variableValue.Clear();
            SetD_VariableValue();
        }

        #endregion //セーブ用

        public void SetStageData(int stageId)
        {
            s_stageList.SetStageId(stageId);
        }

        /// <summary>
        /// Works in one of two modes: if entries already exist, only their values are re-read; if
        /// the list is empty, it is built from the character-event table. Every value goes through
        /// int.Parse, which throws on non-numeric text.
        /// </summary>
        public void SetD_VariableValue()
        {
            var allIngame = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            if(d_variableValue.Count > 0)//ゲーム再開時　ロード前使ったことないけど、エリア踏んだ時にロードしないで使ったら更新できる予定
            {
                foreach(var variablevalue in d_variableValue)
                {
                    variablevalue.variablevalue = int.Parse(allIngame[variablevalue.variablename]);
                }
            }
            else//ゲーム最初
            {
                d_variableValue.Clear();

                // Three passes follow, one each for dispvariable1, dispvariable2 and
                // clearvariable, where "0" means no variable. A row with dispvariable1 "A" and
                // clearvariable "B" adds (DispVariable1, "A", value) and (CharaEvent, "B", value).
                // A name used by several rows is added once per row.
                int id = (int)D_VariableValueSetState.DispVariable1;
                var charaEvent1 = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.dispvariable1 != "0");
                foreach (var charaevent in charaEvent1)
                {
                    string variablename = charaevent.dispvariable1;
                    int value = int.Parse(allIngame[variablename]);
                    var SetD_VariableValue = new MapList.D_VariableValue(id, variablename, value);
                    d_variableValue.Add(SetD_VariableValue);
                }

                id = (int)D_VariableValueSetState.DispVariable2;
                var charaEvent2 = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.dispvariable2 != "0");
                foreach (var charaevent in charaEvent2)
                {
                    string variablename = charaevent.dispvariable2;
                    int value = int.Parse(allIngame[variablename]);
                    var SetD_VariableValue = new MapList.D_VariableValue(id, variablename , value);
                    d_variableValue.Add(SetD_VariableValue);
                }

                id = (int)D_VariableValueSetState.CharaEvent;
                var charaEvent3 = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll(x => x.clearvariable != "0");
                foreach (var charaevent in charaEvent3)
                {
                    string variablename = charaevent.clearvariable;
                    int value = int.Parse(allIngame[variablename]);
                    var SetD_VariableValue = new MapList.D_VariableValue(id, variablename, value);
                    d_variableValue.Add(SetD_VariableValue);
                }
            }

        }

        #region CharaEvent関係

        /// <summary>
        /// For each character event it finds the first tracked variable named by its clearvariable.
        /// A value of 1 counts as cleared, and the event is recorded under its id.
        /// </summary>
        public void CharaEventData()//キャラとのシナリオ終わったら使う
        {
            var charaEvents = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetCharaEvent();
            MapList.S_ClearCharaEvent clearCharaEvent = new MapList.S_ClearCharaEvent();

            foreach (var charaevent in charaEvents)
            {
                var clearEvent = d_variableValue.Find(x => x.variablename == charaevent.clearvariable);
                if(clearEvent != null && clearEvent.variablevalue == 1)
                {
                    // The key check lets this run every turn without re-adding an event, since
                    // Dictionary.Add throws on a duplicate key.
                    if(!s_clearCharaEvent.ContainsKey(charaevent.id))
                    {
                        clearCharaEvent.SetClearCharaEvent(charaevent);
                        s_clearCharaEvent.Add(charaevent.id, clearCharaEvent);
                    }

                }
            }



        }

        /// <summary>
        /// Adds without a key check, so the event id must not already be recorded or Dictionary.Add
        /// throws.
        /// </summary>
        public void SetClearCharaEvent(CaltaDex.CharaEvent charaEvent)
        {
            MapList.S_ClearCharaEvent clearCharaEvent = new MapList.S_ClearCharaEvent();
            clearCharaEvent.SetClearCharaEvent(charaEvent);

            s_clearCharaEvent.Add(charaEvent.id, clearCharaEvent);
        }

        #endregion //キャライベント関係

        #region room

        /// <summary>
        /// Stores the event under the room number; a room that already has an event throws on Add.
        /// </summary>
        public void SetRoomEvent(CaltaDex.Event eventData, int roomnum)
        {
            CaltaDex.Event eventList = eventData;
            MapList.S_RoomEventList roomEventList = new MapList.S_RoomEventList();

            roomEventList.SetS_EventData(eventList);
            s_roomEventList.Add(roomnum, roomEventList);
        }


        #endregion

        #region have list

        /// <summary>
        /// The item is kept only while the count is below both the player's maxItemslot and
        /// MapItemState.MaxItem; otherwise it is silently dropped. The key is Count + 1, so with 2
        /// items held the new one goes under key 3.
        /// </summary>
        public void SetHaveItem(CaltaDex.Item data)
        {
            var item = data;
            MapList.S_HaveItemList haveitem = new MapList.S_HaveItemList();

            if (s_playerState.maxItemslot > s_haveItemList.Count && s_haveItemList.Count < (int)MapItemState.MaxItem)
            {
                int key = s_haveItemList.Count + 1;
                haveitem.SetS_Item(data, key);
                s_haveItemList.Add(key, haveitem);
            }
        }

        /// <summary>
        /// If a held skill shares the incoming typeid and is below MaxSkillLevel, it is replaced in
        /// the same slot by the table skill whose id is the held id plus the
        /// MapSkillState.Sklilllevel offset. In that case the passed skill serves only for its
        /// typeid. A held skill of that type already at max level blocks the add. With no skill of
        /// that type held, the skill is appended at Count + 1 if slots remain.
        /// </summary>
        public void SetHaveSkill(CaltaDex.Skill data)
        {
            var skill = data;
            MapList.S_HaveSkillList haveSkill = new MapList.S_HaveSkillList();
            bool sameId = false;
            bool samelevelUP = false;

            int key = s_haveSkillList.Count + 1;

            if(s_haveSkillList.Count != 0)
            {
                foreach (KeyValuePair<int, MapList.S_HaveSkillList> haveskill in s_haveSkillList)
                {
                    if (haveskill.Value.typeid == data.typeid)
                    {
                        if (haveskill.Value.level != (int)MapSkillState.MaxSkillLevel)
                        {
                            var skillData = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetSkill().Find(x => x.id == haveskill.Value.id + (int)MapSkillState.Sklilllevel);
                            haveSkill.SetS_Skill(skillData, haveskill.Key);
                            // The break right after this write ends the loop before the enumerator
                            // advances over the dictionary that was just changed.
                            s_haveSkillList[haveskill.Key] = haveSkill;

                            samelevelUP = true;
                            break;
                        }
                        sameId = true;
                        break;//1スキルしか所持できない
                    }
                }
            }

            // Only a typeid not already held reaches here, so at most one skill per type is kept.
            if (s_haveSkillList.Count < s_playerState.GetMaxSkillSlot && !samelevelUP && !sameId)
            {
                haveSkill.SetS_Skill(data, key);
                s_haveSkillList.Add(key, haveSkill);
            }
        }

        /// <summary>
        /// Unlike SetHaveSkill, this stores the passed skill itself, and only over a held skill of
        /// the same type with a lower level. sameId is set before the level test, so an equal or
        /// lower level is dropped, not appended. The slot cap comes from the maxSkillslot field.
        /// </summary>
        public void SetSkill(CaltaDex.Skill data)
        {
            var skill = data;
            MapList.S_HaveSkillList haveSkill = new MapList.S_HaveSkillList();
            bool sameId = false;
            bool samelevelUP = false;

            int key = s_haveSkillList.Count + 1;

            if (s_haveSkillList.Count != 0)
            {
                foreach (KeyValuePair<int, MapList.S_HaveSkillList> haveskill in s_haveSkillList)
                {
                    if (haveskill.Value.typeid == data.typeid)
                    {
                        sameId = true;
                        if (haveskill.Value.level < data.level)
                        {
                            haveSkill.SetS_Skill(data, haveskill.Key);
                            s_haveSkillList[haveskill.Key] = haveSkill;

                            samelevelUP = true;
                            break;
                        }
                    }
                }
            }

            if (s_haveSkillList.Count < s_playerState.maxSkillslot && !sameId && !samelevelUP)
            {
                haveSkill.SetS_Skill(data, key);
                s_haveSkillList.Add(key, haveSkill);
            }
        }

        /// <summary>
        /// Writes slot i directly, replacing or creating it with no slot-cap or type check.
        /// </summary>
        public void SetSkillSelect(int i , CaltaDex.Skill skill)
        {
            MapList.S_HaveSkillList haveSkill = new MapList.S_HaveSkillList();

            haveSkill.SetS_Skill(skill, i);
            s_haveSkillList[i] = haveSkill;
        }

        /// <summary>
        /// Looks up the skill by id. Any held skill of the same type is replaced at its key
        /// whatever its level; otherwise the skill goes at Count + 1 while slots remain.
        /// </summary>
        public void SetSkillSctipt(int i)
        {
            MapList.S_HaveSkillList setSkill = new MapList.S_HaveSkillList();
            var skill = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetSkill().Find(x => x.id == i);
            int nextNum = s_haveSkillList.Count;
            bool samelevelup = false;

            foreach (KeyValuePair<int, MapList.S_HaveSkillList> haveskill in s_haveSkillList)
            {
                if (haveskill.Value.typeid == skill.typeid)
                {
                    setSkill.SetS_Skill(skill, haveskill.Key);
                    s_haveSkillList[haveskill.Key] = setSkill;
                    samelevelup = true;
                    break;
                }
            }

            if (nextNum < s_playerState.GetMaxSkillSlot && !samelevelup)
            {
                setSkill.SetS_Skill(skill, nextNum + 1);
                // The indexer is used here instead of Add, so if key Count + 1 already exists
                // (keys {1,3} give Count 2 and key 3), it is overwritten instead of throwing.
                s_haveSkillList[nextNum + 1] = setSkill;
            }

        }

        /// <summary>
        /// Writes item slot i directly, with no cap check.
        /// </summary>
        public void SetItemSelect(int i , CaltaDex.Item item)
        {
            MapList.S_HaveItemList haveItem = new MapList.S_HaveItemList();

            haveItem.SetS_Item(item, i);
            s_haveItemList[i] = haveItem;
        }

        /// <summary>
        /// Appends the table item with id i at Count + 1 while under GetMaxItemSlot; unlike
        /// SetHaveItem, there is no MapItemState.MaxItem check.
        /// </summary>
        public void SetItemSctipt(int i)
        {
            MapList.S_HaveItemList item = new MapList.S_HaveItemList();
            var sceneitem = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetItem().Find(x => x.id == i);

            int nextnum = s_haveItemList.Count;
            if (nextnum < s_playerState.GetMaxItemSlot)
            {
                item.SetS_Item(sceneitem, nextnum + 1);
                s_haveItemList[nextnum + 1] = item;
            }

        }

        /// <summary>
        /// All six item effects are reset to neutral first, so each call rebuilds them from the
        /// current held list instead of stacking onto the last result.
        /// </summary>
        public void SetItem()
        {

            if(s_playerState.GetItemAtkBuff != (int)PlayerPulsPlsState.NoPulsPoint)
            {
                s_playerState.SetItemAtkBuff((int)PlayerPulsPlsState.NoPulsPoint);
            }
            if (s_playerState.GetItemDefBuff != (int)PlayerPulsPlsState.NoPulsPoint)
            {
                s_playerState.SetItemDefBuff((int)PlayerPulsPlsState.NoPulsPoint);
            }
            if(s_playerState.GetAntiPoison != (int)PlayerSpItemState.ItemDoNothing)
            {
                s_playerState.SetAntiPoison((int)PlayerSpItemState.ItemDoNothing);
            }
            if(s_playerState.GetAntiChaos != (int)PlayerSpItemState.ItemDoNothing)
            {
                s_playerState.SetAntiChaos((int)PlayerSpItemState.ItemDoNothing);
            }
            if(s_playerState.GetAntiFood != (int)PlayerSpItemState.ItemDoNothing)
            {
                s_playerState.SetAntiFood((int)PlayerSpItemState.ItemDoNothing);
            }
            if(s_playerState.GetatkcounttoAp != (int)PlayerSpItemState.ItemDoNothing)
            {
                s_playerState.SetatkcounttoAp((int)PlayerSpItemState.ItemDoNothing);
            }

            if (s_haveItemList.Count != (int)PlayerItemState.NoItem)
            {
                foreach (KeyValuePair<int, MapList.S_HaveItemList> item in s_haveItemList)
                {
                    var itemdata = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetItem().Find(x => x.id == item.Value.id);

                    // Healing or food items are skipped and add no passive effect.
                    if (itemdata.heal != (int)PlayerItemState.HealNone || itemdata.food != (int)PlayerItemState.FoodNone)
                    {
                        continue;
                    }

                    // Both the attack and the defence bonus take their amount from value1, so an
                    // item flagged for both adds value1 to each.
                    if (itemdata.atk != 0)
                    {
                        s_playerState.SetItemPulsAtkBuff(itemdata.value1);
                    }
                    if (itemdata.def != 0)
                    {
                        s_playerState.SetItemPulsDefBuff(itemdata.value1);
                    }
                    // Anti-effect flags are set, not summed, so the last held item in enumeration
                    // order that sets one decides it.
                    if (itemdata.antipoison != (int)PlayerSpItemState.ItemDoNothing)
                    {
                        s_playerState.SetAntiPoison(itemdata.antipoison);
                    }
                    if (itemdata.antichaos != (int)PlayerSpItemState.ItemDoNothing)
                    {
                        s_playerState.SetAntiChaos(itemdata.antichaos);
                    }
                    if (itemdata.antifood != (int)PlayerSpItemState.ItemDoNothing)
                    {
                        s_playerState.SetAntiFood(itemdata.antifood);
                    }

                    if(itemdata.atkcounttoap != (int)PlayerSpItemState.ItemDoNothing)
                    {
                        s_playerState.SetatkcounttoAp(itemdata.atkcounttoap);
                    }

                }
            }
        }

        #endregion //haveList

        #region flooreventdata

        /// <summary>
        /// Numbers the floor's rooms in table order from NextFloorRoom + 1. If NextFloorRoom is N
        /// and the floor has three rooms, the keys are N+1, N+2 and N+3. Running it again without
        /// clearing throws on the repeated keys.
        /// </summary>
        public void SetRoomData(int floorId)
        {
            // A restore from MapSaveList can leave this null, so it is recreated here.
            if (s_floorRoomList == null)
            {
                s_floorRoomList = new Dictionary<int, MapList.S_FloorRoomList>();
            }

            var roomlist = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetRoom();
            int countRoom = (int)MapFloorRoomState.NextFloorRoom;

            foreach (var r in roomlist)
            {
                if (r.floorid == floorId)
                {
                    countRoom++;

                    MapList.S_FloorRoomList roomState = new MapList.S_FloorRoomList();
                    roomState.SetS_FloorRoom(r, countRoom);
                    s_floorRoomList.Add(countRoom, roomState);
                }
            }
        }

        #endregion

        /// <summary>
        /// Cleared events are checked against the values from the previous refresh, so a variable
        /// set to 1 during this turn is only recorded by the next NextTurn.
        /// </summary>
        public void NextTurn()
        {
            CharaEventData();

            var allIngame = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            SetD_VariableValue();
            
        }

        public void SetData()
        {

        }

        public void GameListClear()
        {

        }
    }
}
