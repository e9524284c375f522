/*
 * Drives the backlog view. SetupComponent positions the content area and skins the background, up
 * to ten numbered images, the scrollbar and knob, the back button and four scroll buttons from
 * uigis records under "backlog/", wiring hover and release sounds. It must run first, since it
 * creates logPanelList and finds the scrollbar and scroll rect the other methods use. AddLogPanel
 * creates one LogPanelController per BackLogData under Content and keeps it in logPanelList for
 * deletion by index. The scroll buttons move the scrollbar value to an end or by a configured
 * step. scrollFlag and dragFlag stop the knob's hover sound from replaying while the cursor stays
 * or a drag is under way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex.AdvSystem;
using CaltaDex.System;

namespace CaltaDex.UI
{
    public class LogPanelViewController : UIBaseObjectController
    {
        /// <summary>
        /// Holds panels in the order added, so LogPanel_Delete indexes match creation order.
        /// </summary>
        private List<LogPanelController> logPanelList;
        private ButtonController backButton;
        private ScrollRect scrollRect;
        private Scrollbar scrollbar;
        private ScrollbarController scrollbarController;
        private GameObject content;
        private ImageController[] adv_backlog_image;


        /// <summary>
        /// Fixed slot count: children adv_backlog_image1 to adv_backlog_image10 are skinned from
        /// records of the same names.
        /// </summary>
        private const int BacklogImageMax = 10;
        private const string LastDirectoryName = "backlog/";
        /// <summary>
        /// Set once the knob's hover sound has played, and cleared on exit when no drag is under
        /// way, so the sound plays once per visit.
        /// </summary>
        private bool scrollFlag;
        /// <summary>
        /// True between a drag's start and end, so an exit during the drag leaves scrollFlag set.
        /// </summary>
        private bool dragFlag;

        /// <summary>
        /// 完了イベント
        /// </summary>
        public UnityEngine.Events.UnityEvent onEnter = new UnityEngine.Events.UnityEvent();

        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);

            content = transform.Find("Content").gameObject;
            UiDataSourse PosData = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_area_backlog_view");
            // Content takes its position and size from the "adv_area_backlog_view" record.
            content.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)PosData.uigisdispX, (float)PosData.uigisdispY, 0);
            content.GetComponent<RectTransform>().sizeDelta = new Vector2((float)PosData.uigisareawidth, (float)PosData.uigisareaheight);

            ImageController WindowController = gameObject.transform.Find("bg").GetComponent<ImageController>();
            WindowController = DBUtility.GetInstance().UISetupFromDB(WindowController, LastDirectoryName, "adv_backlog_bg");

            adv_backlog_image = new ImageController[BacklogImageMax];

            for (int i = 0; i < adv_backlog_image.Length; i++)
            {
                int index = i + 1;
                // Every numbered child is expected to exist; a child without an ImageController
                // leaves its slot in the array null.
                ImageController tempImage = gameObject.transform.Find("adv_backlog_image" + index).GetComponent<ImageController>();
                if (tempImage != null)
                {
                    DBUtility.GetInstance().UISetupFromDB(tempImage, LastDirectoryName, "adv_backlog_image" + index);
                    adv_backlog_image[i] = tempImage;
                }
            }

            // Fetched only when not already set; SetNormalizePosition relies on it.
            if (!scrollRect)
            {
                // コンポーネント取得
                scrollRect = GetComponent<ScrollRect>();
            }

            // A fresh list on each setup, so panels from an earlier setup are no longer tracked.
            logPanelList = new List<LogPanelController>();

            ResourceManager mgr = ResourceManager.Instance;

            scrollbar = gameObject.transform.Find("Scrollbar").GetComponent<Scrollbar>();
            var sbControl = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_backlog_bar");
            string img = sbControl.uigismodulename;
            // The bar sprite is looked up under "backlog/" plus the record's module name.
            scrollbar.GetComponent<Image>().sprite = mgr.GetSprite(LastDirectoryName + img);
            var posX = sbControl.uigisdispX;
            var posY = sbControl.uigisdispY;
            scrollbar.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)posX, (float)posY);
            var haba = sbControl.uigisareawidth;
            var takasa = sbControl.uigisareaheight;
            scrollbar.GetComponent<RectTransform>().sizeDelta = new Vector2((float)haba, (float)takasa);
            var knobControl = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_backlog_bar_knob");
            var knobImg = knobControl.uigismodulename;
            // The knob shows the "_off" variant of its module sprite.
            scrollbar.transform.Find("Sliding Area").GetComponentInChildren<Image>().sprite = mgr.GetSprite(LastDirectoryName + knobImg + "_off");
            scrollbarController = gameObject.transform.Find("Scrollbar").GetComponent<ScrollbarController>();
            // The controller is bound to this scrollbar before its enter, drag, exit and end-drag
            // events are wired.
            scrollbarController.SetupComponent(scrollbar);
            scrollbarController.onEnter.AddListener(delegate ()
            {
                ScrollButtonSelect("adv_backlog_bar_knob");
            });

            scrollbarController.onDrag.AddListener(delegate ()
            {
                dragFlag = true;
            });

            scrollbarController.onExit.AddListener(delegate ()
            {
                // Trace: enter plays the sound and sets scrollFlag; a drag sets dragFlag, so
                // leaving mid-drag keeps scrollFlag and re-entry stays silent. The first exit
                // after the drag ends clears it.
                if (dragFlag is false)
                {
                    scrollFlag = false;
                }
            });

            scrollbarController.onEndDrag.AddListener(delegate ()
            {
                dragFlag = false;
            });

            backButton = gameObject.transform.Find("BackButton").GetComponent<ButtonController>();
            DBUtility.GetInstance().UISetupFromDB(backButton, LastDirectoryName, "adv_backlog_btn_back");
            // The view goes back first and the click sound is queued after it, since release
            // listeners run in the order added.
            backButton.onUp.AddListener(BackButton_Click);
            backButton.onEnter.AddListener(delegate ()
            {
                NormalButtonSelect("adv_backlog_btn_back");
            });
            backButton.onUp.AddListener(delegate ()
            {
                ButtonClick("adv_backlog_btn_back");
            });

            // The object names and record keys cross: "down" is UnderButton skinned as
            // adv_backlog_bottom and jumps to the end; "under" is DownButton skinned as
            // adv_backlog_down and steps.
            RepeatButtonController top = gameObject.transform.Find("ScrollUPButton/TopButton").GetComponent<RepeatButtonController>();
            RepeatButtonController up = gameObject.transform.Find("ScrollUPButton/UPButton").GetComponent<RepeatButtonController>();
            RepeatButtonController down = gameObject.transform.Find("ScrollDownButton/UnderButton").GetComponent<RepeatButtonController>();
            RepeatButtonController under = gameObject.transform.Find("ScrollDownButton/DownButton").GetComponent<RepeatButtonController>();
            DBUtility.GetInstance().UISetupFromDB(top, LastDirectoryName, "adv_backlog_top");
            DBUtility.GetInstance().UISetupFromDB(up, LastDirectoryName, "adv_backlog_up");
            DBUtility.GetInstance().UISetupFromDB(down, LastDirectoryName, "adv_backlog_bottom");
            DBUtility.GetInstance().UISetupFromDB(under, LastDirectoryName, "adv_backlog_down");

            top.onUp.AddListener(ScrollTopButton_Click);

            top.onEnter.AddListener(delegate ()
            {
                NormalButtonSelect("adv_backlog_top");
            });

            top.onUp.AddListener(delegate ()
            {
                ButtonClick("adv_backlog_top");
            });

            up.onUp.AddListener(ScrollUpButton_Click);

            up.onEnter.AddListener(delegate ()
            {
                NormalButtonSelect("adv_backlog_up");
            });

            up.onUp.AddListener(delegate ()
            {
                ButtonClick("adv_backlog_up");
            });

            // Only the step buttons repeat while held; top and bottom jump once.
            up.onLongPress.AddListener(ScrollUpButton_LongPress);

            under.onUp.AddListener(ScrollDownButton_Click);

            under.onEnter.AddListener(delegate ()
            {
                NormalButtonSelect("adv_backlog_down");
            });

            under.onUp.AddListener(delegate ()
            {
                ButtonClick("adv_backlog_down");
            });

            under.onLongPress.AddListener(ScrollDownButton_LongPress);

            down.onUp.AddListener(ScrollUnderButton_Click);

            down.onEnter.AddListener(delegate ()
            {
                NormalButtonSelect("adv_backlog_bottom");
            });

            down.onUp.AddListener(delegate ()
            {
                ButtonClick("adv_backlog_bottom");
            });
        }

        public void AddLogPanel(BackLogData data)
        {
            // The name suffix is the count before adding, so panels get 0, 1, 2 in turn; after
            // LogPanel_Clear the count restarts and names can repeat.
            LogPanelController panel = UIManager.Create<LogPanelController>(
                transform.Find("Content").gameObject,
                name + logPanelList.Count, string.Empty, false);

            // Every panel gets the same size, from the "adv_area_backlog_plate" record.
            int width = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_area_backlog_plate").uigisareawidth;
            int height = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_area_backlog_plate").uigisareaheight;

            panel.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            panel.SetLogData(data);
            logPanelList.Add(panel);
        }

        public void SetNormalizePosition(float value)
        {
            // On a ScrollRect, 1 is the top of the content and 0 the bottom.
            scrollRect.verticalNormalizedPosition = value;
        }

        //新規にバックログが積まれた際にバックログのパネルの情報をクリアするメソッド
        public void LogPanel_Clear()
        {
            // Drops only the references; the panel GameObjects stay under Content.
            logPanelList.Clear();
        }

        //バックログパネルを削除するメソッド
        public void LogPanel_Delete(int index)
        {
            // Destroys the panel's GameObject but keeps its slot in the list, so other panels keep
            // their indexes.
            Destroy(logPanelList[index].gameObject);
        }

        /// <summary>
        /// ボタンカーソル移動イベント実行処理
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            // uigis.binファイルからボタン情報を取得
            string button = buttonUigisStr;
            DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse object1 = database.GetUigis(button);

            // 効果音再生
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(object1.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);

        }

        private void ScrollButtonSelect(string buttonUigisStr)
        {
            // Skips the sound while the knob is still marked as entered; see the exit and drag
            // handlers in SetupComponent.
            if (scrollFlag is true)
            {
                return;
            }

            scrollFlag = true;
            // uigis.binファイルからボタン情報を取得
            string button = buttonUigisStr;
            DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse object1 = database.GetUigis(button);

            // 効果音再生
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(object1.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// ボタンイベント実行処理
        /// </summary>
        private void ButtonClick(string buttonUigisStr)
        {
            // uigis.binファイルからボタン情報を取得
            string button = buttonUigisStr;
            DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse object1 = database.GetUigis(button);

            // 効果音再生
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(object1.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// バックログ戻るボタン押下時処理
        /// </summary>
        private void BackButton_Click()
        {
            // The user-action flag is cleared on every press, but the view goes back only while
            // the backlog is marked as shown.
            StatusManager.isNotUserAction = false;
            if (StatusManager.isShowBacklog == true)
            {
                // 戻るボタンの処理
                SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
            }
        }

        /// <summary>
        /// スクロールボタンの押下処理
        /// </summary>
        private void ScrollTopButton_Click()
        {
            // Jumps to the upper end of the 0 to 1 range; ScrollUnderButton_Click sets the other
            // end.
            scrollbar.value = 1;
        }

        /// <summary>
        /// 上スクロールボタンの押下処理
        /// </summary>
        private void ScrollUpButton_Click()
        {
            //スクロールするスピードが軽い処理なので、値を少し上げて速く見えるようにした
            scrollbar.value += Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        private void ScrollUpButton_LongPress()
        {
            //スクロールするスピードが軽い処理なので、値を少し上げて速く見えるようにした
            scrollbar.value += Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        private void ScrollDownButton_Click()
        {
            //スクロールするスピードが軽い処理なので、値を少し上げて速く見えるようにした
            scrollbar.value -= Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        private void ScrollDownButton_LongPress()
        {
            //スクロールするスピードが軽い処理なので、値を少し上げて速く見えるようにした
            scrollbar.value -= Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        private void ScrollUnderButton_Click()
        {
            scrollbar.value = 0;
        }

    }
}
