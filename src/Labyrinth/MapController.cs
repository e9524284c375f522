/*
 * Drives the labyrinth map screen. Initialize lays out the HUD from database-driven settings,
 * fills the skill and item slots, wires the system menu buttons and creates one clickable
 * RoomObject per room of the current floor, all from the shared state in MapListManager.Instance.
 * Clicking a room reads that room's event record. The click then switches to the battle or
 * adventure scene, opens a three-choice window whose picks run SelText, or stays on the map and
 * advances the turn through Next. Next spends one food, recomputes per-turn AP, moves the player
 * marker and blocks input with a panel that ne hides 1.5 seconds later. HpHeal, FoodHeal and
 * ChaosIncrease write new values back to player state and tween the matching gauge, and
 * ItemWindowUpdate rebuilds the item slot listeners after each consumed item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.AdvSystem;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

namespace Labyrinth
{
    /// <summary>
    /// Initialize must run before UpdateScene, Next or the heal methods, because it creates
    /// roomobjList and resolves the windows and texts they touch. HP, food, AP, rooms and items
    /// live in MapListManager.Instance, so this class mirrors them on screen and writes changes
    /// back through their setters.
    /// </summary>
    public class MapController : UIBaseObjectController
    {
        //アイテム
        [SerializeField]
        private List<ButtonController> itemAreaList;
        //メニューボタン
        [SerializeField]
        private List<ButtonController> systemButtonList;
        //マップに部屋を当てるオブジェクト
        [SerializeField]
        private GameObject roomAreaObject;
        //固有ボタンの生成先
        [SerializeField]
        private GameObject MapEventCreateobj;
        //マップ選択ボタンの生成先
        [SerializeField]
        private GameObject MapImgSelCreateobj;

        //画像
        [Header("ImageController-------------------------------------------------------------")]
        //マップ
        [SerializeField]
        private ImageController mapImage;
        //階層名テキスト背景
        [SerializeField]
        private ImageController floorNameBg;
        //カオスゲージ背景
        [SerializeField]
        private ImageController chaosGaugeBg;
        //カオスゲージ
        [SerializeField]
        private ImageController chaosGaugeBar;
        //ステータス背景
        [SerializeField]
        private ImageController infoBg;
        //HPゲージ
        [SerializeField]
        private ImageController infoHpBer;
        //HPゲージ背景
        [SerializeField]
        private ImageController infoHpSlash;
        //食料ゲージ
        [SerializeField]
        private ImageController infoFoodGaugeBar;
        //食料ゲージ背景
        [SerializeField]
        private ImageController infoFoodSlash;
        //プレイヤー
        [SerializeField]
        private ImageController playerImage;
        //カーソル画像
        [SerializeField]
        private ImageController cursorImage;
        //スキル説明ウインドウ背景
        [SerializeField]
        private ImageController infoSkillWindowImage;
        //アイテム説明ウインドウ背景
        [SerializeField]
        private ImageController infoItemWindowImage;
        //取得してるスキル
        [SerializeField]
        private List<ImageController> skillAreaList;

        //テキスト
        [Header("TextMeshProUGUI-------------------------------------------------------------")]
        //階層名テキスト
        [SerializeField]
        private TextMeshProUGUI mapFloorNameText;

        //HPテキスト
        [SerializeField]
        private List<TextMeshProUGUI> hpTextList;

        //行動力テキスト
        [SerializeField]
        private List<TextMeshProUGUI> apTextList;

        //食料テキスト
        [SerializeField]
        private List<TextMeshProUGUI> foodTextList;

        //ATK・DEFテキスト
        [SerializeField]
        private List<TextMeshProUGUI> stateTextList;

        //情報ウインドウテキスト
        [SerializeField]
        private List<TextMeshProUGUI> infoTextList;
        
        //スキル説明ウインドウテキスト
        [SerializeField]
        private List<TextMeshProUGUI> infoSkillWindowList;
        //アイテム説明ウインドウテキスト
        [SerializeField]
        private List<TextMeshProUGUI> infoItemWindowList;

        //エフェクト
        [Header("Canvas-------------------------------------------------------------")]
        //エフェクトキャンバス
        [SerializeField]
        private GameObject Effectcanvas;
        //キャンバス
        [SerializeField]
        private GameObject canvas;

        //エフェクトオブジェクト
        [Header("Effectobj-------------------------------------------------------------")]
        //回復要エフェクト生成座標
        [SerializeField]
        private GameObject battleFooddamegeEffectArea;
        //回復要エフェクトオブジェクト
        [SerializeField] private GameObject battleDamegeEffectArea;
        //画面覆う用パネル
        [SerializeField]
        private GameObject panel;
        //回復エフェクト
        [SerializeField]
        private GameObject HealEffect;
        //カーソルオブジェクト
        [SerializeField]
        private GameObject cursorObj;

        /// <summary>
        /// Holds one RoomObject per entry of s_floorRoomList, added in enumeration order. Next
        /// indexes it with roomNum - 1, so entries must enumerate in room-number order starting at
        /// 1.
        /// </summary>
        private List<RoomObject> roomobjList;
        private RoomObject nowroomobj;
        /// <summary>
        /// Most recently instantiated heal effect. HealWait destroys whatever this refers to one
        /// second after it starts.
        /// </summary>
        private GameObject effectobj;
        /// <summary>
        /// Cached item description window, looked up once by ItemWindowUpdate and shown or hidden
        /// by the item slot hover handlers.
        /// </summary>
        private GameObject itemWindow;

        /// <summary>
        /// Choice window created by a type 4 room click and destroyed by SelText when one of its
        /// choices is picked.
        /// </summary>
        private MapEventController mapEventobj;
        /// <summary>
        /// Preview object created on room hover and destroyed on hover exit. Only the latest one is
        /// held, and the exit handler destroys that one.
        /// </summary>
        private MapImgSel mapimgselobj;

        /// <summary>
        /// Resource path prefixes joined to image names passed to SetupComponent, for example
        /// directoryName + floorData.image.
        /// </summary>
        private const string directoryName = "map/";
        private const string infodirectoryName = "info/";
        private const string icondirectoryName = "icon/";
        private const string directoryCommonName = "common/";
        private const string directory = "menu/";

        private const int maxHp = 1094;

        /// <summary>
        /// Set by the debug keys in UpdateScene and reset in the same call, so each key press gives
        /// one 10 point heal.
        /// </summary>
        private bool healflg = false;

        /// <summary>
        /// Text ids of the three choices of the event in the open choice window, copied by
        /// SetSelId. The choice callbacks read these fields when clicked, not when they are
        /// registered.
        /// </summary>
        private int seltextid1;
        private int seltextid2;
        private int seltextid3;

        private bool mapeventflg = false;

        /// <summary>
        /// Holds the latest gauge tween from HpHeal, ChaosIncrease or FoodHeal; each call
        /// overwrites it.
        /// </summary>
        private Tween hpgauge;

        //ボタンタイプ
        private enum SystemButtonType {

            /// <summary>
            /// These values index systemButtonList, so that list's Inspector order must be Save,
            /// Load, Menu, Config, QuickSave, QuickLoad.
            /// </summary>
            Save,               //セーブ
            Load,               //ロード
            Menu,               //メニュー
            Config,             //コンフィグ
            QuickSave,          //クイックセーブ
            QuickLoad,          //クイックロード
        }

        //MapImgSelタイプ
        private enum mapImgSel {

            left,               //左
            right,              //右
        }

        //AP
        private enum apText {
            /// <summary>
            /// Indices into apTextList, so that list's Inspector order must be current, max, then
            /// per-turn.
            /// </summary>
            currentAp,          //現在値テキスト
            maxAp,              //最大値テキスト
            perturnAp,          //ターンあたりAP
        }

        //Food
        private enum foodText {
            /// <summary>
            /// Indices into foodTextList: current, then max.
            /// </summary>
            currentFood,        //現在値テキスト
            maxFood,            //最大値テキスト
        }

        //スキルテキスト
        private enum skillText {
            /// <summary>
            /// Indices into infoSkillWindowList, used by the skill hover and exit handlers.
            /// </summary>
            name,               //スキル名
            level,              //レベル
            text,               //説明文
            ap,                 //AP
        }

        //アイテムテキスト
        private enum itemText {
            /// <summary>
            /// Indices into infoItemWindowList, used by the item hover handlers. The type entry is
            /// set to empty in both handlers.
            /// </summary>
            name,               //アイテム名
            type,               //種類
            text,               //説明文
        }

        //HP
        private enum hpText {
            /// <summary>
            /// Indices into hpTextList. HpHeal updates only the current value.
            /// </summary>
            currentHp,          //現在値テキスト
            maxHp,              //最大値テキスト
        }

        //Stateテキスト
        private enum stateText {
            /// <summary>
            /// Indices into stateTextList. The bonus entries are shown with a leading plus sign.
            /// </summary>
            atk,                //アタック
            bonusAtk,           //攻撃力ボーナス値
            def,                //ディフェンス
            bonusDef,           //防御力ボーナス値
        }

        //infoTextテキスト
        private enum infoText {
            /// <summary>
            /// Indices into infoTextList for the save slot number and the difficulty label.
            /// </summary>
            playdata,           //プレイデータ
            difficulry,         //難易度
        }

        /// <summary>
        /// Builds the whole map screen on scene entry, and the order of steps matters. Player state
        /// defaults and room data are ensured first, and the skill window is found before it is
        /// hidden. Text objects are laid out from the database before values are written into them.
        /// The rooms are created last so their handlers can capture the cursor, panel and windows
        /// set up above. It ends by filling the three gauges without animation.
        /// </summary>
        public void Initialize() {
            //canvasの設定
            canvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            // Both canvases render in camera space through the adventure system's main camera, so
            // UI and effects share one camera.
            canvas.GetComponent<Canvas>().worldCamera = GameManager.Instance.AdvSystemCore.mainCamera;
            Effectcanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            Effectcanvas.GetComponent<Canvas>().worldCamera = GameManager.Instance.AdvSystemCore.mainCamera;

            //ゲーム画面においてのフェードなし
            StatusManager.isGameDisplay = true;

            // A stored room id of 0 means no position is known yet, so the player starts in room
            // 1.
            if (MapListManager.Instance.s_playerState.GetNowRoomId == 0) {
                //スタート地点のIDを入れる(１入れてる)
                MapListManager.Instance.s_playerState.SetNowRoomId(1);
            }

            //スタートAPを決める
            MapListManager.Instance.s_playerState.SetNowAp(4);


            // Current AP has just been reset to 4 regardless of the saved value. Arriving from a
            // load clears both load flags here, so they only affect the first map entry after
            // loading.
            if (StatusManager.isSceneFromLoad) {
                StatusManager.isSceneFromLoad = false;
                StatusManager.isSceneFromQuickLoad = false;
            }

            //roomのデータを読み込む
            if (MapListManager.Instance.s_floorRoomList == null) {
                // Room data is generated only when none is held, so returning to the map keeps the
                // existing floor rooms and their event state.
                MapListManager.Instance.SetRoomData(MapListManager.Instance.s_date.GetNowFloorId);
            }

            // Items, ATK and DEF are refreshed here, before any text below reads them.
            MapListManager.Instance.SetItem();
            MapListManager.Instance.s_playerState.SetAtkP();
            MapListManager.Instance.s_playerState.SetDefP();

            //エフェクトの初期配置ファイルを設定
            DBUtility_Labyrinth.Instance.UISetupFromDB(this.battleFooddamegeEffectArea, this.battleFooddamegeEffectArea.name);
            // Effect areas take their layout from the database, keyed by their object names; heal
            // effects are later parented under them.
            DBUtility_Labyrinth.Instance.UISetupFromDB(this.battleDamegeEffectArea, this.battleDamegeEffectArea.name);

            //マップの設定
            DBUtility_Labyrinth.Instance.UISetupFromDB(this.mapImage, directoryName, this.mapImage.name);
            // The current floor id must exist in the floor table, since the result is used without
            // a check on the next line.
            Floor floorData = DataBaseHolder_Game.Instance.GetFloor().Find(x => { return x.id == MapListManager.Instance.s_date.GetNowFloorId;  });
            mapImage.SetupComponent(directoryName + floorData.image);

            //スキル説明ウインドウ
            GameObject skillWindow = GameObject.Find("InfoSkillWindow");

            // GameObject.Find only returns active objects, so InfoSkillWindow is found before it
            // is hidden here. The hover handlers keep this reference to show it again.
            panel.SetActive(false);
            skillWindow.SetActive(false);

            //スキル取得データがある分だけ取得してるスキルを設定する
            int a = 0;
            // Slots are counted from 1 through a. Held skills come first, then empty slot icons up
            // to the max skill slot count, and any further slots are hidden. For example, with 2
            // skills, a max of 4 slots and 6 areas, slots 1-2 show skill icons, slots 3-4 show
            // icon_skill_null and slots 5-6 are hidden.
            foreach (ImageController skillArea in this.skillAreaList) {

                //スクリプト機能が違うので他でも使えるようにG_Uigisを引用
                G_Uigis uigisdata = DataBaseHolder_Game.Instance.GetG_Uigis(skillArea.name);

                //スキルの設定
                DBUtility_Labyrinth.Instance.UISetupFromDB(skillArea, infodirectoryName, skillArea.name);
                // Incremented before the checks, so the first slot reads key 1.
                a++;

                //a（skillId）が手持ちスキル数以下のとき
                if (MapListManager.Instance.s_haveSkillList.Count >= a) {

                    // The skill collection is indexed by a, so its keys are expected to run from 1
                    // to Count.
                    MapList.S_HaveSkillList skill = MapListManager.Instance.s_haveSkillList[a];

                    //該当スキルのアイコン
                    skillArea.SetupComponent(icondirectoryName + skill.icon);

                    //スキルホバー
                    skillArea.onEnter.AddListener(() => {
                        // Hover fills the description window from the captured skill and looks up
                        // its description by textid at hover time.
                        G_Text textData = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == skill.textid; });
                        infoSkillWindowList[(int)skillText.name].SetText(skill.name);
                        infoSkillWindowList[(int)skillText.level].SetText(skill.level.ToString());
                        infoSkillWindowList[(int)skillText.ap].SetText(skill.ap.ToString());
                        infoSkillWindowList[(int)skillText.text].SetText(textData.message);
                        skillWindow.SetActive(true);
                    });
                    // Exit clears every field before hiding, so the next hover starts from empty
                    // text.
                    skillArea.onExit.AddListener(() => {
                        infoSkillWindowList[(int)skillText.name].SetText(string.Empty);
                        infoSkillWindowList[(int)skillText.level].SetText(string.Empty);
                        infoSkillWindowList[(int)skillText.ap].SetText(string.Empty);
                        infoSkillWindowList[(int)skillText.text].SetText(string.Empty);
                        skillWindow.SetActive(false);
                    });
                    //最大所持数まではスキルスロットのみを表示
                } else if (a <= MapListManager.Instance.s_playerState.GetMaxSkillSlot) {
                    skillArea.SetupComponent(icondirectoryName + "icon_skill_null");
                } else {
                    skillArea.SetActive(false);
                }
            }

            //アイテムウインドウの初期化
            ItemWindowUpdate();

            //HPの現在値テキスト設定
            foreach (TextMeshProUGUI hpText in this.hpTextList) {
                DBUtility_Labyrinth.Instance.UISetupFromDB(hpText, hpText.name);
            }
            // Texts get their layout from the database first, then values are written by hpText
            // index.
            hpTextList[(int)hpText.currentHp].SetText(MapListManager.Instance.s_playerState.GetNowHp.ToString());

            //HPの最大値テキスト設定
            hpTextList[(int)hpText.maxHp].SetText(MapListManager.Instance.s_playerState.GetMaxHp.ToString());

            //APの現在値テキスト設定
            foreach (TextMeshProUGUI apText in this.apTextList) {
                DBUtility_Labyrinth.Instance.UISetupFromDB(apText, apText.name);
            }
            // Current AP shown here is the 4 set earlier in this method.
            apTextList[(int)apText.currentAp].SetText(MapListManager.Instance.s_playerState.GetNowAp.ToString());

            //APの最大値テキスト設定
            apTextList[(int)apText.maxAp].SetText(MapListManager.Instance.s_playerState.GetMaxAp.ToString());

            //食料ゼロの時
            if (MapListManager.Instance.s_playerState.GetNowFood <= 0 && MapListManager.Instance.s_date.GetGameDiffculty != 1) {
                //APが１ずつ回復するように
                MapListManager.Instance.s_playerState.SetearnperturnAp(1);
                // Per-turn AP rule: with food at or below 0 and a difficulty other than 1, AP gain
                // drops to 1 and its text turns red; otherwise gain is 3 in white. The same rule
                // runs in Next and after eating food, so a change to it must be made in all three
                // places.
                apTextList[(int)apText.perturnAp].SetText(MapListManager.Instance.s_playerState.GetearnperturnAp.ToString());
                //パーターンあたりのAPの色を変更
                string colorString = "#ff0000";
                Color newColor;
                if (ColorUtility.TryParseHtmlString(colorString, out newColor)) {
                    //変更する
                    apTextList[(int)apText.perturnAp].color = newColor;
                }
            } else {
                //通常ではAPが３ずつ回復するように
                MapListManager.Instance.s_playerState.SetearnperturnAp(3);
                apTextList[(int)apText.perturnAp].SetText(MapListManager.Instance.s_playerState.GetearnperturnAp.ToString());
                //パーターンあたりのAPの色を変更
                string colorString = "#ffffff";
                Color newColor;
                if (ColorUtility.TryParseHtmlString(colorString, out newColor)) {
                    //変更する
                    apTextList[(int)apText.perturnAp].color = newColor;
                }
            }

            //スキルのテキスト設定
            foreach (TextMeshProUGUI skillText in this.infoSkillWindowList) {
                DBUtility_Labyrinth.Instance.UISetupFromDB(skillText, skillText.name);
            }

            //アイテムのテキスト設定
            foreach (TextMeshProUGUI itemText in this.infoItemWindowList) {
                DBUtility_Labyrinth.Instance.UISetupFromDB(itemText, itemText.name);
            }

            //Foodの現在値と最大値テキスト設定
            foreach (TextMeshProUGUI foodText in this.foodTextList) {
                DBUtility_Labyrinth.Instance.UISetupFromDB(foodText, foodText.name);
            }
            // Food values come straight from player state; the food bar is filled at the end of
            // Initialize.
            foodTextList[(int)foodText.currentFood].SetText(MapListManager.Instance.s_playerState.GetNowFood.ToString());
            foodTextList[(int)foodText.maxFood].SetText(MapListManager.Instance.s_playerState.GetMaxFood.ToString());

            //情報ウインドウテキスト
            foreach (TextMeshProUGUI infoText in this.infoTextList) {
                DBUtility_Labyrinth.Instance.UISetupFromDB(infoText, infoText.name);
            }
            //プレイデータ番号
            infoTextList[(int)infoText.playdata].SetText(StatusManager.loadsavedate.ToString());
            //難易度
            if (MapListManager.Instance.s_date.GetGameDiffculty == 1) {
                // Difficulty 1 shows EASY and 0 shows NORMAL. Any other value leaves whatever text
                // the database layout set.
                infoTextList[(int)infoText.difficulry].SetText("EASY");
            } else if (MapListManager.Instance.s_date.GetGameDiffculty == 0) {
                infoTextList[(int)infoText.difficulry].SetText("NORMAL");
            }


            //メニューボタンの設定
            foreach (ButtonController systembutton in this.systemButtonList) {
                // Each menu button gets its layout from the common directory, and hovering it runs
                // the shared selection handling by button name.
                DBUtility_Labyrinth.Instance.UISetupFromDB(systembutton, directoryCommonName, systembutton.name, string.Empty, false, false);
                systembutton.onEnter.AddListener(() => {
                    SystemUtility_Game.NormalButtonSelect(systembutton.name);
                });
            }

            //メニューボタンの画像設定
            this.systemButtonList[(int)SystemButtonType.Save].SetupComponent(directory + "btn_save");
            // Sprites are bound by enum index, so a reordered list would put the wrong image on a
            // button.
            this.systemButtonList[(int)SystemButtonType.Load].SetupComponent(directory + "btn_load");
            this.systemButtonList[(int)SystemButtonType.Menu].SetupComponent(directory + "btn_menu");
            this.systemButtonList[(int)SystemButtonType.Config].SetupComponent(directory + "btn_config");
            this.systemButtonList[(int)SystemButtonType.QuickSave].SetupComponent(directory + "btn_qsave");
            this.systemButtonList[(int)SystemButtonType.QuickLoad].SetupComponent(directory + "btn_qload");

            //メニューボタンの機能設定
            this.systemButtonList[(int)SystemButtonType.Save].onClick.AddListener(() => {
                // Each click handler calls the adventure system action first, then the shared
                // click handling with the button's name, read from the list at click time.
                AdvSystemUtility.GetInstance().SaveButton_Click();
                SystemUtility_Game.ButtonClick(systemButtonList[(int)SystemButtonType.Save].name);
            });
            this.systemButtonList[(int)SystemButtonType.Load].onClick.AddListener(() => {
                AdvSystemUtility.GetInstance().LoadButton_Click();
                SystemUtility_Game.ButtonClick(systemButtonList[(int)SystemButtonType.Load].name);
            });
            this.systemButtonList[(int)SystemButtonType.Menu].onClick.AddListener(() => {
                AdvSystemUtility.GetInstance().CreatePopupmenu(Vector2.zero);
                SystemUtility_Game.ButtonClick(systemButtonList[(int)SystemButtonType.Menu].name);
            });
            this.systemButtonList[(int)SystemButtonType.Config].onClick.AddListener(() => {
                AdvSystemUtility.GetInstance().ConfigButton_Click();
                SystemUtility_Game.ButtonClick(systemButtonList[(int)SystemButtonType.Config].name);
            });
            this.systemButtonList[(int)SystemButtonType.QuickSave].onClick.AddListener(() => {
                AdvSystemUtility.GetInstance().QuickSaveButton_Click();
                SystemUtility_Game.ButtonClick(systemButtonList[(int)SystemButtonType.QuickSave].name);
            });
            this.systemButtonList[(int)SystemButtonType.QuickLoad].onClick.AddListener(() => {
                AdvSystemUtility.GetInstance().QuickLoadButton_Click();
                SystemUtility_Game.ButtonClick(systemButtonList[(int)SystemButtonType.QuickLoad].name);
            });

            //ATK・DEFのテキスト設定
            foreach (TextMeshProUGUI stateText in this.stateTextList) {
                DBUtility_Labyrinth.Instance.UISetupFromDB(stateText, stateText.name);
            }
            //ATKの値 & ATKゲージじゃないバフの値
            stateTextList[(int)stateText.atk].SetText(MapListManager.Instance.s_playerState.GetAtk.ToString());
            // Bonus values come from item buffs and are prefixed with +, so a buff of 3 shows +3.
            stateTextList[(int)stateText.bonusAtk].SetText("+" + MapListManager.Instance.s_playerState.GetItemAtkBuff.ToString());
            //DEFの値 & ATKゲージじゃないバフの値
            stateTextList[(int)stateText.def].SetText(MapListManager.Instance.s_playerState.GetDef.ToString());
            stateTextList[(int)stateText.bonusDef].SetText("+" + MapListManager.Instance.s_playerState.GetItemDefBuff.ToString());


            //情報ウインドウ
            //背景
            DBUtility_Labyrinth.Instance.UISetupFromDB(floorNameBg, directoryName, floorNameBg.name, string.Empty);
            // Each static HUD image is laid out from the database first, then given its sprite
            // path.
            floorNameBg.SetupComponent("map/map_floorname_bg_01");

            DBUtility_Labyrinth.Instance.UISetupFromDB(chaosGaugeBg, infodirectoryName, chaosGaugeBg.name, string.Empty);
            chaosGaugeBg.SetupComponent("info/map_chaosgauge_bg");

            DBUtility_Labyrinth.Instance.UISetupFromDB(chaosGaugeBar, infodirectoryName, chaosGaugeBar.name, string.Empty);
            chaosGaugeBar.SetupComponent("info/map_chaosgauge_bar");

            DBUtility_Labyrinth.Instance.UISetupFromDB(infoBg, infodirectoryName, infoBg.name, string.Empty);
            infoBg.SetupComponent("info/info_bg");

            DBUtility_Labyrinth.Instance.UISetupFromDB(infoHpBer, infodirectoryName, infoHpBer.name, string.Empty);
            infoHpBer.SetupComponent("info/info_hpgauge_bar");
            
            //スキル説明ウインドウ
            DBUtility_Labyrinth.Instance.UISetupFromDB(infoSkillWindowImage, infodirectoryName, infoSkillWindowImage.name, string.Empty);
            infoSkillWindowImage.SetupComponent("info/common_window_skill");

            //アイテム説明ウインドウ
            DBUtility_Labyrinth.Instance.UISetupFromDB(infoItemWindowImage, infodirectoryName, infoItemWindowImage.name, string.Empty);
            infoItemWindowImage.SetupComponent("info/common_window_item");

            DBUtility_Labyrinth.Instance.UISetupFromDB(infoHpSlash, infodirectoryName, infoHpSlash.name, string.Empty);
            infoHpSlash.SetupComponent("info/info_hp_slash");

            DBUtility_Labyrinth.Instance.UISetupFromDB(infoFoodGaugeBar, infodirectoryName, infoFoodGaugeBar.name, string.Empty);
            infoFoodGaugeBar.SetupComponent("info/info_foodgauge_bar");

            DBUtility_Labyrinth.Instance.UISetupFromDB(infoFoodSlash, infodirectoryName, infoFoodSlash.name, string.Empty);
            infoFoodSlash.SetupComponent("info/info_food_slash");

            //カーソル非アクティブ化
            cursorObj.SetActive(false);

            //プレイヤー
            DBUtility_Labyrinth.Instance.UISetupFromDB(this.playerImage, directoryName, this.playerImage.name, string.Empty);
            playerImage.SetupComponent("map/map_player");

            //階層名テキスト
            DBUtility_Labyrinth.Instance.UISetupFromDB(this.mapFloorNameText, this.mapFloorNameText.name);

            //部屋生成
            FloorRoom();

            // Recreated on each Initialize. Next depends on it being filled by the loop below.
            roomobjList = new List<RoomObject>();


            // For each room of the floor, a RoomObject named Room plus the room name is created
            // under roomAreaObject. It gets enter, exit and click handlers, is placed at the
            // position from the Room table and is appended to roomobjList.
            foreach (MapList.S_FloorRoomList roomObjData in MapListManager.Instance.s_floorRoomList.Values) {
                {
                    // Matches the floor's room to its Room table entry by name; the marker, cursor
                    // and room positions all come from this record.
                    Room roomData = DataBaseHolder_Game.Instance.GetRoom().Find(x => {
                        if (x.name == roomObjData.name) return true;
                        return false;
                    });

                    string sp = "Room" + roomObjData.name;
                    RoomObject roomObj = UIManager.Create<RoomObject>(roomAreaObject, sp, string.Empty);
                    roomObj.Initialize(roomObjData);

                    // Hover shows the cursor 100 units left of the room and creates a map preview.
                    // Rooms at x 980 or further right open the preview toward the left so it stays
                    // on screen, and other rooms open it to the right.
                    roomObj.SetOnEnter(() => {
                        cursorObj.SetActive(true);
                        cursorObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector2(roomData.pos_x - 100f, roomData.pos_y);

                        //コリジョンが画面端（右）を超えないように
                        if (roomObj.GetPosition().x >= 980) {
                            //マップ選択画像呼び出し
                            int selRoomNum = roomObjData.roomNum;
                            // The preview is created under the object found by the name
                            // MapSelCreate, which must be active when the hover happens.
                            mapimgselobj = UIManager.Create<MapImgSel>(GameObject.Find("MapSelCreate").gameObject, "MapImgSel", string.Empty);
                            mapimgselobj.Initialize();
                            mapimgselobj.MapSelLeft(selRoomNum);
                            //コリジョンが画面端（左）を超えないように
                        } else {
                            int selRoomNum = roomObjData.roomNum;
                            mapimgselobj = UIManager.Create<MapImgSel>(GameObject.Find("MapSelCreate").gameObject, "MapImgSel", string.Empty);
                            mapimgselobj.Initialize();
                            mapimgselobj.MapSelRight(selRoomNum);
                        }
                    }
                    );
                    // Both branches destroy the same preview, the one stored by the latest hover.
                    roomObj.SetOnExit(() => {

                        //マップ画像削除
                        if (roomObj.GetPosition().x >= 980) {
                            Destroy(mapimgselobj.gameObject);
                        } else {
                            Destroy(mapimgselobj.gameObject);
                        }
                    }
                    );
                    // Click dispatches on the room's event type, read from s_roomEventList by room
                    // number, together with its Event table record. Type 1 starts a battle, 2 a
                    // scenario and 3 a character scenario; type 4 opens a choice window or a
                    // notice, and 0 only advances the turn. Each branch that acts stores the
                    // clicked room as the player's room.
                    roomObj.SetOnClick(() => {
                        //このIDに該当する要素を取得
                        MapList.S_RoomEventList eventData = MapListManager.Instance.s_roomEventList[roomObjData.roomNum];

                        //このIDに該当する要素を取得
                        CaltaDex.Event eveDb = DataBaseHolder_Game.Instance.GetEvent().Find(x => { return x.id == eventData.eventId; });

                        int roomNum = roomObjData.roomNum + 1;

                        //バトル
                        if (eventData.type == 1) {
                            // Entering a battle costs one food. The enemy id and room are stored
                            // in shared state before the battle scene is requested.
                            FoodHeal(-1, 0.5f);

                            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_move_dungeon", 0);
                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);

                            MapListManager.Instance.s_enemyData.SetBattleEnemyId(eveDb.enemy);
                            MapListManager.Instance.s_playerState.SetNowRoomId(roomObjData.roomNum);
                            SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new BattleSceneController(), SceneManager.FadeType.Black);
                        //会話
                        } else if (eventData.type == 2) {
                            // Scenario rooms also cost one food, set isSceneFromGame and store the
                            // room before the scenario file is loaded and the adventure scene is
                            // requested.
                            FoodHeal(-1, 0.5f);
                            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_move_dungeon", 0);
                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                            StatusManager.isSceneFromGame = true;
                            MapListManager.Instance.s_playerState.SetNowRoomId(roomObjData.roomNum);
                            // The event's script name has its colons removed and is resolved to a
                            // file path through the global label table. Only the file name part of
                            // that path is passed to LoadScenarioFile.
                            string label = eveDb.scriptname.Replace(":", string.Empty);
                            string scriptFileName = string.Empty;
                            string filePath = GlobalManager.Instance.returnGlobalLabel(label);
                            scriptFileName = System.IO.Path.GetFileName(filePath);
                            GameManager.Instance.AdvSystemCore.LoadScenarioFile(scriptFileName, string.Empty, string.Empty);
                            SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                        //会話（人物会話）
                        }else if (eventData.type == 3) {
                            // Only the first character event not yet in s_clearCharaEvent is
                            // played. If all are cleared, the click does nothing: no food is
                            // spent, no room is stored and no turn passes.
                            List<CharaEvent> charaEventdata = DataBaseHolder_Game.Instance.GetCharaEvent().FindAll(x =>{ return x.charaId == eveDb.charaid;});
                            foreach (CharaEvent chara in charaEventdata) {
                                if (!MapListManager.Instance.s_clearCharaEvent.ContainsKey(chara.id)) {
                                    FoodHeal(-1, 0.5f);
                                    SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_move_dungeon", 0);
                                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                                    MapListManager.Instance.s_playerState.SetNowRoomId(roomObjData.roomNum);
                                    StatusManager.isSceneFromGame = true;
                                    string label = chara.label.Replace(":", string.Empty);
                                    string scriptFileName = string.Empty;
                                    string filePath = GlobalManager.Instance.returnGlobalLabel(label);
                                    scriptFileName = System.IO.Path.GetFileName(filePath);
                                    GameManager.Instance.AdvSystemCore.LoadScenarioFile(scriptFileName, string.Empty, string.Empty);
                                    SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
                                    break;
                                }
                            }
                        //イベント選択肢画面
                        }else if (eventData.type == 4) {
                            mapeventflg = true;
                            // Text id 20 skips the choice window; its message is shown as a notice
                            // and the turn advances at once. Any other id opens the window with
                            // the event's three choices.
                            if (eventData.textid != 20) { 
                                // The window is created under MapEventCreate, found by name at
                                // click time, and the room is stored before any choice is picked.
                                mapEventobj = UIManager.Create<MapEventController>(GameObject.Find("MapEventCreate").gameObject, "MapEvent", string.Empty);
                                mapEventobj.Initialize();
                                MapListManager.Instance.s_playerState.SetNowRoomId(roomObjData.roomNum);
                                SetSelId(eveDb);
                                // SelText runs as a coroutine because one choice waits before
                                // calling Next.
                                mapEventobj.OnClickSel1(() => {
                                    this.StartCoroutine(SelText(seltextid1, eveDb));
                                });

                                mapEventobj.OnClickSel2(() => {
                                    this.StartCoroutine(SelText(seltextid2, eveDb));
                                });

                                mapEventobj.OnClickSel3(() => {
                                    this.StartCoroutine(SelText(seltextid3, eveDb));
                                });
                                // The window is displayed only after the choice ids are copied and
                                // all three callbacks are registered.
                                mapEventobj.MapEventDisplay(eveDb);
                            } else{
                                // Id 20 must exist in the text table, since its message is read
                                // without a check.
                                G_Text textData1 = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == eventData.textid; });
                                DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName(textData1.message, null, string.Empty, false, false, null);
                                MapListManager.Instance.s_playerState.SetNowRoomId(roomObjData.roomNum);
                                Next();
                            }
                        //確認画面出現のみ
                        }else if (eventData.type == 0) {
                            // Type 0 moves the player and advances the turn with no event.
                            MapListManager.Instance.s_playerState.SetNowRoomId(roomObjData.roomNum);
                            Next();
                        }
                    });

                    // Places the player marker on the stored room, or on room 1 if the stored id
                    // is 0.
                    if (MapListManager.Instance.s_playerState.GetNowRoomId == 0) {
                        if (roomObjData.roomNum == 1) {
                            playerImage.SetPosition(roomData.pos_x, roomData.pos_y);
                        }
                    } else if (roomObjData.roomNum == MapListManager.Instance.s_playerState.GetNowRoomId) {
                        playerImage.SetPosition(roomData.pos_x, roomData.pos_y);
                    }
                    this.roomobjList.Add(roomObj);
                    roomObj.SetPosition(roomData.pos_x, roomData.pos_y);
                }
            }
            if (MapListManager.Instance.s_playerState.GetNowRoomId == 0) {
                MapListManager.Instance.s_playerState.SetNowRoomId(1);
            }

            // Gauges are set directly here, without tweens, from the current values; for example,
            // HP 30 of 120 fills 0.25.
            this.HPDown(MapListManager.Instance.s_playerState.GetNowHp, MapListManager.Instance.s_playerState.GetMaxHp);
            this.FoodDown(MapListManager.Instance.s_playerState.GetNowFood, MapListManager.Instance.s_playerState.GetMaxFood);
            this.ChaosDown(MapListManager.Instance.s_playerState.GetChaosGauge, MapListManager.Instance.s_playerState.GetChaosGaugeMax);
        }

        //アイテムウインドウのアップデート
        public void ItemWindowUpdate() {

            //アイテムウインドウのゲームオブジェクトを処理高速化のために取得しておく
            if (this.itemWindow == null) {
                // Looked up once and cached, because GameObject.Find cannot see inactive objects
                // and this window is hidden right after. A later lookup would therefore find
                // nothing.
                this.itemWindow = GameObject.Find("InfoItemWindow");
            }

            itemWindow.SetActive(false);

            // Slots are counted from 1 as in the skill loop: held items get icons and listeners,
            // then empty slot icons up to the max item slot count, then hidden slots. The method
            // only adds listeners, so callers that run it again must first remove the old ones, as
            // the consume handler below does.
            int a = 0;
            foreach (ButtonController itemArea in this.itemAreaList) {
                //スクリプト機能が違うので他でも使えるようにG_Uigisを引用
                G_Uigis uigisdata = DataBaseHolder_Game.Instance.GetG_Uigis(itemArea.name);
                // a is incremented before use, so the first slot reads key 1.
                a++;

                //アイテム欄の設定
                DBUtility_Labyrinth.Instance.UISetupFromDB(itemArea, infodirectoryName, itemArea.name, string.Empty, false, false);

                // Items are read by key a, so item keys must run from 1 to Count; LostTargetItem
                // renumbers them to keep that true.
                if (MapListManager.Instance.s_haveItemList.Count != 0 && MapListManager.Instance.s_haveItemList.Count >= a) {

                    MapList.S_HaveItemList item = MapListManager.Instance.s_haveItemList[a];
                    
                    // A null entry under a valid key falls through to the empty-slot or hidden
                    // handling, the same as a slot with no item.
                    if (item != null) {
                        //アイテムのアイコンを設定
                        itemArea.SetupComponent(icondirectoryName + item.icon);

                        //アイテムホバー
                        itemArea.onEnter.AddListener(() => {
                            // Description text is looked up by the item's textid when hovered.
                            G_Text textData = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == item.textid; });
                            infoItemWindowList[(int)itemText.name].SetText(item.name);
                            infoItemWindowList[(int)itemText.type].SetText(string.Empty);
                            infoItemWindowList[(int)itemText.text].SetText(textData.message);
                            itemWindow.SetActive(true);
                        });
                        itemArea.onExit.AddListener(() => {
                            infoItemWindowList[(int)itemText.name].SetText(string.Empty);
                            infoItemWindowList[(int)itemText.type].SetText(string.Empty);
                            infoItemWindowList[(int)itemText.text].SetText(string.Empty);
                            itemWindow.SetActive(false);
                        });

                        //アイテムが消費物の時のみ
                        if (item.consumable == 1) {

                            // Only consumables react to clicks. A click opens the msg_use_item
                            // confirmation, and the item is used from the confirm callback.
                            itemArea.onClick.AddListener(() => {

                                //決定時の処理
                                var select = new UnityEngine.Events.UnityAction(() => {

                                    //DBから消費アイテムの効果を取得
                                    Item itemData = DataBaseHolder_Game.Instance.GetItem().Find(x => { return x.id == item.id; });

                                    //アイテムの効果が料理の時
                                    if (itemData.food == 1) {

                                        // The goose item gets its own sound, chosen by comparing
                                        // the held item's name.
                                        if (item.name == "ガチョウ") {
                                            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_use_goose", 0);
                                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                                        } else {
                                            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_use_food", 0);
                                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                                        }

                                        //エフェクト生成
                                        effectobj = HealEffect;
                                        // A copy of the heal effect prefab is parented under the
                                        // food effect area at anchored position 0,0 and z -1000.
                                        // HealWait destroys it after one second.
                                        effectobj = Instantiate(effectobj) as GameObject;
                                        effectobj.transform.SetParent(this.battleFooddamegeEffectArea.transform);
                                        Vector3 pos = new Vector3(0, 0);
                                        effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, -1000);


                                        //食料ゲージを回復
                                        FoodHeal(itemData.value1, 0.5f);

                                        //食料ゼロの時
                                        if (MapListManager.Instance.s_playerState.GetNowFood <= 0 && MapListManager.Instance.s_date.GetGameDiffculty != 1) {
                                            //APが１ずつ回復するように
                                            MapListManager.Instance.s_playerState.SetearnperturnAp(1);
                                            // Eating can lift food above 0, so the per-turn AP
                                            // rule is rechecked right after the food is added.
                                            apTextList[(int)apText.perturnAp].SetText(MapListManager.Instance.s_playerState.GetearnperturnAp.ToString());
                                            //パーターンあたりのAPの色を変更
                                            string colorString = "#ff0000";
                                            Color newColor;
                                            if (ColorUtility.TryParseHtmlString(colorString, out newColor)) {
                                                //変更する
                                                apTextList[(int)apText.perturnAp].color = newColor;
                                            }
                                        } else {
                                            //通常ではAPが３ずつ回復するように
                                            MapListManager.Instance.s_playerState.SetearnperturnAp(3);
                                            apTextList[(int)apText.perturnAp].SetText(MapListManager.Instance.s_playerState.GetearnperturnAp.ToString());
                                            //パーターンあたりのAPの色を変更
                                            string colorString = "#ffffff";
                                            Color newColor;
                                            if (ColorUtility.TryParseHtmlString(colorString, out newColor)) {
                                                //変更する
                                                apTextList[(int)apText.perturnAp].color = newColor;
                                            }
                                        }

                                        this.StartCoroutine(HealWait());

                                        //アイテムの性質が回復の時
                                    } else if (itemData.heal == 1) {
                                        // Healing items spawn the same effect, but under the
                                        // damage effect area, and raise HP by the item's value1
                                        // instead of food.
                                        SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_use_potion", 0);
                                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);

                                        //エフェクト生成
                                        effectobj = HealEffect;
                                        effectobj = Instantiate(effectobj) as GameObject;
                                        effectobj.transform.SetParent(this.battleDamegeEffectArea.transform);
                                        Vector3 pos = new Vector3(0, 0);
                                        effectobj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, -1000);

                                        //HPゲージを回復
                                        HpHeal(itemData.value1, 0.5f);

                                        this.StartCoroutine(HealWait());
                                    }
                                    //アイテムを消費
                                    LostTargetItem(item.num);

                                    //アイテムのイベント削除
                                    foreach (ButtonController itemButton in itemAreaList) {
                                        // After the item is removed, every slot's listeners are
                                        // cleared before ItemWindowUpdate adds them again. Without
                                        // this, each slot would keep its old handlers alongside
                                        // the new ones, including handlers capturing the item
                                        // previously at that key.
                                        itemButton.onClick.RemoveAllListeners();
                                        itemButton.onEnter.RemoveAllListeners();
                                        itemButton.onExit.RemoveAllListeners();
                                    }

                                    //アップデート
                                    this.ItemWindowUpdate();
                                });

                                // Only the confirm callback is passed, so the item is used only
                                // when the dialog is confirmed.
                                DialogManager_Labyrinth.Instance.DialogCreate("msg_use_item", null, null, () => {

                                    //決定時処理
                                    if (select != null) {
                                        select();
                                    }
                                }, null);
                            });
                        }
                        //最大所持数まではスロットのみ表示
                    } else if(a <= MapListManager.Instance.s_playerState.GetMaxItemSlot){
                        itemArea.SetupComponent(icondirectoryName + "icon_item_null");
                    }else {
                        itemArea.SetActive(false);
                    }
                } else if(a <= MapListManager.Instance.s_playerState.GetMaxItemSlot) {
                        itemArea.SetupComponent(icondirectoryName + "icon_item_null");
                    } else {
                    itemArea.SetActive(false);
                }
            }
        }

        //HPゲージ
        public void HPDown(float current, int max) {
            // Sets the HP fill at once, so current 45 of max 90 gives 0.5; max must be above 0.
            this.infoHpBer.GetComponent<Image>().fillAmount = (float)current / max;
        }

        //食料ゲージ
        public void FoodDown(float current, int max) {
            // Same direct fill for the food bar, used by Initialize; FoodHeal animates the bar
            // instead.
            this.infoFoodGaugeBar.GetComponent<Image>().fillAmount = current / max;
        }

        //カオスゲージ
        public void ChaosDown(float current, int max) {
            // Same direct fill for the chaos bar.
            this.chaosGaugeBar.GetComponent<Image>().fillAmount = current / max;
        }

        //表示されている階層名を、いま選んでいる場所に変更する
        public void FloorRoom() {
           // Reads the current floor record, shows its display name and starts that floor's BGM as
           // a loop. Initialize calls it before building the rooms.
           Floor floorData = DataBaseHolder_Game.Instance.GetFloor().Find(x =>{ return x.id == MapListManager.Instance.s_date.GetNowFloorId; });
            this.mapFloorNameText.SetText(floorData.dispname);
            SingletonMonoBehaviour<AudioManager>.Instance.SetBgmData_ForGame(floorData.bgm, false);
            SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM_ForGame();
        }

        //アイテムロスト
        public void LostTargetItem(int value) {
            // Removes the held item whose num equals value and renumbers the rest from 1, so
            // ItemWindowUpdate can keep indexing by slot. Keys are walked from 1 to Count: the
            // first match is removed and the others are copied into a temporary dictionary under
            // consecutive keys. If something was removed, the shared dictionary is cleared and
            // rebuilt from the item table. For example, items keyed 1, 2 and 3 with value 2 lose
            // key 2, and the items from keys 1 and 3 come back as keys 1 and 2.
            Dictionary<int, MapList.S_HaveItemList> s_haveItemList1 = MapListManager.Instance.s_haveItemList;
            // Count is taken before removal, so the loop covers every original key.
            int num = MapListManager.Instance.s_haveItemList.Count;

            //ロストしたか
            bool lostFlg = false;

            //複数管理してはいけないのその確認
            bool chkFlg = false;
            // Marks the entry removed in the current iteration so that it is not copied.
            bool overFlg = false;

            //アイテムに付与されているアイテム識別ID
            int itemNum = 0;

            //残ったアイテムのデータを一旦入れるディクショナリ
            Dictionary<int, MapList.S_HaveItemList> s_haveItemList2 = new Dictionary<int, MapList.S_HaveItemList>();


            for (int i = 0; i < num; i++) {

                // Keys start at 1, so loop index i maps to key i + 1.
                int j = i + 1;
                overFlg = false;

                //手持ちアイテムからvalue(アイテム識別ID)が一致するのを削除
                if (MapListManager.Instance.s_haveItemList[j].num == value && !chkFlg) {
                    // The key removed is value itself, so this relies on each item's num equaling
                    // its key.
                    MapListManager.Instance.s_haveItemList.Remove(value);
                    lostFlg = true;
                    overFlg = true;
                    chkFlg = true;
                }

                //消したやつ以外を処理
                if (!overFlg) {
                    //アイテム識別ID正規化
                    itemNum++;
                    //新しいディクショナリーにアイテム識別ID付けて入れる
                    s_haveItemList2.Add(itemNum, MapListManager.Instance.s_haveItemList[j]);
                }
            }
            //削除成功したなら
            if (lostFlg) {
                //文まるまる初期化
                MapListManager.Instance.s_haveItemList.Clear();

                //新しいディクショナリーを元にデータを上書きして再生成
                for (int k = 0; k < s_haveItemList2.Count; k++) {

                    // Each rebuilt entry is a new object made from the item table by id, with its
                    // new key passed to SetS_Item.
                    int l = k + 1;

                    //S_HaveItemListの作成
                    Item itemData = DataBaseHolder_Game.Instance.GetItem().Find(x => { return x.id == s_haveItemList2[l].id; });
                    MapList.S_HaveItemList haveItemData = new MapList.S_HaveItemList();
                    haveItemData.SetS_Item(itemData, l);
                    MapListManager.Instance.s_haveItemList.Add(l, haveItemData);
                }
            }
        }

        //HP回復
        public void HpHeal(float a, float time = 0.5f) {
            //回復前の現在値(maxだったらmaxのゲージ量へ)
            float ratio1 = (float)MapListManager.Instance.s_playerState.GetNowHp / (float)MapListManager.Instance.s_playerState.GetMaxHp;
            //回復数値の加算
            float newhp = (float)MapListManager.Instance.s_playerState.GetNowHp + a;
            //回復後の値(1.0超えてる時は1.0で止まる)
            float ratio2 = newhp / MapListManager.Instance.s_playerState.GetMaxHp;
            // Adds a to current HP, so a negative a lowers it, and stores the result truncated to
            // int. It then updates the text and tweens the bar from the old ratio to the new one
            // over time seconds. For example, HP 50 of 100 with a = 10 stores 60 and tweens 0.5 to
            // 0.6. The tween starts from the computed old ratio, not from the bar's current fill.
            MapListManager.Instance.s_playerState.SetNowHp((int)newhp);

            //現在値テキスト変更
            hpTextList[(int)hpText.currentHp].SetText(MapListManager.Instance.s_playerState.GetNowHp.ToString());

            //ゲージ量の変更
            this.hpgauge = DOTween.To(() => ratio1, x => this.infoHpBer.GetComponent<Image>().fillAmount = x, ratio2, time);
        }

        //カオスゲージ増やす
        public void ChaosIncrease(float a, float time = 0.5f) {
            //回復前の現在値(maxだったらmaxのゲージ量へ)
            float ratio1 = (float)MapListManager.Instance.s_playerState.GetChaosGauge / (float)MapListManager.Instance.s_playerState.GetChaosGaugeMax;
            //回復数値の加算
            float newhp = (float)MapListManager.Instance.s_playerState.GetChaosGauge + a;
            //回復後の値(1.0超えてる時は1.0で止まる)
            float ratio2 = newhp / MapListManager.Instance.s_playerState.GetChaosGaugeMax;

            // Same pattern for the chaos gauge; SelText passes -5 to lower it. No text is updated
            // here.
            MapListManager.Instance.s_playerState.SetChaosGauge((int)newhp);

            //ゲージ量の変更
            this.hpgauge = DOTween.To(() => ratio1, x => this.chaosGaugeBar.GetComponent<Image>().fillAmount = x, ratio2, time);
        }

        //Food回復
        public void FoodHeal(float a, float time = 0.5f) {
            //回復前の現在値(maxだったらmaxのゲージ量へ)
            float ratio1 = (float)MapListManager.Instance.s_playerState.GetNowFood / (float)MapListManager.Instance.s_playerState.GetMaxFood;
            //回復数値の加算
            float newhp = (float)MapListManager.Instance.s_playerState.GetNowFood + a;
            //回復後の値(1.0超えてる時は1.0で止まる)
            float ratio2 = newhp / MapListManager.Instance.s_playerState.GetMaxFood;

            // Same pattern for food; Next and the room events pass -1 to spend one food. For
            // example, food 3 of 10 with a = -1 stores 2 and tweens 0.3 to 0.2. A fractional total
            // such as 2.5 is stored as 2.
            MapListManager.Instance.s_playerState.SetNowFood((int)newhp);

            //現在値テキスト変更
            foodTextList[(int)foodText.currentFood].SetText(MapListManager.Instance.s_playerState.GetNowFood.ToString());

            //ゲージ量の変更
            this.hpgauge = DOTween.To(() => ratio1, x => this.infoFoodGaugeBar.GetComponent<Image>().fillAmount = x, ratio2, time);
        }

        //HP回復待ち
        IEnumerator HealWait() {

            // Waits one second so the heal effect can play before it is removed.
            yield return new WaitForSeconds(1f);

            // Destroys the object effectobj refers to at this moment, which is the latest effect
            // spawned.
            Destroy(effectobj);
        }

        //イベントの選択肢処理
        public IEnumerator SelText(int seltextid, CaltaDex.Event eveDb) {

            // Closes the choice window first, whatever the choice; ids not listed below do nothing
            // further.
            Destroy(mapEventobj.gameObject);

            // Ids 21 to 26 and 60 show the choice's text as a notice and advance the turn; 25
            // waits 0.5 seconds before advancing.
            if (seltextid == 21) {
                G_Text textData1 = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == seltextid; });
                DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName(textData1.message, null, string.Empty, false, true, null);
                Next();
            } else if (seltextid == 23) {
                G_Text textData1 = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == seltextid; });
                DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName(textData1.message, null, string.Empty, false, true, null);
                Next();
            } else if (seltextid == 25) {
                G_Text textData1 = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == seltextid; });
                DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName(textData1.message, null, string.Empty, false, true, null);
                yield return new WaitForSeconds(0.5f);
                Next();
            } else if (seltextid == 22 || seltextid == 24 || seltextid == 26) {
                G_Text textData1 = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == seltextid; });
                DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName(textData1.message, null, string.Empty, false, true, null);
                Next();
            //宝箱イベント
            } else if (seltextid == 31) {
                // Ids 31 to 39 spend one food, store the event's treasure id, play the chest sound
                // and request the treasure scene, without advancing the turn here.
                FoodHeal(-1, 0.5f);
                MapListManager.Instance.s_playerState.SetTreasureId(eveDb.treasureid);
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_open_chest", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 32) {
                FoodHeal(-1, 0.5f);
                MapListManager.Instance.s_playerState.SetTreasureId(eveDb.treasureid);
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_open_chest", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 33) {
                FoodHeal(-1, 0.5f);
                MapListManager.Instance.s_playerState.SetTreasureId(eveDb.treasureid);
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_open_chest", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 34) {
                FoodHeal(-1, 0.5f);
                MapListManager.Instance.s_playerState.SetTreasureId(eveDb.treasureid);
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_open_chest", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 35) {
                FoodHeal(-1, 0.5f);
                MapListManager.Instance.s_playerState.SetTreasureId(eveDb.treasureid);
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_open_chest", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 36) {
                FoodHeal(-1, 0.5f);
                MapListManager.Instance.s_playerState.SetTreasureId(eveDb.treasureid);
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_open_chest", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 37) {
                FoodHeal(-1, 0.5f);
                MapListManager.Instance.s_playerState.SetTreasureId(eveDb.treasureid);
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_open_chest", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 38) {
                FoodHeal(-1, 0.5f);
                MapListManager.Instance.s_playerState.SetTreasureId(eveDb.treasureid);
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_open_chest", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 39) {
                FoodHeal(-1, 0.5f);
                MapListManager.Instance.s_playerState.SetTreasureId(eveDb.treasureid);
                SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_open_chest", 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 40) {
                // Ids 40 and 41 request the treasure scene without spending food or storing a
                // treasure id.
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 41) {
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
            } else if (seltextid == 42) {
                // Ids 42 to 46 request the treasure scene and also advance the turn on this map.
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
                Next();
            } else if (seltextid == 43) {
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
                Next();
            } else if (seltextid == 44) {
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
                Next();
            } else if (seltextid == 45) {
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
                Next();
            } else if (seltextid == 46) {
                SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new TreasureGetScrrenSceneController(), SceneManager.FadeType.Black);
                Next();
            //落ちてた食料
            } else if (seltextid == 51) {
                // Ids 51, 52 and 53 show their text and then change a stat before advancing the
                // turn: 51 heals 10 HP, 52 spends one food and 53 lowers chaos by 5.
                G_Text textData1 = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == seltextid; });
                DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName(textData1.message, null, string.Empty, false, true, null);
                this.HpHeal(10, 0.5f);
                Next();
            } else if (seltextid == 52) {
                G_Text textData1 = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == seltextid; });
                DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName(textData1.message, null, string.Empty, false, true, null);
                this.FoodHeal(-1, 0.5f);
                Next();
            //出口に突き当たった時
            }else if (seltextid == 53) {
                G_Text textData1 = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == seltextid; });
                DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName(textData1.message, null, string.Empty, false, true, null);
                this.ChaosIncrease(-5, 0.5f);
                Next();
            //人魚の台詞
            }else if (seltextid == 60) {
                G_Text textData1 = DataBaseHolder_Game.Instance.GetG_Text().Find(x => { return x.id == seltextid; });
                DialogManager_Labyrinth.Instance.NoticeCreateNoTaskName(textData1.message, null, string.Empty, false, true, null);
                Next();
            }
        }

        /// <summary>
        /// Must run before the choice callbacks fire, since they read the fields it sets.
        /// </summary>
        private void SetSelId(CaltaDex.Event @event) {
            seltextid1 = @event.sel1textid;
            seltextid2 = @event.sel2textid;
            seltextid3 = @event.sel3textid;
        }

        /// <summary>
        /// Advances one turn on the map. A panel blocks input while the turn resolves, and
        /// MapListManager.NextTurn runs before one food is spent. The per-turn AP rule is then
        /// reapplied, the player marker is moved to the stored room and each room is refreshed
        /// through RoomActive. ne removes the panel after 1.5 seconds.
        /// </summary>
        public void Next() {
            //次のターン数へ
            SingletonMonoBehaviour<AudioManager>.Instance.SeSetUp_ForGame("game_move_dungeon", 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(0, true);

            float b = Time.deltaTime;

            // The panel covers the screen, so rooms cannot be clicked until ne runs.
            this.panel.SetActive(true);

            // The cursor is hidden; the next room hover shows it again.
            this.cursorObj.SetActive(false);

            // The turn advances before food is spent, so the food check below sees the value after
            // this turn's cost.
            MapListManager.Instance.NextTurn();

            //食料ゲージを減らす
            FoodHeal(-1, 0.5f);

            //食料ゼロの時
            if (MapListManager.Instance.s_playerState.GetNowFood <= 0 && MapListManager.Instance.s_date.GetGameDiffculty != 1) {
                //APが１ずつ回復するように
                MapListManager.Instance.s_playerState.SetearnperturnAp(1);
                // Because this runs after the food is spent, the turn that empties food switches
                // gain to 1 right away; food 1 becomes 0 and gain becomes 1 unless difficulty is
                // 1.
                apTextList[(int)apText.perturnAp].SetText(MapListManager.Instance.s_playerState.GetearnperturnAp.ToString());
                //パーターンあたりのAPの色を変更
                string colorString = "#ff0000";
                Color newColor;
                if (ColorUtility.TryParseHtmlString(colorString, out newColor)) {
                    //変更する
                    apTextList[(int)apText.perturnAp].color = newColor;
                }
            } else {
                //通常ではAPが３ずつ回復するように
                MapListManager.Instance.s_playerState.SetearnperturnAp(3);
                apTextList[(int)apText.perturnAp].SetText(MapListManager.Instance.s_playerState.GetearnperturnAp.ToString());
                //パーターンあたりのAPの色を変更
                string colorString = "#ffffff";
                Color newColor;
                if (ColorUtility.TryParseHtmlString(colorString, out newColor)) {
                    //変更する
                    apTextList[(int)apText.perturnAp].color = newColor;
                }
            }

            //再度チェックし、プレイヤーの動かした位置チェック
            foreach (MapList.S_FloorRoomList roomObjData in MapListManager.Instance.s_floorRoomList.Values) {
                Room roomData = DataBaseHolder_Game.Instance.GetRoom().Find(x => {
                    if (x.name == roomObjData.name) return true;
                    return false;
                });

                //プレイヤーの位置取得したい番号部屋時に設定
                if (roomObjData.roomNum == MapListManager.Instance.s_playerState.GetNowRoomId) {
                    // Only the room matching the stored id moves the marker, using the same Room
                    // record lookup as Initialize.
                    this.playerImage.SetPosition(roomData.pos_x, roomData.pos_y);
                }
                // roomobjList is indexed by roomNum - 1, so room numbers must be 1-based and match
                // the order in which rooms were added in Initialize.
                this.roomobjList[roomObjData.roomNum - 1].RoomActive(roomObjData.roomNum);
            }

            // Invoke finds the method by its name string, so renaming ne requires changing this
            // string.
            Invoke("ne", 1.5f);
        }

        //操作不能パネル排除
        public void ne() {
            Dictionary<int, MapList.S_FloorRoomList> a = MapListManager.Instance.s_floorRoomList;
            // Ends the input block started by Next.
            this.panel.SetActive(false);
        }

        /// <summary>
        /// Polls keys with Input.GetKeyDown, so it must be called every frame to catch presses. In
        /// debug mode, Z or C queues a 10 HP heal and T opens the skill overwrite dialog. The
        /// queued heal is applied at the end of the same call.
        /// </summary>
        public void UpdateScene() {
            //デバックモードの時
            if (StatusManager.gameMode == StatusManager.GameMode.Debug) {
                //Zボタン
                if (Input.GetKeyDown(KeyCode.Z)) {
                    healflg = true;
                }
                //Cボタン
                if (Input.GetKeyDown(KeyCode.C)) {
                    healflg = true;
                }
                //デバッグTで
                if (Input.GetKeyDown(KeyCode.T)) {
                    DialogManager_Labyrinth.Instance.SkillSelectDialogCreate("mgs_skill_overwrite", null, null, null, null);
                }
            }

            //HP回復実験
            if (healflg) {
                //10の回復
                healflg = false;
                // The flag is reset before healing, so one press gives exactly one heal.
                this.HpHeal(10, 0.5f);
            }
        }

    }
}
