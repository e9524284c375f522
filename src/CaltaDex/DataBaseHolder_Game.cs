/*
 * Loads the game's master tables once, on first start, through a LoadDatabase_Game component, and
 * indexes each table into a dictionary so rows can be fetched by key. Init must run before any
 * by-key getter, because the dictionaries stay null until it builds them. Integer-keyed tables are
 * indexed by id, while the font-setting and UI tables are indexed by taskname. The list getters go
 * back to the loader instead of the dictionaries, so they return whatever the loader currently
 * holds.
 */
using System.Collections.Generic;

using System.Linq;
using UnityEngine;

namespace CaltaDex
{
	public class DataBaseHolder_Game : SingletonMonoBehaviour<DataBaseHolder_Game>
	{
		#region field member

		/// <summary>
		/// Created lazily by Init on this same GameObject. Every list getter reads through it, so
		/// it is null until Init has run past the first-start check.
		/// </summary>
		LoadDatabase_Game loadDatabase_Game;

		/// <summary>
		/// Each dictionary maps a row's id to that row. A later Init replaces them wholesale rather
		/// than merging.
		/// </summary>
		Dictionary<int, CharaEvent> charaEventDic;
		Dictionary<int, Floor> floorDic;
		Dictionary<int, Enemy> enemyDic;
		Dictionary<int, EnemyAction> enemyActionDic;
		Dictionary<int, Event> eventDic;
		Dictionary<int, Item> itemDic;
		Dictionary<int, RewardSkill> rewardSkillDic;
		Dictionary<int, Room> roomDic;
		Dictionary<int, Skill> skillDic;
		Dictionary<int, G_Text> g_textDic;
		Dictionary<int, Treasure> treasureDic;
		/// <summary>
		/// Keyed by the row's taskname string, so these two tables are looked up by UI task name
		/// instead of a numeric id.
		/// </summary>
		Dictionary<string, G_FontSetting> g_fontSettingDic;
		Dictionary<string, G_Uigis> g_uigisDic;

		#endregion
		public void Init()
		{

			// 初回起動かチェック
			if( ! StatusManager.isFirstStart )
			{
				// Leaves all state untouched, including the loader and the dictionaries, when this
				// is not the first start.
				return;
			}

			// 注意：テーブルごとにファイルを作成しているため、同時に作業すると他ブランチからのマージ時に
			//　　　Databaseの項目の増減に合わせたソースを書いてあげなければならないため注意！

			if( loadDatabase_Game == null )
			{
				// Added only once, so a repeated Init reuses the existing loader instead of
				// stacking components.
				loadDatabase_Game = gameObject.AddComponent<LoadDatabase_Game>();
			}
			// SetUp has to run before the Get calls below, since they read the tables it prepares.
			loadDatabase_Game.SetUp();

			{
				// IDを使用してCharaEventの値を取得しやすくする
				charaEventDic = new Dictionary<int, CharaEvent>();
				// ToDictionary throws ArgumentException if two rows share an id. That aborts Init
				// before the later tables and DontDestroyOnLoad are reached.
				charaEventDic = loadDatabase_Game.Getcharaevent().ToDictionary(x => x.id );
			}
			{
				floorDic = new Dictionary<int, Floor>();
				floorDic = loadDatabase_Game.Getfloor().ToDictionary(x => x.id );
			}
			{
				enemyDic = new Dictionary<int, Enemy>();
				enemyDic = loadDatabase_Game.Getenemy().ToDictionary(x => x.id );
			}
			{
				enemyActionDic = new Dictionary<int, EnemyAction>();
				enemyActionDic = loadDatabase_Game.Getenemyaction().ToDictionary(x => x.id );
			}
			{
				eventDic = new Dictionary<int, Event>();
				eventDic = loadDatabase_Game.Getevent().ToDictionary(x => x.id );
			}
			{
				itemDic = new Dictionary<int, Item>();
				itemDic = loadDatabase_Game.Getitem().ToDictionary(x => x.id );
			}
			{
				rewardSkillDic = new Dictionary<int, RewardSkill>();
				rewardSkillDic = loadDatabase_Game.Getrewardskill().ToDictionary(x => x.id );
			}
			{
				roomDic = new Dictionary<int, Room>();
				roomDic = loadDatabase_Game.Getroom().ToDictionary(x => x.id );
			}
			{
				skillDic = new Dictionary<int, Skill>();
				skillDic = loadDatabase_Game.Getskill().ToDictionary(x => x.id );
			}
			{
				g_textDic = new Dictionary<int, G_Text>();
				g_textDic = loadDatabase_Game.Getg_text().ToDictionary(x => x.id );
			}
			{
				treasureDic = new Dictionary<int, Treasure>();
				treasureDic = loadDatabase_Game.Gettreasure().ToDictionary(x => x.id );
			}
			{
				g_fontSettingDic = new Dictionary<string, G_FontSetting>();
				g_fontSettingDic = loadDatabase_Game.Getg_fontsetting().ToDictionary(x => x.taskname );
			}
			{
				g_uigisDic = new Dictionary<string, G_Uigis>();
				g_uigisDic = loadDatabase_Game.Getg_uigis().ToDictionary(x => x.taskname );
			}
			// Keeps the holder, and with it the loader component and the dictionaries, alive
			// across scene loads.
			DontDestroyOnLoad(gameObject);
		}

		public List<CharaEvent> GetCharaEvent()
		{
			return loadDatabase_Game.Getcharaevent();
		}
		/// <summary>
		/// Returns null for an unknown id instead of throwing. The other by-id and by-task-name
		/// getters below follow the same pattern.
		/// </summary>
		public CharaEvent GetCharaEvent(int id)
		{
			CharaEvent unit = null;
			if( charaEventDic.ContainsKey(id))
			{
				unit = charaEventDic[id];
			}
			return unit;
		}
		public List<Floor> GetFloor()
		{
			return loadDatabase_Game.Getfloor();
		}
		public Floor GetFloor(int id)
		{
			Floor unit = null;
			if( floorDic.ContainsKey(id))
			{
				unit = floorDic[id];
			}
			return unit;
		}
		public List<Enemy> GetEnemy()
		{
			return loadDatabase_Game.Getenemy();
		}
		public Enemy GetEnemy(int id)
		{
			Enemy unit = null;
			if( enemyDic.ContainsKey(id))
			{
				unit = enemyDic[id];
			}
			return unit;
		}
		public List<EnemyAction> GetEnemyAction()
		{
			return loadDatabase_Game.Getenemyaction();
		}
		public EnemyAction GetEnemyAction(int id)
		{
			EnemyAction unit = null;
			if( enemyActionDic.ContainsKey(id))
			{
				unit = enemyActionDic[id];
			}
			return unit;
		}
		public List<Event> GetEvent()
		{
			return loadDatabase_Game.Getevent();
		}
		public Event GetEvent(int id)
		{
			Event unit = null;
			if( eventDic.ContainsKey(id))
			{
				unit = eventDic[id];
			}
			return unit;
		}
		public List<Item> GetItem()
		{
			return loadDatabase_Game.Getitem();
		}
		public Item GetItem(int id)
		{
			Item unit = null;
			if( itemDic.ContainsKey(id))
			{
				unit = itemDic[id];
			}
			return unit;
		}
		public List<RewardSkill> GetRewardSkill()
		{
			return loadDatabase_Game.Getrewardskill();
		}
		public RewardSkill GetRewardSkill(int id)
		{
			RewardSkill unit = null;
			if( rewardSkillDic.ContainsKey(id))
			{
				unit = rewardSkillDic[id];
			}
			return unit;
		}
		public List<Room> GetRoom()
		{
			return loadDatabase_Game.Getroom();
		}
		public Room GetRoom(int id)
		{
			Room unit = null;
			if( roomDic.ContainsKey(id))
			{
				unit = roomDic[id];
			}
			return unit;
		}
		public List<Skill> GetSkill()
		{
			return loadDatabase_Game.Getskill();
		}
		public Skill GetSkill(int id)
		{
			Skill unit = null;
			if( skillDic.ContainsKey(id))
			{
				unit = skillDic[id];
			}
			return unit;
		}
		public List<G_Text> GetG_Text()
		{
			return loadDatabase_Game.Getg_text();
		}
		public G_Text GetG_Text(int id)
		{
			G_Text unit = null;
			if( g_textDic.ContainsKey(id))
			{
				unit = g_textDic[id];
			}
			return unit;
		}
		public List<Treasure> GetTreasure()
		{
			return loadDatabase_Game.Gettreasure();
		}
		public Treasure GetTreasure(int id)
		{
			Treasure unit = null;
			if( treasureDic.ContainsKey(id))
			{
				unit = treasureDic[id];
			}
			return unit;
		}
        #region UI関連
        /// <summary>
        /// taskName must be non-null, because Dictionary.ContainsKey throws ArgumentNullException
        /// for a null key.
        /// </summary>
        public G_FontSetting GetG_FontSetting(string taskName)
		{
			G_FontSetting unit = null;
			if( g_fontSettingDic.ContainsKey(taskName))
			{
				unit = g_fontSettingDic[taskName];
			}
			return unit;
		}
		public G_Uigis GetG_Uigis(string taskName)
		{
			G_Uigis unit = null;
			if( g_uigisDic.ContainsKey(taskName))
			{
				unit = g_uigisDic[taskName];
			}
			return unit;
		}
        #endregion UI関連
	}

}
