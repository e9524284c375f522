/*
 * Drives the row of menu buttons on the adventure message window: it wires each button's click
 * action, hover and click sounds and help text, and each frame keeps the buttons' enabled states
 * in step with game state. SetupComponent must run first, because it fills the fields and
 * buttonList that Update, the click handlers and SkipAutoStop all read, and it records the list
 * positions of the voice and CG-parts buttons. Plain buttons route through Button_Click, which
 * dispatches on object name to AdvSystemUtility screens; save and load go through coroutines that
 * first wait out skip mode. The auto and skip toggles act as a pair that share
 * StatusManager.messageTextMode with MessageTextController, and SkipAutoStop turns both off while
 * recording the interrupted mode in StatusManager.messageContinuation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using CaltaDex.AdvSystem;
using CaltaDex.System;

namespace CaltaDex.UI
{
    public class MessageWindowButton : UIBaseObjectController
    {
        #region Private Variable
        /// <summary>
        /// Both controllers are found by scene path in SetupComponent, and Update looks them up
        /// again whenever either reference is null.
        /// </summary>
        private MessageWindowController messageWindow;
        private MessageTextController messageText;
        /// <summary>
        /// Holds the child ButtonControllers in GetComponentsInChildren order, so a button's index
        /// here is its position in the hierarchy; ButtonName, voiceNum and cgPartsNum all index
        /// into this list.
        /// </summary>
        private List<ButtonController> buttonList;
        private ToggleButtonController lockButton;
        private ToggleButtonController autoButton;
        private ToggleButtonController skipButton;
        private SceneManager sceneManager;
        /// <summary>
        /// Public flag that flips on every lock-button click.
        /// </summary>
        public bool isLock = false;
        /// <summary>
        /// Update casts these values to buttonList indices, so they hold only while the children's
        /// hierarchy order matches: Close 0, QuickSave 1, QuickLoad 2, Title 3, Save 4, Load 5, Log
        /// 6, Config 7, PlayVoice 8.
        /// </summary>
        private enum ButtonName
        {
            Close,
            QuickSave,
            QuickLoad,
            Title,
            Save,
            Load,
            Log,
            Config,
            PlayVoice,
            LockButton,
            Auto,
            Skip,
        }
        /// <summary>
        /// List index of PlayVoiceButton, recorded during the setup loop.
        /// </summary>
        private int voiceNum;
        private int cgPartsNum;
        private bool molesterFlag = false;
        /// <summary>
        /// Directory prefix passed with every database key to UISetupFromDB.
        /// </summary>
        private const string LastDirectoryName = "menu/";
        private CanvasGroup canvasGroup;
        #endregion

        #region unityFunction
        /// <summary>
        /// Stopping auto and skip on quit unticks both toggles and records the running mode in
        /// messageContinuation.
        /// </summary>
        void OnApplicationQuit()
        {
            SkipAutoStop();
        }
        #endregion

        #region PublicFunction
        //initialize
        public override void SetupComponent(string imageUIName)
        {

            sceneManager = SceneManager.Instance;
            messageWindow = GameObject.Find("MessageWindowObject/UIObject/MessageWindowController").GetComponent<MessageWindowController>();
            messageText = GameObject.Find("MessageWindowObject/UIObject/MessageTextController").GetComponent<MessageTextController>();
            lockButton = this.transform.Find("LockButton").GetComponent<ToggleButtonController>();
            DBUtility.GetInstance().UISetupFromDB(lockButton, LastDirectoryName, "adv_btn_menu_lock");
            lockButton.onClick.AddListener(LockButton_Click);
            // ButtonSelect returns when its flag is true, so the hover sound plays only while the
            // lock toggle is off.
            lockButton.onEnter.AddListener(() => ButtonSelect("adv_btn_menu_lock", lockButton.ToggleComponent.isOn));
            lockButton.onClick.AddListener(() => ButtonClick("adv_btn_menu_lock", autoButton.ToggleComponent.isOn));
            string helpAUTO = DataBaseHolder.Instance.GetUigis("adv_btn_menu_lock").uigishelptext;
            messageWindow.helptext.SetEnterShowText(helpAUTO, lockButton);

            autoButton = this.transform.Find("RadioButton/AutoButton").GetComponent<ToggleButtonController>();
            DBUtility.GetInstance().UISetupFromDB(autoButton, LastDirectoryName, "adv_btn_menu_auto");
            autoButton.onClick.AddListener(AutoButton_Click);
            autoButton.onEnter.AddListener(() => { ButtonSelect("adv_btn_menu_auto", autoButton.ToggleComponent.isOn); messageWindow.isMouseOver = true; });
            autoButton.onClick.AddListener(() => { if (StatusManager.isShowPopupmenu) { return; } ButtonClick("adv_btn_menu_auto"); });
            // Both toggles start off whatever the prefab holds; while the mode is Normal, Update
            // keeps them off afterwards.
            autoButton.ToggleComponent.isOn = false;
            string helpskip = DataBaseHolder.Instance.GetUigis("adv_btn_menu_auto").uigishelptext;
            messageWindow.helptext.SetEnterShowText(helpskip, autoButton);


            skipButton = this.transform.Find("RadioButton/SkipButton").GetComponent<ToggleButtonController>();
            DBUtility.GetInstance().UISetupFromDB(skipButton, LastDirectoryName, "adv_btn_menu_skip");
            skipButton.onClick.AddListener(SkipButton_Click);
            skipButton.onEnter.AddListener(() => { ButtonSelect("adv_btn_menu_skip", skipButton.ToggleComponent.isOn); messageWindow.isMouseOver = true; });
            skipButton.onClick.AddListener(() => { if (StatusManager.isShowPopupmenu) { return; } ButtonClick("adv_btn_menu_skip"); });
            skipButton.ToggleComponent.isOn = false;
            string helpauto = DataBaseHolder.Instance.GetUigis("adv_btn_menu_skip").uigishelptext;
            messageWindow.helptext.SetEnterShowText(helpauto, skipButton);

            buttonList = new List<ButtonController>();
            // The order of this array decides which index each button gets in buttonList.
            ButtonController[] buttons = GetComponentsInChildren<ButtonController>();
            int n = 0;
            // taskName is declared outside the loop and keeps its value between passes, so a child
            // whose case never sets it, such as CGPartsButton, reuses the key of the button before
            // it for its sounds and help text.
            string taskName = string.Empty;
            foreach (ButtonController b in buttons)
            {
                switch (b.name)
                {
                    case "CloseButton":
                        taskName = "adv_btn_menu_windowclose";
                        DBUtility.GetInstance().UISetupFromDB(b, LastDirectoryName, taskName);
                        break;
                    case "QuickSaveButton":
                        taskName = "adv_btn_menu_qsave";
                        DBUtility.GetInstance().UISetupFromDB(b, LastDirectoryName, taskName);
                        // In replay mode the save, load and popup-menu buttons are disabled here;
                        // Update skips its Ctrl handling in replay mode, so they stay disabled.
                        if (GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
                        {
                            b.SetInteractive(false);
                        }
                        break;
                    case "QuickLoadButton":
                        taskName = "adv_btn_menu_qload";
                        DBUtility.GetInstance().UISetupFromDB(b, LastDirectoryName, taskName);
                        if (GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
                        {
                            b.SetInteractive(false);
                        }
                        break;
                    case "TitleButton":
                        taskName = "adv_btn_menu_title";
                        DBUtility.GetInstance().UISetupFromDB(b, LastDirectoryName, taskName);
                        break;
                    case "SaveButton":
                        taskName = "adv_btn_menu_save";
                        DBUtility.GetInstance().UISetupFromDB(b, LastDirectoryName, taskName);
                        if (GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
                        {
                            b.SetInteractive(false);
                        }
                        break;
                    case "LoadButton":
                        taskName = "adv_btn_menu_load";
                        DBUtility.GetInstance().UISetupFromDB(b, LastDirectoryName, taskName);
                        if (GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
                        {
                            b.SetInteractive(false);
                        }
                        break;
                    case "LogButton":
                        taskName = "adv_btn_menu_log";
                        DBUtility.GetInstance().UISetupFromDB(b, LastDirectoryName, taskName);
                        break;
                    case "ConfigButton":
                        taskName = "adv_btn_menu_config";
                        DBUtility.GetInstance().UISetupFromDB(b, LastDirectoryName, taskName);
                        break;
                    case "PopUpMenuButton":
                        taskName = "adv_btn_menu_popup";
                        DBUtility.GetInstance().UISetupFromDB(b, LastDirectoryName, taskName);
                        if (GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
                        {
                            b.SetInteractive(false);
                        }
                        break;
                    case "PlayVoiceButton":
                        taskName = "adv_btn_menu_voice";
                        DBUtility.GetInstance().UISetupFromDB(b, LastDirectoryName, taskName);
                        voiceNum = n;
                        break;
                    case "CGPartsButton":
                        // Recorded the same way, so that Update hides this button and no other.
                        cgPartsNum = n;
                        break;
                }
                // A per-pass copy is needed because the lambdas below run later; capturing
                // taskName itself would make every button use whatever key the last pass left in
                // it.
                string buttonTaskName = taskName;
                // Every button sends its click to Button_Click, which chooses the action by the
                // button's object name.
                b.onClick.AddListener(() => Button_Click(b.name));
                if (b.name == "PlayVoiceButton")
                {
                    // The flag is the inverse of IsActive, so the hover sound plays only while the
                    // voice button's Button component is active.
                    b.onEnter.AddListener(() => ButtonSelect(buttonTaskName, !b.ButtonComponent.IsActive()));
                }
                else
                {
                    b.onEnter.AddListener(() => NormalButtonSelect(buttonTaskName));
                }
                // The voice button gets no click sound here; every other button plays its database
                // click sound on top of its Button_Click action.
                if (b.name != "PlayVoiceButton")
                {
                    b.onClick.AddListener(() => ButtonClick(buttonTaskName));
                }
                buttonList.Add(b);
                
                string help = DataBaseHolder.Instance.GetUigis(taskName).uigishelptext;
                messageWindow.helptext.SetEnterShowText(help, b);

                // n still equals the index of the button just added, because each button is
                // appended exactly once before n is incremented.
                buttonList[n].onEnter.AddListener(() => { messageWindow.isMouseOver = true; });
                // Logs index and name, which shows the hierarchy order the ButtonName enum must
                // match.
                Debug.Log(n.ToString() + ":" + b.name);
                n++;
                canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
            }
        }

        /// <summary>
        /// Looks up the cursor-sound file for the given database key, loads it into system sound
        /// slot 0 and plays that slot; each call replaces whatever slot 0 held.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string buttonName = buttonUigisStr;
            DataBaseHolder dbh = DataBaseHolder.Instance;
            UiDataSourse uigis = dbh.GetUigis(buttonName);
            AudioManager.Instance.TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Same cursor sound as NormalButtonSelect, but skipped when flag is true; the toggles pass
        /// their isOn state, so they sound only while off.
        /// </summary>
        private void ButtonSelect(string buttonUigisStr, bool flag)
        {
            if (flag) { return; }
            string buttonName = buttonUigisStr;
            DataBaseHolder dbh = DataBaseHolder.Instance;
            UiDataSourse uigis = dbh.GetUigis(buttonName);
            AudioManager.Instance.TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Plays the click sound (uigissndclickfileName) for the key through the same slot-0
        /// load-then-play sequence.
        /// </summary>
        private void ButtonClick(string buttonUigisStr)
        {
            string buttonName = buttonUigisStr;
            DataBaseHolder dbh = DataBaseHolder.Instance;
            UiDataSourse uigis = dbh.GetUigis(buttonName);
            AudioManager.Instance.TestSysSeSetUp(uigis.uigissndclickfileName, 0);
            AudioManager.Instance.PlaySysSE(0);

        }

        /// <summary>
        /// Click sound, skipped when flag is true.
        /// </summary>
        private void ButtonClick(string buttonUigisStr, bool flag)
        {
            if (flag) { return; }
            string buttonName = buttonUigisStr;
            DataBaseHolder dbh = DataBaseHolder.Instance;
            UiDataSourse uigis = dbh.GetUigis(buttonName);
            AudioManager.Instance.TestSysSeSetUp(uigis.uigissndclickfileName, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        // Update is called once per frame
        void Update()
        {
            ScriptParser st = GameManager.Instance.AdvSystemCore.ScriptParser;
            Dictionary<string, string> ingames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            ButtonAnimation();
            #region
            if (messageWindow == null)
            {
                messageWindow = GameObject.Find("MessageWindowObject/UIObject/MessageWindowController").GetComponent<MessageWindowController>();
            }
            if (messageText == null)
            {
                messageText = GameObject.Find("MessageWindowObject/UIObject/MessageTextController").GetComponent<MessageTextController>();
            }
            #endregion
            #region
            // Ctrl handling is skipped in replay mode, so the buttons disabled during setup are
            // not re-enabled here.
            if (!GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
            {
                // While either Ctrl key is held, quick load, title, load, log and voice are
                // disabled, and enabled again once it is released.
                if (Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl))
                {
                    buttonList[(int)ButtonName.QuickLoad].SetInteractive(false);
                    buttonList[(int)ButtonName.Title].SetInteractive(false);
                    buttonList[(int)ButtonName.Load].SetInteractive(false);
                    buttonList[(int)ButtonName.Log].SetInteractive(false);
                    buttonList[(int)ButtonName.PlayVoice].SetInteractive(false);
                }
                else
                {
                    buttonList[(int)ButtonName.QuickLoad].SetInteractive(true);
                    buttonList[(int)ButtonName.Title].SetInteractive(true);
                    buttonList[(int)ButtonName.Load].SetInteractive(true);
                    buttonList[(int)ButtonName.Log].SetInteractive(true);
                    buttonList[(int)ButtonName.PlayVoice].SetInteractive(true);
                }
                if (Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl))
                {
                    autoButton.SetInteractive(false);
                    skipButton.SetInteractive(false);
                }
                else
                {
                    autoButton.SetInteractive(true);
                    skipButton.SetInteractive(true);
                }
            }
            #endregion
            // The CG-parts button is hidden every frame, so a SetCGPartsButtonActive(true) from
            // elsewhere lasts only until the next Update.
            SetCGPartsButtonActive(false);
            List<BackLogData> backLogData = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.BackLogData.GetBackLogData();
            // The voice button is enabled only when the newest backlog entry has a voice file;
            // with an empty backlog it keeps the state set above. This runs after the Ctrl block,
            // so with a non-empty backlog it decides the voice button's final state for the frame.
            if (backLogData.Count > 0)
            {
                string voiceFile = backLogData[backLogData.Count - 1].VoiceFile;
                if (voiceFile != string.Empty)
                {
                    if (buttonList != null) { buttonList[voiceNum].SetInteractive(true); }
                }
                else
                {
                    if (buttonList != null)
                    {
                        buttonList[voiceNum].SetInteractive(false);
                    }
                }
            }

            // When the mode has returned to Normal, for example after messageText stops skipping
            // on its own, both toggles are unticked so the buttons show the real mode.
            if(StatusManager.messageTextMode == StatusManager.MessageTextMode.Normal)
            {
                if (skipButton.ToggleComponent.isOn)
                {
                    skipButton.ToggleComponent.isOn = false;
                }
                if(autoButton.ToggleComponent.isOn)
                {
                    autoButton.ToggleComponent.isOn = false;
                }
            }
            else
            {
                if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto && autoButton.ToggleComponent.isOn == false)
                {
                    StatusManager.messageTextMode = StatusManager.MessageTextMode.Auto;
                }
                if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip && skipButton.ToggleComponent.isOn == false)
                {
                    StatusManager.messageTextMode = StatusManager.MessageTextMode.Skip;
                }
            }
        }

        private void ButtonAnimation()
        {
        }


        //all button common action
        private void Button_Click(string objName)
        {
            // No button acts while the popup menu is shown.
            if (StatusManager.isShowPopupmenu) { return; }
            switch (objName)
            {
                case "CloseButton": SkipAutoStop(); CloseButton_Click(); break;
                // The auto and skip toggles are handled by AutoButton_Click and SkipButton_Click,
                // registered directly on them, so these names do nothing here.
                case "AutoButton": break;
                case "SkipButton": break;
                case "QuickSaveButton":
                    // The flag is set at once, before the coroutine starts, so it is already true
                    // during any frames the coroutine spends waiting.
                    StatusManager.isQuickSaveDelay = true;
                    StartCoroutine(QuickSaveWaitTextEnd());
                    break;
                case "QuickLoadButton":
                    StartCoroutine(QuickLoadWaitTextEnd());
                    break;
                case "TitleButton": SkipAutoStop(); AdvSystemUtility.GetInstance().TitleButton_Click(); break;
                // Clicks are blocked immediately, before SaveWaitTextEnd or LoadWaitTextEnd starts
                // waiting.
                case "SaveButton": StatusManager.isCanNotClick = true; StartCoroutine(SaveWaitTextEnd()); break;
                case "LoadButton": StatusManager.isCanNotClick = true; StartCoroutine(LoadWaitTextEnd()); break;
                case "LogButton": SkipAutoStop(); AdvSystemUtility.GetInstance().LogButton_Click(); break;
                case "ConfigButton": StatusManager.isCanNotClick = true; SkipAutoStop(); AdvSystemUtility.GetInstance().ConfigButton_Click(); break;
                case "PopUpMenuButton": SkipAutoStop(); AdvSystemUtility.GetInstance().CreatePopupmenu(Vector2.zero); break;
                case "PlayVoiceButton": AdvSystemUtility.GetInstance().PlayVoiceButton_Click(); break;
            }

        }

        //"Close" Button function
        private void CloseButton_Click()
        {
            messageWindow.CloseMessageWindow();
        }

        //save wait button
        IEnumerator SaveWaitTextEnd()
        {
            // In skip mode this waits until StatusManager.isMessageShowing is true before stopping
            // skip and opening the save screen; in any other mode it goes on in the same frame.
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)//skipmodeの時
            {
                yield return new WaitUntil(() => StatusManager.isMessageShowing);
            }
            SkipAutoStop();
            AdvSystemUtility.GetInstance().SaveButton_Click();
            yield return null;
        }

        //load wait button
        IEnumerator LoadWaitTextEnd()
        {
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)//skipmodeの時
            {
                yield return new WaitUntil(() => StatusManager.isMessageShowing);
            }
            SkipAutoStop();
            AdvSystemUtility.GetInstance().LoadButton_Click();//ロード画面
            yield return null;
        }

        //quick save wait button
        IEnumerator QuickSaveWaitTextEnd()
        {
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)//skipmodeの時
            {
                yield return new WaitUntil(() => StatusManager.isMessageShowing);
            }
            SkipAutoStop();
            AdvSystemUtility.GetInstance().QuickSaveButton_Click();//Qセーブ
            yield return null;
        }

        //quick load wait button
        IEnumerator QuickLoadWaitTextEnd()
        {
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)//skipmodeの時
            {
                yield return new WaitUntil(() => StatusManager.isMessageShowing);
            }
            // Before a quick load, any pending user-action wait is ended and any choice menu is
            // deleted.
            GameManager.Instance.WrapperManager.WaitWrapper.StopUserActionWait();
            GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
            //エフェクトは止まらすにダイアログだけ閉じる
            if (!GameManager.Instance.WrapperManager.DialogWrapper.GetDialogClose())
            {
                GameManager.Instance.WrapperManager.DialogWrapper.DialogClose();
            }
            SkipAutoStop();
            AdvSystemUtility.GetInstance().QuickLoadButton_Click();
            yield return null;
        }

        //auto button action when toggle value is changed
        public void AutoButton_Click()
        {
            // Skip is cleared before the popup check, so ticking auto turns skip off even while
            // the popup menu is shown.
            if(skipButton.ToggleComponent.isOn)
            {
                messageText.SkipStop();
                skipButton.ToggleComponent.isOn = false;
            }
            if (StatusManager.isShowPopupmenu) { return; }
            // Acts on the toggle's isOn at the time of the call: off stops automatic advance and
            // sets Normal mode, on starts it and sets Auto mode.
            if (autoButton.ToggleComponent.isOn == false)
            {
                messageText.StopAutoMessage();
                StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
            }
            else
            {
                messageText.AutoStart();
                StatusManager.messageTextMode = StatusManager.MessageTextMode.Auto;
            }
        }

        //skip button action when toggle value is changed
        public void SkipButton_Click()
        {
            // Mirror of AutoButton_Click: auto is cleared first, then skip starts or stops
            // according to the skip toggle's state.
            if(autoButton.ToggleComponent.isOn)
            {
                messageText.StopAutoMessage();
                autoButton.ToggleComponent.isOn = false;
            }
            if (StatusManager.isShowPopupmenu) { return; }
            if (skipButton.ToggleComponent.isOn == false)
            {
                messageText.SkipStop();
                StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
            }
            else
            {
                messageText.SkipStart();
                StatusManager.messageTextMode = StatusManager.MessageTextMode.Skip;
            }
        }

        private static Dictionary<string, int> adm;

        //set auto button toggle state
        public void SetAutoButtonIsOn(bool flag)
        {
            // Only sets the toggle; this method leaves messageTextMode and messageText as they
            // are.
            autoButton.ToggleComponent.isOn = flag;
        }

        //set skip button toggle state
        public void SetSkipButtonIsOn(bool flag)
        {
            skipButton.ToggleComponent.isOn = flag;
        }

        //set cg parts button active
        public void SetCGPartsButtonActive(bool flag)
        {
            // Uses the index recorded for CGPartsButton in SetupComponent.
            buttonList[cgPartsNum].SetActive(flag);
        }

        //stop skip and auto message speed
        public void SkipAutoStop()
        {
            // Example: mode Skip with the toggle on sets messageContinuation to Skip, stops
            // skipping and unticks the toggle; if neither toggle nor mode shows skip or auto,
            // messageContinuation keeps its old value.
            if (skipButton.ToggleComponent.isOn || StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
            {
                StatusManager.messageContinuation = StatusManager.MessageTextMode.Skip;
                messageText.SkipStop();
                if (skipButton.ToggleComponent.isOn) { skipButton.ToggleComponent.isOn = false; }
            }
            // Checked after skip, so if both conditions hold, messageContinuation ends as Auto.
            if (autoButton.ToggleComponent.isOn || StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
            {
                StatusManager.messageContinuation = StatusManager.MessageTextMode.Auto;
                messageText.StopAutoMessage();
                if (autoButton.ToggleComponent.isOn) { autoButton.ToggleComponent.isOn = false; }
            }
        }

        private static Dictionary<string, int> adn;

        //lock button click function
        void LockButton_Click()
        {
            // Each lock click flips isLock between true and false.
            if (!isLock)
            {
                isLock = true;
            }
            else
            {
                isLock = false;
            }
        }

        /// <summary>
        /// Returns null until SetupComponent has run.
        /// </summary>
        public ToggleButtonController GetAutoToggleButton()
        {
            return autoButton;
        }

        public ToggleButtonController GetSkipToggleButton()
        {
            return skipButton;
        }

        #endregion
    }
}
