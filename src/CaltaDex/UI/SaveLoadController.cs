/*
 * Drives the save/load screen. Initialize reads the scene type from SceneManager to decide which
 * tab opens. It collects the child SaveController and LoadController into one list and wires
 * help-text and sound handlers onto the tabs, file panels and page buttons. It then shows only the
 * opening side. After that, PageTab_ValueChange switches between the save and load sides, and
 * PageView_Change plays the click sound and asks the active controller to change page. Both
 * handlers use the shared pageType as an index into saveloadController and pageView, so those
 * lists must stay in Save, Load order. OnDestroy restores the status flags and drops the
 * references.
 */
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using CaltaDex.AdvSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using CaltaDex.System;
using Debug = UnityEngine.Debug;


namespace CaltaDex.UI
{
    /// <summary>
    /// セーブロード画面のUIコントローラクラス
    /// </summary>
    public class SaveLoadController : UIBaseObjectController
    {
        // タブの種類
        public enum PageType
        {
            Save,
            Load
        }
        
        // 状態
        private PageType pageType;  // タブの種類
        /// <summary>
        /// Overwritten by each Init_PageButton call, so after Initialize it holds the load
        /// controller's page count.
        /// </summary>
        public int PageMax;         // ページ総数
        
        // 参照
        private Transform commonSystem;                     // 共通システム群
        private RadioButtonController pageTab;              // セーブ/ロードタブ部分
        private List<RadioButtonController> pageView;       // ページ表示部分
        private Transform saveImage;                        // セーブ用画像
        private Transform loadImage;                        // ロード用画像

        /// <summary>
        /// Index 0 is the save controller and index 1 the load controller, matching the PageType
        /// values used as (int)pageType.
        /// </summary>
        private List<SaveLoadBase> saveloadController = new List<SaveLoadBase>();       // セーブ/ロード各コントローラ	 2.0.1
        private SystemCommonUI systemCommonUI;                                          // ヘルプ・ボタンUI

        // 定数
        private const string LastDirectryName = "file/";    // DB


        /// <summary>
        /// Clears the flags this screen depends on and restores the message-window flag for
        /// whichever scene follows.
        /// </summary>
        protected override void OnDestroy()
        {
            // フラグOFF
            StatusManager.isNotAdvSceneBack     = false;
            StatusManager.isShowMessageWindow   = true;

            // 参照
            pageTab             = null;             // セーブ/ロードタブ部分
            pageView.Clear();
            pageView            = null;             // ページ表示部分
            saveloadController.Clear();
            saveloadController  = null;
            systemCommonUI      = null;                     // ヘルプ・ボタンUI
            commonSystem        = null;                     // 共通システム群
        }
        
        /// <summary>
	    /// 初期化処理
	    /// </summary>
        public void Initialize()
        {
            // 参照取得
            commonSystem = transform.Find("CommonSystem").transform;

            // ヘルプ・戻るボタンUI設定
            systemCommonUI = commonSystem.Find("SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.Initialize(LastDirectryName, "sl");

            // Only when not in game display does releasing the back button put the adventure
            // scene's message window back on screen. This is skipped while user action is blocked,
            // and also when no AdventureSceneController object exists.
            if (StatusManager.isGameDisplay == false)
            {
                systemCommonUI.BackButton.onUp.AddListener(delegate ()
                {
                    if (StatusManager.isNotUserAction == false)
                    {
                        var adv = GameObject.Find("AdventureSceneController");
                        if (adv == null) return;
                        var messageWindow = adv.transform.Find("MessageWindowObject").Find("UIObject");
                        messageWindow.gameObject.SetActive(true);
                        StatusManager.isShowMessageWindow = true;
                    }
                });
            }

			// sel becomes 0 for Save and 1 for Load, the same order as saveloadController, and
			// picks the controller whose NewIcon is refreshed below.
			int sel = -1;
			if (SceneManager.Instance.GetSceneType() == SceneManager.TabType.Save)
            {
                sel = 0;
                pageType = PageType.Save;
            }
            else if (SceneManager.Instance.GetSceneType() == SceneManager.TabType.Load)
            {
                sel = 1;
                pageType = PageType.Load;
            }

            // 各コントローラ取得用リスト作成
            saveloadController = new List<SaveLoadBase>();
            // The Add order fixes the indices: save first, load second. Each controller is
            // initialized before its panel lists are read by Init_FilePanel and Init_PageButton.
            saveloadController.Add(GetComponentInChildren<SaveController>());		// SaveController取得
			saveloadController.Add(GetComponentInChildren<LoadController>());		// LoadController取得
			foreach (SaveLoadBase slc in saveloadController)
            {
                slc.Initialize();
            }

			// ---------------------------------
			// ページタブ関連初期化
			// ---------------------------------

			// ページ用登録
			pageTab = commonSystem.Find ("PageTab").GetComponent<RadioButtonController> ();
			// フィルをDB設定
			DBUtility.GetInstance ().UISetupFromDB (pageTab, LastDirectryName, "sl_btn_save", "sl_btn_load");
			// 変更処理を登録
			pageTab.SetAddListener (PageTab_ValueChange);

			// セーブボタンをタッチした時
			pageTab.ToggleButtonList [0].onEnter.AddListener (delegate {
				// 既に変わっていたのなら処理無し
				if (pageTab.ToggleButtonList [0].ToggleComponent.isOn)
					return;
				// Hover help for the save tab is only shown while that tab is not already
				// selected.
				var dataBase = DataBaseHolder.Instance;
				var uigis = dataBase.GetUigis ("sl_btn_save");
				systemCommonUI.HelpWindow.helpWindowText.SetText (uigis.uigishelptext);
			});

			// ロードボタンをタッチした時
			pageTab.ToggleButtonList [1].onEnter.AddListener (delegate {
				// 既に変わっていたのなら処理無し
				if (pageTab.ToggleButtonList [1].ToggleComponent.isOn)
					return;
				var dataBase = DataBaseHolder.Instance;
				var uigis = dataBase.GetUigis ("sl_btn_load");
				systemCommonUI.HelpWindow.helpWindowText.SetText (uigis.uigishelptext);
			});


			// ページタブのマウスが離れた瞬間のイベント登録
			pageTab.ToggleButtonList[0].onExit.AddListener(delegate
			{
				// Leaving either tab clears the help text.
				systemCommonUI.HelpWindow.helpWindowText.SetText(string.Empty);
			});
            // ページタブのマウスが離れた瞬間のイベント登録
            pageTab.ToggleButtonList[1].onExit.AddListener(delegate
            {
                systemCommonUI.HelpWindow.helpWindowText.SetText(string.Empty);
            });


            // When the screen is entered from the title, the save tab is disabled and the flag is
            // reset, so this applies only to that one entry.
            if (StatusManager.isSceneFromTitle == true)
            {
                pageTab.GetToggleButton(0).SetInteractive(false);
                StatusManager.isSceneFromTitle = false;
            }

            // ---------------------------------
            // ファイルパネル関連初期化
            // ---------------------------------
            Init_FilePanel(0);  // セーブ
			// Both sides are wired, even though only one is shown at first, so switching tabs
			// later needs no extra setup.
			Init_FilePanel(1);  // ロード

            // NewIconの表示初期化
		    saveloadController[sel].UpdateNewIcon(); // 2.0.1

            // ---------------------------------
            // ページビュー関連初期化
            // ---------------------------------
            pageView = new List<RadioButtonController>();
			// These must run before Init_PageView, because they fill pageView. They are called
			// with 0 then 1, so pageView ends up as save then load.
			Init_PageButton(0);		// セーブ
			Init_PageButton(1);		// ロード

			// Selects, on each side, the page button that matches that controller's current page.
			Init_PageView (0);
			Init_PageView (1);

            // ---------------------------------
            // 画像関連初期化
            // ---------------------------------
            saveImage = commonSystem.Find("SaveImage");
			loadImage = commonSystem.Find("LoadImage");
            // The number of ImageController children sets how many images are looked up. For
            // example, 3 children give sl_bg_save_image1, sl_bg_save_image2 and sl_bg_save_image3.
            // Each name must exist as a direct child, or Find returns null.
            int saveImageLength = saveImage.GetComponentsInChildren<ImageController>().Length;
            for (int i = 0; i < saveImageLength; i++)
            {
                int num = i + 1;
                string path = "sl_bg_save_image" + num;
                var saveImageController = saveImage.Find(path).GetComponent<ImageController>();
                DBUtility.GetInstance().UISetupFromDB(saveImageController, LastDirectryName, path);
            }
            int loadImageLength = loadImage.GetComponentsInChildren<ImageController>().Length;
            for (int i = 0; i < loadImageLength; i++)
            {
                int num = i + 1;
                string path = "sl_bg_load_image" + num;
                var loadImageController = loadImage.Find(path).GetComponent<ImageController>();
                DBUtility.GetInstance().UISetupFromDB(loadImageController, LastDirectryName, path);
            }



            // ---------------------------------
            // シーンタイプで分岐
            // ---------------------------------
            ImageController backBG = commonSystem.Find("BackGround").GetComponent<ImageController>();
            // Shows only the opening side: its background, page view, tab name image and side
            // images. The other controller's GameObject is deactivated.
            switch (SceneManager.Instance.GetSceneType())
            {
                case SceneManager.TabType.Save: // セーブ
                    DBUtility.GetInstance().UISetupFromDB(backBG, LastDirectryName, "sl_main_bg_save");
                    saveloadController[1].gameObject.SetActive(false);
                    saveloadController[1].gameObject.SetActive(false);

                    // PageType
                    pageType = PageType.Save;

                    // タブ
                    pageTab.GetToggleButton(0).ToggleComponent.isOn = true;

                    // ページ表示
                    commonSystem.Find("PageViewSave").gameObject.SetActive(true);
                    commonSystem.Find("PageViewLoad").gameObject.SetActive(false);

                    // タブ表示
                    commonSystem.Find("PageTabSaveName").gameObject.SetActive(true);
                    commonSystem.Find("PageTabLoadName").gameObject.SetActive(false);
                    ImageController saveTabBG = commonSystem.Find("PageTabSaveName").GetComponent<ImageController>();
                    DBUtility.GetInstance().UISetupFromDB(saveTabBG, LastDirectryName, "tab_bg_save");

                    // ロード画像非表示
                    loadImage.gameObject.SetActive(false);

                break;

                    case SceneManager.TabType.Load: // ロード
                    // Mirror of the save branch, with the indices and object names swapped.
                    DBUtility.GetInstance().UISetupFromDB(backBG, LastDirectryName, "sl_main_bg_load");
                    saveloadController[0].gameObject.SetActive(false);
                    saveloadController[0].gameObject.SetActive(false);

                    // PageType
                    pageType = PageType.Load;

                    // タブ
                    pageTab.GetToggleButton(1).ToggleComponent.isOn = true;

                    // ページ表示
                    commonSystem.Find("PageViewSave").gameObject.SetActive(false);
                    commonSystem.Find("PageViewLoad").gameObject.SetActive(true);

                    // タブ表示
                    commonSystem.Find("PageTabSaveName").gameObject.SetActive(false);
                    commonSystem.Find("PageTabLoadName").gameObject.SetActive(true);
                    ImageController loadTabBG = commonSystem.Find("PageTabLoadName").GetComponent<ImageController>();
                    DBUtility.GetInstance().UISetupFromDB(loadTabBG, LastDirectryName, "tab_bg_load");

                    // 画像非表示
                    saveImage.gameObject.SetActive(false);
                    
                break;
            }
            // フラグOFF
			StatusManager.isCanNotClick = false;

			// 音ポーズ
			SingletonMonoBehaviour<AudioManager>.Instance.PauseAllSE();
		}

        // ファイルパネル設定関数
        private void Init_FilePanel(int index)
        {
            // Walks every page view of the chosen controller and every file panel in it. Each
            // panel gets the shared hover handlers and fixed help texts for its delete, exchange
            // and lock icons. The icons are found under the panel's ForePanel child by name.
            for (int i = 0; i < saveloadController[index].GetFilePanelViewList().Count; i++)
            {
                for (int j = 0; j < saveloadController[index].GetFilePanelViewList()[i].FilePanelList.Count; j++)
                {
                    // パネルのイベント登録
                    saveloadController[index].GetFilePanelViewList()[i].FilePanelList[j].onPanelCursor.AddListener(PanelSelect);
                    saveloadController[index].GetFilePanelViewList()[i].FilePanelList[j].onPanelExit.AddListener(PanelExit);

                    // 削除ボタンのイベント登録
                    var deleteButton = saveloadController[index].GetFilePanelViewList()[i].FilePanelList[j].transform.Find("ForePanel").Find("DeleteIcon").GetComponent<RepeatButtonController>();
                    systemCommonUI.HelpWindow.SetEnterShowText("データを削除します。", deleteButton);

                    // データ変更ボタンのイベント登録
                    var changeButton = saveloadController[index].GetFilePanelViewList()[i].FilePanelList[j].transform.Find("ForePanel").Find("DataChangeIcon").GetComponent<RepeatButtonController>();
                    systemCommonUI.HelpWindow.SetEnterShowText("データを交換します", changeButton);

                    // データロックのイベント登録
                    var lockButton = saveloadController[index].GetFilePanelViewList()[i].FilePanelList[j].transform.Find("ForePanel").Find("DataLockIcon").GetComponent<ToggleButtonController>();
                    systemCommonUI.HelpWindow.SetEnterShowText("データをロック、またはロック解除をします（ロック中はデータの上書き、交換、削除ができません）。", lockButton);
                }
            }
        }

        // ページボタン設定関数
        private void Init_PageButton(int index)
        {
            // index 0 maps to PageViewSave and 1 to PageViewLoad. Any other index leaves typePath
            // empty and looks up "PageView".
            string typePath = "";
            if (index == 0) typePath = "Save";
            else if (index == 1) typePath = "Load";
            RadioButtonController pageButtons = commonSystem.Find("PageView" + typePath).GetComponent<RadioButtonController>();
            PageMax = saveloadController[index].PageNum;

            List<string> pageBtnUigisName = new List<string>();

            // Creates one toggle per page. The last one is the quick panel. For example, PageNum 5
            // gives Panel1 to Panel4 with sl_btn_pageno1 to sl_btn_pageno4, then QuickPanel with
            // sl_btn_quick.
            for (int i = 0; i < PageMax; i++)
            {
                ToggleButtonController button = null;
                int num = i + 1;

                // クイックパネル(末尾)
                if (num == PageMax)
                {
                    button = UIManager.Create<ToggleButtonController>(pageButtons.gameObject, "QuickPanel");

                    // 設定用配列追加
                    pageBtnUigisName.Add("sl_btn_quick");

                    // クイックパネルのボタンイベント設定
                    button.onEnter.AddListener(delegate ()
                    {
                        ButtonSelect("sl_btn_quick");
                    });
                }
                else
                {
                    button = UIManager.Create<ToggleButtonController>(pageButtons.gameObject, "Panel" + num);
                    // パネルのボタンイベント設定
                    int numCapture = num;
                    // The handler captures numCapture, so each button shows the help for its own
                    // page number.
                    button.onEnter.AddListener(delegate ()
                    {
                        ButtonSelect("sl_btn_pageno" + numCapture);
                    });

                    // 設定用配列追加                
                    pageBtnUigisName.Add("sl_btn_pageno" + num);
                }

            }
            // 登録
            DBUtility.GetInstance().UISetupFromDB(pageButtons, LastDirectryName, pageBtnUigisName.ToArray());

            // ページ変更を登録
            pageButtons.SetAddListener(PageView_Change);
            // Insert at index keeps pageView aligned with saveloadController as long as the calls
            // are made in 0, 1 order.
            pageView.Insert(index, pageButtons);
        }
        
        // ページビュー設定関数
        private void Init_PageView(int index)
        {
            // Moves the selection from whatever toggle is active to the toggle at the controller's
            // current page index.
            int active = saveloadController[index].GetCurrentPage();
            FilePanelViewController fpv = saveloadController[index].GetFilePanelViewList()[active];
            RadioButtonController RB = pageView[index];
            var TBC = RB.GetActiveToggleComponent();

            pageView[index].GetActiveToggleComponent().SetIsOn(false);
            pageView[index].ToggleButtonList[active].SetIsOn(true);
        }

        public void UpdateScene()
        {
            // 右クリックで戻る ADV側のシーンから呼ばれてる時はENTERでサブメニュー側で戻る処理をするのでDownで待つ
            if (StatusManager.isGameDisplay == false && StatusManager.isNotUserAction == false && Input.GetMouseButtonDown(1))
            {
                // ADVシーンの非表示コマンド処理
                if (StatusManager.isGameDisplay == false)
                {
                    var adv = GameObject.Find("AdventureSceneController");
                    if (adv == null) return;
                    var messageWindow = adv.transform.Find("MessageWindowObject").Find("UIObject");
                    messageWindow.gameObject.SetActive(true);
                }
                // メインメニューよりも前のScene
                else
                {
                    SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Black);
                }
            }
        }

        // パネル選択
        private void PanelSelect()
        {
            // The help text depends on which side is open, because save and load plates have
            // different entries.
            if (pageType == PageType.Save)
            {
                var dataBase = DataBaseHolder.Instance;
                var uigis = dataBase.GetUigis("sl_btn_saveplate");
                systemCommonUI.HelpWindow.helpWindowText.SetText(uigis.uigishelptext);
            }
            else if (pageType == PageType.Load)
            {
                var dataBase = DataBaseHolder.Instance;
                var uigis = dataBase.GetUigis("sl_btn_loadplate");
                systemCommonUI.HelpWindow.helpWindowText.SetText(uigis.uigishelptext);
            }

        }

        // パネル選択解除
        private void PanelExit()
        {
            systemCommonUI.HelpWindow.helpWindowText.SetText(string.Empty);
        }

        // ボタン選択
        private void ButtonSelect(string buttonUigisStr)
        {
            var dataBase = DataBaseHolder.Instance;
            // Sets up the hover sound in system SE slot 0 and then plays that slot. Any sound
            // already set up in slot 0 is replaced.
            UiDataSourse data = dataBase.GetUigis(buttonUigisStr);
            // ヘルプ表示
            systemCommonUI.HelpWindow.helpWindowText.SetText(data.uigishelptext);

            var audioManager = SingletonMonoBehaviour<AudioManager>.Instance;
            audioManager.TestSysSeSetUp(data.uigissndcursorfilename, 0);
            // サウンド再生
            audioManager.PlaySysSE(0);
        }

        // ボタンクリック
        private void ButtonClick(string buttonUigisStr)
        {
            var dataBase = DataBaseHolder.Instance;
            // Same slot-0 pattern as ButtonSelect, but with the click sound file.
            UiDataSourse data = dataBase.GetUigis(buttonUigisStr);
            // サウンド再生
            var audioManager = SingletonMonoBehaviour<AudioManager>.Instance;
            audioManager.TestSysSeSetUp(data.uigissndclickfileName, 0);
            audioManager.PlaySysSE(0);
        }

        /// <summary>
        /// ページ変更時処理
        /// </summary>
        /// <param name="value"></param>
        public void PageView_Change(bool value)
        {
            // Toggle groups also report the button that turned off, so only the newly turned-on
            // button is handled.
            if (value == false) return;

            int idx = pageView[(int)pageType].GetActiveToggleIndex();    // NNページ

            int toggleMax = pageView[(int)pageType].ToggleButtonList.Count;

            // The last toggle is the quick panel. For example, with 5 toggles, idx 4 gives viewNum
            // 5, which equals toggleMax, so the sl_btn_quick sound is used. idx 2 gives viewNum 3,
            // which uses sl_btn_pageno3.
            int viewNum = idx + 1;

            var dataBase = DataBaseHolder.Instance;
            if (toggleMax != viewNum)
            {
                UiDataSourse data = dataBase.GetUigis("sl_btn_pageno" + viewNum);
                // While a scene fade is running, the method returns here, which skips both the
                // sound and the ChangePage call below.
                if (SceneManager.Instance.IsFading)
                    return;

                // サウンド再生
                var audioManager = SingletonMonoBehaviour<AudioManager>.Instance;
                audioManager.TestSysSeSetUp(data.uigissndclickfileName, 0);
                audioManager.PlaySysSE(0);
            }
            else
            {
                UiDataSourse data = dataBase.GetUigis("sl_btn_quick");
                if (SceneManager.Instance.IsFading)
                    return;
                // サウンド再生
                var audioManager = SingletonMonoBehaviour<AudioManager>.Instance;
                audioManager.TestSysSeSetUp(data.uigissndclickfileName, 0);
                audioManager.PlaySysSE(0);
            }
            // セーブ
            if (pageType == PageType.Save)
            {
                // 変更
				saveloadController[(int)pageType].ChangePage(idx, null);
            }
            // ロード
            if (pageType == PageType.Load)
            {
				saveloadController [(int)pageType].ChangePage (idx, saveloadController[0]);
            }
        }

        // ページタブ値変更時処理
        private void PageTab_ValueChange(bool value)
        {
            // Only the newly turned-on tab is handled, which skips the off event of the other tab.
            if (value == false) return;

            int sel = pageTab.GetActiveToggleIndex();   // N番目がtrue

            // セーブ
            if (sel == 0)
            {
                // 既に変わっていたのなら処理無し
                if (pageType == PageType.Save)
                    return;

                pageType = PageType.Save;

                commonSystem.Find("PageViewSave").gameObject.SetActive(true);
                commonSystem.Find("PageViewLoad").gameObject.SetActive(false);

                systemCommonUI.HelpWindow.SetShowText(string.Empty);
                
                // The save controller is given the load controller in ChangeViewPage, so the view
                // can follow the other side.
                saveloadController[0].ChangeViewPage(saveloadController[1]);

                // ページを全て初期値にする(ページ送りで画像全部消えるようで)

                foreach (var item in pageView[0].ToggleButtonList)
                {
					item.SetIsOn(false);
                }

                saveImage.gameObject.SetActive(true);
                loadImage.gameObject.SetActive(false);

                // ページの初期化
                pageView[0].ToggleButtonList[saveloadController[1].GetCurrentPage()].SetIsOn(true);
            }
            // ロード
            else if (sel == 1)
            {
                // 既に変わっていたのなら処理無し
                if (pageType == PageType.Load)
                    return;

                pageType = PageType.Load;

                commonSystem.Find("PageViewSave").gameObject.SetActive(false);
                commonSystem.Find("PageViewLoad").gameObject.SetActive(true);

                systemCommonUI.HelpWindow.SetShowText(string.Empty);

                // Mirror of the save branch: the load controller is given the save controller, and
                // its page toggle follows the save controller's current page.
                saveloadController[1].ChangeViewPage(saveloadController[0]);
                // ページを全て初期値にする(ページ送りで画像全部消えるようで)
				foreach (var item in pageView[1].ToggleButtonList)
                {
					item.SetIsOn(false);
				}

                saveImage.gameObject.SetActive(false);
                loadImage.gameObject.SetActive(true);

                // ページの初期化
                pageView[1].ToggleButtonList[saveloadController[0].GetCurrentPage()].SetIsOn(true);
            }

        }
    }
}
