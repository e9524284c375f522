/*
 * Builds a paged thumbnail gallery for one character, in visual mode (galleryMode 0) or event mode
 * (galleryMode 1). Initialize takes the panel count per page from the "gallery_area_panel" record
 * and counts the entries for the mode. It creates enough CGViewController pages to hold them, with
 * the grid layout read from the database. Arrow buttons are created only when the entries do not
 * fit on one page. SetVisualPanelData or SetEventPanelData then fills the slots in order across
 * the pages and hides the unused slots on the last page. The arrows change CurrentPage, and only
 * that page is shown. Initialize must run first, because it creates the lists and the database
 * reference the other methods use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace CaltaDex.UI
{
    /// <summary>
    ///     ギャラリービューコントローラー
    /// </summary>
    public class GalleryViewController : UIBaseObjectController
    {
        #region ギャラリー状態

        /// <summary>
        /// Initialize sets the state to Main; in this class it is only exposed after that.
        /// </summary>
        public enum CGGalleryState
        {
            Main,
            Preview
        }

        #endregion

        public CGGalleryState CgGalleryState { get; set; }

        /// <summary>
        ///     最大パネル数
        /// </summary>
        public int MaxPanel { get; private set; }

        /// <summary>
        ///     CGビューのリスト
        /// </summary>
        public List<CGViewController> ViewControllerList { get; protected set; }

        /// <summary>
        ///     パネルビューのファイル名リスト
        /// </summary>
        public Dictionary<string, string[]> CgGalleryFileNameList { get; private set; }

        /// <summary>
        ///     Galleryボタン矢印
        /// </summary>
        public GalleryButtonArrowController GalleryButtonArrow { get; private set; }

        /// <summary>
        ///     最後のディレクトリ名
        /// </summary>
        private string LastDirectoryName = "thumbs/";

        /// <summary>
        ///     現在のページ
        /// </summary>
        private int CurrentPage;

        /// <summary>
        ///     ページ作成用の数値
        /// </summary>
        private int pageCreateValue = 1;

        //データベース参照
        private DataBaseHolder database;

        //メインメニューから取得したギャラリーフラグ
        private int galleryMode = -1;

        //ビジュアルUIキャラクターセットからの参照
        private VisualUICharaSet visualCharaSet;


        /// <summary>
        ///     初期化
        ///     ※文字列をもとに動的に生成
        /// </summary>
        public void Initialize(int charaValue, int galleryMode)
        {
            ViewControllerList = new List<CGViewController>();
            CgGalleryFileNameList = new Dictionary<string, string[]>();
            visualCharaSet = new VisualUICharaSet(); //UIのネーミングテーブル
            database = SingletonMonoBehaviour<DataBaseHolder>.Instance; //データベース

            CgGalleryState = CGGalleryState.Main; //ギャラリー状態

            // For example, maxvalue 4 and minvalue 2 give 8 panels per page; minvalue is also used
            // as the grid's constraintCount below.
            MaxPanel = database.GetUigis("gallery_area_panel").uigismaxvalue *
                       database.GetUigis("gallery_area_panel").uigisminvalue;

            //キャラについているパネルデータ取得
            var length = visualCharaSet.GetGalleryPanelData(charaValue).Length;

            this.galleryMode = galleryMode;

            // Set to 1 when the entries need more than one page; this decides whether arrows are
            // created and whether pageCreateValue is recomputed.
            var isNext = 0;
            var AllViewValue = 0;
            if (galleryMode == 0) //ビジュアル参照
            {
                // In visual mode the total is the countAllValue of the last entry in the
                // character's count table.
                var UiVisualCount = visualCharaSet.GetUiVisualCount(charaValue);
                AllViewValue = UiVisualCount[UiVisualCount.Length - 1].countAllValue;
            }
            else if (galleryMode == 1)
            {
                // In event mode the total is the number of event entries; with any other mode
                // AllViewValue stays 0, so there is a single page.
                var galleryEventList = visualCharaSet.GetEventPanelData(charaValue);
                AllViewValue = galleryEventList.Length;
            }

            if (AllViewValue > MaxPanel)
            {
                // The view opens on page 0, so only the right arrow is marked visible; these flags
                // are written to the shared uigis records before the arrow buttons are created
                // below.
                isNext = 1;
                database.GetUigis("gallery_btn_arrowright").uigisvisible = true;
                database.GetUigis("gallery_btn_arrowleft").uigisvisible = false;
            }
            else
            {
                isNext = 0;
                database.GetUigis("gallery_btn_arrowright").uigisvisible = false;
                database.GetUigis("gallery_btn_arrowleft").uigisvisible = false;
            }

            //スクロール生成部
            if (isNext == 1)
            {
                // Rounds up the page count: 20 entries with MaxPanel 8 gives 20 / 8 = 2, and since
                // 16 < 20 the loop raises it to 3. Exactly 16 entries stay at 2. Without paging
                // the field keeps its initial value of 1.
                pageCreateValue = AllViewValue / MaxPanel;

                if (MaxPanel * pageCreateValue < AllViewValue)
                {
                    while (true)
                    {
                        if (MaxPanel * pageCreateValue >= AllViewValue)
                            break;

                        pageCreateValue++;
                    }
                }

                //CGギャラリー矢印ボタンの生成
                GalleryButtonArrow = UIManager.Create<GalleryButtonArrowController>(
                    gameObject,
                    "ButtonArrow",
                    string.Empty,
                    false);

                //矢印ボタンがカーソルされた時
                GalleryButtonArrow.SetArrowLeft_OnCursor(() =>
                    NormalButtonSelect("gallery_btn_arrowleft"));
                // On top of the sounds the arrow controller already plays, the left release goes
                // back one page and the right release goes forward one page.
                GalleryButtonArrow.SetArrowRight_OnCursor(() =>
                    NormalButtonSelect("gallery_btn_arrowright"));

                //ボタンが押された時のクリックイベント
                GalleryButtonArrow.SetArrowLeft_Click(() =>
                {
                    ButtonClick("gallery_btn_arrowleft");
                    SubViewPage();
                });
                GalleryButtonArrow.SetArrowRight_Click(() =>
                {
                    ButtonClick("gallery_btn_arrowright");
                    AddViewPage();
                });
            }

            // One page controller is created per page, and each starts inactive. There is always
            // at least one page, because pageCreateValue is 1 without paging and at least 2 with
            // it, so activating index 0 afterwards is valid.
            for (var i = 0; i < pageCreateValue; i++)
            {
                var uigisName = string.Empty;

                var controller = UIManager.Create<CGViewController>(
                    gameObject,
                    "ViewController",
                    string.Empty,
                    false);
                // The "Panel" child holds both the grid layout and the RectTransform, which is
                // placed at the position stored in the panel record.
                var area = controller.transform.Find("Panel");
                var group = area.GetComponent<GridLayoutGroup>();
                var panelRectTrans = area.GetComponent<RectTransform>();

                panelRectTrans.anchoredPosition3D = new Vector3(
                    database.GetUigis("gallery_area_panel").uigisdispX,
                    database.GetUigis("gallery_area_panel").uigisdispY,
                    database.GetUigis("gallery_area_panel").uigisinitialZ);

                group.constraintCount = database.GetUigis("gallery_area_panel").uigisminvalue;

                //モードにあわせたUIを取得する
                if (galleryMode == 0)
                {
                    //ビジュアルのパネルエリア
                    uigisName = "gallery_area_thum_visual_panel";
                }
                else if (galleryMode == 1)
                {
                    uigisName = "gallery_area_thum_event_panel";
                }

                // The cell size comes from the mode's thumbnail record; spacing reuses that
                // record's maxvalue and minvalue as the horizontal and vertical gap.
                group.cellSize = new Vector2(
                    database.GetUigis(uigisName).uigisareawidth,
                    database.GetUigis(uigisName).uigisareaheight);

                group.spacing = new Vector2(
                    database.GetUigis(uigisName).uigismaxvalue,
                    database.GetUigis(uigisName).uigisminvalue);

                ViewControllerList.Add(controller);
                ViewControllerList[i].gameObject.SetActive(false);
            }

            ViewControllerList[0].gameObject.SetActive(true);
        }

        /// <summary>
        ///     ノーマルボタンのカーソル時
        /// </summary>
        private void NormalButtonSelect(string uiName)
        {
            // Plays the cursor sound of the named uigis record through system SE slot 0.
            var database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigis = database.GetUigis(uiName);

            SingletonMonoBehaviour<AudioManager>.Instance
                .TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        ///     ボタンがクリックされたとき
        /// </summary>
        private void ButtonClick(string uiName)
        {
            // Plays the click sound of the named uigis record through system SE slot 0.
            var database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigis = database.GetUigis(uiName);

            SingletonMonoBehaviour<AudioManager>.Instance
                .TestSysSeSetUp(uigis.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }


        /// <summary>
        ///     ビジュアルのパネルデータ設定
        /// </summary>
        public void SetVisualPanelData(int charaValue)
        {
            // Dictionary.Add throws on a duplicate key, so earlier entries are cleared before the
            // same slot keys are added again.
            if (CgGalleryFileNameList.Count > 0)
                CgGalleryFileNameList.Clear();

            //キャラシートから情報取得
            var imageList = visualCharaSet.GetGalleryPanelData(charaValue);
            // The count table is indexed by overall slot number, one entry per slot, while
            // imageList is walked separately through the newStartNumber cursor.
            var countList = visualCharaSet.GetUiVisualCount(charaValue);

            //ビジュアルカウント数
            var startNumber = 0;
            var newStartNumber = 0;

            //差分番号
            var differenceValue = 0;

            //最大ページの取得
            var maxPage = countList[countList.Length - 1].countAllValue;
            // fileLists gathers thumbnails and fileLists2 gathers image names for the panel being
            // built; both are cleared after each panel.
            var fileLists = new List<string>();
            var fileLists2 = new List<string>();

            var pageValue = 1;

            //コントローラーエリア数でfor文をまわしていく
            for (var i = 0; i < ViewControllerList.Count; i++)
            {
                pageValue = i + 1;

                //キャラクターコントローラー
                var Controller = ViewControllerList[i];

                //最大ページ以上か
                var overFlag = false;

                // overFlag stays false only on the page that holds the last entry; on that page
                // the slots after the entries are hidden further down.
                if (maxPage > MaxPanel * pageValue)
                    overFlag = true;

                //最大パネル数分回す
                for (var index = 0; index < MaxPanel; index++)
                {
                    startNumber = index;

                    //最大パネル数+パネルページ数の場合もう回さない
                    if (startNumber + MaxPanel * pageValue >= maxPage + MaxPanel)
                    {
                        // The condition is the same as index + MaxPanel * i >= maxPage. For
                        // example, with MaxPanel 8 and 20 entries, page i = 2 stops at index 4,
                        // because 4 + 24 >= 28; startNumber stays at 4, so slots 4 to 7 get
                        // hidden.
                        newStartNumber = index;
                        break;
                    }

                    //キャラクターのビューページにあわせたカウントを取得しセットアップする
                    var pagePlanningViewCount = index + MaxPanel * i;
                    // The viewed count and the total count of this slot's entry are passed to the
                    // panel with its images.
                    var panelViewingCount = countList[pagePlanningViewCount].countViewingValue;
                    var panelViewingMaxCount = countList[pagePlanningViewCount].countAllValue;

                    //バリューが-1且つ見ていなければ処理しない
                    if (imageList[newStartNumber].galleryViewDefference == -1 &&
                        countList[pagePlanningViewCount].countViewingValue == 0)
                    {
                        // An entry marked -1 that has not been viewed gets an empty file name with
                        // the flag false, and the image cursor moves past it.
                        Controller.panelList[startNumber]
                            .SetPanelData(new[] {string.Empty}, panelViewingCount, panelViewingMaxCount, false);
                        newStartNumber++;
                    }
                    //通常の処理
                    else
                    {
                        // The first image opens a new group; differenceValue keeps its
                        // galleryViewValue so that following images can be matched against it.
                        if (fileLists.Count == 0)
                        {
                            fileLists.Add(imageList[newStartNumber].galleryThumbnailImage);
                            fileLists2.Add(imageList[newStartNumber].galleryImageName);
                            differenceValue = imageList[newStartNumber].galleryViewValue;
                            newStartNumber++;
                        }

                        //配列の指定位置を参照してListに入っているか調査する
                        if (imageList.Length <= newStartNumber)
                        {
                            // If the images ran out after the first one, that single group is
                            // stored and shown, startNumber moves to the next slot for the hiding
                            // step, and the page loop ends.
                            var valueConv2 = startNumber + MaxPanel * (pageValue - 1);
                            CgGalleryFileNameList.Add(valueConv2.ToString(), fileLists2.ToArray());
                            Controller.panelList[startNumber]
                                .SetPanelData(fileLists.ToArray(), panelViewingCount, panelViewingMaxCount, true);

                            startNumber++;
                            break;
                        }

                        if (differenceValue == imageList[newStartNumber].galleryViewValue)
                        {
                            // Appends following images whose galleryViewValue matches the group,
                            // with at most countAllValue - 1 iterations. The cursor advances only
                            // when an image is taken, and entries marked -1 are never added.
                            for (var j = 1; j < countList[pagePlanningViewCount].countAllValue; j++)
                            {
                                // Stops reads past the end once the cursor has reached the end of
                                // imageList.
                                if (newStartNumber == imageList.Length)
                                    continue;

                                if (imageList[newStartNumber].galleryViewDefference != -1)
                                {
                                    if (differenceValue != imageList[newStartNumber].galleryViewValue)
                                        continue;

                                    fileLists.Add(imageList[newStartNumber].galleryThumbnailImage);
                                    fileLists2.Add(imageList[newStartNumber].galleryImageName);
                                    differenceValue = imageList[newStartNumber].galleryViewValue;
                                    newStartNumber++;
                                }
                            }
                        }

                        // The key is the slot's overall index: with MaxPanel 8, slot 3 on the
                        // second page gives "11". The file names for that panel are stored under
                        // this key.
                        var valueConv = startNumber + MaxPanel * (pageValue - 1);
                        CgGalleryFileNameList.Add(valueConv.ToString(), fileLists2.ToArray());
                        Controller.panelList[startNumber]
                            .SetPanelData(fileLists.ToArray(), panelViewingCount, panelViewingMaxCount, true);

                        // ToArray has already copied the contents, so clearing the lists here does
                        // not affect the data handed to the panel.
                        fileLists.Clear();
                        fileLists2.Clear();

                        // Once every image is used, the page loop ends and startNumber points just
                        // past the last filled slot.
                        if (imageList.Length <= newStartNumber)
                        {
                            startNumber++;
                            break;
                        }
                    }
                }

                if (overFlag == false)
                {
                    //最大値から外れた分を可変数分無効にする
                    var overFlagValue = MaxPanel * pageValue - maxPage;
                    // Hides MaxPanel * pageValue - maxPage slots, starting at startNumber; for
                    // example, 24 - 20 = 4 slots from slot 4 on the last page.
                    for (var i1 = 0; i1 < overFlagValue; i1++)
                        Controller.panelList[i1 + startNumber].gameObject.SetActive(false);
                    startNumber = 0;
                }
            }
        }

        /// <summary>
        ///     イベントのパネルデータ設定
        /// </summary>
        public void SetEventPanelData(int charaValue)
        {
            //キャラシートから情報取得
            var eventList = visualCharaSet.GetEventPanelData(charaValue);

            //ビジュアルカウント数
            var startNumber = 0;
            // The event cursor is not reset between pages, so each page continues from the event
            // where the previous page stopped.
            var newStartNumber = 0;

            //最大数
            var maxPage = eventList.Length;

            var pageValue = 1;

            for (var i = 0; i < ViewControllerList.Count; i++)
            {
                var Controller = ViewControllerList[i];

                pageValue = i + 1;

                //最大ページ以上か
                var overFlag = false;

                if (maxPage > MaxPanel * pageValue)
                    overFlag = true;

                for (var index = 0; index < MaxPanel; index++)
                {
                    startNumber = index;

                    if (startNumber + MaxPanel * pageValue >= maxPage + MaxPanel)
                    {
                        // Stops when the overall slot index reaches the number of events;
                        // startNumber is left at this slot, so the hiding step starts here.
                        newStartNumber = index;
                        break;
                    }

                    // The thumbnail path is "thumbs/" followed by the event's file name, and
                    // galleryReadingFlag is passed to the panel as its flag.
                    var thumb = eventList[newStartNumber].eventThumbnailImage;
                    if (eventList[newStartNumber].galleryReadingFlag)
                        Controller.panelList[startNumber].SetPanelData(LastDirectoryName + thumb, true);
                    else Controller.panelList[startNumber].SetPanelData(LastDirectoryName + thumb, false);

                    if (eventList.Length <= newStartNumber)
                    {
                        startNumber++;
                        break;
                    }

                    // The cursor moves forward once per filled slot, so event n is shown in
                    // overall slot n.
                    newStartNumber++;
                }

                if (overFlag == false)
                {
                    //最大値から外れた分を可変数分無効にする
                    var overFlagValue = MaxPanel * pageValue - maxPage;
                    // Hides the slots past the last event on the final page, in the same way as in
                    // visual mode.
                    for (var i1 = 0; i1 < overFlagValue; i1++)
                        Controller.panelList[i1 + startNumber].gameObject.SetActive(false);

                    startNumber = 0;
                }
            }
        }


        /// <summary>
        ///     パネル表示
        /// </summary>
        public void Show()
        {
            // In each page, slots at position MaxPanel or beyond are hidden, and slots whose
            // GalleryPanelBase is released are shown. Any other slot keeps its current active
            // state.
            foreach (var controle in ViewControllerList)
            {
                var pagePlan = 0;

                foreach (var panel in controle.panelList)
                {
                    if (pagePlan >= MaxPanel)
                        panel.gameObject.SetActive(false);
                    else if (panel.GetComponent<GalleryPanelBase>().isRelease)
                        panel.gameObject.SetActive(true);

                    pagePlan++;
                }
            }
        }

        /// <summary>
        /// 加算ページ
        /// </summary>
        private void AddViewPage()
        {
            // Hides the current page, moves forward with a clamp at the last page, shows the new
            // page, and then updates the arrows. Page 0 shows only the right arrow, the last page
            // shows only the left, and a middle page shows both.
            ViewControllerList[CurrentPage].gameObject.SetActive(false);

            CurrentPage++;

            if (CurrentPage >= pageCreateValue)
                CurrentPage = pageCreateValue - 1;

            ViewControllerList[CurrentPage].gameObject.SetActive(true);

            // The arrow buttons exist only when paging was set up in Initialize, and that always
            // means pageCreateValue is at least 2; this check keeps single-page galleries away
            // from a null GalleryButtonArrow.
            if (pageCreateValue > 1)
            {
                //ページが0か
                if (CurrentPage == 0)
                {
                    GalleryButtonArrow.GetArrowRight().SetActive(true);
                    GalleryButtonArrow.GetArrowLeft().SetActive(false);
                }
                else
                {
                    //ページが最後尾か
                    if (CurrentPage + 1 == pageCreateValue)
                    {
                        GalleryButtonArrow.GetArrowRight().SetActive(false);
                        GalleryButtonArrow.GetArrowLeft().SetActive(true);
                    }
                    else
                    {
                        GalleryButtonArrow.GetArrowRight().SetActive(true);
                        GalleryButtonArrow.GetArrowLeft().SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// 減算ページ
        /// </summary>
        private void SubViewPage()
        {
            // Mirror of AddViewPage: it moves back one page, clamps at page 0, and applies the
            // same arrow rules.
            ViewControllerList[CurrentPage].gameObject.SetActive(false);

            CurrentPage--;

            if (CurrentPage <= 0)
                CurrentPage = 0;

            ViewControllerList[CurrentPage].gameObject.SetActive(true);

            if (pageCreateValue > 1)
            {
                //ページが0か
                if (CurrentPage == 0)
                {
                    GalleryButtonArrow.GetArrowRight().SetActive(true);
                    GalleryButtonArrow.GetArrowLeft().SetActive(false);
                }
                else
                {
                    //ページが最後尾か
                    if (CurrentPage + 1 == pageCreateValue)
                    {
                        GalleryButtonArrow.GetArrowRight().SetActive(false);
                        GalleryButtonArrow.GetArrowLeft().SetActive(true);
                    }
                    else
                    {
                        GalleryButtonArrow.GetArrowRight().SetActive(true);
                        GalleryButtonArrow.GetArrowLeft().SetActive(true);
                    }
                }
            }
        }


        /// <summary>
        ///     アクティブなパネル取得
        /// </summary>
        /// <returns></returns>
        public int GetActivePanel()
        {
            //現在のビューコントローラーのパネルリスト取得
            var currentPanel = ViewControllerList[CurrentPage].panelList;

            //パネルの数で回す
            var value = -1;
            var realValue = -1;
            // When several panels are active, the last one wins. If none is active, this returns
            // -1.
            for (var i = 0; i < currentPanel.Count; i++)
                //アクティブか
                if (currentPanel[i].GetActive())
                {
                    value = i;
                }


            // The slot index on the current page: callers index the page's panelList with it and
            // add MaxPanel * page themselves for the overall index.
            realValue = value;

            return realValue;
        }

        /// <summary>
        ///     現在のページを取得
        /// </summary>
        /// <returns></returns>
        public int GetViewPage()
        {
            // The index of the page currently shown, starting at 0.
            return CurrentPage;
        }

        /// <summary>
        ///     ビューのリストページ数をセット
        /// </summary>
        public void SetViewListCurrentPage(int index)
        {
            // Only stores the index; it does not switch the visible page or the arrows, and it
            // does not check the range.
            CurrentPage = index;
        }

        /// <summary>
        ///     破棄
        /// </summary>
        public void Destroy()
        {
            // Destroys this component's whole GameObject through UnityEngine.Object.Destroy.
            Object.Destroy(gameObject);
        }
    }
}
