/*
 * Builds and runs the backlog screen. Initialize hides the message window and pauses sound
 * effects, then lays out the background, images, log area, scrollbar and buttons from UI database
 * entries with the "backlog/" directory. It then fills the scroll content with one
 * LogPanelController per stored log entry and scrolls to the bottom. Update swaps the scrollbar
 * handle sprite each frame between its "_on" and "_off" forms and closes the screen on right
 * click, and OnDestroy undoes what Initialize changed. StatusManager.isShowBacklog is shared
 * state: Initialize does nothing while it is true and sets it last, the close paths act only while
 * it is true, and OnDestroy clears it.
 */
namespace CaltaDex.UI
{
    using global::System.Collections.Generic;
    using CaltaDex.System;
    using UnityEngine;

    public class BacklogController : UIBaseObjectController
    {
        private ButtonController backButton;
        /// <summary>
        /// Found among the parent's children in Initialize, inactive ones included; OnDestroy
        /// reopens the window through this reference.
        /// </summary>
        private MessageWindowController messageWindow;
// ReSharper disable InconsistentNaming
        private GameObject logPanelView;
        private UnityEngine.UI.ScrollRect scrollRect;
        private UnityEngine.UI.Scrollbar scrollbar;
// ReSharper restore InconsistentNaming
        private ScrollbarController scrollbarController;
        /// <summary>
        /// Panels created for the current log entries, in the order they were added; its count also
        /// makes each new panel's name distinct.
        /// </summary>
        private List<LogPanelController> logPanelList;
        private List<ImageController> generalImageList = new List<ImageController>();
        /// <summary>
        /// True once the scrollbar's cursor sound has played; cleared on pointer exit unless a drag
        /// is running, so hovering sounds once per entry.
        /// </summary>
        private bool scrollFlag;
        /// <summary>
        /// Set by onDrag and cleared by onEndDrag; while true, leaving the bar does not clear
        /// scrollFlag.
        /// </summary>
        private bool dragFlag;
        /// <summary>
        /// True between pointer down and pointer up on the scrollbar; Update turns it into the
        /// handle sprite suffix.
        /// </summary>
        private bool onoffFlag;
        /// <summary>
        /// Suffix "_on" or "_off" that ScrollBarImage appends to handlename to pick the handle
        /// sprite.
        /// </summary>
        private string scrollbaronoff;
        /// <summary>
        /// Starts true; Initialize replaces it with the StatusManager value it found, so OnDestroy
        /// reopens the window only if it was showing before the backlog opened.
        /// </summary>
        private bool isShowMessageWindow = true;
        private string handlename = string.Empty;
        // ReSharper disable once InconsistentNaming
        private const string LastDirectoryName = "backlog/";

        /// <summary>
        /// Restores what Initialize changed: reopens the message window if it had been open, marks
        /// it shown again, clears the backlog flag and resumes the sound effects that Initialize
        /// paused. Sound effects are resumed only when an AudioManager instance exists.
        /// </summary>
        protected override void OnDestroy()
        {
            if (isShowMessageWindow)
            {
                messageWindow.OpenMessageWindow();
            }

            StatusManager.isShowMessageWindow = true;
            StatusManager.isShowBacklog = false;

            if (SingletonMonoBehaviour<AudioManager>.Instance != null)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.UnPauseAllSE();
            }
        }
        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
        }

        /// <summary>
        /// Recomputes the handle suffix from onoffFlag every frame, then treats a right mouse click
        /// (button 1) as the back button while the backlog is shown, also stopping voice channel 0,
        /// the channel LogPanelController uses to replay an entry's voice.
        /// </summary>
        private void Update()
        {
            if (this.onoffFlag)
            {
                this.scrollbaronoff = "_on";
            }
            else
            {
                this.scrollbaronoff = "_off";
            }

            this.ScrollBarImage();

            if (Input.GetMouseButtonDown(1) && StatusManager.isShowBacklog)
            {
                SystemUtility.GetInstance().BackButton_Click(AdvSystem.SceneManager.FadeType.None);
                SingletonMonoBehaviour<AudioManager>.Instance.StopVoice(0);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // A second call while the backlog is already shown returns at once, so listeners and
            // panels are not added twice; the flag is set only at the very end, after all setup.
            if (StatusManager.isShowBacklog)
            {
                return;
            }

            // Whether the window was shown is kept before the flag is cleared, so it is closed
            // here and opened again in OnDestroy.
            this.isShowMessageWindow = StatusManager.isShowMessageWindow;
            StatusManager.isShowMessageWindow = false;
            SingletonMonoBehaviour<AudioManager>.Instance.PauseAllSE();
            // The message window is looked up under this object's parent, and passing true
            // includes inactive objects in the search.
            this.messageWindow = gameObject.transform.parent.GetComponentInChildren<MessageWindowController>(true);

            if (this.isShowMessageWindow)
            {
                this.messageWindow.CloseMessageWindow();
            }

            // 背景設定
            var backgroundImageController = this.FindChild(gameObject, "bg")
                                                .GetComponent<ImageController>();
            // Each UI element here is configured from a database entry key together with the
            // "backlog/" directory.
            DBUtility.GetInstance().UISetupFromDB(
                backgroundImageController,
                LastDirectoryName,
                "adv_backlog_bg");
            var generalPurposeImageTransform = this.FindChild(gameObject, "GeneralPurposeImage");
            // Expects the GeneralPurposeImage children to be named adv_backlog_image1 to
            // adv_backlog_imageN, N being the child count; with three children the keys are
            // adv_backlog_image1, adv_backlog_image2 and adv_backlog_image3, each name also
            // serving as the database entry key.
            for (var i = 0; i < generalPurposeImageTransform.childCount; i++)
            {
                var index = i + 1;
                var imageUIName = "adv_backlog_image" + index;
                var imageController = this.FindChild(generalPurposeImageTransform.gameObject, imageUIName)
                                          .GetComponent<ImageController>();
                DBUtility.GetInstance().UISetupFromDB(
                    imageController,
                    LastDirectoryName,
                    imageUIName);
            }
            // ログ表示部分背景設定
            logPanelView = this.FindChild(gameObject, "LogPanelView").gameObject;
            // The log viewport's anchored position and size are taken from the
            // adv_area_backlog_view entry.
            var logPanelViewUigis = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_area_backlog_view");
            logPanelView.GetComponent<RectTransform>().anchoredPosition = new Vector2(logPanelViewUigis.uigisdispX, logPanelViewUigis.uigisdispY);
            logPanelView.GetComponent<RectTransform>().sizeDelta = new Vector2(logPanelViewUigis.uigisareawidth, logPanelViewUigis.uigisareaheight);
            // The ScrollRect is fetched only if not already set; SetNormalizePosition at the end
            // of this method needs it.
            if (!this.scrollRect)
            {
                this.scrollRect = logPanelView.GetComponent<UnityEngine.UI.ScrollRect>();
            }
            // A new list is started on each setup, so panel numbering for names starts at zero.
            this.logPanelList = new List<LogPanelController>();
            // スクロールバー設定
            this.scrollbar = this.FindChild(gameObject, "Scrollbar").GetComponent<UnityEngine.UI.Scrollbar>();
            var scrollbarUigis = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_backlog_bar");
            var handle = scrollbarUigis.uigismodulename;
            this.scrollbaronoff = "_off";
            // The track sprite path is "backlog/" plus the module name of the adv_backlog_bar
            // entry.
            this.scrollbar.GetComponent<UnityEngine.UI.Image>().sprite = SingletonMonoBehaviour<ResourceManager>.Instance.GetSprite(LastDirectoryName + handle);
            this.scrollbar.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(scrollbarUigis.uigisdispX, scrollbarUigis.uigisdispY);
            this.scrollbar.GetComponent<RectTransform>().sizeDelta = new Vector2(scrollbarUigis.uigisareawidth, scrollbarUigis.uigisareaheight);
            // Only the base name of the handle sprite is kept here; ScrollBarImage adds "_on" or
            // "_off" to it.
            this.handlename = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_backlog_bar_knob").uigismodulename;
            this.scrollbarController = this.FindChild(gameObject, "Scrollbar").GetComponent<ScrollbarController>();
            this.scrollbarController.SetupComponent(this.scrollbar);
            // Hovering plays the knob's cursor sound through ScrollButtonSelect, which sounds only
            // while scrollFlag is clear.
            this.scrollbarController.onEnter.AddListener(delegate
                                                             {
                                                                 this.ScrollButtonSelect("adv_backlog_bar_knob");
                                                             });
            // なぞりならSE鳴らない
            this.scrollbarController.onUp.AddListener(delegate
                                                          {
                                                              this.onoffFlag = false;
                                                          });
            this.scrollbarController.onDown.AddListener(delegate
                                                            {
                                                                this.onoffFlag = true;
                                                            });
            this.scrollbarController.onDrag.AddListener(delegate
                                                            {
                                                                this.dragFlag = true;
                                                            });
            // Leaving the bar re-arms the hover sound unless a drag is running; if the pointer
            // leaves mid-drag, scrollFlag stays true until a later exit that happens with no drag.
            this.scrollbarController.onExit.AddListener(delegate
                                                            {
                                                                if (!this.dragFlag)
                                                                {
                                                                    this.scrollFlag = false;
                                                                }
                                                            });
            this.scrollbarController.onEndDrag.AddListener(delegate
                                                               {
                                                                   this.dragFlag = false;
                                                               });
            // ボタン位置同じだから仕方ない
            var scrollTopButton = this.FindChild(gameObject, "ScrollUPButton/TopButton").GetComponent<RepeatButtonController>();
            var scrollUpButton = this.FindChild(gameObject, "ScrollUPButton/UPButton").GetComponent<RepeatButtonController>();
            // The object at ScrollDownButton/UnderButton is configured with the bottom entry and
            // jumps to the end, while ScrollDownButton/DownButton gets the one-step down entry;
            // the local variable names follow the database keys, not the object names.
            var scrollDownButton = this.FindChild(gameObject, "ScrollDownButton/UnderButton").GetComponent<RepeatButtonController>();
            var scrollUnderButton = this.FindChild(gameObject, "ScrollDownButton/DownButton").GetComponent<RepeatButtonController>();
            DBUtility.GetInstance().UISetupFromDB(scrollTopButton, LastDirectoryName, "adv_backlog_top");
            DBUtility.GetInstance().UISetupFromDB(scrollUpButton, LastDirectoryName, "adv_backlog_up");
            DBUtility.GetInstance().UISetupFromDB(scrollDownButton, LastDirectoryName, "adv_backlog_bottom");
            DBUtility.GetInstance().UISetupFromDB(scrollUnderButton, LastDirectoryName, "adv_backlog_down");
            // Each scroll button gets two onUp listeners, the action and its entry's click sound,
            // plus an onEnter listener for the cursor sound; only the one-step up and down buttons
            // also act on long press, the top and bottom buttons do not.
            scrollTopButton.onUp.AddListener(this.ScrollTopButton_Click);
            scrollTopButton.onEnter.AddListener(delegate
                                                    {
                                                        this.NormalButtonSelect("adv_backlog_top");
                                                    });
            scrollTopButton.onUp.AddListener(delegate
                                                 {
                                                     this.ButtonClick("adv_backlog_top");
                                                 });
            scrollUpButton.onUp.AddListener(this.ScrollUpButton_Click);
            scrollUpButton.onEnter.AddListener(delegate
                                                   {
                                                       this.NormalButtonSelect("adv_backlog_up");
                                                   });
            scrollUpButton.onUp.AddListener(delegate
                                                {
                                                    this.ButtonClick("adv_backlog_up");
                                                });
            scrollUpButton.onLongPress.AddListener(this.ScrollUpButton_LongPress);
            scrollUnderButton.onUp.AddListener(this.ScrollDownButton_Click);
            scrollUnderButton.onEnter.AddListener(delegate
                                                      {
                                                          this.NormalButtonSelect("adv_backlog_down");
                                                      });
            scrollUnderButton.onUp.AddListener(delegate
                                                   {
                                                       this.ButtonClick("adv_backlog_down");
                                                   });
            scrollUnderButton.onLongPress.AddListener(this.ScrollDownButton_LongPress);
            scrollDownButton.onUp.AddListener(this.ScrollUnderButton_Click);
            scrollDownButton.onEnter.AddListener(delegate
                                                     {
                                                         this.NormalButtonSelect("adv_backlog_bottom");
                                                     });
            scrollDownButton.onUp.AddListener(delegate
                                                  {
                                                      this.ButtonClick("adv_backlog_bottom");
                                                  });
            // 戻るボタン
            this.backButton = gameObject.transform.Find("BackButton").GetComponent<ButtonController>();
            DBUtility.GetInstance().UISetupFromDB(this.backButton, LastDirectoryName, "adv_backlog_btn_back");
            this.backButton.onUp.AddListener(this.BackButton_Click);
            this.backButton.onEnter.AddListener(delegate
                                                    {
                                                        this.NormalButtonSelect("adv_backlog_btn_back");
                                                    });
            this.backButton.onUp.AddListener(delegate
                                                 {
                                                     this.ButtonClick("adv_backlog_btn_back");
                                                 });
            // Each stored entry becomes a panel in the order GetBackLogData returns them; an empty
            // list leaves the content empty.
            var logList = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.BackLogData.GetBackLogData();
            foreach (var logData in logList)
            {
                this.AddLogPanel(logData);
            }
            // A vertical normalized position of 0 is the bottom of the ScrollRect content, so the
            // screen opens at the end of the list.
            this.SetNormalizePosition(0);
            StatusManager.isShowBacklog = true;
        }

        /// <summary>
        /// Creates a panel under the log view's Content object, named after this object plus the
        /// current count, so the fourth panel of an object named "Backlog" is "Backlog3". It is
        /// sized from the adv_area_backlog_plate entry, filled with the entry, and then recorded in
        /// logPanelList.
        /// </summary>
        private void AddLogPanel(BackLogData data)
        {
            var parent = (this.FindChild(this.logPanelView, "Content")).gameObject;
            var panelController = UIManager.Create<LogPanelController>(parent, this.name + this.logPanelList.Count, string.Empty, false);
            var panelWidth = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_area_backlog_plate")
                                                                   .uigisareawidth;
            var panelHeight = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_area_backlog_plate")
                                                                    .uigisareaheight;
            panelController.GetComponent<RectTransform>()
                           .sizeDelta = new Vector2(panelWidth, panelHeight);
            panelController.SetLogData(data);
            this.logPanelList.Add(panelController);
        }

        public void LogPanel_Clear()
        {
            this.logPanelList.Clear();
        }

        private void SetNormalizePosition(float value)
        {
            this.scrollRect.verticalNormalizedPosition = value;
        }

        /// <summary>
        /// Plays the given entry's cursor sound; every sound in this class is loaded into and
        /// played from system SE slot 0.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            var str = buttonUigisStr;
            var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigis = dataBaseHolder.GetUigis(str);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Like NormalButtonSelect, but it plays only while scrollFlag is clear and then sets it,
        /// so hovering the scrollbar sounds once until onExit clears the flag.
        /// </summary>
        private void ScrollButtonSelect(string buttonUigisStr)
        {
            if (this.scrollFlag)
            {
                return;
            }

            this.scrollFlag = true;
            var str = buttonUigisStr;
            var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigis = dataBaseHolder.GetUigis(str);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Uses the same slot as the cursor sound, but with the entry's click sound file.
        /// </summary>
        private void ButtonClick(string buttonUigisStr)
        {
            var str = buttonUigisStr;
            var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigis = dataBaseHolder.GetUigis(str);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Clears isNotUserAction, then closes through SystemUtility only while the backlog is
        /// shown.
        /// </summary>
        private void BackButton_Click()
        {
            StatusManager.isNotUserAction = false;
            if (StatusManager.isShowBacklog)
            {
                SystemUtility.GetInstance().BackButton_Click(AdvSystem.SceneManager.FadeType.None);
            }
        }

        /// <summary>
        /// The handle sprite path is "backlog/" + handlename + suffix; with a handle name of "knob"
        /// and the bar pressed, it is "backlog/knob_on". The handle is looked up by its path under
        /// the scrollbar on every call.
        /// </summary>
        private void ScrollBarImage()
        {
            this.FindChild(this.scrollbar.gameObject, "Sliding Area/Handle").GetComponent<UnityEngine.UI.Image>().sprite = SingletonMonoBehaviour<ResourceManager>.Instance.GetSprite(LastDirectoryName + handlename + this.scrollbaronoff);
        }

        /// <summary>
        /// This class treats scrollbar value 1 as the top of the log and 0 as the bottom, the end
        /// where Initialize starts the view.
        /// </summary>
        private void ScrollTopButton_Click()
        {
            this.scrollbar.value = 1;
        }

        private void ScrollUpButton_Click()
        {
            // Unity's Scrollbar clamps its value to the range 0 to 1, so with a step of 0.1 a
            // value of 0.95 becomes 1 rather than 1.05.
            this.scrollbar.value += Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        private void ScrollUpButton_LongPress()
        {
            // Runs on the button's onLongPress event and moves by the same configured step as a
            // click.
            this.scrollbar.value += Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        private void ScrollDownButton_Click()
        {
            // Going past the bottom clamps at 0; with a step of 0.1, a value of 0.05 becomes 0.
            this.scrollbar.value -= Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        private void ScrollDownButton_LongPress()
        {
            this.scrollbar.value -= Sysconf.Instance.BACKLOG_VIEW_SCROLL_VALUE;
        }

        private void ScrollUnderButton_Click()
        {
            this.scrollbar.value = 0;
        }
    }
}
