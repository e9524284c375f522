/*
 * Carries out the game-side effects of commands found in scenario scripts, with one public method
 * per command. Most methods strip the command prefix and every closing parenthesis from the raw
 * line, parse the first comma-separated argument as an integer, and pass it to MapListManager's
 * date, player state, enemy data or owned skill and item dictionaries. One shared instance is
 * reached through Instance. Some commands switch scenes through SceneManager with a black fade,
 * clearing the graphic and selection wrappers first. The chaos-gauge command can also load an
 * ending scenario. The owned-list removals expect dictionary keys to run from 1 to Count.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Labyrinth;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
namespace CaltaDex.System
{
	/// <summary>
	/// シナリオファイル内で呼ばれた場合に起こるゲーム内関数処理をまとめたクラス 
	/// Script.csに依存するクラスの為、Script側からは呼び出せない
	/// </summary>
    public class GameOrderAnalysis
    {
		// フェードタイム
		int fadeTime;
		// 整数型に変換
		int doInt;
		// ,で分割 
		const string SplitKonma = ",";
		// 空欄で分割 
		const string SplitHalfSpace = " ";

		/// <summary>
		/// コンパイルされたゲームスクリプト(シナリオファイル)単位であるゲームスクリプトファイル名 
		/// </summary>
		public string jumpScriptFileName { get; set; }

		/// <summary>
		/// ゲームスクリプトファイル(シナリオファイル)内のラベル位置 
		/// </summary>
		public string jumpScriptLabelName { get; set; }

        /// <summary>
        /// スクリプトジャンプの可否 
        /// </summary>
        public bool scriptJumpFlag { get; set; }

        /// <summary>
        /// 勝利フラグ 
        /// </summary>
        public bool IsWin { get; set; }

        /// <summary>
        /// 敗北フラグ 
        /// </summary>
        public bool IsLose { get; set; }

		/// <summary>
		/// GameOrderAnalysisのインスタンスを生成 
		/// </summary>
		private static GameOrderAnalysis gameOrderAnalysis = null;
        /// <summary>
        /// Created on the first read of Instance; every later read returns that same object.
        /// </summary>
        public static GameOrderAnalysis Instance
		{
			get
			{
				if (gameOrderAnalysis == null)
				{
					gameOrderAnalysis = new GameOrderAnalysis();
				}

				return gameOrderAnalysis;
			}
		}

		/// <summary>
		/// シナリオ内の「＠Chara_select」を見つけた時の処理 
		/// </summary>
		public void SetCharaSelect()
		{
			// Clears the scenario graphics and the selection menu, then sets isGameDisplay; this
			// command does not change the scene.
			GraphicWrapper graphicWrapper = GameManager.Instance.WrapperManager.GraphicWrapper;
			graphicWrapper.Destroy();

			SelectWrapper selectWrapper = GameManager.Instance.WrapperManager.SelectWrapper;
			selectWrapper.DeleteMenu();

			StatusManager.isGameDisplay = true;
		}

		/// <summary>
		/// シナリオ内の「\GAMEDIFFICULTY」を見つけた時の処理 
		/// ゲーム開始時の難易度を選択した時の難易度を表わす 
		/// </summary>
		public void SetGameDifficulty(string nowLine)
		{
			// For \GAMEDIFFICULTY("2") the prefix and every ')' are removed, leaving "2"; after
			// the comma split and quote stripping, 2 is parsed. Replace matches case-sensitively,
			// only the first argument is used, and a non-numeric argument makes int.Parse throw
			// FormatException.
			string setNowLine = nowLine.Replace("\\GAMEDIFFICULTY(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			MapListManager.Instance.s_date.SetGameDiffculty (number);
		}

		/// <summary>
		/// シナリオ内の「\maxSkillslot」を見つけた時の処理 
		/// </summary>
		public void SkillSlot(string nowLine)
		{
			// Parsed in the same way as SetGameDifficulty; the number is passed unchanged to the
			// player state's skill-slot maximum.
			string setNowLine = nowLine.Replace("\\maxSkillslot(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			MapListManager.Instance.s_playerState.MaxSkillSlotUpdata (number);
		}

		/// <summary>
		/// シナリオ内の「\maxItemslot」を見つけた時の処理 
		/// </summary>
		public void ItemSlot(string nowLine)
		{
			// Same parsing as the other commands, applied to the item-slot maximum.
			string setNowLine = nowLine.Replace("\\maxItemslot(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			MapListManager.Instance.s_playerState.MaxItemSlotUpdata (number);
		}

		/// <summary>
		/// シナリオ内の「\itemLost」を見つけた時の処理 
		/// </summary>
		public void ItemLost()
		{
			// Count is used as the key, so with keys 1..Count this removes the highest-numbered
			// item. On an empty dictionary the key is 0 and Remove just returns false.
			int key = MapListManager.Instance.s_haveItemList.Count;
			MapListManager.Instance.s_haveItemList.Remove(key);
		}

		/// <summary>
		/// シナリオ内の「\skillLost」を見つけた時の処理 
		/// </summary>
		public void SkillLost()
		{
			// Same rule as ItemLost: the entry keyed by Count is removed, so with keys 1..Count
			// the last skill goes.
			int key = MapListManager.Instance.s_haveSkillList.Count;
			MapListManager.Instance.s_haveSkillList.Remove(key);
		}

		/// <summary>
		/// シナリオ内の「\getSkill」を見つけた時の処理 
		/// </summary>
		public void GetSkill(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\getSkill(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

            // The parsed number is passed on; MapListManager decides how the skill is added.
            MapListManager.Instance.SetSkillSctipt(number);
		}

		/// <summary>
		/// シナリオ内の「\lostTargetSkill」を見つけた時の処理 
		/// </summary>
		public void LostTargetSkill(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\lostTargetSkill(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// The argument is parsed as in the other commands; the result is compared with each
			// owned entry's num below.
			string[] code = setNowLine.Split (SplitKonma[0]);

			int num = int.Parse (code [0].Replace ("\"", string.Empty));

			// s_haveSkillList配列の大きさを代入
			Dictionary<int, Labyrinth.MapList.S_HaveSkillList> s_haveItemList = MapListManager.Instance.s_haveSkillList;
			// endId is read before any removal, so the loop reads keys 1 through the original
			// Count. Every key in that range must exist, or the indexer throws
			// KeyNotFoundException.
			int endId = MapListManager.Instance.s_haveSkillList.Count;

			bool deleteFlag = false;        // 目的の物を消した場合にtrueにするフラグ
			bool delFlag = false;           // 順番を整理して引くためのフラグ
			// oneTime limits the drop to the first entry whose num matches; later matches are kept
			// like any other entry.
			bool oneTime = false;           // 1回だけしか通らないためのフラグ
			int backUpDeleteKey = 0;        // 順番を整理して引くためのID

			Dictionary<int, Labyrinth.MapList.S_HaveSkillList> delBackUpSkillList = new Dictionary<int, Labyrinth.MapList.S_HaveSkillList> ();

			// Example: keys 1, 2, 3 holding num 5, 7, 9 with target 7. Keys 1 and 3 are backed up
			// as keys 1 and 2, the entry at key 2 is left out, and the list is rebuilt with keys 1
			// and 2.
			for (int i = 0; i < endId; i++) {

				// Keys are 1-based, so loop index i maps to key i + 1.
				int y = i + 1;
				delFlag = false;

				if (MapListManager.Instance.s_haveSkillList [y].num == num && oneTime == false) {
					MapListManager.Instance.s_haveSkillList.Remove (num);
					deleteFlag = true;
					delFlag = true;
					oneTime = true;
				}

				// Every entry except the first match is copied in key order under fresh
				// consecutive keys starting at 1.
				if (delFlag == false) {
					backUpDeleteKey += 1;
					delBackUpSkillList.Add (backUpDeleteKey, MapListManager.Instance.s_haveSkillList [y]);
				}
			}

			// When nothing matched, the backup is discarded and the owned skill dictionary keeps
			// its original contents.
			if (deleteFlag == true) {
				// The dictionary is emptied and then refilled only from the backup, so the kept
				// skills end up renumbered 1..n with no gap.
				MapListManager.Instance.s_haveSkillList.Clear ();

				for (int i = 0; i < delBackUpSkillList.Count; i++) {
					int y = i + 1;
					// Each kept skill is rebuilt from the database record with the same id. y
					// serves both as its new key and as the value given to SetS_Skill.
					Skill sktill = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetSkill().Find(x => x.id == delBackUpSkillList[y].id);

					Labyrinth.MapList.S_HaveSkillList setSkillList = new Labyrinth.MapList.S_HaveSkillList ();

					setSkillList.SetS_Skill (sktill, y);

					// 持っている技の情報を保存
					MapListManager.Instance.s_haveSkillList.Add (y, setSkillList);
				}
			}
		}

		/// <summary>
		/// シナリオ内の「\lostTargetItem」を見つけた時の処理 
		/// </summary>
		public void LostTargetItem(string nowLine)
		{
			// Mirrors LostTargetSkill for owned items: the first entry whose num equals the
			// argument is dropped, and the rest are rebuilt with keys renumbered from 1.
			string setNowLine = nowLine.Replace("\\lostTargetItem(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			string[] code = setNowLine.Split (SplitKonma[0]);

			int num = int.Parse (code [0].Replace ("\"", string.Empty));

			// s_haveItemList配列の大きさを代入
			Dictionary<int, Labyrinth.MapList.S_HaveItemList> s_haveItemList = MapListManager.Instance.s_haveItemList;
			// The original Count is captured before the loop, so keys 1..Count must all be
			// present.
			int endId = MapListManager.Instance.s_haveItemList.Count;

			bool deleteFlag = false;        // 目的の物を消した場合にtrueにするフラグ
			bool delFlag = false;           // 順番を整理して引くためのフラグ
			bool oneTime = false;           // 1回だけしか通らないためのフラグ
			int backUpDeleteKey = 0;        // 順番を整理して引くためのID

			Dictionary<int, Labyrinth.MapList.S_HaveItemList> delBackUpItemList = new Dictionary<int, Labyrinth.MapList.S_HaveItemList> ();

			for (int i = 0; i < endId; i++) {

				int y = i + 1;
				delFlag = false;

				// Only the first entry whose num matches is treated as the target, as oneTime
				// guards the check.
				if (MapListManager.Instance.s_haveItemList [y].num == num && oneTime == false) {
					MapListManager.Instance.s_haveItemList.Remove (num);
					deleteFlag = true;
					delFlag = true;
					oneTime = true;
				}

				if (delFlag == false) {
					backUpDeleteKey += 1;
					delBackUpItemList.Add (backUpDeleteKey, MapListManager.Instance.s_haveItemList [y]);
				}
			}

			// The dictionary is rebuilt only if a match was found; otherwise it is left untouched.
			if (deleteFlag == true) {
				MapListManager.Instance.s_haveItemList.Clear ();

				for (int i = 0; i < delBackUpItemList.Count; i++) {
					int y = i + 1;
					// Each kept item is looked up again in the item database by id, and y becomes
					// its new consecutive key.
					Item item = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetItem().Find(x => x.id == delBackUpItemList[y].id);

					Labyrinth.MapList.S_HaveItemList setItemList = new Labyrinth.MapList.S_HaveItemList ();

					setItemList.SetS_Item (item, y);

					// 持っているアイテムの情報
					MapListManager.Instance.s_haveItemList.Add (y, setItemList);
				}
			}
		}

		/// <summary>
		/// シナリオ内の「\getItem」を見つけた時の処理 
		/// </summary>
		public void GetItem(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\getItem(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The parsed number goes to MapListManager, which handles adding the item.
			MapListManager.Instance.SetItemSctipt (number);
		}

		/// <summary>
		/// シナリオ内の「\maxHp」を見つけた時の処理 
		/// </summary>
		public void MaxHp(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\maxHp(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The same parse; the number is passed to the maximum HP update.
			MapListManager.Instance.s_playerState.SetMaxHpUpdate (number);
		}

		/// <summary>
		/// シナリオ内の「\currentHp」を見つけた時の処理 
		/// </summary>
		public void CurrentHp(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\currentHp(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The same parse; the number is passed to the current HP update.
			MapListManager.Instance.s_playerState.SetNowHpUpdate (number);
		}

		/// <summary>
		/// シナリオ内の「\maxAp」を見つけた時の処理 
		/// </summary>
		public void MaxAp(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\maxAp(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The same parse; the number is passed to the maximum AP update.
			MapListManager.Instance.s_playerState.SetMaxApUpdate (number);
		}

		/// <summary>
		/// シナリオ内の「\currentAp」を見つけた時の処理 
		/// </summary>
		public void CurrentAp(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\currentAp(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The same parse; the number is passed to the current AP update.
			MapListManager.Instance.s_playerState.SetNowApUpdate (number);
		}

		/// <summary>
		/// シナリオ内の「\maxFood」を見つけた時の処理 
		/// </summary>
		public void MaxFood(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\maxFood(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The same parse; the number is passed to the maximum food update.
			MapListManager.Instance.s_playerState.SetMaxFoodUpdate (number);
		}

		/// <summary>
		/// シナリオ内の「\currentFood」を見つけた時の処理 
		/// </summary>
		public void CurrentFood(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\currentFood(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The same parse; the number is passed to the current food update.
			MapListManager.Instance.s_playerState.SetNowFoodUpdate (number);
		}

		/// <summary>
		/// シナリオ内の「\chaosGauge」を見つけた時の処理 
		/// </summary>
		public void ChaosGauge(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\chaosGauge(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The gauge is updated before the comparison below, so the check sees the new value;
			// reaching the maximum exactly also counts.
			MapListManager.Instance.s_playerState.SetChaosGaugeUpData (number);

			// 最大値以上になった時
			if (MapListManager.Instance.s_playerState.GetChaosGauge >= MapListManager.Instance.s_playerState.GetChaosGaugeMax) {
				
				// Both flags are read from the in-game variable table as strings. A missing key
				// throws KeyNotFoundException, and a non-numeric value throws FormatException.
				Dictionary<string, string> AllIngames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
			
				/*
				 * バッドエンドに入れるかチェック
				 * バッドエンドフラグがonで、なおかつ、もう戻らないフラグがonかどうか
				 */
				int flg_bad_on = int.Parse(AllIngames["$flg_bad_on"]);
				int flg_mor_nokill = int.Parse(AllIngames["$flg_mor_nokill"]);

				// The bad-end scenario is chosen only when both flags are exactly 1; any other
				// combination leads to gameover.snr.
				if ( flg_bad_on == 1 && flg_mor_nokill == 1 ) {
					// In both branches the scenario file is loaded first, and the adventure scene
					// is entered afterward with a black fade.
					GameManager.Instance.AdvSystemCore.LoadScenarioFile("１１バッド＿０１.snr", string.Empty, string.Empty, -1, false);
					SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
				} else {	
					GameManager.Instance.AdvSystemCore.LoadScenarioFile("gameover.snr", string.Empty, string.Empty, -1, false);
					SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
				}

			}
		}

		/// <summary>
		/// シナリオ内の「\atk」を見つけた時の処理 
		/// </summary>
		public void Atk(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\atk(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The same parse; the number is passed to the attack update.
			MapListManager.Instance.s_playerState.SetAtkUpdate (number);
		}

		/// <summary>
		/// シナリオ内の「\def」を見つけた時の処理 
		/// </summary>
		public void Def(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\def(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The same parse; the number is passed to the defense update.
			MapListManager.Instance.s_playerState.SetDefUpdate (number);
		}

		/// <summary>
		/// シナリオ内の「\cri」を見つけた時の処理 
		/// </summary>
		public void Cri(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\cri(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The same parse; the number is passed to the value handled by SetCriUpdate.
			MapListManager.Instance.s_playerState.SetCriUpdate (number);
		}

		/// <summary>
		/// シナリオ内の「\avo」を見つけた時の処理 
		/// </summary>
		public void Avo(string nowLine)
		{
			string setNowLine = nowLine.Replace("\\avo(", string.Empty);
			setNowLine = setNowLine.Replace(")", string.Empty);

			// ,で分割 
			string[] code = setNowLine.Split (SplitKonma[0]);

			// 数値のみ切り取り 
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The same parse; the number is passed to the value handled by SetAvoUpdate.
			MapListManager.Instance.s_playerState.SetAvoUpdate (number);
		}

		/// <summary>
		/// シナリオ内の「＠GAMEOVER」を見つけた時の処理 
		/// </summary>
		public void SetClearChara()
		{
		}

		/// <summary>
		/// シナリオ内の「\MAP」を見つけた時の処理 
		/// </summary>
		public void SetMap()
		{
            // Debug mode with script jumping on sends the player back to the debug screen instead
            // of the map; both conditions must hold.
            if (StatusManager.gameMode == StatusManager.GameMode.Debug && StatusManager.isDebugScriptJump)
            {
                // The parser position is reset to 0 and the face panel is removed before leaving
                // for the debug screen.
                GameManager.Instance.AdvSystemCore.ScriptParser.nowCurrentNum = 0;
                MessageWindowController messageWindowController = AdventureController.GetMessageWindow();
                messageWindowController.FacePanelRemove();
                SceneManager.Instance.SetScene(new DebugScreenSceneController(), SceneManager.FadeType.Black);
            }
            else
            {
				// ウィンドウを削除
				GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
				// Both the graphic and the select wrapper are cleared before the map scene is
				// requested.
				GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();

                SceneManager.Instance.SetScene(new MapSceneController(), SceneManager.FadeType.Black);
				// isGameDisplay is set only on the normal path, after the scene change has been
				// requested.
				StatusManager.isGameDisplay = true;
			}
		}

		/// <summary>
		/// シナリオ内の「＠BATTLE」を見つけた時の処理 
		/// </summary>
		public void SetBattle(string nowLine)
		{
            // Uses the same debug test as SetMap, and in that case the battle argument is never
            // parsed.
            if (StatusManager.gameMode == StatusManager.GameMode.Debug && StatusManager.isDebugScriptJump)
            {
                GameManager.Instance.AdvSystemCore.ScriptParser.nowCurrentNum = 0;
                MessageWindowController messageWindowController = AdventureController.GetMessageWindow();
                messageWindowController.FacePanelRemove();
                SceneManager.Instance.SetScene(new DebugScreenSceneController(), SceneManager.FadeType.Black);
            }
            else
            {
				// ウィンドウを削除
				GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
				GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();

				// エネミーの情報を取得
				string setNowLine = nowLine.Replace("\\BATTLE(", string.Empty);
				setNowLine = setNowLine.Replace(")", string.Empty);

				string[] code = setNowLine.Split (SplitKonma[0]);

				// The enemy id comes from the first argument of \BATTLE, parsed like the other
				// commands.
				int number = int.Parse (code [0].Replace ("\"", string.Empty));

				// The enemy id is stored before the battle scene is requested.
				MapListManager.Instance.s_enemyData.SetBattleEnemyId(number);

                // isGameDisplay is set after the request, as in SetMap.
                SceneManager.Instance.SetScene(new BattleSceneController(), SceneManager.FadeType.Black);
				StatusManager.isGameDisplay = true;
            }
		}

		/// <summary>
		/// シナリオ内の「\FLOORSET」を見つけた時の処理 
		/// </summary>
		public void SetFloor(string nowLine)
		{
            string setNowLine = nowLine.Replace("\\FLOORSET(", string.Empty);
            setNowLine = setNowLine.Replace(")", string.Empty);

			string[] code = setNowLine.Split (SplitKonma[0]);

			// The floor number is parsed like the other commands.
			int number = int.Parse (code [0].Replace ("\"", string.Empty));

			// The floor id is stored first, and SetD_VariableValue is called only after it.
			MapListManager.Instance.s_date.SetNowFloorId (number);
			MapListManager.Instance.SetD_VariableValue ();
		}

		/// <summary>
		/// シナリオ内の「＠Status_win」を見つけた時の処理 
		/// </summary>
		public void SetStatus_Win(string nowLine)
		{
		}

		/// <summary>
		/// シナリオ内の「＠add_win」を見つけた時の処理 
		/// </summary>
		public void SetAdd_Win(string nowLine)
		{
		}
    }
}
