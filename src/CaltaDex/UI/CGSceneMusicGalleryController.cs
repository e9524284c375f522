/*
 * Runs a gallery screen with three pages (CG, scene and music), each a GalleryBase child kept in a
 * list indexed by GalleryMode. Initialize must run first. It loads sprites and the thumbnail page
 * saved in StatusManager, wires the mode tabs and character tabs to sound and change handlers,
 * picks the starting mode from SceneManager's tab type, starts BGM and fills the rate text.
 * PageTab_ValueChange swaps the active page, sibling order and background.
 * CharacterTab_ValueChange reloads thumbnails for the chosen page and crossfades two standing
 * images through SelectCharacter_Change, which alternates between them using the flag field. The
 * handlers share galleryMode, each page's CurrentPage and the music-visit flags.
 */
using CaltaDex.System;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Holds the three pages and the shared UI found under CommonSystemPanel. Every field and
    /// listener is set up in Initialize, so none of the handlers below can run before it.
    /// </summary>
    public class CGSceneMusicGalleryController : UIBaseObjectController
    {
        /// <summary>
        /// 画面選択
        /// </summary>
        private enum GalleryMode {
            /// <summary>CG画面</summary>
            Visual,
            /// <summary>シーン画面</summary>
            Event,
            /// <summary>メモリーズ画面</summary>
            Music,
        }

        /// <summary>
        /// キャラクター選択で変えるボタンの名前
        /// </summary>
        private enum CharacterTabName {
            /// <summary>
            /// Value n maps to the child name btn_chara(n+1) through Enum.GetName in Initialize, so
            /// 0 gives btn_chara1. The names must stay in this order. Only twenty exist, so a
            /// character tab with more than twenty toggle buttons gets a null name for each extra
            /// one.
            /// </summary>
            btn_chara1,
            btn_chara2,
            btn_chara3,
            btn_chara4,
            btn_chara5,
            btn_chara6,
            btn_chara7,
            btn_chara8,
            btn_chara9,
            btn_chara10,
            btn_chara11,
            btn_chara12,
            btn_chara13,
            btn_chara14,
            btn_chara15,
            btn_chara16,
            btn_chara17,
            btn_chara18,
            btn_chara19,
            btn_chara20,
        }

        /// <summary>DataBaseにアクセスするためのポインタ</summary>
        DataBaseHolder database;
        /// <summary>画面変更で変わるページ</summary>
        List<GalleryBase> galleryController;

        // CGのジャンルボタンを格納しているヒエラルキー
        Transform cgSystem;
        // CG画面の背景
        ImageController cgBackground;
        // シーン画面の背景
        ImageController sceneBackground;
        // メモリーズ画面の背景
        ImageController musicBackground;
        // 立ち絵のサブとなる立ち絵
        ImageController characterImageSub;
        // 立ち絵
        ImageController characterImage;
        // 立ち絵の名前
        ImageController characterNameImage;
        // 一定枚数の選択率
        TextMeshProUGUI achievementRate;
        // ギャラリーの画面を選択する
        RadioButtonController galleryModeTab;

        // 初期画像の外側のX座標(最後に動かした位置からもう一度移動させるため)
        const int InitImageOutPosX = -70;
        // キャラ選択ボタンが移動する最後のX座標
        const int CharaTabMoveEndPosX = 8;
        // 階層最後
        const int HierarchyLastIndex = 10;

        /// <summary>
        /// Folder prefix passed to UISetupFromDB, and prepended to database module names when
        /// sprites are swapped in SelectCharacter_Change.
        /// </summary>
        private const string LastDirectryName = "extra/";

        /// <summary>CGギャラリーの最大ページ数</summary>
        public static int cgCharacterNum;
        /// <summary>シーンギャラリーの最大ページ数</summary>
        public static int evCharacterNum;

        /// <summary>シーンキャラの文字列を格納する辞書</summary>
        Dictionary<GalleryMode, string> sceneCharaNameImage;
        /// <summary>シーンキャラのスプライトを格納する辞書</summary>
        Dictionary<GalleryMode, string> sceneCharaImage;

        /// <summary>現在どの画面か記憶する</summary>
        GalleryMode galleryMode;
        /// <summary>
        /// シーン画面から別の画面に変更したか判定する
        /// </summary>
        bool visualFlag;
        /// <summary>
        /// visualFlag and eventFlag are raised only when the CG or scene page is chosen while
        /// musicFlag is set. PageTab_ValueChange then calls ChangeScene_SetCharacter, which clears
        /// all three flags.
        /// </summary>
        bool eventFlag;
        /// <summary>
        /// Set when the music page is entered, either at start or from the mode tab. While it is
        /// set, PageTab_ValueChange skips the normal standing-image update.
        /// </summary>
        bool musicFlag;

        /// <summary>
        /// trueならメイン画像、falseならサブ画像に用意した画像になる
        /// </summary>
        bool flag;

        /// <summary>
        /// 保存してある画面のページを取得して表示する
        /// </summary>
        public void Initialize()
        {
            // The tab type stored in SceneManager decides which thumbnails load first, which
            // character images are set and which page starts active.
            CaltaDex.AdvSystem.SceneManager.TabType sceneType = SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.GetSceneType();

            // 必要な画像郡の読み込み
            LoadSprites spriteLoad = new LoadSprites();
            spriteLoad.GallerySceneSprites();

            // 押したサムネイルのページ数を取得して、そこのページからシーンを再生するようにする
            if (StatusManager.isSceneEventPanelNumber == -1) {
                // A panel number of -1 means no saved page, so page 1 loads. Otherwise the saved
                // 0-based index becomes a 1-based page, so 2 loads page 3. Every tab type except
                // Event uses CG thumbnails, so a music start loads those as well.
                if (sceneType != CaltaDex.AdvSystem.SceneManager.TabType.Event) {
                    spriteLoad.CGThumbnail(1);
                } else {
                    spriteLoad.EventThumbnail(1);
                }
            } else {
                if (sceneType != CaltaDex.AdvSystem.SceneManager.TabType.Event) {
                    var pageNum = StatusManager.isSceneEventPanelNumber + 1;
                    spriteLoad.CGThumbnail(pageNum);
                } else {
                    var pageNum = StatusManager.isSceneEventPanelNumber + 1;
                    spriteLoad.EventThumbnail(pageNum);
                }
            }

            // Both statics come from the uigisinitialvalue of their database rows and are
            // overwritten each time Initialize runs.
            cgCharacterNum = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("gallery_area_thum_visual").uigisinitialvalue;
            evCharacterNum = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("gallery_area_thum_event").uigisinitialvalue;

            // Calls SetReadingFlag for the visual, event and music readers, and GetVisualCount on
            // the loaded database, before the pages are initialized below.
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading.SetReadingFlag();
            SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetVisualCount();
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading.SetReadingFlag();
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading.SetReadingFlag();

            // 変数の初期化
            database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            // The three Add calls below run in Visual, Event, Music order, so a list index equals
            // (int)GalleryMode. SetBackGround and every galleryController[(int)galleryMode] lookup
            // rely on this order.
            galleryController = new List<GalleryBase>();
            sceneCharaNameImage = new Dictionary<GalleryMode, string>();
            sceneCharaImage = new Dictionary<GalleryMode, string>();

            //　GameObjcetからギャラリーを取得
            galleryController.Add(FindChild(this.gameObject, "CGGalleryController").GetComponent<CGGalleryController>());
            galleryController.Add(FindChild(this.gameObject, "SceneGalleryController").GetComponent<SceneGalleryController>());
            galleryController.Add(FindChild(this.gameObject, "MusicGalleryController").GetComponent<MusicGalleryController>());

            // 共通UIの取得
            var commonUI = GameObject.Find("CommonSystemPanel").transform;

            // CGのジャンル
            cgSystem = commonUI.Find("CGSystem").transform;

            // 各背景の取得
            cgBackground = transform.Find("BackGround/Cg").GetComponent<ImageController>();
            sceneBackground = transform.Find("BackGround/Scene").GetComponent<ImageController>();
            musicBackground = transform.Find("BackGround/Music").GetComponent<ImageController>();

            // 背景の設定
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(cgBackground, LastDirectryName, "gallery_main_bg_visual");
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(sceneBackground, LastDirectryName, "gallery_main_bg_event");
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(musicBackground, LastDirectryName, "gallery_main_bg_music");

            // 選択率の設定
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(commonUI.Find("Rate/AchievementText").GetComponent<ImageController>(), LastDirectryName, "gallery_tip_fraction");
            achievementRate = commonUI.Find("Rate/AchievementRate").GetComponent<TextMeshProUGUI>();
            // The TextMeshProUGUI returned by UISetupFromDB replaces the reference found on the
            // line above, and its text is later overwritten with the rate.
            achievementRate = CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(
                 achievementRate, "gallery_area_fraction"
            );
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(commonUI.Find("Rate/%").GetComponent<TextMeshProUGUI>(), "gallery_area_fraction_text");

            // 立ち絵の指定
            characterImage = cgSystem.Find("CharacterImage").GetComponent<ImageController>();
            // All three character images are fetched for every tab type, so a music start still
            // holds references when a later switch to CG or scene updates them.
            characterImageSub = cgSystem.Find("CharacterImageSub").GetComponent<ImageController>();
            characterNameImage = cgSystem.Find("CharacterName").GetComponent<ImageController>();
            //画面選択のイメージを切り替える
            if (sceneType == CaltaDex.AdvSystem.SceneManager.TabType.Visual) {
                //立ち絵の指定
                characterImage = cgSystem.Find("CharacterImage").GetComponent<ImageController>();
                // On a CG start, the main and sub images both get the first visual tip image, the
                // sub is hidden and the name shows the first visual tip. The scene branch below
                // does the same with event keys.
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterImage, LastDirectryName, "gallery_tip2_visual1");
                characterImageSub = cgSystem.Find("CharacterImageSub").GetComponent<ImageController>();
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterImageSub, LastDirectryName, "gallery_tip2_visual1");
                characterImageSub.gameObject.SetActive(false);
                characterNameImage = cgSystem.Find("CharacterName").GetComponent<ImageController>();
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterNameImage, LastDirectryName, "gallery_tip_visual1");
            }
            if (sceneType == CaltaDex.AdvSystem.SceneManager.TabType.Event)
            {
                //立ち絵の指定
                characterImage = cgSystem.Find("CharacterImage").GetComponent<ImageController>();
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterImage, LastDirectryName, "gallery_tip2_event1");
                characterImageSub = cgSystem.Find("CharacterImageSub").GetComponent<ImageController>();
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterImageSub, LastDirectryName, "gallery_tip2_event1");
                characterImageSub.gameObject.SetActive(false);
                characterNameImage = cgSystem.Find("CharacterName").GetComponent<ImageController>();
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterNameImage, LastDirectryName, "gallery_tip_event1");
            }


            // ギャラリーのメニューを切り替えるラジオボタンの設定
            galleryModeTab = commonUI.Find("GalleryMode").GetComponent<RadioButtonController>();
            // Sets the three mode buttons from their database keys, in the same order as
            // GalleryMode.
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(galleryModeTab, LastDirectryName, "gallery_btn_visual", "gallery_btn_event", "gallery_btn_music");

            // ボタンの位置の設定
            var galleryModeLayout = commonUI.Find("GalleryMode").GetComponent<HorizontalLayoutGroup>();
            // The row's initial value becomes the tab row's spacing, and its display X and Y
            // become its anchored position.
            var uigis = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetUigis("gallery_area_changetab");
            galleryModeLayout.GetComponent<HorizontalLayoutGroup>().spacing = uigis.uigisinitialvalue;
            galleryModeLayout.GetComponent<RectTransform>().anchoredPosition = new Vector2(uigis.uigisdispX, uigis.uigisdispY);

            // Mode changes go through PageTab_ValueChange. The per-button hover and release
            // listeners below only play sounds, and each passes the button index that matches
            // GalleryMode.
            galleryModeTab.SetAddListener((value) => PageTab_ValueChange(value));
            var button1 = galleryModeTab.GetToggleButton(0);
            button1.onEnter.AddListener(() => NormalButtonSelect("gallery_btn_visual", 0));
            button1.onUp.AddListener(() => ButtonClick("gallery_btn_visual", 0));
            var button2 = galleryModeTab.GetToggleButton(1);
            button2.onEnter.AddListener(() => NormalButtonSelect("gallery_btn_event", 1));
            button2.onUp.AddListener(() => ButtonClick("gallery_btn_event", 1));
            var button3 = galleryModeTab.GetToggleButton(2);
            button3.onEnter.AddListener(() => NormalButtonSelect("gallery_btn_music", 2));
            button3.onUp.AddListener(() => ButtonClick("gallery_btn_music", 2));

            // Each page initializes while hidden. SetBackGround at the end shows the chosen page
            // again.
            foreach (var gallery in galleryController) {
                gallery.Initialize();
                gallery.SetActive(false);
            }
            
            //キャラタブの設定　Visual / Event
            for (int galleryType = 0; galleryType < 2; ++galleryType) {

                // ギャラリータブの指定
                var tabTransform = galleryController[galleryType].transform.Find("CharacterTab");
                // Only pages 0 and 1 (CG and scene) get character tabs. The loop bound skips the
                // music page.
                string buttonNameUigis = string.Empty;
                List<string> nameList = new List<string>();
                List<ToggleButtonController> toggleCharaTabs = new List<ToggleButtonController>();

                // The count includes inactive children. Button n is looked up by the enum name for
                // n, not by its place in the hierarchy.
                for (int buttonNum = 0; buttonNum < tabTransform.GetComponentsInChildren<ToggleButtonController>(true).Length; ++buttonNum) {
                    toggleCharaTabs.Add(FindChild(tabTransform.gameObject, global::System.Enum.GetName(typeof(CharacterTabName), buttonNum)).GetComponent<ToggleButtonController>());
                }
                var commonSystemPanel = FindChild(galleryController[galleryType].gameObject, "SystemCommonUI").GetComponent<SystemCommonUI>();

                for (int i = 0; i < toggleCharaTabs.Count; ++i)
                {
                    // Each key is the page's prefix plus a 1-based number, so i = 0 on the CG page
                    // gives gallery_btn_visualchara1. The same key also sets that button's help
                    // text.
                    if (galleryType == 0)
                        buttonNameUigis = "gallery_btn_visualchara";
                    else if (galleryType == 1)
                        buttonNameUigis = "gallery_btn_eventchara";
                    nameList.Add(buttonNameUigis + (i + 1));
                    // ヘルプウィンドウの設定
                    CaltaDex.System.DBUtility.GetInstance().SetHelpTextFromDB(commonSystemPanel.HelpWindow, toggleCharaTabs[i], nameList[i]);
                }

                // The tab's RadioButtonController is stored on the page. CharacterTab_ValueChange
                // and the sound handlers read its ToggleButtonList.
                galleryController[galleryType].characterTab = tabTransform.GetComponent<RadioButtonController>();

                // nameList holds one key per toggle found above, in button order.
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(galleryController[galleryType].characterTab, LastDirectryName, nameList.ToArray());
                galleryController[galleryType].characterTab.SetActive(true);
                // Both character tabs report to the same handler, which acts on whichever page
                // galleryMode selects.
                galleryController[galleryType].characterTab.SetAddListener((num) => CharacterTab_ValueChange(num));
                for (int buttonNum = 0,size = galleryController[galleryType].characterTab.ToggleButtonList.Count; buttonNum < size; ++buttonNum) {
                    // listNum and galleryType2 copy the loop counters so that each lambda keeps
                    // its own values. A for-loop variable captured directly is shared and would
                    // hold its final value when the listener runs. nameList is declared per page,
                    // so each page's lambdas see only that page's keys.
                    var listNum = buttonNum;
                    var galleryType2 = galleryType;
                    galleryController[galleryType2].characterTab.ToggleButtonList[listNum].onEnter.AddListener(() => NormalButtonSelect(nameList[listNum],galleryType2, listNum));
                    galleryController[galleryType2].characterTab.ToggleButtonList[listNum].onUp.AddListener(() => ButtonClick(nameList[listNum], galleryType2, listNum));
                }
            }

            // galleryMode is set before the mode toggle is turned on below. If that toggle change
            // reaches PageTab_ValueChange, it returns at the same-mode check.
            if (sceneType == CaltaDex.AdvSystem.SceneManager.TabType.Visual)
            {
                this.galleryMode = GalleryMode.Visual;
            }
            else if (sceneType == CaltaDex.AdvSystem.SceneManager.TabType.Event)
            {
                this.galleryMode = GalleryMode.Event;
                // When a saved panel number exists, the scene page is shown and that character
                // toggle is turned on. Toggle 0 is turned off first unless the saved index is 0.
                if (StatusManager.isSceneEventPanelNumber != -1) {
                    // 該当ギャラリーのタブを表示する
                    galleryController[(int)galleryMode].gameObject.SetActive(true);
                    var eventListNum = StatusManager.isSceneEventPanelNumber;
                    if (eventListNum != 0) {
                        galleryController[(int)galleryMode].characterTab.ToggleButtonList[0].SetIsOn(false);
                        galleryController[(int)galleryMode].characterTab.ToggleButtonList[eventListNum].SetIsOn(true);
                    } else {
                        galleryController[(int)galleryMode].characterTab.ToggleButtonList[eventListNum].SetIsOn(true);
                    }
                    
                }
                // Cleared after use, so later thumbnail loads in Initialize start from page 1
                // again.
                StatusManager.isSceneEventPanelNumber = -1;
            }
            else if (sceneType == CaltaDex.AdvSystem.SceneManager.TabType.Music)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.MusicGallerySetUp();
                this.galleryMode = GalleryMode.Music;
                // Marks the music page as visited, so the next switch to CG or scene goes through
                // ChangeScene_SetCharacter.
                this.musicFlag = true;
            }
            // Moves the active page to sibling index HierarchyLastIndex. PageTab_ValueChange later
            // sends the outgoing page to index 0 and the incoming one here.
            this.galleryController[(int)this.galleryMode].transform.SetSiblingIndex(HierarchyLastIndex);
            this.galleryModeTab.GetToggleButton((int)this.galleryMode).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            if (sceneType == CaltaDex.AdvSystem.SceneManager.TabType.Music)
            {
                // The character images and genre buttons under cgSystem are hidden on the music
                // page.
                this.cgSystem.gameObject.SetActive(false);
            }
            
            // If ChangeTitleBGMFlag is set, only LoopFlag is turned on. Otherwise the title BGM is
            // set up and played on loop.
            if (SingletonMonoBehaviour<AudioManager>.Instance.ChangeTitleBGMFlag)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = true;
            }
            else
            {
                SingletonMonoBehaviour<AudioManager>.Instance.TitleSetUp();
                SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM();
            }
            // The rate text is the whole-number percentage of released items on the active page.
            var rate = Calculation_AchievementRate(galleryController[(int)galleryMode].GetReleaseCount(), galleryController[(int)galleryMode].GetTotalCount()).ToString();
            achievementRate.text = rate;

            // Shows only the active page and its background, undoing the SetActive(false) applied
            // to all pages above.
            SetBackGround(galleryMode);
        }

        /// <summary>
        /// Calls RemoveCGThumbnail on a new LoadSprites when the controller is destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            var spriteLoad = new LoadSprites();
            spriteLoad.RemoveCGThumbnail();
        }

        /// <summary>
        /// 通常選択ボタンを押した時に再生する音
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr, int num)
        {
            //　選択中のボタンなら音を鳴らさずに戻る
            if (galleryModeTab.ToggleButtonList[num].ToggleComponent.isOn)
                return;
            // Looks up the button's database row and plays its cursor sound in system SE slot 0.
            // The early return above keeps hovering over the current mode silent.
            string str = buttonUigisStr;
            DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse source = database.GetUigis(str);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(source.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// 通常選択ボタンを押した時に再生する音
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr, int galleryNum, int num)
        {
            //　選択中のボタンなら音を鳴らさずに戻る
            if (galleryController[galleryNum].characterTab.ToggleButtonList[num].ToggleComponent.isOn)
                return;
            // Works like the mode-tab overload, but checks the toggle on the given page's
            // character tab. galleryNum is 0 or 1, as captured in Initialize.
            string str = buttonUigisStr;
            DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse source = database.GetUigis(str);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(source.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// ボタンを押した時に再生する音
        /// </summary>
        private void ButtonClick(string buttonUigisStr, int radioNum)
        {
            //　選択中のボタンなら音を鳴らさずに戻る
            if (galleryModeTab.ToggleButtonList[radioNum].ToggleComponent.isOn)
                return;
            // Uses the row's click sound rather than the cursor sound, through the same SE slot 0.
            string str = buttonUigisStr;
            DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse source = database.GetUigis(str);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(source.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// ボタンを押した時に再生する音
        /// </summary>
        private void ButtonClick(string buttonUigisStr, int galleryNum, int radioNum)
        {
            //　選択中のボタンなら音を鳴らさずに戻る
            if (galleryController[galleryNum].characterTab.ToggleButtonList[radioNum].ToggleComponent.isOn)
                return;
            // The character-tab form of ButtonClick: it checks the toggle on the given page before
            // playing the click sound.
            string str = buttonUigisStr;
            DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse source = database.GetUigis(str);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(source.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// 画面モードによるbackGroundの管理
        /// </summary>
        private void SetBackGround(GalleryMode type)
        {
            // Each case shows the page and background at the index of the given mode and hides the
            // other two. A value outside the three modes changes nothing.
            switch (type)
            {
                case GalleryMode.Visual:
                    galleryController[0].SetActive(true);

                    galleryController[1].SetActive(false);
                    galleryController[2].SetActive(false);
                    cgBackground.gameObject.SetActive(true);
                    sceneBackground.gameObject.SetActive(false);
                    musicBackground.gameObject.SetActive(false);
                    break;
                case GalleryMode.Event:
                    galleryController[1].SetActive(true);

                    galleryController[0].SetActive(false);
                    galleryController[2].SetActive(false);
                    cgBackground.gameObject.SetActive(false);
                    sceneBackground.gameObject.SetActive(true);
                    musicBackground.gameObject.SetActive(false);
                    break;
                case GalleryMode.Music:
                    galleryController[2].SetActive(true);

                    galleryController[0].SetActive(false);
                    galleryController[1].SetActive(false);
                    cgBackground.gameObject.SetActive(false);
                    sceneBackground.gameObject.SetActive(false);
                    musicBackground.gameObject.SetActive(true);
                    break;
            }
        }

        #region キャラクター選択のボタンを切り替えた時のイベント
        /// <summary>
        /// Acts on the page that galleryMode selects. The tab index is the 0-based page, and the
        /// thumbnails, CurrentPage and standing image are updated in that order.
        /// </summary>
        private void CharacterTab_ValueChange(bool value) {
            // falseの時は無反応
            if (!value)
                return;

            // A result of -1 means no toggle is on, in which case the saved StatusManager panel
            // number is used instead.
            var changeCharacterNumber = galleryController[(int)galleryMode].characterTab.GetActiveToggleIndex();
            
            if (changeCharacterNumber == galleryController[(int)galleryMode].CurrentPage)
                return;
            if (changeCharacterNumber == -1) {
                changeCharacterNumber = StatusManager.isSceneEventPanelNumber;
            }
            var spriteLoad = new LoadSprites();
            // Old thumbnails are removed before the new page loads. The page number is index + 1,
            // so tab 2 loads page 3. Event pages use event thumbnails and every other mode uses CG
            // thumbnails.
            spriteLoad.RemoveCGThumbnail();
            if (galleryMode != GalleryMode.Event)
            {
                spriteLoad.CGThumbnail(changeCharacterNumber + 1);
            }
            else
            {
                spriteLoad.EventThumbnail(changeCharacterNumber + 1);
            }
            // The page switches its own thumbnail sprites to the same 1-based page.
            galleryController[(int)galleryMode].ChangeThumbnailSprite(changeCharacterNumber + 1);
            // The old page is kept in temp because CurrentPage must hold the new page before
            // SelectCharacter_Change reads it to build its keys.
            var temp = galleryController[(int)galleryMode].CurrentPage;
            galleryController[(int)galleryMode].CurrentPage = changeCharacterNumber;
            this.CharacterTab_Animation(galleryController[(int)galleryMode], temp);
            this.SelectCharacter_Change(galleryMode, temp);
            
            // Hides the old page's view and shows the new one, both indexed by 0-based page.
            galleryController[(int)galleryMode].GalleryViewList[temp].gameObject.SetActive(false);
            galleryController[(int)galleryMode].GalleryViewList[changeCharacterNumber].gameObject.SetActive(true);
        }

        protected void CharacterTab_Animation(GalleryBase obj, int oldPage)
        {
        }
        #endregion

        #region ギャラリーのモードを変更した時のイベント
        /// <summary>
        /// Handles a mode toggle turning on. It returns without change when the index is the
        /// current mode or -1.
        /// </summary>
        private void PageTab_ValueChange(bool value) {
            // falseの時は切り替えない(両方がoffのタイミングで呼ばれるため)
            if (!value)
                return;

            var changeNumber = galleryModeTab.GetActiveToggleIndex();
            if (changeNumber == (int)galleryMode)
                return;
            if (changeNumber == -1)
                return;
            
            // The outgoing page goes to sibling index 0 and the incoming one to
            // HierarchyLastIndex, so the two swap places in draw order.
            galleryController[(int)galleryMode].transform.SetSiblingIndex(0);
            switch (changeNumber) {
                // CGギャラリーSceneManagerへ送る
                case 0:
                    galleryMode = GalleryMode.Visual;
                    // Each case records the mode in SceneManager.SceneType. It shows cgSystem for
                    // CG and scene, and hides it for music.
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SceneType = CaltaDex.AdvSystem.SceneManager.TabType.Visual;
                    this.cgSystem.gameObject.SetActive(true);
                    // visualFlag here, and eventFlag in the next case, is raised only after a
                    // visit to music, so the character images are reset below.
                    if (musicFlag)
                    { 
                        visualFlag = true;
                    }
                    break;
                // Sceneギャラリー SceneManagerへ送る
                case 1:
                    galleryMode = GalleryMode.Event;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SceneType = CaltaDex.AdvSystem.SceneManager.TabType.Event;
                    this.cgSystem.gameObject.SetActive(true);
                    if (musicFlag)
                    {
                        eventFlag = true;
                    }
                    break;
                // Musicギャラリー  SceneManagerへ送る
                case 2:
                    galleryMode = GalleryMode.Music;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SceneType = CaltaDex.AdvSystem.SceneManager.TabType.Music;
                    

                    this.cgSystem.gameObject.SetActive(false);
                    // Once set, musicFlag stays on until ChangeScene_SetCharacter clears it after
                    // a later switch to CG or scene.
                    musicFlag = true;
                    break;
            }
            galleryController[(int)galleryMode].transform.SetSiblingIndex(HierarchyLastIndex);
            //画面の選択率の変更
            this.achievementRate.text = this.Calculation_AchievementRate(this.galleryController[(int)galleryMode].GetReleaseCount(),
                this.galleryController[(int)galleryMode].GetTotalCount()).ToString();

            //背景の切り替え
            SetBackGround(galleryMode);

            // With no music visit, the new page's current character is shown at once without the
            // slide. After a music visit, the images are reset to the first character instead.
            // Entering music leaves both other flags false, so neither branch runs then.
            if (!musicFlag)
            {
                this.SelectCharacter_Change(this.galleryMode,this.galleryController[(int)galleryMode].CurrentPage, false);
            }
            else if(visualFlag || eventFlag)
            {
                this.ChangeScene_SetCharacter(this.galleryMode, this.galleryController[(int)galleryMode].CurrentPage);
            }
        }

        /// <summary>
        /// モードを変更した時のキャラクターの表示調整
        /// </summary>
        private void ChangeScene_SetCharacter(GalleryMode mode,int oldPage) {
            CaltaDex.AdvSystem.SceneManager.TabType sceneType = SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.GetSceneType();
            // Loads the first-character tip images for CG or scene, whatever the page's
            // CurrentPage is.
            if (mode == GalleryMode.Visual)
            {
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterImage, LastDirectryName, "gallery_tip2_visual1");
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterImageSub, LastDirectryName, "gallery_tip2_visual1");
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterNameImage, LastDirectryName, "gallery_tip_visual1");

            }
            if (mode == GalleryMode.Event)
            {
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterImage, LastDirectryName, "gallery_tip2_event1");
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterImageSub, LastDirectryName, "gallery_tip2_event1");
                CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(characterNameImage, LastDirectryName, "gallery_tip_event1");
            }
            // アニメーションを止めるイレギュラーな処理のため座標を替える
            if (mode != GalleryMode.Music)
            {
                // Hides the sub image, clears all three flags, moves the image that held the
                // current character to sibling index 2 and resets flag. The next
                // SelectCharacter_Change therefore loads into the sub image.
                characterImageSub.gameObject.SetActive(false);
                musicFlag = false;
                visualFlag = eventFlag = false;
                if (flag)
                {
                    characterImageSub.transform.SetSiblingIndex(2);
                }
                else
                {
                    characterImage.transform.SetSiblingIndex(2);
                }
                flag = false;
                // Fades the main image back to full alpha over 0.5 s, since the last crossfade may
                // have left it at 0.
                DG.Tweening.DOTween.ToAlpha(
                    () => characterImage.ImageComponent.color,
                    color => characterImage.ImageComponent.color = color,
                    1,
                    0.5f
                );
                
            }
        }
        #endregion

        #region ギャラリー変更時のキャラクター立ち絵切り替え

        /// <summary>
        /// キャラクターを変更した時に、立ち絵を切り替える用処理
        /// </summary>
        private void SelectCharacter_Change(GalleryMode mode,int oldPage, bool isAnimation = true)
        {
            // The sub image is turned on first so that its fade can run. It is turned off again
            // below when the database row is not visible.
            characterImageSub.gameObject.SetActive(true);

            // Keys are 1-based from the 0-based page. Page 0 gives "gallery_tip_visual1". Scene
            // mode uses the event prefix instead.
            var changeCharacterNumber = galleryController[(int)mode].CurrentPage + 1;
            string keyPrefix = mode == GalleryMode.Event ? "event" : "visual";
            string backName = "gallery_tip_" + keyPrefix + changeCharacterNumber;
            string backImageName = "gallery_tip2_" + keyPrefix + changeCharacterNumber;
            //モードごとでサブの切り替えを行いたいため、辞書で記憶する。
            sceneCharaNameImage[mode] = backName;
            sceneCharaImage[mode] = backImageName;
            DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            // This second tip image's row decides whether a standing image exists for the
            // character.
            UiDataSourse source = database.GetUigis(backImageName);

            // 表示なっていなかったらサブ画像は無い
            if (!source.uigisvisible)
            {
                // Returning here leaves the name image, the main image and flag unchanged.
                characterImageSub.gameObject.SetActive(false);
                return; 
            }
            // The name image switches directly. Only the standing images crossfade.
            characterNameImage.ChangeSprite(LastDirectryName + SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(backName).uigismodulename);
            // 表示するイメージを変更する
            float firstPosX, secondPosX, firstColoer, secondColoer;
            // The two images take turns. When flag is true, the main image gets the new sprite and
            // fades in at X 0 while the sub fades out towards X -70. When flag is false, the roles
            // are reversed. Flag flips on each call, so a first call uses the sub image and the
            // next call the main one. The outgoing image moves to sibling index 2.
            if (flag)
            {
                characterImage.ChangeSprite(LastDirectryName + SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(backImageName).uigismodulename);
                firstPosX = 0;
                secondPosX = InitImageOutPosX;
                firstColoer = 1;
                secondColoer = 0;
                flag = false;
                characterImageSub.transform.SetSiblingIndex(2);
            }
            else
            {
                characterImageSub.ChangeSprite(LastDirectryName + SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(backImageName).uigismodulename);
                firstPosX = InitImageOutPosX;
                secondPosX = 0;
                firstColoer = 0;
                secondColoer = 1;
                flag = true;
                characterImage.transform.SetSiblingIndex(2);
            }

            // Both alpha tweens last 0.5 s, matching the moves below, and they run whether or not
            // isAnimation is set.
            DG.Tweening.DOTween.ToAlpha(
                () => characterImage.ImageComponent.color,
                color => characterImage.ImageComponent.color = color,
                firstColoer,
                0.5f
            );
            DG.Tweening.DOTween.ToAlpha(
                () => characterImageSub.ImageComponent.color,
                color => characterImageSub.ImageComponent.color = color,
                secondColoer,
                0.5f
            );

            // アニメーションするかしないか
            if (isAnimation)
            {
                // With animation, each image slides to its target X over 0.5 s. Without it, both
                // images are placed at X 0 at once and keep their Y, as happens after a mode
                // change.
                characterImage.GetComponent<RectTransform>().DOLocalMoveX(firstPosX, 0.5f, false);
                characterImageSub.GetComponent<RectTransform>().DOLocalMoveX(secondPosX, 0.5f, false);
            }
            else {
                Vector3 temp = new Vector3(0, characterImage.GetPosition().y);
                Vector3 temp2 = new Vector3(0, characterImageSub.GetPosition().y);
                characterImage.SetPosition(temp);
                characterImageSub.SetPosition(temp2);
            }
        }
        #endregion

        /// <summary>
        /// 達成率の算出
        /// </summary>
        private double Calculation_AchievementRate(int releaseCount,int totalCount)
        {
            // For example, 7 released out of 20 gives 7 / 20 * 100 = 35. With totalCount 0, the
            // double division gives NaN or infinity instead of throwing.
            double achievementRate = 0;
            achievementRate = (double)releaseCount / (double)totalCount * 100;
            // Math.Round with no mode rounds halves to even, so 12.5 becomes 12 and 13.5 becomes
            // 14.
            achievementRate = global::System.Math.Round(achievementRate);
            return achievementRate;
        }
    }
}
