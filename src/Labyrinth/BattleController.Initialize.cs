/*
 * Prepares the battle screen before the first command is chosen: it resets the battle state held
 * by MapListManager, lays out icons, gauges and texts from the UI database, and sets the per-turn
 * AP gain from food and difficulty. It also attaches hover and click listeners to the skill, item,
 * enemy and enemy-action controls. The skill click handlers record each chosen skill in
 * selectSkillList, place its icon in the next action slot and spend AP at once. The decision and
 * cancel buttons hand off to CommandEnd and CommndCansel. The hover listeners read MapListManager
 * and the game database when the pointer enters, so they show the state at that moment, not the
 * state at setup.
 */
using System.Collections.Generic;
using CaltaDex;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace Labyrinth
{
	public partial class BattleController : CaltaDex.UIBaseObjectController
	{
		/// <summary>
		/// Builds the whole battle screen in one pass. Every listener here is attached with
		/// AddListener, so each call adds another copy of each handler to the same controls. Run it
		/// once for each set of controls, or one click would spend AP and fill action slots more
		/// than once. Most lookups index fixed positions in the serialized lists, so those lists
		/// must be at least as long as the highest index used below.
		/// </summary>
		public void Initialize()
		{
			// Both canvases render through the adventure system's main camera in ScreenSpaceCamera
			// mode, so the battle UI and its effects use the same camera as the rest of the scene.
			canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
			canvas.GetComponent<Canvas>().worldCamera =GameManager.Instance.AdvSystemCore.mainCamera;
			Effectcanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
			Effectcanvas.GetComponent<Canvas>().worldCamera =GameManager.Instance.AdvSystemCore.mainCamera;

			// Sets the display flag and the start flag before any data is touched; the display
			// flag is set again further down.
			StatusManager.isGameDisplay = true;
			startflag = true;
			// A battle always starts on turn 1. The turn is written only when it differs, and
			// either way it reads 1 when battleUiTextList[0] is filled later.
			if (MapListManager.Instance.s_enemyData.GetBattleTurn != 1)
			{
				MapListManager.Instance.s_enemyData.SetBattleTurn (1);
			}
			// Item state and attack and defence power are refreshed first, because stateTextList
			// shows GetAtkP and GetDefP further down.
			MapListManager.Instance.SetItem ();
			MapListManager.Instance.s_playerState.SetAtkP ();
			MapListManager.Instance.s_playerState.SetDefP ();

			// Both branches write the same pair, so every battle opens with current enemy action 1
			// and next action 2. With these values, Eaction2Obj shows action1 on hover and
			// Eaction1Obj shows action2.
			if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 0)
			{
				MapListManager.Instance.s_enemyData.SetEnemyActionId (1);
				MapListManager.Instance.s_enemyData.SetNextActionId (2);
			}
			else
			{
				MapListManager.Instance.s_enemyData.SetEnemyActionId (1);
				MapListManager.Instance.s_enemyData.SetNextActionId (2);
			}



			//battle_icon
			MapListManager.Instance.s_playerState.SetNumberAtk (0);
			// Attack counts for both sides and the player's current skill start at 0, so no count
			// is carried over from an earlier battle.
			MapListManager.Instance.s_enemyData.SetNumberAtk (0);
			MapListManager.Instance.s_playerState.SetNowUseSkill (0);
			
			// Player battle icons are set up from the database under battledirectoryName and start
			// hidden.
			foreach (CaltaDex.UI.ImageController image in battleIconList) 
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(image, battledirectoryName, image.name);
				image.SetActive(false);
			}

			// Enemy icons are set up from the database here, and their sprites and visibility are
			// assigned by index just below.
			foreach (CaltaDex.UI.ImageController image in EbattleIconList) 
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(image, battledirectoryName, image.name);
			}
			
			// EbattleIconList needs at least seven entries: index n takes sprite
			// battle_icon_(n+1), so index 0 gets battle_icon_1 and index 6 gets battle_icon_7. All
			// seven start hidden.
			EbattleIconList [0].SetupComponent ("battle/battle_icon_1");
			EbattleIconList [0].SetActive (false);
			EbattleIconList [1].SetupComponent ("battle/battle_icon_2");
			EbattleIconList [1].SetActive (false);
			EbattleIconList [2].SetupComponent ("battle/battle_icon_3");
			EbattleIconList [2].SetActive (false);
			EbattleIconList [3].SetupComponent ("battle/battle_icon_4");
			EbattleIconList [3].SetActive (false);
			EbattleIconList [4].SetupComponent ("battle/battle_icon_5");
			EbattleIconList [4].SetActive (false);
			EbattleIconList [5].SetupComponent ("battle/battle_icon_6");
			EbattleIconList [5].SetActive (false);
			EbattleIconList [6].SetupComponent ("battle/battle_icon_7");
			EbattleIconList [6].SetActive (false);
			
			//UIs
			DBUtility_Labyrinth.Instance.UISetupFromDB(windowEnemyActionBg, battledirectoryName, windowEnemyActionBg.name);
			//UITexts
			foreach(TextMeshProUGUI Text in windowEnemyActionTextList)
			{
				// Enemy action window texts take their layout from the database by object name.
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			// AP is reset to 4 at battle start, whatever it was before, and apTextList[0] and [1]
			// then show current and maximum AP.
			MapListManager.Instance.s_playerState.SetNowAp (4);
			foreach(TextMeshProUGUI Text in apTextList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			// apTextList[0] shows current AP and apTextList[1] shows maximum AP. The click
			// handlers below refresh [0] as AP is spent.
			apTextList [0].SetText(MapListManager.Instance.s_playerState.nowAp.ToString());
			apTextList [1].SetText(MapListManager.Instance.s_playerState.maxAp.ToString());

			//先にシステム的に回復するAP込でAP増加量の文字も更新しとく

			//空腹じゃない時は１回で３の回復量
			//空腹の時は１で回復量を計算
			if (MapListManager.Instance.s_playerState.GetNowFood <= 0 && MapListManager.Instance.s_date.GetGameDiffculty != 1) 
			{
				// Starving applies only when food is 0 or less and the difficulty is not 1, which
				// the info text shows as EASY. Food 0 on NORMAL (0) gives a gain of 1 in red. Food
				// 0 on EASY, or any positive food, takes the else branch and gives 3 in white.
				MapListManager.Instance.s_playerState.SetearnperturnAp (1);
				apTextList [2].SetText(MapListManager.Instance.s_playerState.GetearnperturnAp.ToString());
                // If the colour code fails to parse, the text keeps its current colour.
                Color color;
                string colorCode = "#ff0000";
                if (ColorUtility.TryParseHtmlString(colorCode, out color))
                {
                    apTextList[2].color = color;
                }
			} 
			else 
			{
				// Normal per-turn gain of 3. The colour is reset to white so a red value from an
				// earlier starving battle does not remain.
				MapListManager.Instance.s_playerState.SetearnperturnAp (3);
				apTextList [2].SetText(MapListManager.Instance.s_playerState.GetearnperturnAp.ToString());
                Color color;
                string colorCode = "#ffffff";
                if (ColorUtility.TryParseHtmlString(colorCode, out color))
                {
                    apTextList[2].color = color;
                }
			}
			//弾のオブジェクトをバトル終了時にClearするため
			loadedEffects = new Dictionary<string, GameObject>();


			// Set a second time; the value is the same as at the top of the method.
			StatusManager.isGameDisplay = true;
			
			//-------------------------------------------------------------------------------------------------------
	
			//コマンド選択用の辞書初期化
			selectSkillList = new Dictionary<int,int>();
			
			//スキル情報画面
			GameObject skillWindow = GameObject.Find ("InfoSkillWindow");
			// GameObject.Find only returns active objects, so both info windows must be active in
			// the scene when this runs. Both are hidden at once, and the hover lambdas below keep
			// the found references.
			GameObject itemWindow = GameObject.Find ("InfoItemWindow");

			skillWindow.SetActive (false);
			itemWindow.SetActive (false);
			
			//スキル数
			int skillsize = 0;
			
			//====================================================================以下スキル二次元配列生成処理===================================================================================
			foreach (CaltaDex.UI.ButtonController skillarea in skillAreaList)
			{
				// The uigis value looked up here is not read later in the loop.
				CaltaDex.G_Uigis uigis = DataBaseHolder_Game.Instance.GetG_Uigis (skillarea.name);

				// The buttons are set up with the extra arguments string.Empty and false, unlike
				// the item images below.
				DBUtility_Labyrinth.Instance.UISetupFromDB(skillarea, infodirectoryName, skillarea.name, string.Empty, false);
		
				//ループすれば渡される値が増えるので、それで増やす
				skillsize++;
				
				//skillsizeが有効な値(リスト内に情報がある)なら処理を行う
				if (MapListManager.Instance.s_haveSkillList.Count >= skillsize) 
				{
					// skillsize is raised before it is used, so the first button reads entry 1,
					// the second entry 2, and so on, provided Count is at least that number.
					// Because skill is declared inside the loop body, each lambda below keeps its
					// own entry. The foreach variable skillarea is likewise separate for each
					// pass.
					MapList.S_HaveSkillList skill = MapListManager.Instance.s_haveSkillList [skillsize];
					//アイコン画像を取得して初期化
					skillarea.SetupComponent (icondirectoryName + skill.icon);
					// スキルカーソルが合ったとき
					skillarea.onEnter.AddListener (() =>
					{
						//説明文
						G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == skill.textid;});
						// Info window layout: [0] name, [1] level, [2] description from G_Text,
						// matched on textid, and [3] AP cost. The text is looked up on each hover.
						infoSkillWindowList [0].SetText (skill.name);
						infoSkillWindowList [1].SetText (skill.level.ToString());
						infoSkillWindowList [3].SetText (skill.ap.ToString());

						infoSkillWindowList [2].SetText (text.message);
						
						skillWindow.SetActive (true);

					});
					
					
					//マウスカーソルが離れたとき
					skillarea.onExit.AddListener (() =>
					{
						// All four fields are cleared on exit, so the next hovered skill does not
						// show leftover text.
						infoSkillWindowList [0].SetText (string.Empty);
						infoSkillWindowList [1].SetText (string.Empty);
						infoSkillWindowList [3].SetText (string.Empty);
						infoSkillWindowList [2].SetText (string.Empty);
						
						skillWindow.SetActive (false);

					});
					//クリックしたとき
					skillarea.onClick.AddListener (() =>
					{
						//スタン中じゃなければ
						if(MapListManager.Instance.s_playerState.GetIsStunned != 1)
						{
							// The click re-reads the skill through skill.num when clicked, so the
							// AP check uses the current ap value, not the one captured at setup.
							MapList.S_HaveSkillList skilldata = MapListManager.Instance.s_haveSkillList [skill.num];

							//スキルを使えるAPの数が足りてるか調べる
							if (MapListManager.Instance.s_playerState.GetNowAp >= skilldata.ap) 
							{
								//直打撃活性化判定
								MapListManager.Instance.s_playerState.SetCanEnemyDirectDamage();
								//それぞれのスキルIDがプレイヤーが持ってるスキルと同じかどうか
								Skill skill2 = DataBaseHolder_Game.Instance.GetSkill().Find(delegate (CaltaDex.Skill x){return x.id == skill.id;});

								//スキル配置領域にスキルの画像を反映させる
								battleActionAreaList[selectSkillList.Count].SetupComponent(icondirectoryName + skill2.icon);
								// skilldatalintに現在のスキル数と選んだスキルを入れる
								selectSkillList.Add (selectSkillList.Count, skilldata.num);
								//使われたスキルの分のAP消費
								MapListManager.Instance.s_playerState.SetConsumptionNowAp(skilldata.ap);
								// AP is taken at selection time, not when the command ends, and
								// the display is refreshed right away from nowAp.
								apTextList [0].SetText(MapListManager.Instance.s_playerState.nowAp.ToString());
								//スキルが使われてる
								selectFlg = true;
								//スキルボタンを押せなくする
								skillarea.SetInteractive(false);

							}
							else 
							{
								// The notice says that AP is insufficient; no slot, AP or flag
								// changes in this case.
								DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName("APが不足しています");
							}
						}
						else 
						{
							// The notice says that skills cannot be used while stunned; a stun
							// value of 1 blocks every skill click.
							DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName("スタン状態のためスキルが使用できません");
						}
					});

				}
				//スキルボタンを実際に持ってるスキル数まで表示させる
				else if (skillsize <= MapListManager.Instance.s_playerState.GetMaxSkillSlot) 
				{
					// Buttons past the owned skills but within GetMaxSkillSlot show an empty-slot
					// icon and get no listeners. With 2 skills, a maximum of 4 and 6 buttons:
					// buttons 1 and 2 get skills, 3 and 4 show empty icons, and 5 and 6 are
					// hidden.
					skillarea.SetupComponent("icon/icon_skill_null");
				}
				//スキル数以上は置かない
				else 
				{
					// Buttons beyond the skill slot limit are hidden.
					skillarea.SetActive (false);
				}
			}
			//====================================================================以下FIT配列生成処理===================================================================================
			
			//アイテム数
			int itemsize = 0;

			// Item slots follow the same 1-based counting as skills. Items only get hover
			// listeners; there is no click handler here.
			foreach (CaltaDex.UI.ImageController itemarea in itemAreaList)
			{
				// As with skills, uigis is looked up but not read afterwards.
				CaltaDex.G_Uigis uigis = DataBaseHolder_Game.Instance.GetG_Uigis (itemarea.name);
				
				DBUtility_Labyrinth.Instance.UISetupFromDB(itemarea, infodirectoryName, itemarea.name);
		
				//ループすれば渡される値が増えるので、それで増やす
				itemsize++;

				// With an empty item list, control goes straight to the slot-limit branch at the
				// bottom.
				if (MapListManager.Instance.s_haveItemList.Count != 0) 
				{
					if (MapListManager.Instance.s_haveItemList.Count >= itemsize) 
					{
						//アイテム
						MapList.S_HaveItemList item = MapListManager.Instance.s_haveItemList [itemsize];
						
						// An entry that is null is treated as an empty slot and falls to the same
						// slot-limit check as a missing entry.
						if (item != null) 
						{
							//アイコン画像を取得して初期化
							itemarea.SetupComponent (icondirectoryName + item.icon);
		
							//-------------------------------------------------------
							// スキルカーソルが合ったとき
							itemarea.onEnter.AddListener (() =>
							{
								//説明文
								G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == item.textid;});
								// Item window layout: [0] name and [2] description from G_Text,
								// matched on textid. [1] is always left empty for items.
								infoItemWindowList [0].SetText (item.name);
								infoItemWindowList [1].SetText (string.Empty);
								infoItemWindowList [2].SetText (text.message);
								
								itemWindow.SetActive (true);

							});
							
							
							//マウスカーソルが離れたとき
							itemarea.onExit.AddListener (() =>
							{
								// All three fields are cleared on exit, matching what onEnter
								// filled.
								infoItemWindowList [0].SetText (string.Empty);
								infoItemWindowList [1].SetText (string.Empty);
								infoItemWindowList [2].SetText (string.Empty);

								itemWindow.SetActive (false);

							});
						} 
						//アイテムボタンを持てるアイテム数まで表示させる
						else if (itemsize <= MapListManager.Instance.s_playerState.GetMaxItemSlot)
						{
							// A null entry within GetMaxItemSlot shows the empty-slot icon.
							itemarea.SetupComponent("icon/icon_item_null");
						}
						//アイテム数以上は置かない
						else 
						{
							// A null entry beyond the slot limit is hidden.
							itemarea.SetActive (false);
						}
					} 
					else if (itemsize <= MapListManager.Instance.s_playerState.GetMaxItemSlot) 
					{
						// Slots past the item count but within GetMaxItemSlot show the empty icon.
						// With 1 item, a maximum of 3 and 5 images: image 1 gets the item, images
						// 2 and 3 are empty, and 4 and 5 are hidden.
						itemarea.SetupComponent("icon/icon_item_null");
					}
					else 
					{
						// Slots beyond the item slot limit are hidden.
						itemarea.SetActive (false);
					}
				} 
				else 
				{
					//アイテムボタンを持てるアイテム数まで表示させる
					if (itemsize <= MapListManager.Instance.s_playerState.GetMaxItemSlot) 
					{
						// With no items at all, every slot up to GetMaxItemSlot shows the empty
						// icon.
						itemarea.SetupComponent("icon/icon_item_null");
					}
					//アイテム数以上は置かない
					else 
					{
						// With no items, images beyond the item slot limit are hidden.
						itemarea.SetActive (false);
					}
				}
			}
			//-------------------------------------------------------
			//UITexts
			//-------------------------------------------------------
			foreach(TextMeshProUGUI Text in infoSkillWindowList)
			{
				// Layout for the info window texts comes after the hover listeners are attached.
				// This is fine because the listeners only run on later pointer events.
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			foreach(TextMeshProUGUI Text in infoItemWindowList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			foreach(TextMeshProUGUI Text in infoEnemyWindowList)
			{
				// The enemy and enemy-action window texts are styled here; EnameObj, Eaction1Obj
				// and Eaction2Obj fill them later.
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			foreach(TextMeshProUGUI Text in infoEnemyActionWindowList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}

			// Layout for the player HP texts.
			foreach (TextMeshProUGUI Text in hpTextList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB (Text, Text.name);
			}

			// hpTextList[0] is current HP and hpTextList[1] is maximum HP.
			hpTextList [0].SetText(MapListManager.Instance.s_playerState.GetNowHp.ToString());
			hpTextList [1].SetText(MapListManager.Instance.s_playerState.GetMaxHp.ToString());
			
			// Layout for the enemy HP texts; no value is written to them in this method.
			foreach(TextMeshProUGUI Text in enemyHpTextList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB (Text, Text.name);
			}
			
			// Layout for the battle UI texts filled just below.
			foreach(TextMeshProUGUI Text in battleUiTextList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			// Shows the turn number, which is 1 after the reset at the top.
			battleUiTextList[0].SetText(MapListManager.Instance.s_enemyData.GetBattleTurn.ToString());
			
			// enemyData is the table row whose id is the current battle enemy id. The EnameObj and
			// Eaction listeners below keep this row and read it later.
			Enemy enemyData = DataBaseHolder_Game.Instance.GetEnemy().Find(delegate (Enemy x){return x.id == MapListManager.Instance.s_enemyData.GetBattleEnemyId;});
			battleUiTextList[1].SetText(enemyData.dispname);
			
			// Layout for the enemy action texts used during the battle.
			foreach(TextMeshProUGUI Text in battleEnemyActionTextList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			
			//加工した内容を表示
			foreach (TextMeshProUGUI Text in foodTextList)
			{
				// Layout for the food texts.
				DBUtility_Labyrinth.Instance.UISetupFromDB (Text, Text.name);
			}

			// foodTextList[0] is current food and foodTextList[1] is maximum food.
			foodTextList [0].SetText(MapListManager.Instance.s_playerState.GetNowFood.ToString());
			foodTextList [1].SetText(MapListManager.Instance.s_playerState.GetMaxFood.ToString());
			
			// Layout for the info texts.
			foreach(TextMeshProUGUI Text in infoTextList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			
			// infoTextList[0] shows the value held in StatusManager.loadsavedate.
			infoTextList[0].SetText(StatusManager.loadsavedate.ToString());
			
			//難易度を文字で表示
			if (MapListManager.Instance.s_date.GetGameDiffculty == 1) 
			{
				// Difficulty 1 shows EASY, the same value that turns off starving AP above.
				infoTextList [1].SetText ("EASY");
			} 
			else if (MapListManager.Instance.s_date.GetGameDiffculty == 0) 
			{
				// Difficulty 0 shows NORMAL; any other value leaves infoTextList[1] with its
				// existing text.
				infoTextList [1].SetText ("NORMAL");
			} 

			
			// Layout for the enemy state texts.
			foreach(TextMeshProUGUI Text in enemyStateTextList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			
			// Layout for the player state texts filled below.
			foreach(TextMeshProUGUI Text in stateTextList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			
			// Layout for the damage texts.
			foreach(TextMeshProUGUI Text in damageTextList)
			{
				DBUtility_Labyrinth.Instance.UISetupFromDB(Text, Text.name);
			}
			// Layout for the damage and buff effect areas of both sides and for the food damage
			// area.
			DBUtility_Labyrinth.Instance.UISetupFromDB(battleEdamegeEffectArea, battleEdamegeEffectArea.name);
			DBUtility_Labyrinth.Instance.UISetupFromDB(battleEbuffEffectArea, battleEbuffEffectArea.name);
			DBUtility_Labyrinth.Instance.UISetupFromDB(battleFooddamegeEffectArea, battleFooddamegeEffectArea.name);
			DBUtility_Labyrinth.Instance.UISetupFromDB(battleDamegeEffectArea, battleDamegeEffectArea.name);
			DBUtility_Labyrinth.Instance.UISetupFromDB(battleBuffEffectArea, battleBuffEffectArea.name);

			// stateTextList[0] and [2] show attack and defence power. [1] and [3] are bonus
			// fields: "+" + 0 concatenates to "+0", so both bonuses start at +0.
			stateTextList[0].SetText(MapListManager.Instance.s_playerState.GetAtkP.ToString());
			stateTextList[1].SetText("+"+0);
			
			stateTextList[2].SetText(MapListManager.Instance.s_playerState.GetDefP.ToString());
			stateTextList[3].SetText("+"+0);
			
			//---------------------------------------------------------------------------------------------------------------------------
			//アイコン背景や、ボタンセットアップ
			//---------------------------------------------------------------------------------------------------------------------------
			foreach (CaltaDex.UI.ImageController image in battleBgEffectAreaList) 
			{
				// Each background effect image gets its database layout.
				DBUtility_Labyrinth.Instance.UISetupFromDB(image, battledirectoryName, image.name);
			}
			
			foreach (CaltaDex.UI.ImageController image in battleEnemyBgList) 
			{
				// battleEnemyBgList must have at least three entries; its sprites are assigned by
				// index below.
				DBUtility_Labyrinth.Instance.UISetupFromDB(image, battledirectoryName, image.name);
			}
			
			foreach (CaltaDex.UI.ImageController image in battleActionAreaList) 
			{
				// The action slots get their layout; the skill click handler later fills them in
				// order.
				DBUtility_Labyrinth.Instance.UISetupFromDB(image, battledirectoryName, image.name);
			}
			
			// Index 0 is the action background, index 1 the enemy background and index 2 the turn
			// background.
			battleEnemyBgList[0].SetupComponent("battle/battle_bg_action");
			battleEnemyBgList[1].SetupComponent("battle/battle_bg_E");
			battleEnemyBgList[2].SetupComponent("battle/battle_bg_turn");
			// The decision button is set up with the extra arguments string.Empty and false, and
			// then gets its own sprite.
			DBUtility_Labyrinth.Instance.UISetupFromDB(battleButtonDecision, battledirectoryName, battleButtonDecision.name, string.Empty, false);
			battleButtonDecision.SetupComponent("battle/battle_btn_decision");
			
			// Each gauge, slash and background below first takes its layout from the database
			// under the info or battle directory and then has its sprite set.
			DBUtility_Labyrinth.Instance.UISetupFromDB(chaosGaugeBg, infodirectoryName, chaosGaugeBg.name);
			chaosGaugeBg.SetupComponent("info/map_chaosgauge_bg");
		
			DBUtility_Labyrinth.Instance.UISetupFromDB(chaosGaugeBar, infodirectoryName, chaosGaugeBar.name);
			chaosGaugeBar.SetupComponent("info/map_chaosgauge_bar");
			
			DBUtility_Labyrinth.Instance.UISetupFromDB(infoBg, infodirectoryName, infoBg.name);
			infoBg.SetupComponent("info/info_bg");
			
			// Enemy HP gauge and slash use the battle directory.
			DBUtility_Labyrinth.Instance.UISetupFromDB(enemyHpBer, battledirectoryName, enemyHpBer.name);
			enemyHpBer.SetupComponent("battle/battle_Ehpgauge_bar");
			DBUtility_Labyrinth.Instance.UISetupFromDB(enemyHpSlash, battledirectoryName, enemyHpSlash.name);
			enemyHpSlash.SetupComponent("battle/battle_Ehp_slash");

			// The dungeon background area gets only its layout here; no sprite is set in this
			// method.
			DBUtility_Labyrinth.Instance.UISetupFromDB(battleBgDungeonArea, infodirectoryName, battleBgDungeonArea.name);
			
			// Player HP gauge and slash.
			DBUtility_Labyrinth.Instance.UISetupFromDB(infoHpBer, infodirectoryName, infoHpBer.name);
			infoHpBer.SetupComponent("info/info_hpgauge_bar");
			DBUtility_Labyrinth.Instance.UISetupFromDB(infoHpSlash, infodirectoryName, infoHpSlash.name);
			infoHpSlash.SetupComponent("info/info_hp_slash");
			// Food gauge and slash.
			DBUtility_Labyrinth.Instance.UISetupFromDB(infoFoodGaugeBar, infodirectoryName, infoFoodGaugeBar.name);
			infoFoodGaugeBar.SetupComponent("info/info_foodgauge_bar");
			DBUtility_Labyrinth.Instance.UISetupFromDB(infoFoodSlash, infodirectoryName, infoFoodSlash.name);
			infoFoodSlash.SetupComponent("info/info_food_slash");
			
			//------------------------------------------------------------------------------------------------------------------------
			//スキルウィンドウ関係
			//------------------------------------------------------------------------------------------------------------------------
			DBUtility_Labyrinth.Instance.UISetupFromDB(infoSkillWindowImage, infodirectoryName, infoSkillWindowImage.name);
			// Skill info window sprite.
			infoSkillWindowImage.SetupComponent("info/common_window_skill");
			//------------------------------------------------------------------------------------------------------------------------
			//アイテムウィンドウ関係
			//------------------------------------------------------------------------------------------------------------------------
			DBUtility_Labyrinth.Instance.UISetupFromDB(infoItemWindowImage, infodirectoryName, infoItemWindowImage.name);
			// The item, enemy and enemy-action window images are set up here. The last two start
			// hidden, and the hover listeners below show and hide them.
			infoItemWindowImage.SetupComponent("info/common_window_item");
			DBUtility_Labyrinth.Instance.UISetupFromDB(infoEnemyWindowImage, infodirectoryName, infoEnemyWindowImage.name);
			infoEnemyWindowImage.SetupComponent("info/info_window_enemy");
			DBUtility_Labyrinth.Instance.UISetupFromDB(infoEnemyActionWindowImage, infodirectoryName, infoEnemyActionWindowImage.name);
			infoEnemyActionWindowImage.SetupComponent("info/info_window_enemyaction");
			infoEnemyActionWindowImage.SetActive (false);
			infoEnemyWindowImage.SetActive (false);
			
			// The enemy name object is made visible so it can receive enter and exit events.
			DBUtility_Labyrinth.Instance.UISetupFromDB(EnameObj, battledirectoryName, EnameObj.name);
			EnameObj.SetActive(true);
			EnameObj.onEnter.AddListener (() =>
			{
				// The description is looked up by enemyData.textid on each hover, and the enemy
				// window is shown before its fields are filled.
				G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyData.textid;});

				infoEnemyWindowImage.SetActive (true);

				// Enemy window layout: [0] display name and [1] description.
				infoEnemyWindowList [0].SetText (enemyData.dispname);
				infoEnemyWindowList [1].SetText (text.message);
			});

			EnameObj.onExit.AddListener (() =>
			{
				// Exit hides the window and clears both fields.
				infoEnemyWindowImage.SetActive (false);
				infoEnemyWindowList [0].SetText (string.Empty);
				infoEnemyWindowList [1].SetText (string.Empty);
			});
			
			// Both enemy action objects get their layout and are made visible so they can receive
			// hover events.
			DBUtility_Labyrinth.Instance.UISetupFromDB(Eaction1Obj, battledirectoryName, Eaction1Obj.name);
			DBUtility_Labyrinth.Instance.UISetupFromDB(Eaction2Obj, battledirectoryName, Eaction2Obj.name);
			
			Eaction1Obj.SetActive(true);
			Eaction2Obj.SetActive(true);
			
			// マウスカーソルがActionオブジェクトに合わさったとき
			Eaction1Obj.onEnter.AddListener (() =>
			{
				// Eaction1Obj uses GetNextActionId, read when hovered. Values 1 to 10 pick
				// enemyData.action1 to action10, and the action's textid then picks the
				// description. For example, next id 2 shows enemyData.action2. Any other id opens
				// the window without writing new text.
				infoEnemyActionWindowImage.SetActive (true);

				//ターン１次は１が表示され、２は２が表示
				if (MapListManager.Instance.s_enemyData.GetNextActionId == 1)
				{
					// Each branch does the same two lookups and differs only in which enemyData
					// action field it matches on.
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action1;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetNextActionId == 2)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action2;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetNextActionId == 3)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action3;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetNextActionId == 4)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action4;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetNextActionId == 5)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action5;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetNextActionId == 6)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action6;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetNextActionId == 7)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action7;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetNextActionId == 8)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action8;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetNextActionId == 9)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action9;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetNextActionId == 10)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action10;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
			});
			
			
			//マウスカーソルが離れたとき
			Eaction1Obj.onExit.AddListener (() =>
			{
				// Exit hides the action window and clears both fields, so an unmatched id on the
				// next hover shows empty text.
				infoEnemyActionWindowImage.SetActive (false);
				infoEnemyActionWindowList [0].SetText (string.Empty);
				infoEnemyActionWindowList [1].SetText (string.Empty);
			});
			
			//マウスカーソルがActionオブジェクトに合わさったとき
			Eaction2Obj.onEnter.AddListener (() =>
			{
				// Eaction2Obj works like Eaction1Obj but keys on GetEnemyActionId, the enemy's
				// current action rather than the next one. Both objects share the same window and
				// texts.
				infoEnemyActionWindowImage.SetActive (true);
				if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 1)
				{
					// Each branch matches enemyData.action1 to action10 to the current action id,
					// from 1 to 10.
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action1;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 2)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action2;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 3)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action3;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 4)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action4;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 5)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action5;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 6)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action6;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 7)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action7;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 8)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action8;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 9)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action9;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
				else if (MapListManager.Instance.s_enemyData.GetEnemyActionId == 10)
				{
					EnemyAction enemyAction = DataBaseHolder_Game.Instance.GetEnemyAction().Find(delegate (EnemyAction x){return x.id == enemyData.action10;});

					G_Text text = DataBaseHolder_Game.Instance.GetG_Text ().Find (delegate (G_Text x) {return x.id == enemyAction.textid;});

					infoEnemyActionWindowList [0].SetText (enemyAction.name);
					infoEnemyActionWindowList [1].SetText (text.message);
				}
			});
			
			
			//マウスカーソルが離れたとき
			Eaction2Obj.onExit.AddListener (() =>
			{
				// Same clean-up as the first action object, since both share one window.
				infoEnemyActionWindowImage.SetActive (false);
				infoEnemyActionWindowList [0].SetText (string.Empty);
				infoEnemyActionWindowList [1].SetText (string.Empty);
			});

			// Called after both action listeners are attached and before the command buttons are
			// wired up.
			EnemyData();
			
			// The decision button runs CommandEnd as a coroutine on this controller.
			battleButtonDecision.onClick.AddListener (() =>
				{
					StartCoroutine(CommandEnd());
				}
			);
			
			//キャンセルボタン
			battleButtonCansell.SetupComponent("battle/battle_btn_cancel");
			// The cancel button calls CommndCansel directly.
			battleButtonCansell.onClick.AddListener (() =>
			{
				CommndCansel ();
			}
			);
			
			// The HP, enemy HP, food and chaos routines each get a current and maximum value, so
			// their gauges start from the state the battle opens with.
			HPDown (MapListManager.Instance.s_playerState.GetNowHp,MapListManager.Instance.s_playerState.GetMaxHp);
			EHPDown (MapListManager.Instance.s_enemyData.GetNowHp,MapListManager.Instance.s_enemyData.GetMaxHp);

			    FoodDown (MapListManager.Instance.s_playerState.GetNowFood,MapListManager.Instance.s_playerState.GetMaxFood);
			    ChaosDown (MapListManager.Instance.s_playerState.GetChaosGauge,MapListManager.Instance.s_playerState.GetChaosGaugeMax);


			//-------------------------------------------------------------------------------------------------------
		}
	}
}
