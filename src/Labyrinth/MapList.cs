/*
 * Defines the game's record and state types: room, event, item and skill entries copied field by
 * field from CaltaDex database rows, a calendar and floor tracker, and battle stat holders for the
 * enemy and the player. Copy methods take one row, and some also take a count or position from the
 * caller. S_Date.SetNowFloorId and S_RoomEventList.SetS_EventData reach into the shared
 * MapListManager.Instance, either rebuilding its room and event lists or reading its progress
 * variables. S_EnemyData.SetBattleEnemyId reads the enemy table from the game database holder. The
 * stat classes keep buffs with countdown timers, and cached sums that need recomputing after their
 * parts change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Labyrinth
{
    /// <summary>
    /// Has no fields of its own and an empty constructor; it only groups the nested types, whose
    /// instances are created and held by their users.
    /// </summary>
    public class MapList
    {
        public MapList(){}

        /// <summary>
        /// A named integer value tagged with a group number. SetS_EventData looks entries up by
        /// variablename alone, so the group plays no part in that lookup. If two entries share a
        /// name, List.Find returns the first one in list order.
        /// </summary>
        public class D_VariableValue
        {
            public D_VariableValue(int _variablegroup, string _variablename, int _variablevalue)
            {
                this.variablegroup = _variablegroup;
                this.variablename = _variablename;
                this.variablevalue = _variablevalue;
            }

            public int variablegroup 
            {
                get;
                set;
            }

            public string variablename 
            {
                get;
                set;
            }

            public int variablevalue 
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Room record built from an CaltaDex.Room. It has the same fields and copy logic as
        /// S_FloorRoomList, so a change to one usually needs the same change in the other.
        /// </summary>
        public class D_FloorRoomList
        {
            /// <summary>
            /// Leaves the ints at 0 and the two strings at null until SetD_FloorRoom runs;
            /// S_FloorRoomList starts its strings at string.Empty instead.
            /// </summary>
            public D_FloorRoomList()
            {
            }

            public int roomId 
            {
                get;
                set;
            }

            public int roomNum 
            {
                get;
                set;
            }

            public int floorId 
            {
                get;
                set;
            }

            public string name 
            {
                get;
                set;
            }
            
            public string roomdisName 
            {
                get;
                set;
            }

            public int nextRoomId1
            {
                get;
                set;
            }

            public int nextRoomId2
            {
                get;
                set;
            }

            public int nextRoomId3
            {
                get;
                set;
            }

            /// <summary>
            /// roomNum comes from the num argument rather than from roomData, so the caller decides
            /// how rooms are numbered. The three next-room ids are copied as stored and are not
            /// checked against any room list here.
            /// </summary>
            public void SetD_FloorRoom(CaltaDex.Room roomData, int num)
            {
                this.roomId = roomData.id;
                this.roomNum = num;
                this.floorId = roomData.floorid;
                this.name = roomData.name;
                this.roomdisName = roomData.dispname;
                this.nextRoomId1 = roomData.nextroom1;
                this.nextRoomId2 = roomData.nextroom2;
                this.nextRoomId3 = roomData.nextroom3;
            }
        }


        /// <summary>
        /// Has the same shape as D_FloorRoomList, but its constructor gives every field a defined
        /// start value. Reading name or roomdisName before SetS_FloorRoom runs therefore yields an
        /// empty string, not null.
        /// </summary>
        public class S_FloorRoomList
        {
            public S_FloorRoomList()
            {
                this.roomId = 0;
                this.roomNum = 0;
                this.floorId = 0;
                this.name = string.Empty;
                this.roomdisName = string.Empty;
                this.nextRoomId1 = 0;
                this.nextRoomId2 = 0;
                this.nextRoomId3 = 0;
            }

            public int roomId 
            {
                get;
                set;
            }

            public int roomNum 
            {
                get;
                set;
            }

            public int floorId 
            {
                get;
                set;
            }

            public string name 
            {
                get;
                set;
            }
            
            public string roomdisName 
            {
                get;
                set;
            }

            public int nextRoomId1
            {
                get;
                set;
            }

            public int nextRoomId2
            {
                get;
                set;
            }

            public int nextRoomId3
            {
                get;
                set;
            }

            /// <summary>
            /// Overwrites every field, so a reused instance keeps nothing from an earlier room. As
            /// in the D_ variant, roomNum is supplied by the caller.
            /// </summary>
            public void SetS_FloorRoom(CaltaDex.Room roomData, int num)
            {
                this.roomId = roomData.id;
                this.roomNum = num;
                this.floorId = roomData.floorid;
                this.name = roomData.name;
                this.roomdisName = roomData.dispname;
                this.nextRoomId1 = roomData.nextroom1;
                this.nextRoomId2 = roomData.nextroom2;
                this.nextRoomId3 = roomData.nextroom3;
            }
        }

        /// <summary>
        /// One event entry for a room. Every field is a straight copy of the event row except icon,
        /// which SetS_EventData may take from a character event instead.
        /// </summary>
        public class S_RoomEventList
        {
            public S_RoomEventList()
            {
            }


            public int eventId
            {
                get;
                set;
            }

            public string icon
            {
                get;
                set;
            }

            public string infoimage
            {
                get;
                set;
            }

            public int textid
            {
                get;
                set;
            }

            public int charaid
            {
                get;
                set;
            }

            public int type
            {
                get;
                set;
            }


            /// <summary>
            /// Copies the event row. It then picks icon in one of two ways: for a non-character
            /// event (charaid 0) it uses the event's own icon. Otherwise it scans that character's
            /// events in table order and takes the icon of the first one whose clear variable in
            /// MapListManager.Instance.d_variableValue still holds 0. It reads the game database
            /// holder and the manager's variable list, so both must be loaded before this runs.
            /// </summary>
            public void SetS_EventData(CaltaDex.Event Data)
            {
                this.eventId = Data.id;
                this.infoimage = Data.infoimage;
                this.textid = Data.infotexid;
                this.type = Data.type;
                this.charaid = Data.charaid;

                //キャラクターイベント出ない場合（初回）
                if (this.charaid == 0)
                {
                    // Only in this branch is the event row's icon used; the character-event table
                    // is never consulted when charaid is 0.
                    this.icon = Data.icon;
                }
                //キャラクターイベントの場合（2回目以降）
                else
                {
                    //解放可能なキャラをすべて抽出
                    List<CaltaDex.CharaEvent> charaEvents = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetCharaEvent().FindAll((CaltaDex.CharaEvent x) =>
                    {
                        // Matches on charaId only. FindAll keeps the table's order, and that order
                        // decides which event wins in the loop below.
                        return x.charaId == Data.charaid;
                    });
                    //1キャラ数分検索
                    foreach(CaltaDex.CharaEvent control in charaEvents){
                        // List.Find returns null when no entry carries the event's clearvariable
                        // name. Every clearvariable reached here therefore needs a matching entry
                        // in d_variableValue before the next line reads variablevalue.
                        MapList.D_VariableValue p_varible = MapListManager.Instance.d_variableValue.Find((D_VariableValue x) => {return x.variablename == control.clearvariable;});
                        // The first event whose variable is still 0 supplies the icon, and the
                        // loop stops. For example, events A, B and C with values 1, 0 and 0 give
                        // B's icon. If every value is nonzero, or no event has this charaId, icon
                        // is never assigned and keeps its earlier value, which is null on a fresh
                        // instance.
                        if(p_varible.variablevalue == 0)
                        {
                            this.icon = control.icon;
                            break;
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// An item row together with the number held. The count lives in num and is not part of the
        /// database row.
        /// </summary>
        public class S_HaveItemList
        {
            public S_HaveItemList()
            {
                
            }

            public int id
            {
                set;get;
            }
            public string name
            {
                set;get;
            }
            public string icon
            {
                set;get;
            }
            public int consumable
            {
                set;get;
            }
            public int textid
            {
                set;get;
            }
            public int num
            {
                set;get;
            }

            /// <summary>
            /// Copies the item row's fields and takes num from the caller. Calling it again on the
            /// same instance replaces the count rather than adding to it.
            /// </summary>
            public void SetS_Item(CaltaDex.Item data,int _num)
            {
                this.id = data.id;
                this.name = data.name;
                this.icon = data.icon;
                this.consumable = data.consumable;
                this.textid = data.textid;
                this.num = _num;
            }
        }


        /// <summary>
        /// An owned skill plus a count, filled from an CaltaDex.Skill.
        /// </summary>
        public class S_HaveSkillList
        {
            public S_HaveSkillList()
            {
            }

            public int id
            {
                set;
                get;
            }
            public int typeid
            {
                set;
                get;
            }
            public string name
            {
                set;
                get;
            }
            public int level
            {
                set;
                get;
            }
            public int ap
            {
                set;
                get;
            }
            public string icon
            {
                set;
                get;
            }
            public int textid
            {
                set;
                get;
            }

            public int num
            {
                set;
                get;
            }

            /// <summary>
            /// Copies the skill row, including level and ap exactly as the row holds them, and
            /// stores _num as the count. A second call replaces every value, count included.
            /// </summary>
            public void SetS_Skill(CaltaDex.Skill data, int _num)
            {
                this.id = data.id;
                this.typeid = data.typeid;
                this.name = data.name;
                this.ap = data.ap;
                this.level = data.level;
                this.icon = data.icon;
                this.textid = data.textid;
                this.num = _num;
            }
        }

		/// <summary>
		/// Holds the id, character id and display name copied from one CaltaDex.CharaEvent by
		/// SetClearCharaEvent. Nothing else is derived.
		/// </summary>
		public class S_ClearCharaEvent
		{
			public S_ClearCharaEvent()
			{
			}

			public int id
			{
				set;
				get;
			}
			public int charaid
			{
				set;
				get;
			}
			public string displayName
			{
				set;
				get;
			}

			public void SetClearCharaEvent(CaltaDex.CharaEvent charaEvent)
			{
				this.id = charaEvent.id;
				this.charaid = charaEvent.charaId;
				this.displayName = charaEvent.displayName;
			}
		}

        /// <summary>
        /// Run-wide state. Date, time, turn, turn count, invasion id, approval rate and difficulty
        /// sit behind private properties and are reached only through the Get* properties and Set*
        /// methods. mapUpdate, battleEnemyId, debuffflg, nowFloorId and questclearid are public
        /// auto-properties, so other code can also write them directly.
        /// </summary>
        public class S_Date
        {
            /// <summary>
            /// Starts date, time and turn at 0, while Init starts date and turn at 1. An instance
            /// that never gets Init reports "0" from GetDateText.
            /// </summary>
            public S_Date()
            {
                this.dateValue = 0;
                this.timeValue = 0;
                this.turnValue = 0;
            }
            /// <summary>
            /// Within this class only the constructor and Init write dateValue; NextDay leaves it
            /// unchanged.
            /// </summary>
            private int dateValue
            {
                get;
                set;
            }

            private int timeValue
            {
                get;
                set;
            }

            private int turnValue
            {
                get;
                set;
            }

            private int countTurn
            {
                get;
                set;
            }

            private int nowInvasionId
            {
                get;
                set;
            }

            /// <summary>
            /// Kept between 0 and 100 by pulsApprovalRate, the only method here that raises it.
            /// Init puts it back to 0.
            /// </summary>
            private int approvalRate
            {
                get;
                set;
            }

            private int gamediffclty
            {
                get;
                set;
            }

            /// <summary>
            /// SetNowFloorId sets this to true. It goes back to false only through SetMapUpdate or
            /// the public setter, and GetMapUpdate reads it.
            /// </summary>
            public bool mapUpdate
            {
                get;
                set;
            }

            public int battleEnemyId
            {
                get;
                set;
            }

            public bool debuffflg
            {
                get;
                set;
            }

            public int nowFloorId
            {
                get;
                set;
            }

            public int questclearid
            {
                get;
                set;
            }

            public int GetQuestClearId
            {
                get
                {
                    return this.questclearid;
                }
            }

            public void SetQuestClearId(int _questclearid)
            {
                this.questclearid = _questclearid;
            }

            /// <summary>
            /// Starts a new run: date and turn at 1, and time, countTurn, approval and quest clear
            /// id at 0. Floor, invasion, difficulty, battle enemy, the debuff flag and mapUpdate
            /// keep their current values, so callers set those separately.
            /// </summary>
            public void Init()
            {
                this.dateValue = 1;
                this.timeValue = 0;
                this.turnValue = 1;
                this.countTurn = 0;
                this.approvalRate = 0;
                this.questclearid = 0;
            }

            public int GetDate
            {
                get
                {
                    return this.dateValue;
                }
            }

            public int GetTime
            {
                get
                {
                    return this.timeValue;
                }
            }

            public int GetTurn
            {
                get
                {
                    return this.turnValue;
                }
            }
            public int GetCountTurn
            {
                get
                {
                    return this.countTurn;
                }

            }

            public int GetnowInvasionId
            {
                get
                {
                    return this.nowInvasionId;
                }

            }

            public int GetNowFloorId
            {
                get
                {
                    return this.nowFloorId;
                }
            }

            public int GetBattleEnemyId
            {
                get
                {
                    return this.battleEnemyId;
                }

            }

            public int GetGameDiffculty
            {
                get
                {
                    return this.gamediffclty;
                }
                
            }

            public bool GetMapUpdate
            {
                get
                {
                    return this.mapUpdate;
                }
            }

            public bool GetDeBuffFlg
            {
                get
                {
                    return this.debuffflg;
                }
            }

            /// <summary>
            /// Plain decimal text of dateValue, for example 1 gives "1", with no padding or label.
            /// </summary>
            public string GetDateText
            {
                get
                {
                    return this.dateValue.ToString();
                }

            }

            public void SetDeBuffFlg(bool _debuffflg)
            {
                this.debuffflg = _debuffflg;
            }

            public void SetCountTurn(int _countTurn)
            {
                this.countTurn = _countTurn;
            }

            public void SetNowInvasion(int _nowInvasionId)
            {
                this.nowInvasionId = _nowInvasionId;
            }

            /// <summary>
            /// Switches the run to a new floor. It empties the shared room and event lists before
            /// SetRoomData refills them, so rooms and events from the previous floor do not mix
            /// with the new ones. It then puts the player at room id 0 and raises mapUpdate for
            /// readers of GetMapUpdate. All of this goes through MapListManager.Instance, which
            /// must exist before the call.
            /// </summary>
            public void SetNowFloorId(int _nowFloorId)
            {
                this.nowFloorId = _nowFloorId;
                //初回はフロアを受け取って部屋情報をセット
                if (MapListManager.Instance.s_floorRoomList == null)
                {
                    // Runs while s_floorRoomList is still null, ahead of the Count read below. The
                    // list this call fills is then cleared and filled again by the later
                    // SetRoomData call.
                    MapListManager.Instance.SetRoomData(_nowFloorId);
                }

                //部屋情報のクリア
                if (MapListManager.Instance.s_floorRoomList.Count != 0)
                {
                    // The Count test only skips clearing an already empty list; the outcome is the
                    // same either way.
                    MapListManager.Instance.s_floorRoomList.Clear();
                }

                //イベント情報のクリア
                if (MapListManager.Instance.s_roomEventList.Count != 0)
                {
                    // No branch in this method creates s_roomEventList, so it must already be
                    // non-null before the Count read.
                    MapListManager.Instance.s_roomEventList.Clear();
                }
                
                //新たに部屋情報のセット
                MapListManager.Instance.SetRoomData(_nowFloorId);
                
                //初期位置のセット
                MapListManager.Instance.s_playerState.SetNowRoomId(0);

                //アップデートのフラグを true に
                this.mapUpdate = true;
            }

            public void SetBattleEnemyId(int _battleEnemyId)
            {
                this.battleEnemyId = _battleEnemyId;
            }

            public void SetGameDiffculty(int _gamediffclty)
            {
                this.gamediffclty = _gamediffclty;
            }

            public void SetMapUpdate(bool _mapUpdate)
            {
                this.mapUpdate = _mapUpdate;
            }

            /// <summary>
            /// Raises approval by 5 while it is below 100 and caps the result at 100. For example,
            /// 97 becomes 102 and is then set to 100; at 100 nothing changes. No lower bound is
            /// checked, because this method only adds.
            /// </summary>
            public void pulsApprovalRate()
            {
                if(approvalRate < 100)
                {
                    approvalRate = approvalRate + 5;

                    if (approvalRate > 100)
                    {
                        approvalRate = 100;
                    }
                }
            }

            /// <summary>
            /// Adds one to timeValue and one to turnValue, with no wrap or upper limit. dateValue
            /// and countTurn are left unchanged.
            /// </summary>
            public void NextDay()
            {
                this.timeValue ++;
                this.turnValue ++;
            }
        }

        /// <summary>
        /// Holds a stage id and value. stageId can be written through SetStageId or straight
        /// through its public setter, and only SetStageId also runs SetStageOverLabel.
        /// </summary>
        public class S_StageList
        {
            public S_StageList()
            {
                this.stageId = 0;
                this.overLabel = string.Empty; 
            }

            public int stageId
            {
                get;
                set;
            }

            private string overLabel
            {
                get;set;
            }


            public int stageValue
            {
                get;
                set;
            }


            public int GetStageId
            {
                get
                {
                    return this.stageId;
                }

            }

            public void SetStageId(int _stageId)
            {
                this.stageId = _stageId;
                SetStageOverLabel(_stageId);
            }

            private void SetStageOverLabel(int stageId)
            {
            }

        }

        /// <summary>
        /// The enemy's battle state. SetBattleEnemyId loads the base stats from the enemy table,
        /// while buffs, debuffs, turn counters, poison, defence and the action cycle are per-battle
        /// and cleared by SetInitState. Every field is a public auto-property, so the clamps and
        /// countdowns apply only when the Set* methods are used.
        /// </summary>
        public class S_EnemyData
        {
            public S_EnemyData()
            {
            }

            public int atk
            {
                get;
                set;
            }
            public int def
            {
                get;
                set;
            }

            public int cri
            {
                get;
                set;
            }
            public int avo
            {
                get;
                set;
            }
            /// <summary>
            /// Reset to 0 by both SetBattleEnemyId and SetInitState; otherwise it is written only
            /// through SetChage.
            /// </summary>
            public int chage
            {
                get;
                set;
            }
            public int maxHp
            {
                get;
                set;
            }

            public int nowHp
            {
                get;
                set;
            }

            public int battleEnemyId
            {
                get;
                set;
            }

            public int enemyActionId
            {
                get;
                set;
            }
            public int nextActionId
            {
                get;
                set;
            }
            public int poisonturn
            {
                get;
                set;
            }

            public string winLabel
            {
                get;
                set;
            }
            public string loseLabel
            {
                get;
                set;
            }
            /// <summary>
            /// Paired with resistdebuffturn. SetResistDeBuffTurnTime clears it on the step where
            /// that counter reaches 0.
            /// </summary>
            public int resistdebuff
            {
                get;
                set;
            }

            public int resistdebuffturn
            {
                get;
                set;
            }
            public int defend
            {
                get;
                set;
            }
            public int isdefense
            {
                get;
                set;
            }

            public int battleTurn
            {
                get;
                set;
            }
            public int atkbuffturn
            {
                get;
                set;
            }
            public int defbuffturn
            {
                get;
                set;
            }

            public int atkdebuffturn
            {
                get;
                set;
            }
            public int defdebuffturn
            {
                get;
                set;
            }
            /// <summary>
            /// autoatk and autodef are running totals built up by SetAutoAtk and SetAutoDef. They
            /// are then folded into buffs or debuffs by the SetAuto*Buff methods.
            /// </summary>
            public int autoatk
            {
                get;
                set;
            }

            public int autodef
            {
                get;
                set;
            }
            /// <summary>
            /// A cached sum of buffatk and debuffatk. It changes only when SetBuffDeBuffAtk runs,
            /// so after any buff or debuff change it is out of date until that call.
            /// </summary>
            public int buffdebuffatk
            {
                get;
                set;
            }

            public int buffdebuffdef
            {
                get;
                set;
            }

            public int buffatk
            {
                get;
                set;
            }
            public float atkmagnification
            {
                get;
                set;
            }

            public int buffdef
            {
                get;
                set;
            }
            public float defmagnification
            {
                get;
                set;
            }

            public int debuffatk
            {
                get;
                set;
            }
            public int debuffdef
            {
                get;
                set;
            }
            public int numberatk
            {
                get;
                set;
            }
            public int ignoredef
            {
                get;
                set;
            }
            public int defendvalue
            {
                get;
                set;
            }
            public int ispoison
            {
                get;
                set;
            }

            public int GetMaxHp
            {
                get
                {
                    return this.maxHp; 
                }
            }

            public int GetNowHp
            {
                get
                {
                    return this.nowHp; ;
                }
            }

            public int GetAtk
            {
                get
                {
                    return this.atk; ;
                }
            }

            public int GetDef
            {
                get
                {
                    return this.def; ;
                }
            }

            public int GetAvo
            {
                get
                {
                    return this.avo; ;
                }
            }

            public int GetBuffAtkTurn
            {
                get
                {
                    return this.atkbuffturn; ;
                }
            }

            public int GetBuffDefTurn
            {
                get
                {
                    return this.defbuffturn; ;
                }
            }

            public int GetDeBuffAtkTurn
            {
                get
                {
                    return this.atkdebuffturn; ;
                }
            }

            public int GetDeBuffDefTurn
            {
                get
                {
                    return this.defdebuffturn; ;
                }
            }

            public int GetChage
            {
                get
                {
                    return this.chage; ;
                }
            }

            public int GetBattleEnemyId
            {
                get
                {
                    return this.battleEnemyId; ;
                }
            }

            public int GetEnemyActionId
            {
                get
                {
                    return this.enemyActionId;

                }
            }

            public int GetNextActionId
            {
                get
                {
                    return this.nextActionId;

                }
            }

            public int GetBattleTurn
            {
                get
                {
                    return this.battleTurn;

                }
            }
            public int GetBuffAtk
            {
                get
                {
                    return this.buffatk; ;
                }
            }

            public int GetBuffDef
            {
                get
                {
                    return this.buffdef; ;
                }
            }

            public int GetDeBuffAtk
            {
                get
                {
                    return this.debuffatk; ;
                }
            }

            public int GetDeBuffDef
            {
                get
                {
                    return this.debuffdef; ;
                }
            }
            public int GetAutoAtk
            {
                get
                {
                    return this.autoatk; ;
                }
            }

            public int GetAutoDef
            {
                get
                {
                    return this.autodef; ;
                }
            }

            public int GetBuffDeBuffAtk
            {
                get
                {
                    return this.buffdebuffatk; ;
                }
            }

            public int GetBuffDeBuffDef
            {
                get
                {
                    return this.buffdebuffdef; ;
                }
            }
            public int GetNumberAtk
            {
                get
                {
                    return this.numberatk;
                }

            }

            public int GetDefend
            {
                get
                {
                    return this.defend;
                }

            }

            public int GetIsDefense
            {
                get
                {
                    return this.isdefense;
                }

            }

            public int GetIgnoreDef
            {
                get
                {
                    return this.ignoredef;
                }

            }

            public int GetDefendValue
            {
                get
                {
                    return this.defendvalue;
                }

            }

            public int GetResistDeBuff
            {
                get
                {
                    return this.resistdebuff;
                }

            }

            public int GetResistDeBuffTurn
            {
                get
                {
                    return this.resistdebuffturn;
                }

            }
            public int GetIsPoison
            {
                get
                {
                    return this.ispoison;
                }

            }

            public float GetBuffAtkMagnification
            {
                get
                {
                    return this.atkmagnification;
                }

            }

            public float GetBuffDefMagnification
            {
                get
                {
                    return this.defmagnification;
                }

            }

            public int GetPoisonTurn
            {
                get
                {
                    return this.poisonturn;
                }
            }
            public string GetWinLabel
             {
                 get
                 {
                     return this.winLabel;
                 }

             }
            public string GetLoseLabel
            {
                get
                {
                    return this.loseLabel;
                }
            }



            /// <summary>
            /// Also refills nowHp to the new maximum, so calling it mid-battle heals the enemy
            /// fully. SetBattleEnemyId depends on this to start the enemy at full HP.
            /// </summary>
            public void SetMaxHp(int _maxHp)
            {
                this.maxHp = _maxHp;
                this.nowHp = _maxHp;
            }

            /// <summary>
            /// Clamps to the range 0 to maxHp, so maxHp must be set first. For example, with maxHp
            /// 30, passing 45 stores 30 and passing -5 stores 0.
            /// </summary>
            public void SetNowHp(int _nowHp)
            {
                this.nowHp = _nowHp;

                if(this.nowHp > maxHp)
                {
                    this.nowHp = maxHp;
                }

                if(this.nowHp < 0)
                {
                    this.nowHp = 0;
                }
            }

            public void SetAtk(int _atk)
            {
                this.atk = _atk;

            }

            public void SetDef(int _def)
            {
                this.def = _def;

            }

            public void SetAvo(int _avo)
            {
                this.avo = _avo;
             }

            public void SetBuffAtkTurn(int _atkbuffturn)
            {
                this.atkbuffturn = _atkbuffturn;
            }

            public void SetBuffDefTurn(int _defbuffturn)
            {
                this.defbuffturn = _defbuffturn;
            }

            public void SetDeBuffAtkTurn(int _atkdebuffturn)
            {
                this.atkdebuffturn = _atkdebuffturn;
            }

            public void SetDeBuffDefTurn(int _defdebuffturn)
            {
                this.defdebuffturn = _defdebuffturn;
            }

            /// <summary>
            /// Counts the attack buff down one turn and drops buffatk to 0 only on the step that
            /// lands exactly on 0. From 0 the counter goes to -1 and buffatk is not cleared, so
            /// this expects a buff that is still running.
            /// </summary>
            public void SetBuffAtkTurnTime()
            {
                this.atkbuffturn = this.atkbuffturn - 1;

                if (this.atkbuffturn == 0)
                {
                    this.buffatk = 0;
                }
            }

            /// <summary>
            /// Same countdown for defence: defbuffturn 1 becomes 0 and clears buffdef, while 3
            /// becomes 2 and keeps it.
            /// </summary>
            public void SetBuffDefTurnTime()
            {
                this.defbuffturn = this.defbuffturn - 1;

                if (this.defbuffturn == 0)
                {
                    this.buffdef = 0;
                }
            }

            public void SetDefend(int _defend)
            {
                this.defend = _defend;
            }

            public void SetPoisonTurn(int _poisonturn)
            {
                this.poisonturn = _poisonturn;
            }

            public void SetIgnoreDef(int _ignoredef)
            {
                this.ignoredef = _ignoredef;
            }

            public void SetIsDefense(int _isdefense)
            {
                this.isdefense = _isdefense;
            }

            public void SetIsPoison(int _ispoison)
            {
                this.ispoison = _ispoison;
            }

            public void SetBuffAtkMagnification(float _atkmagnification)
            {
                this.atkmagnification = _atkmagnification;
            }

            public void SetBuffDefMagnification(float _defmagnification)
            {
                this.defmagnification = _defmagnification;
            }

            public void SetDefendValue(int _defendvalue)
            {
                this.defendvalue = _defendvalue;
            }

            /// <summary>
            /// Same countdown for the attack debuff: debuffatk is zeroed only when atkdebuffturn
            /// steps down to exactly 0.
            /// </summary>
            public void SetDeBuffAtkTurnTime()
            {
                this.atkdebuffturn = this.atkdebuffturn - 1;

                if (this.atkdebuffturn == 0)
                {
                    this.debuffatk = 0;
                }
            }

            /// <summary>
            /// Same countdown for the defence debuff: debuffdef is zeroed only when defdebuffturn
            /// steps down to exactly 0.
            /// </summary>
            public void SetDeBuffDefTurnTime()
            {
                this.defdebuffturn = this.defdebuffturn - 1;

                if (this.defdebuffturn == 0)
                {
                    this.debuffdef = 0;
                }
            }

            public void SetBuffAtk(int _buffatk)
            {
                this.buffatk = _buffatk;
            }

            public void SetBuffDef(int _buffdef)
            {
                this.buffdef = _buffdef;
            }

            public void SetDeBuffatk(int _debuffatk)
            {
                this.debuffatk = _debuffatk;
            }

            public void SetDeBuffdef(int _debuffdef)
            {
                this.debuffdef = _debuffdef;
            }

            public void SetChage(int _chage)
            {
                this.chage = _chage;
            }

            public void SetEnemyActionId(int _enemyActionId)
            {
                this.enemyActionId = _enemyActionId;
            }

            public void SetNextActionId(int _nextActionId)
            {
                this.nextActionId = _nextActionId;
            }

            /// <summary>
            /// Adds to autoatk rather than replacing it, so repeated calls stack; SetInitState
            /// brings it back to 0.
            /// </summary>
            public void SetAutoAtk(int _autoatk)
            {
                this.autoatk = this.autoatk + _autoatk;
            }

            public void SetAutoDef(int _autodef)
            {
                this.autodef = this.autodef + _autodef;
            }

            /// <summary>
            /// Adds the accumulated autoatk to buffatk, and each call adds it again. For example,
            /// buffatk 2 with autoatk 3 gives 5, then 8 on a second call.
            /// </summary>
            public void SetAutoBuffAtk()
            {
                this.buffatk = this.buffatk + this.autoatk;
            }

            public void SetAutoBuffDef()
            {
                this.buffdef = this.buffdef + this.autodef;
            }

            /// <summary>
            /// Subtracts autoatk from debuffatk, so debuffs are held as negative amounts that
            /// SetBuffDeBuffAtk adds to the buff. For example, debuffatk 0 with autoatk 3 gives -3.
            /// </summary>
            public void SetAutoDeBuffAtk()
            {
                this.debuffatk = this.debuffatk - this.autoatk;
            }

            public void SetAutoDeBuffDef()
            {
                this.debuffdef = this.debuffdef - this.autodef;
            }
            /// <summary>
            /// Recomputes the net attack modifier. For example, buffatk 4 with debuffatk -3 gives
            /// 1.
            /// </summary>
            public void SetBuffDeBuffAtk()
            {
                this.buffdebuffatk = this.buffatk + this.debuffatk;
            }

            public void SetBuffDeBuffDef()
            {
                this.buffdebuffdef = this.buffdef + this.debuffdef;
            }

            /// <summary>
            /// Cycles the enemy action through 1 to 10, and nextActionId follows one step ahead.
            /// For example, at 9 the action becomes 10 and next becomes 11, which is then wrapped
            /// to 1. At 10 the action wraps to 1 and next becomes 2.
            /// </summary>
            public void SetPulsEnemyActionId()
            {
                // Values above 10 match neither branch and are left as they are, while 0 or below
                // simply step up by one.
                if (this.enemyActionId < 10)
                {
                    this.enemyActionId = this.enemyActionId + 1;
                    this.nextActionId = this.enemyActionId + 1;
                }else if (this.enemyActionId == 10)
                {
                    this.enemyActionId = 1;
                    this.nextActionId = 2;
                }
                
                if(this.nextActionId == 11)
                {
                    this.nextActionId = 1;
                }

            }

            public void SetBattleTurn(int _battleTurn)
            {
                this.battleTurn = _battleTurn;
            }

            /// <summary>
            /// Adds one battle turn. SetBattleEnemyId starts the count at 1, so two calls later it
            /// reads 3.
            /// </summary>
            public void SetPulsBattleTurn()
            {
                this.battleTurn = this.battleTurn + 1 ;
            }

            public void SetResistDeBuff(int _resistdebuff)
            {
                this.resistdebuff = _resistdebuff;
            }

            public void SetResistDeBuffTurn(int _resistdebuffturn)
            {
                this.resistdebuffturn = _resistdebuffturn;
            }

            /// <summary>
            /// Poison counts up, unlike the buff timers, which count down. Only SetPoisonTurn and
            /// SetInitState lower it.
            /// </summary>
            public void SetPoisonTurnPuls()
            {
                this.poisonturn = this.poisonturn + 1 ;
            }

            /// <summary>
            /// Same countdown as the buff timers: resistdebuff is cleared only on the step that
            /// lands exactly on 0.
            /// </summary>
            public void SetResistDeBuffTurnTime()
            {
                this.resistdebuffturn = this.resistdebuffturn - 1;

                if (this.resistdebuffturn == 0)
                {
                    this.resistdebuff = 0;
                }
            }

            /// <summary>
            /// Loads the enemy's base stats from the game database by id. It sets charge to 0,
            /// loads avo, fills HP through SetMaxHp, loads atk, def and both result labels, and
            /// sets the battle turn to 1. List.Find returns null when no enemy has the id, so the
            /// id must exist in the table before the data fields are read. Action ids, buffs and
            /// debuffs are left to SetInitState.
            /// </summary>
            public void SetBattleEnemyId(int _battleEnemyId)
            {
                this.battleEnemyId = _battleEnemyId;

                CaltaDex.Enemy data = SingletonMonoBehaviour<CaltaDex.DataBaseHolder_Game>.Instance.GetEnemy().Find((CaltaDex.Enemy x) =>
                {
                    return x.id == _battleEnemyId;
                });

                this.SetChage(0);

                this.SetAvo(data.avo);
                this.SetMaxHp(data.hp);
                this.SetAtk(data.atk);
                this.SetDef(data.def);
                this.SetWinLabel(data.label_win);
                this.SetLoseLabel(data.label_lose);
                this.SetBattleTurn(1);
            }

            public void SetWinLabel(string _winLabel)
            {
                this.winLabel = _winLabel;
            }

            public void SetLoseLabel(string _loseLabel)
            {
                this.loseLabel = _loseLabel;
            }

            public void SetNumberAtk(int _numberatk)
            {
                this.numberatk = _numberatk;
            }

            /// <summary>
            /// Subtracts one with no floor, so from 0 it goes to -1.
            /// </summary>
            public void SetMinusNumberAtk()
            {
                this.numberatk = this.numberatk - 1;
            }

            /// <summary>
            /// Clears the per-battle modifiers and leaves the base stats, HP, labels,
            /// battleEnemyId, enemyActionId and battleTurn. It also zeroes avo, so calling it after
            /// SetBattleEnemyId discards the avo just loaded. nextActionId restarts at 1 while
            /// enemyActionId is kept.
            /// </summary>
            public void SetInitState()
            {
                this.atkbuffturn = 0;
                this.defbuffturn = 0;
                this.atkdebuffturn = 0;
                this.defdebuffturn = 0;
                this.atkbuffturn = 0;
                this.defbuffturn = 0;
                this.defend = 0;
                this.poisonturn = 0;
                this.ignoredef = 0;
                this.isdefense = 0;
                this.ispoison = 0;
                this.atkmagnification = 0f;
                this.defmagnification = 0f;
                this.defendvalue = 0;
                this.atkdebuffturn = 0;
                this.defdebuffturn = 0;
                this.buffatk = 0;
                this.buffdef = 0;

                this.chage = 0;
                this.nextActionId = 1;
                this.autoatk = 0;
                this.autodef = 0;
                this.debuffatk = 0;
                this.debuffdef = 0;
                this.buffdebuffdef = 0;
                this.buffdebuffatk = 0;
                this.resistdebuff = 0;
                this.resistdebuffturn = 0;

                this.numberatk = 0;
                this.avo = 0;

            }
            

        }


        /// <summary>
        /// The player's lasting stats (HP, AP, food, chaos gauge, slots, resistances, reward
        /// skills, current room) and per-battle modifiers in one place. The *Update methods add a
        /// delta and clamp, while plain Set* methods assign without checks. Init restores the
        /// starting stats, and SetInitState clears only the battle part.
        /// </summary>
        public class S_PlayerState
        {
            /// <summary>
            /// Start values differ from Init in two places: here nowAp is 3 and def is 3, while
            /// Init uses 5 and 2.
            /// </summary>
            public S_PlayerState()
            {
                this.maxHp = 10;
                this.nowHp = 10;
                this.maxFood = 20;
                this.nowFood = 10;
                this.maxAp = 10;

                this.chage = 0;
                this.earnperturnAp = 3;
                this.nowAp = 3;
                this.atk = 10;
                this.def = 3;
                this.cri = 0;
                this.avo = 0;

                this.chaosGauge = 0;
                this.chaosGaugeMax = 100;

                this.maxSkillslot = 3;
                this.maxItemslot = 3;
            }

            public int maxHp
            {
                get;
                set;
            }
            public int nowHp
            {
                get;
                set;
            }
            public int maxAp
            {
                get;
                set;
            }
            public int nowAp
            {
                get;
                set;
            }

            /// <summary>
            /// Starts at 3 and is stored and read through GetearnperturnAp; no method in this class
            /// adds it to nowAp.
            /// </summary>
            public int earnperturnAp
            {
                get;
                set;
            }
            public int atkcounttoAp
            {
                get;
                set;
            }

            public int maxSkillslot
            {
                get;
                set;
            }

            public int maxItemslot
            {
                get;
                set;
            }

            public int chaosGaugeMax
            {
                get;
                set;
            }

            /// <summary>
            /// Kept within 0 to chaosGaugeMax only when written through SetChaosGaugeUpData;
            /// SetChaosGauge assigns it unchecked.
            /// </summary>
            public int chaosGauge
            {
                get;
                set;
            }

            public int atk
            {
                get;
                set;
            }

            /// <summary>
            /// A cached sum of atk and itematkbuff, recomputed only by SetAtkP. It is out of date
            /// after SetAtk, SetAtkUpdate or any item-buff change until SetAtkP runs.
            /// </summary>
            public int atkP
            {
                get;
                set;
            }


            public float atkmagnification
            {
                get;
                set;
            }

            public int def
            {
                get;
                set;
            }

            /// <summary>
            /// A cached sum of def and itemdefbuff, recomputed only by SetDefP.
            /// </summary>
            public int defP
            {
                get;
                set;
            }


            public float defmagnification
            {
                get;
                set;
            }

            public int cri
            {
                get;
                set;
            }
            public int avo
            {
                get;
                set;
            }

            public int chage
            {
                get;
                set;
            }

            public int defend
            {
                get;
                set;
            }

            public int defendvalue
            {
                get;
                set;
            }


            public int isdefense
            {
                get;
                set;
            }

            public int numberatk
            {
                get;
                set;
            }

            public int poisonturn
            {
                get;
                set;
            }
            public int atkbuffturn
            {
                get;
                set;
            }

            public int defbuffturn
            {
                get;
                set;
            }

            public int atkdebuffturn
            {
                get;
                set;
            }

            public int defdebuffturn
            {
                get;
                set;
            }
            public int buffatk
            {
                get;
                set;
            }

            public int buffdef
            {
                get;
                set;
            }
            public int debuffatk
            {
                get;
                set;
            }
            public int debuffdef
            {
                get;
                set;
            }


            public int maxFood
            {
                get;
                set;
            }
            public int nowFood
            {
                get;
                set;
            }

            /// <summary>
            /// S_Date.SetNowFloorId sets this to 0 on every floor change, through
            /// MapListManager.Instance.s_playerState.
            /// </summary>
            public int nowRoomId
            {
                get;
                set;
            }

            //報酬で増えたスキル枠
            public int rewardSkill1
            {
                get;
                set;
            }

            public int rewardSkill2
            {
                get;
                set;
            }

            public int rewardSkill3
            {
                get;
                set;
            }

            public int treasureid
            {
                get;
                set;
            }

            public int antipoison
            {
                get;
                set;
            }

            public int antichaos
            {
                get;
                set;
            }

            public int antifood
            {
                get;
                set;
            }

            public int skillattackcount
            {
                get;
                set;
            }

            /// <summary>
            /// SetInitState resets isstunnturn but leaves isstunned as it was.
            /// </summary>
            public int isstunned
            {
                get;
                set;
            }

            public int isstunnturn
            {
                get;
                set;
            }

            public int ispoison
            {
                get;
                set;
            }

            public int ignoredef
            {
                get;
                set;
            }

            /// <summary>
            /// SetItemAtkBuff replaces this value and SetItemPulsAtkBuff adds to it. Neither Init
            /// nor SetInitState resets it.
            /// </summary>
            public int itematkbuff
            {
                get;
                set;
            }

            public int itemdefbuff
            {
                get;
                set;
            }

            public int buffdebuffatk
            {
                get;
                set;
            }

            public int buffdebuffdef
            {
                get;
                set;
            }

            public int nowuseskill
            {
                get;
                set;
            }

            /// <summary>
            /// Assigns raw values with none of the clamps used elsewhere. For example, nowHp 15
            /// with maxHp 10 stays 15. It also zeroes avo and leaves every other field alone.
            /// </summary>
            public void DebugPlayerState(int _maxHp, int _nowHp, int _atk, int _def, int _maxFood, int _nowFood, int _nowAp)
            {
                this.maxHp = _maxHp;
                this.nowHp = _nowHp;
                this.atk = _atk;
                this.def = _def;
                this.maxFood = _maxFood;
                this.nowFood = _nowFood;
                this.nowAp = _nowAp;
                this.avo = 0;
            }

            /// <summary>
            /// Restores the starting HP, food, AP, attack stats, chaos gauge and slot counts.
            /// Buffs, poison, stun, item buffs, rewards, resistances and the current room are not
            /// touched.
            /// </summary>
            public void Init()
            {
                this.maxHp = 10;
                this.nowHp = 10;
                this.maxFood = 20;
                this.nowFood = 10;
                this.maxAp = 10;

                this.chage = 0;
                this.earnperturnAp = 3;
                this.nowAp = 5;
                this.atk = 10;
                this.def = 2;
                this.cri = 0;
                this.avo = 0;

                this.chaosGauge = 0;
                this.chaosGaugeMax = 100;

                this.maxSkillslot = 3;
                this.maxItemslot = 3;
            }

            public int GetNowRoomId
            {
                get
                {
                    return this.nowRoomId;
                }

            }

            public int GetMaxHp
            {
                get
                {
                    return this.maxHp;
                }

            }

            public int GetNowHp
            {
                get
                {
                    return this.nowHp; ;
                }
            }

            public int GetMaxAp
            {
                get
                {
                    return this.maxAp;
                }

            }

            public int GetNowAp
            {
                get
                {
                    return this.nowAp; ;
                }
            }

            public int GetearnperturnAp
            {
                get
                {
                    return this.earnperturnAp; ;
                }
            }

            public int GetChaosGaugeMax
            {
                get
                {
                    return this.chaosGaugeMax;
                }

            }

            public int GetChaosGauge
            {
                get
                {
                    return this.chaosGauge; ;
                }
            }

            public int GetMaxFood
            {
                get
                {
                    return this.maxFood;
                }

            }

            public int GetNowFood
            {
                get
                {
                    return this.nowFood; ;
                }
            }
            public int GetAtk
            {
                get
                {
                    return this.atk; ;
                }
            }

            public int GetAtkP
            {
                get
                {
                    return this.atkP; ;
                }
            }
            public float GetBuffAtkMagnification
            {
                get
                {
                    return this.atkmagnification;
                }

            }

            public int GetDef
            {
                get
                {
                    return this.def;
                }

            }

            public int GetDefP
            {
                get
                {
                    return this.defP;
                }

            }

            public float GetBuffDefMagnification
            {
                get
                {
                    return this.defmagnification;
                }

            }

            public int GetCri
            {
                get
                {
                    return this.cri;
                }

            }
            public int GetAvo
            {
                get
                {
                    return this.avo;
                }

            }

            public int GetatkcounttoAp
            {
                get
                {
                    return this.atkcounttoAp;
                }

            }

            public int GetPoisonTurn
            {
                get
                {
                    return this.poisonturn;
                }
            }

            public int GetNumberAtk
            {
                get
                {
                    return this.numberatk;
                }

            }

            public int GetBuffAtk
            {
                get
                {
                    return this.buffatk; ;
                }
            }

            public int GetBuffDef
            {
                get
                {
                    return this.buffdef; ;
                }
            }

            public int GetDeBuffAtk
            {
                get
                {
                    return this.debuffatk; ;
                }
            }

            public int GetDeBuffDef
            {
                get
                {
                    return this.debuffdef; ;
                }
            }


            public int GetDefend
            {
                get
                {
                    return this.defend;
                }

            }

            public int GetDefendValue
            {
                get
                {
                    return this.defendvalue;
                }

            }

            public int GetChage
            {
                get
                {
                    return this.chage;
                }

            }

            public int GetBuffAtkTurn
            {
                get
                {
                    return this.atkbuffturn; ;
                }
            }

            public int GetBuffDefTurn
            {
                get
                {
                    return this.defbuffturn; ;
                }
            }

            public int GetDeBuffAtkTurn
            {
                get
                {
                    return this.atkdebuffturn; ;
                }
            }

            public int GetDeBuffDefTurn
            {
                get
                {
                    return this.defdebuffturn; ;
                }
            }

            public int GetRewardSkill1
            {
                get
                {
                    return this.rewardSkill1;
                }
            }

            public int GetRewardSkill2
            {
                get
                {
                    return this.rewardSkill2;
                }
            }

            public int GetRewardSkill3
            {
                get
                {
                    return this.rewardSkill3;
                }
            }

            public int GetAntiPoison
            {
                get
                {
                    return this.antipoison;
                }

            }

            public int GetAntiChaos
            {
                get
                {
                    return this.antichaos;
                }

            }

            public int GetAntiFood
            {
                get
                {
                    return this.antifood;
                }

            }


            public int GetIsStunned
            {
                get
                {
                    return this.isstunned;
                }

            }

            public int GetIsStunnTurn
            {
                get
                {
                    return this.isstunnturn;
                }

            }

            public int GetIsPoison
            {
                get
                {
                    return this.ispoison;
                }

            }
            public int GetIsDefense
            {
                get
                {
                    return this.isdefense;
                }

            }

            public int GetIgnoreDef
            {
                get
                {
                    return this.ignoredef;
                }

            }

            public int GetMaxSkillSlot
            {
                get
                {
                    return this.maxSkillslot;
                }
            }

            public int GetMaxItemSlot
            {
                get
                {
                    return this.maxItemslot;
                }
            }

            public int GetItemAtkBuff
            {
                get
                {
                    return this.itematkbuff;
                }

            }

            public int GetItemDefBuff
            {
                get
                {
                    return this.itemdefbuff;
                }

            }

            public int GetSkillAttackCount
            {
                get
                {
                    return this.skillattackcount;
                }

            }

            public int GetBuffDeBuffAtk
            {
                get
                {
                    return this.buffdebuffatk; ;
                }
            }

            public int GetBuffDeBuffDef
            {
                get
                {
                    return this.buffdebuffdef; ;
                }
            }


            public int GetTreasureId
            {
                get
                {
                    return this.treasureid;
                }

            }

            public int GetNowUseSkill
            {
                get
                {
                    return this.nowuseskill;
                }

            }

            /// <summary>
            /// Assigns without trimming nowHp, unlike the enemy's SetMaxHp, so nowHp can sit above
            /// the new maximum until the next SetNowHp or SetNowHpUpdate.
            /// </summary>
            public void SetMaxHp(int _maxHp)
            {
                this.maxHp = _maxHp;

            }

            /// <summary>
            /// Adds a delta and keeps the result at 1 or more. For example, 10 plus -15 gives 1.
            /// nowHp is not trimmed to the new maximum.
            /// </summary>
            public void SetMaxHpUpdate(int _maxHp)
            {
                this.maxHp = this.maxHp + _maxHp;

                if (this.maxHp < 1)
                {
                    this.maxHp = 1;
                }
            }

            /// <summary>
            /// Clamps to the range 0 to maxHp. For example, with maxHp 10, passing 12 stores 10 and
            /// passing -3 stores 0.
            /// </summary>
            public void SetNowHp(int _nowHp)
            {
                this.nowHp = _nowHp;

                if (this.nowHp > maxHp)
                {
                    this.nowHp = maxHp;
                }

                if (this.nowHp < 0)
                {
                    this.nowHp = 0;
                }

            }

            /// <summary>
            /// Adds a delta and clamps to the range 0 to maxHp. For example, 8 plus 5 with maxHp 10
            /// gives 10, and 3 minus 7 gives 0.
            /// </summary>
            public void SetNowHpUpdate(int _nowHp)
            {
                this.nowHp = this.nowHp + _nowHp;

                if (this.nowHp > maxHp)
                {
                    this.nowHp = maxHp;
                }

                if (this.nowHp < 0)
                {
                    this.nowHp = 0;
                }
            }

            public void SetMaxAp(int _maxAp)
            {
                this.maxAp = _maxAp;

            }

            /// <summary>
            /// Clamps to the range 0 to maxAp, so maxAp must already hold its intended value.
            /// </summary>
            public void SetNowAp(int _nowAp)
            {
                this.nowAp = _nowAp;

                if (this.nowAp > maxAp)
                {
                    this.nowAp = maxAp;
                }

                if (this.nowAp < 0)
                {
                    this.nowAp = 0;
                }

            }

            /// <summary>
            /// Keeps the result at 0 or more, not 1. With maxAp at 0, every SetNowAp or
            /// SetNowApUpdate stores 0.
            /// </summary>
            public void SetMaxApUpdate(int _maxAp)
            {
                this.maxAp = this.maxAp + _maxAp;

                if (this.maxAp < 0)
                {
                    this.maxAp = 0;
                }

            }

            /// <summary>
            /// Adds a delta and clamps to the range 0 to maxAp. For example, nowAp 3 plus 3 with
            /// maxAp 10 gives 6, and 9 plus 3 gives 10.
            /// </summary>
            public void SetNowApUpdate(int _nowAp)
            {
                this.nowAp = this.nowAp + _nowAp;

                if (this.nowAp > maxAp)
                {
                    this.nowAp = maxAp;
                }

                if (this.nowAp < 0)
                {
                    this.nowAp = 0;
                }

            }

            //行動力の１ターン増減
            public void SetearnperturnAp(int _earnperturnAp)
            {
                this.earnperturnAp = _earnperturnAp;

            }

            public void SetatkcounttoAp(int _atkcounttoAp)
            {
                this.atkcounttoAp = _atkcounttoAp;

            }

            /// <summary>
            /// Subtracts with no clamp, unlike SetNowApUpdate. For example, nowAp 2 minus 3 leaves
            /// -1.
            /// </summary>
            public void SetConsumptionNowAp(int _nowAp)
            {
                this.nowAp = this.nowAp - _nowAp;
            }

            public void SetMaxFood(int _maxFood)
            {
                this.maxFood = _maxFood;

            }

            /// <summary>
            /// Adds a delta and keeps the result at 0 or more. nowFood is not trimmed to the new
            /// maximum.
            /// </summary>
            public void SetMaxFoodUpdate(int _maxFood)
            {
                this.maxFood = this.maxFood + _maxFood;

                if (this.maxFood < 0)
                {
                    this.maxFood = 0;
                }

            }

            /// <summary>
            /// Clamps to the range 0 to maxFood.
            /// </summary>
            public void SetNowFood(int _nowFood)
            {
                this.nowFood = _nowFood;

                if (this.nowFood > this.maxFood)
                {
                    this.nowFood = this.maxFood;
                }

                if (this.nowFood < 0)
                {
                    this.nowFood = 0;
                }

            }

            /// <summary>
            /// Checks the lower bound before the upper one, the reverse of SetNowFood; the result
            /// is the same while maxFood is 0 or more. For example, 18 plus 5 with maxFood 20 gives
            /// 20.
            /// </summary>
            public void SetNowFoodUpdate(int _nowFood)
            {
                this.nowFood = this.nowFood + _nowFood;

                if (this.nowFood < 0)
                {
                    this.nowFood = 0;
                }

                if (this.nowFood > maxFood)
                {
                    this.nowFood = maxFood;
                }

            }

            public void SetDefend(int _defend)
            {
                this.defend = _defend;

            }

            public void SetChage(int _chage)
            {
                this.chage = _chage;

            }

            public void SetAtk(int _atk)
            {
                this.atk = _atk;

            }

            /// <summary>
            /// For example, atk 10 with itematkbuff 4 gives atkP 14. It must be called again after
            /// either part changes.
            /// </summary>
            public void SetAtkP()
            {
                this.atkP = this.atk + this.itematkbuff;
            }


            public void SetDef(int _def)
            {
                this.def = _def;

            }

            /// <summary>
            /// The same cached sum for defence: def plus itemdefbuff.
            /// </summary>
            public void SetDefP()
            {
                this.defP = this.def + this.itemdefbuff;
            }

            public void SetChaosGaugeMax(int _chaosGaugeMax)
            {
                this.chaosGaugeMax = _chaosGaugeMax;

            }

            /// <summary>
            /// Assigns with no range check; SetChaosGaugeUpData is the clamped path.
            /// </summary>
            public void SetChaosGauge(int _chaosGauge)
            {
                this.chaosGauge = _chaosGauge;

            }

            /// <summary>
            /// Assigns rather than adds, so callers pass the new total, then clamps to the range 0
            /// to chaosGaugeMax. For example, with a max of 100, passing 120 stores 100 and passing
            /// -10 stores 0.
            /// </summary>
            public void SetChaosGaugeUpData(int _chaosGauge)
            {
                this.chaosGauge = _chaosGauge;

                if (this.chaosGauge < 0)
                {
                    this.chaosGauge = 0;
                }

                if (this.chaosGauge > this.chaosGaugeMax)
                {
                    this.chaosGauge = this.chaosGaugeMax;
                }

            }


            public void SetBuffAtkTurn(int _atkbuffturn)
            {
                this.atkbuffturn = _atkbuffturn;
            }


            public void SetBuffDefTurn(int _defbuffturn)
            {
                this.defbuffturn = _defbuffturn;
            }


            public void SetDeBuffAtkTurn(int _atkdebuffturn)
            {
                this.atkdebuffturn = _atkdebuffturn;
            }


            public void SetDeBuffDefTurn(int _defdebuffturn)
            {
                this.defdebuffturn = _defdebuffturn;
            }


			/// <summary>
			/// Same countdown rule as the enemy's. For example, atkbuffturn 2 becomes 1 and keeps
			/// buffatk, while 1 becomes 0 and clears it. Starting from 0 the counter goes to -1
			/// without clearing.
			/// </summary>
			public void SetBuffAtkTurnTime()
            {
                this.atkbuffturn = this.atkbuffturn - 1;

                if (this.atkbuffturn == 0)
                {
                    this.buffatk = 0;
                }
            }

            public void SetBuffDefTurnTime()
            {
                this.defbuffturn = this.defbuffturn - 1;

                if (this.defbuffturn == 0)
                {
                    this.buffdef = 0;
                }
            }


            /// <summary>
            /// The debuff countdown: debuffatk is zeroed only on the step where atkdebuffturn lands
            /// exactly on 0.
            /// </summary>
            public void SetDeBuffAtkTurnTime()
            {
                this.atkdebuffturn = this.atkdebuffturn - 1;

                if (this.atkdebuffturn == 0)
                {
                    this.debuffatk = 0;
                }
            }

            public void SetDeBuffDefTurnTime()
            {
                this.defdebuffturn = this.defdebuffturn - 1;

                if (this.defdebuffturn == 0)
                {
                    this.debuffdef = 0;
                }
            }

            /// <summary>
            /// Adds a delta and keeps atk at 1 or more. For example, 10 plus -12 gives 1. atkP is
            /// not refreshed.
            /// </summary>
            public void SetAtkUpdate(int _atk)
            {
                this.atk = this.atk + _atk;

                if (this.atk < 1)
                {
                    this.atk = 1;
                }

            }


            /// <summary>
            /// Adds a delta and keeps def at 1 or more. defP is not refreshed.
            /// </summary>
            public void SetDefUpdate(int _def)
            {
                this.def = this.def + _def;

                if (this.def < 1)
                {
                    this.def = 1;
                }
            }


            /// <summary>
            /// Keeps the result at 1 or more. After any call through here, cri is at least 1,
            /// whereas the constructor and SetCri can leave it at 0.
            /// </summary>
            public void SetCriUpdate(int _cri)
            {
                this.cri = this.cri + _cri;

                if (this.cri < 1)
                {
                    this.cri = 1;
                }
            }

            /// <summary>
            /// Adds a delta and keeps avo at 0 or more. SetInitState later zeroes it regardless.
            /// </summary>
            public void SetAvoUpdate(int _avo)
            {
                this.avo = this.avo + _avo;

                if (this.avo < 0)
                {
                    this.avo = 0;
                }
            }


            public void SetCri(int _cri)
            {
                this.cri = _cri;

            }

            public void SetAvo(int _avo)
            {
                this.avo = _avo;

            }

            public void SetDefendValue(int _defendvalue)
            {
                this.defendvalue = _defendvalue;

            }


            public void SetItemAtkBuff(int _itematkbuff)
            {
                this.itematkbuff = _itematkbuff;

            }

            public void SetItemDefBuff(int _itemdefbuff)
            {
                this.itemdefbuff = _itemdefbuff;

            }

            /// <summary>
            /// Adds to the item attack buff. SetAtkP must run afterwards for atkP to include it.
            /// </summary>
            public void SetItemPulsAtkBuff(int _itematkbuff)
            {
                this.itematkbuff = this.itematkbuff + _itematkbuff;
            }

            public void SetItemPulsDefBuff(int _itemdefbuff)
            {
                this.itemdefbuff = this.itemdefbuff + _itemdefbuff;
            }

            /// <summary>
            /// The player's net attack modifier. For example, buffatk 2 with debuffatk -5 gives -3.
            /// </summary>
            public void SetBuffDeBuffAtk()
            {
                this.buffdebuffatk = this.buffatk + this.debuffatk;
            }

            public void SetBuffDeBuffDef()
            {
                this.buffdebuffdef = this.buffdef + this.debuffdef;
            }

            /// <summary>
            /// Adds a delta and clamps the slot count to the range 1 to 6. For example, 5 plus 3
            /// gives 6, and 3 minus 4 gives 1.
            /// </summary>
            public void MaxSkillSlotUpdata(int _maxSkillslot)
            {
                this.maxSkillslot = this.maxSkillslot + _maxSkillslot;

                if(this.maxSkillslot > 6)
                {
                    this.maxSkillslot = 6;
                }

                if(this.maxSkillslot < 1)
                {
                    this.maxSkillslot = 1;
                }
            }

            /// <summary>
            /// Same clamp to the range 1 to 6 for item slots.
            /// </summary>
            public void MaxItemSlotUpdata(int _maxItemslot)
            {
                this.maxItemslot = this.maxItemslot + _maxItemslot;

                if (this.maxItemslot > 6)
                {
                    this.maxItemslot = 6;
                }

                if (this.maxItemslot < 1)
                {
                    this.maxItemslot = 1;
                }
            }

            public void SetIsPoison(int _ispoison)
            {
                this.ispoison = _ispoison;

            }

            public void SetTreasureId(int _treasureid)
            {
                this.treasureid = _treasureid;

            }

            public void SetSkillAttackCountPuls()
            {
                this.skillattackcount = this.skillattackcount + 1;
            }

            public void SetSkillAttackCount(int _skillattackcount)
            {
                this.skillattackcount = _skillattackcount + 1;
            }

            //エナジースモック用
            public void SetMinusAvo()
            {
                // Lowers avo by one and stops at 0.
                this.avo = this.avo - 1;

                if (this.avo < 0)
                {
                    this.avo = 0;
                }
            }

            public void SetIsStunned(int _isstunned)
            {
                this.isstunned = _isstunned;

            }

            public void SetIsStunnTurn(int _isstunnturn)
            {
                this.isstunnturn = _isstunnturn;

            }

            public void SetPoisonTurn(int _poisonturn)
            {
                this.poisonturn = _poisonturn;

            }

            /// <summary>
            /// Counts poison turns up. SetPoisonTurn or SetInitState brings the count back down.
            /// </summary>
            public void SetPoisonTurnPuls()
            {
                this.poisonturn = this.poisonturn + 1;
            }

            public void SetNumberAtk(int _numberatk)
            {
                this.numberatk = _numberatk;

            }

            /// <summary>
            /// Subtracts the given amount with no floor, so the count can go below 0.
            /// </summary>
            public void SetMinusNumberAtk(int _numberatk)
            {
                this.numberatk = this.numberatk - _numberatk;

            }

            public void SetBuffAtk(int _buffatk)
            {
                this.buffatk = _buffatk;
            }

            public void SetBuffAtkMagnification(float _atkmagnification)
            {
                this.atkmagnification = _atkmagnification;
            }

            public void SetBuffDef(int _buffdef)
            {
                this.buffdef = _buffdef;

            }

            public void SetBuffDefMagnification(float _defmagnification)
            {
                this.defmagnification = _defmagnification;
            }

            public void SetDeBuffatk(int _debuffatk)
            {
                this.debuffatk = _debuffatk;

            }

            public void SetDeBuffdef(int _debuffdef)
            {
                this.debuffdef = _debuffdef;
            }

            public void SetMaxSkillSlot(int _maxSkillslot)
            {
                this.maxSkillslot = _maxSkillslot;
            }

            /// <summary>
            /// Adds one slot without the cap of 6 that MaxSkillSlotUpdata applies, so 6 becomes 7.
            /// </summary>
            public void AddMaxSkillSlot()
            {
                this.maxSkillslot = this.maxSkillslot + 1;
            }

            public void SetMaxItemSlot(int _maxItemslot)
            {
                this.maxItemslot = _maxItemslot;
            }

            /// <summary>
            /// Adds one item slot without the cap of 6 used by MaxItemSlotUpdata.
            /// </summary>
            public void AddMaxItemSlot()
            {
                this.maxItemslot = this.maxItemslot + 1;
            }

            public void SetNowUseSkill(int _nowuseskill)
            {
                this.nowuseskill = _nowuseskill;
            }

            /// <summary>
            /// Adds one. Neither Init nor SetInitState resets it; only SetNowUseSkill does.
            /// </summary>
            public void SetNowUseSkillPlus()
            {
                this.nowuseskill = this.nowuseskill + 1;
            }

            //耐性
            public void SetAntiPoison(int _antipoison)
            {
                this.antipoison = _antipoison;
            }

            public void SetAntiChaos(int _antichaos)
            {
                this.antichaos = _antichaos;
            }

            public void SetAntiFood(int _antifood)
            {
                this.antifood = _antifood;
            }


            public void SetIsDefense(int _isdefense)
            {
                this.isdefense = _isdefense;
            }

            public void SetIgnoreDef(int _ignoredef)
            {
                this.ignoredef = _ignoredef;
            }

            // Nothing in the battle reads a direct-damage flag, so no state is kept for it.
            public void SetCanEnemyDirectDamage()
            {
            }


            public void SetRewardSkill1(int _rewardSkill1)
            {
                this.rewardSkill1 = _rewardSkill1;
            }

            public void SetRewardSkill2(int _rewardSkill2)
            {
                this.rewardSkill2 = _rewardSkill2;
            }

            public void SetRewardSkill3(int _rewardSkill3)
            {
                this.rewardSkill3 = _rewardSkill3;
            }


            /// <summary>
            /// S_Date.SetNowFloorId calls this with 0 whenever the floor changes.
            /// </summary>
            public void SetNowRoomId(int _nowRoomId)
            {
                this.nowRoomId = _nowRoomId;
            }


            /// <summary>
            /// Clears the battle modifiers: buff and debuff values with their timers, poison, stun
            /// turns, defence state, skill attack count and charge. HP, AP, food, chaos gauge, base
            /// stats, item buffs, isstunned and nowuseskill are kept. avo is zeroed, so evasion
            /// gained through SetAvoUpdate does not carry into the next battle.
            /// </summary>
            public void SetInitState()
            {
                this.atkbuffturn = 0;
                this.defbuffturn = 0;
                this.atkdebuffturn = 0;
                this.defdebuffturn = 0;
                this.defend = 0;
                this.poisonturn = 0;
                this.ignoredef = 0;
                this.isdefense = 0;
                this.ispoison = 0;
                this.isstunnturn = 0;
                this.skillattackcount = 0;
                this.atkmagnification = 0f;
                this.defmagnification = 0f;
                this.defendvalue = 0;
                this.atkdebuffturn = 0;
                this.defdebuffturn = 0;
                this.debuffdef = 0;
                this.debuffatk = 0;
                this.buffatk = 0;
                this.buffdef = 0;
                this.chage = 0;
                this.debuffatk = 0;
                this.buffdebuffdef = 0;
                this.buffdebuffatk = 0;
                this.numberatk = 0;
                this.avo = 0;
            }

        }

        /// <summary>
        /// Holds a stage id and value, both set by the constructor.
        /// </summary>
        public class S_StageBg
        {
            public S_StageBg(int _stageId, int _stageValue)
            {
                this.stageId = _stageId;
                this.stageValue = _stageValue;
            }

            public string GetStegeBg
            {
                get
                {
                    string StageBg = string.Empty;
                    return StageBg;
                }
            }

            public int stageId
            {
                get;
                set;
            }

            public int stageValue
            {
                get;
                set;
            }
        }

        public class D_RewardSkill1
        {
            public D_RewardSkill1()
            {
            }

        }

        /// <summary>
        /// The same name and value pair as D_VariableValue, keyed by a status id instead of a group
        /// number.
        /// </summary>
        public class S_StatusVariable
        {
            public S_StatusVariable(int _statusId, string _variableName, int _variableValue)
            {
                this.statusId = _statusId;
                this.variableName = _variableName;
                this.variableValue = _variableValue;
            }

            public int statusId
            {
                get;
                set;
            }

            public string variableName
            {
                get;
                set;
            }

            public int variableValue
            {
                get;
                set;
            }
        }

    }
}
