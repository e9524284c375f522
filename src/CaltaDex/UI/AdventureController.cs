/*
 * Controls the adventure screen's input. Initialize finds the message window, text and button
 * panel under MessageWindowObject/UIObject and hooks the full-screen click area and the window
 * collider to advance text. It then either restores a loaded screen or shows the first message.
 * UpdateScene polls keyboard and mouse with Input.GetKey and GetKeyDown, so it has to run once per
 * frame: it cancels script waits by StatusManager.WaitCancelType, resumes a pending Auto or Skip
 * continuation, and maps right-click, Escape, Return, keypad Enter, Space, Backspace, Ctrl and the
 * wheel to message, backlog, popup menu, skip and auto actions. A Ctrl-held skip is tracked across
 * frames in flags shared by Shortcutkey_MessageSkip and CtrlSkipCansel; releasing Ctrl stops it
 * and turns auto back on if it had been on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using CaltaDex.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// アドベンチャー画面のコントローラー
    /// </summary>
    public class AdventureController : UIBaseObjectController
    {
        /// <summary>メッセージウィンドウ</summary>
        MessageWindowController messageWindow;
        /// <summary>メッセージテキスト</summary>
        MessageTextController messageText;
        ///// <summary>メニューボタンウィンドウ</summary>
        MessageWindowButton messageButton;
        ///// <summary>タップ領域</summary>
        ButtonController clickArea;
        /// <summary>
        /// Collider button of the message window; a click on it advances the text directly instead
        /// of going through ShowText.
        /// </summary>
        ButtonController colider;

        /// <summary>
        /// True while a skip started by holding Ctrl is running; Shortcutkey_MessageSkip sets it
        /// and CtrlSkipCansel clears it when Ctrl is released or the window closes.
        /// </summary>
        bool isCtrlSkip;
        /// <summary>キーボード入力でのスキップ</summary>
        bool isCtrlDownFlag;
        /// <summary>
        /// Set by CtrlSkipCansel when Ctrl is held while a continuation mode is pending; it lets a
        /// pending Skip continuation start even though Ctrl is down.
        /// </summary>
        bool isNotCtrlSkipFlag;
        /// <summary>
        /// Remembers that the auto toggle was on when a Ctrl skip began, so auto is switched back
        /// on when that skip ends.
        /// </summary>
        bool skipResetAuto;
        /// <summary>
        /// True while Escape, under action 2, keeps a skip running; cleared together with SkipStop
        /// once Escape is up.
        /// </summary>
        bool isEscSkip;
        /// <summary>
        /// Copy of the skip toggle's state, taken each frame Ctrl is held; when set, releasing Ctrl
        /// leaves the button's skip running.
        /// </summary>
        bool skipButtonFlag;

        /// <summary>
        /// Alternation state for right-click actions 2 and 3; each such right-click flips it,
        /// independently of the skip and auto toggle buttons.
        /// </summary>
        bool skipFlag;
        bool autoFlag;
        bool molesterFlag;
        bool flag;

        /// <summary>オブジェクト破棄時に行う処理</summary>
        protected override void OnDestroy()
        {
            // Shared flags are reset so the next screen does not start with a pending dialog or
            // menu wait, or with a message marked as showing.
            StatusManager.UserActionWait = WaitScriptController.UserActionWaitType.None;
            StatusManager.isMessageShowing = false;
            GameManager.Instance.AdvSystemCore.SetCanvasInfo(false);
            Destroy(gameObject);
            // Frees assets no longer referenced once this screen is gone.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>メッセージウィンドウを取得する</summary>
        /// <returns>メッセージウィンドウ</returns>
        public static MessageWindowController GetMessageWindow()
        {
            GameObject adv = GameManager.Instance.CanvasManager.GetCanvasObject();
            // The true argument includes inactive children, so the window is found even while
            // hidden; the result is null when the canvas has none.
            MessageWindowController s = adv.GetComponentInChildren<MessageWindowController>(true);
            if(s != null)
            {
                return s;
            }
            return null;
        }

        /// <summary>メッセージテキストを取得する</summary>
        /// <returns>メッセージテキスト</returns>
        public static MessageTextController GetMessageText()
        {
            GameObject adv = GameManager.Instance.CanvasManager.GetCanvasObject();
            // Same search as GetMessageWindow; WaitScriptController uses this to wait for the next
            // message.
            MessageTextController s = adv.GetComponentInChildren<MessageTextController>(true);
            if(s != null)
            {
                return s;
            }
            return null;
        }

        /// <summary>メッセージウィンドウボタンを取得する</summary>
        /// <returns>メッセージウィンドウボタン</returns>
        public static MessageWindowButton GetMessageWindowButton()
        {
            GameObject target = GetUIObject();
            if (target == null) return null;
            // UIObject must have a direct child named MessageWindowButton, or GetComponent is
            // called on null and throws.
            MessageWindowButton mw = target.transform.Find("MessageWindowButton").GetComponent<MessageWindowButton>();
            return mw;
        }

        /// <summary>ユーザーインターフェースオブジェクトを取得する</summary>
        /// <returns>ユーザーインターフェースオブジェクト</returns>
        public static GameObject GetUIObject()
        {
            // GameObject.Find only returns active objects, so this is null while UIObject is
            // inactive or missing.
            GameObject target = GameObject.Find("UIObject");
            return target;
        }

        /// <summary>オブジェクトの位置とサイズを変更する</summary>
        void SetColider()
        {
            // Places the inner Colider rect from the adv_text_frame layout record: dispX and dispY
            // give the anchored position, and the area width and height give the size.
            var MessageWindowObject = transform.Find("MessageWindowObject");
            var colider = MessageWindowObject.Find("Colider");
            var ColiderRect = colider.Find("Colider").GetComponent<RectTransform>();
            var data = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var Status = data.GetUigis("adv_text_frame");
            ColiderRect.anchoredPosition3D = new Vector3(Status.uigisdispX, Status.uigisdispY);
            ColiderRect.sizeDelta = new Vector2(Status.uigisareawidth, Status.uigisareaheight);
        }

        /// <summary>初期処理</summary>
        protected override void Start()
        {
           
        }

        /// <summary>初期化処理</summary>
        public void Initialize()
        {
            StatusManager.isGameDisplay = false;
            GameManager.Instance.AdvSystemCore.SetMainCameraActive(true);
            var UIObject = transform.Find("MessageWindowObject").Find("UIObject");
            UIObject.gameObject.SetActive(true);
            // Each component is looked up by child name under MessageWindowObject/UIObject; a
            // missing child throws here.
            messageText = UIObject.Find("MessageTextController").GetComponent<MessageTextController>();
            messageWindow = UIObject.Find("MessageWindowController").GetComponent<MessageWindowController>();
            messageButton = UIObject.Find("MessageWindowButton").GetComponent<MessageWindowButton>();
            messageWindow.SetupComponent(string.Empty);
            // The window's setup hides the button panel; it is set up shown, so that its buttons
            // and toggles are found, and the closed window hides it again on its next update.
            messageButton.SetActive(true);
            messageButton.SetupComponent(string.Empty);
            messageText.Initialize();
            CanvasScaler scaler = GameManager.Instance.CanvasManager.GetCanvasScaler();
            clickArea = transform.Find("ClickArea").GetComponent<ButtonController>();
            // The click area takes the canvas reference resolution, for example 1920 by 1080 for a
            // 1920x1080 reference, so it spans the whole reference screen.
            clickArea.SetSize(new Vector2(scaler.referenceResolution.x,
                                            scaler.referenceResolution.y));
            // Clicks are ignored during a scene fade or while isCanNotClick is set; otherwise
            // ShowText advances the text or reopens the hidden window.
            clickArea.onClick.AddListener(() =>
            {
                if (SceneManager.Instance.IsFading)
                {
                    return;
                }
                if (StatusManager.isCanNotClick)
                {
                    return;
                }
                ShowText();
                return;
            });
            colider = messageWindow.GetCollider();
            // The window collider bypasses ShowText and advances the text directly, with the same
            // fade and isCanNotClick guards.
            colider.onClick.AddListener(() =>
            {
                if (SceneManager.Instance.IsFading)
                {
                    return;
                }
                if (StatusManager.isCanNotClick)
                {
                    return;
                }
                messageText.ClickShowMessageText();
                return;
            });

            // Moving the select menu to the last sibling draws it above the adventure UI, since
            // later siblings render on top in Unity UI.
            GameObject obj = GameObject.Find("Canvas/SelectObject");
            if (obj != null)
            {
                obj.transform.SetAsLastSibling();
            }

            if (StatusManager.isSceneGotoPopupMenu)
            {
                StatusManager.isSceneGotoPopupMenu = false;
            }

            SingletonMonoBehaviour<AudioManager>.Instance.ChangeTitleBGMFlag = false;

            // A quick load is turned into a normal load, so the branch below handles both.
            if (StatusManager.isSceneFromQuickLoad)
            {
                StatusManager.isSceneFromLoad = true;
                StatusManager.isSceneFromQuickLoad = false;
            }

            // Load path: the parser, message text and face panel are restored, and the window
            // opens through OpenAlphaMessageWindow. The flag is then cleared, so a later
            // Initialize does not restore again.
            if (StatusManager.isSceneFromLoad)
            {
                GameManager.Instance.AdvSystemCore.ScriptParser.SetLoadScreen();
                messageText.SetLoadMessageText();
                messageWindow.SetFacePanel(false);
                messageWindow.SetLoadFacePanel();

                messageWindow.OpenAlphaMessageWindow();

                StatusManager.isSceneFromLoad = false;
            }
            else if(StatusManager.isSceneFromTitle
                 || StatusManager.isSceneFromGame)
            {
                StatusManager.isSceneFromTitle = false;
                StatusManager.isSceneFromGame = false;
                messageText.ShowMessageText();
            }
        }

        /// <summary>メッセージウィンドウを表示する</summary>
        void ShowText()
        {
            // Whether the window is shown decides the outcome: a shown window advances the text,
            // while a hidden one is only reopened by the click.
            if (StatusManager.isShowMessageWindow)
            {
                messageText.ClickShowMessageText();
            }
            else
            {
                messageWindow.OpenMessageWindow();
            }
        }

        /// <summary>シーンを更新する</summary>
        public void UpdateScene()
        {
            if(flag == false)
            {
                flag = true;
            }
            // During a fade, no input of any kind is handled.
            if (SceneManager.Instance.IsFading)
            {
                return;
            }

            ResourceManager resource = SingletonMonoBehaviour<ResourceManager>.Instance;

            bool esc = false;
            bool rightclick = false;

            ScriptParser parser = GameManager.Instance.AdvSystemCore.ScriptParser;

            // Covers a call before Initialize: the click area is found and hooked here, though not
            // resized as Initialize does.
            if (clickArea == null)
            {
                clickArea = transform.Find("ClickArea").GetComponent<ButtonController>();
                clickArea.onClick.AddListener(() =>
                {
                    if (SceneManager.Instance.IsFading)
                    {
                        return;
                    }
                    if (StatusManager.isCanNotClick)
                    {
                        return;
                    }
                    ShowText();
                    return;
                });
            }

            // Same for the collider, with messageWindow fetched again first.
            if (colider == null)
            {
                var MessageWindowObject = transform.Find("MessageWindowObject");
                var UIObject = MessageWindowObject.Find("UIObject");
                messageWindow = UIObject.Find("MessageWindowController").GetComponent<MessageWindowController>();
                colider = messageWindow.GetCollider();
                colider.onClick.AddListener(() =>
                {
                    if (SceneManager.Instance.IsFading)
                    {
                        return;
                    }
                    if (StatusManager.isCanNotClick)
                    {
                        return;
                    }
                    messageText.ClickShowMessageText();
                    return;
                });
            }

            // Cancel rules apply only while a script wait is pending and Auto mode is off.
            if ((StatusManager.isScriptWait)
                && (StatusManager.messageTextMode != StatusManager.MessageTextMode.Auto))
            {
                // None and ClickCancel do nothing here; SkipCancel ends the wait in Skip mode,
                // CtrlCancel ends it while Ctrl is held, and AllTypeCancel ends it on either.
                switch (StatusManager.WaitCancelType)
                {
                    case WaitScriptController.CancelType.None: break;
                    case WaitScriptController.CancelType.ClickCancel: break;
                    case WaitScriptController.CancelType.SkipCancel:
                        if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
                        {
                            GameManager.Instance.WrapperManager.WaitWrapper.StopWait();
                        }
                        break;
                    case WaitScriptController.CancelType.CtrlCancel:
                        if (Input.GetKey(KeyCode.LeftControl)
                         || Input.GetKey(KeyCode.RightControl))
                        {
                            GameManager.Instance.WrapperManager.WaitWrapper.StopWait();
                        }
                        break;
                    case WaitScriptController.CancelType.AllTypeCancel:
                        if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
                        {
                            GameManager.Instance.WrapperManager.WaitWrapper.StopWait();
                        }
                        else if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                        {
                            GameManager.Instance.WrapperManager.WaitWrapper.StopWait();
                        }
                        break;
                    // Animation does not stop the wait; held Ctrl starts the Ctrl skip instead.
                    case WaitScriptController.CancelType.Animation:
                        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                        {
                            Shortcutkey_MessageSkip();
                        }
                        break;
                    default: break;
                }
            }

            // Without a notice, a Ctrl release is handled normally. With a notice open, a running
            // Ctrl skip is dropped, a pending continuation is reset unless the skip button was on,
            // and auto is turned back on if it had been.
            if (!GameManager.Instance.DialogManager.IsCreateNotice())
            {
                CtrlSkipCansel();
            }
            else
            {
                if (isCtrlSkip)
                {
                    isCtrlSkip = false;
                    isCtrlDownFlag = false;
                    if (!skipButtonFlag)
                    {
                        StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
                    }
                    if (skipResetAuto)
                    {
                        ToggleButtonController auto = messageButton.GetAutoToggleButton();
                        if (auto.ToggleComponent.isOn == false)
                        {
                            auto.SetIsOn(true);
                        }
                    }
                }
            }

            // A timed wait ends the frame here; during a dialog or menu wait, handling goes on so
            // right-click still works.
            if (StatusManager.isScriptWait
             && StatusManager.UserActionWait == WaitScriptController.UserActionWaitType.None)
            {
                return;
            }

            // A pending Auto or Skip continuation resumes only while the message window is shown
            // and no dialog, notice or quick-save delay is active.
            if ((!StatusManager.isShowDialog)
             && StatusManager.isShowMessageWindow
             && !GameManager.Instance.DialogManager.IsCreateNotice()
             && !StatusManager.isQuickSaveDelay)
            {

                if (StatusManager.messageContinuation == StatusManager.MessageTextMode.Auto)
                {
                    messageButton.SetAutoButtonIsOn(true);
                    messageText.AutoStart();
                }
                else if (StatusManager.messageContinuation == StatusManager.MessageTextMode.Skip)
                {
                    // Skip resumes unless Ctrl is held, since held Ctrl drives its own skip;
                    // isNotCtrlSkipFlag or skipButtonFlag override that.
                    if ((!Input.GetKey(KeyCode.LeftControl)
                      && !Input.GetKey(KeyCode.RightControl))
                      || isNotCtrlSkipFlag
                      || skipButtonFlag)
                    {
                        messageButton.SetSkipButtonIsOn(true);
                        messageText.SkipStart();
                        isNotCtrlSkipFlag = false;
                        skipButtonFlag = false;
                    }
                }
                // Reset whether or not a mode started, so the continuation is acted on only once.
                StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
            }

            // Right-click acts only while the message window is shown, and skip and auto are
            // stopped before the configured action runs.
            if (Input.GetMouseButtonDown(1)
             && StatusManager.isShowMessageWindow)
            {
                Vector3 mousePos = Input.mousePosition;
                mousePos.y = mousePos.y * -1;

                messageButton.SkipAutoStop();
                // EscRightAction picks the action: 0 opens the popup menu at the cursor, 1 toggles
                // the backlog, 2 toggles skip, 3 toggles auto, 4 opens or closes the window, and 5
                // opens the popup menu at the adv_area_popupmenu position. No popup opens over
                // another popup or in replay mode.
                switch (UserSaveData.UserConfig.System.EscRightAction)
                {
                    case 0:
                        if (!StatusManager.isShowPopupmenu && !GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
                        {
                            AdvSystemUtility.GetInstance().CreatePopupmenu(mousePos);
                        }
                        break;
                    case 1:
                        if (StatusManager.isShowBacklog)
                        {
                            AdvSystemUtility.GetInstance().CloseBacklog();
                        }
                        else
                        {
                            AdvSystemUtility.GetInstance().CreateBacklog();
                        }
                        break;
                    case 2:
                        if (!skipFlag)
                        {
                            skipFlag = true;
                            messageText.SkipStart();
                        }
                        else
                        {
                            skipFlag = false;
                            messageText.SkipStop();
                        }
                        break;
                    case 3:
                        if (!autoFlag)
                        {
                            autoFlag = true;
                            messageText.AutoStart();
                        }
                        else
                        {
                            autoFlag = false;
                            messageText.StopAutoMessage();
                        }
                        break;
                    case 4:
                        if (messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Open)
                        {
                            messageWindow.CloseMessageWindow();
                        }
                        else if (messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Close)
                        {
                            messageWindow.OpenMessageWindow();
                        }
                        break;
                    case 5:
                        if (!StatusManager.isShowPopupmenu && !GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
                        {
                            var data = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                            var Status = data.GetUigis("adv_area_popupmenu");
                            Vector3 pos = new Vector3(Status.uigisdispX, Status.uigisdispY);
                            AdvSystemUtility.GetInstance().CreatePopupmenu(pos);
                        }
                        break;
                    default: break;
                }
            }

            // From here on, a popup menu, a script dialog, a notice or any script wait (a dialog
            // or menu wait included) ends the frame, so keyboard shortcuts run only when none of
            // these is open.
            if (StatusManager.isShowPopupmenu)
            {
                return;
            }

            if (StatusManager.isShowDialog && StatusManager.isScriptShowDialog) { return; }
            if (GameManager.Instance.DialogManager.IsCreateNotice())
            {
                return;
            }
            if (StatusManager.isScriptWait)
            {
                return;
            }

            // Escape is handled first; esc reports a press this frame, so Shortcutkey_FrameDelete
            // does not act on it again.
            RightMouseClickAndEscapeCheck(ref esc, ref rightclick);

            //----------------------------------------------
            // 次へ送る処理
            //----------------------------------------------
            if (Input.GetKeyDown(KeyCode.Return))
            {
                if (!StatusManager.isCanNotClick)
                {
                    ShowText();
                }
                return;
            }

            Shortcutkey_MessageSkip();
            Shortcutkey_AddMessage();
            Shortcutkey_Backlog();
            Shortcutkey_FrameDelete(esc);

            if (StatusManager.isShowBacklog)
            {
                if (Input.GetMouseButtonDown(1))
                {
                    AdvSystemUtility.GetInstance().CloseBacklog();
                }
            }
        }

        /// <summary>ショートカットメッセージウィンドウとプロセススコープの削除</summary>
        /// <param name="esc">エスケープ</param>
        private void Shortcutkey_FrameDelete(bool esc)
        {
            if (Input.GetKeyDown(KeyCode.Space)
             || Input.GetKeyDown(KeyCode.Escape))
            {
                // In UpdateScene, esc is set by every Escape press that reaches here, so only
                // Space toggles the window; window states other than Open and Close are left as
                // they are.
                if (esc && Input.GetKeyDown(KeyCode.Escape))
                {
                    return;
                }
                if (messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Open)
                {
                    messageWindow.CloseMessageWindow();
                }
                else if (messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Close)
                {
                    messageWindow.OpenMessageWindow();
                }
            }
        }

        /// <summary>ショートカットメッセージ追加</summary>
        private void Shortcutkey_AddMessage()
        {
            // Keypad Enter, a different key from the Return handled in UpdateScene, shows the text
            // or reopens a closed window.
            if (Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                if (messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Open)
                {
                    messageText.ShowMessageText();
                }
                else if (messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Close)
                {
                    messageWindow.OpenMessageWindow();
                }
            }
        }

        private void Shortcutkey_MessageSkip()
        {
            // While Ctrl is held, the window is open, no dialog or quick-save delay is active and
            // the mode is not yet Skip, the first such frame starts the skip and remembers whether
            // auto was on.
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            {
                if (messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Open
                 && !StatusManager.isShowDialog
                 && !StatusManager.isQuickSaveDelay
                 && StatusManager.messageTextMode != StatusManager.MessageTextMode.Skip)
                {

                    if (!isCtrlSkip && !isCtrlDownFlag)
                    {
                        ToggleButtonController auto = messageButton.GetAutoToggleButton();
                        if (auto.ToggleComponent.isOn)
                        {
                            skipResetAuto = true;
                        }
                        else
                        {
                            skipResetAuto = false;
                        }

                        // In Auto mode, auto is stopped here and will not be restored after the
                        // skip.
                        if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
                        {
                            messageText.StopAutoMessage();
                            skipResetAuto = false;
                        }
                        // Skip is started only when no message is in the middle of being shown;
                        // the flags are set either way, so it is not retried until Ctrl is
                        // released.
                        if (!StatusManager.isMessageShowing)
                        {
                            messageText.SkipStart();
                        }
                        isCtrlSkip = true;
                        isCtrlDownFlag = true;
                    }
                    else
                    {
                        // Reached on later frames while a flag is still set and the mode is not
                        // Skip: auto is restored if it had been on and isCtrlSkip is cleared,
                        // while isCtrlDownFlag stays set until Ctrl is released.
                        if (skipResetAuto)
                        {
                            ToggleButtonController auto = messageButton.GetAutoToggleButton();
                            if (auto.ToggleComponent.isOn == false)
                            {
                                auto.SetIsOn(true);
                            }
                            messageText.AutoStart();
                            skipResetAuto = false;
                        }
                        isCtrlSkip = false;
                    }
                }

                // Read on every frame Ctrl is held, so CtrlSkipCansel can tell a skip started by
                // the button from one started by Ctrl.
                ToggleButtonController skip = messageButton.GetSkipToggleButton();
                if (skip.ToggleComponent.isOn == true)
                {
                    skipButtonFlag = true;
                }
                else
                {
                    skipButtonFlag = false;
                }
            }
            else
            {
                // Wheel down advances the text when not in Auto mode and the window is open; in
                // Auto mode it only reopens a closed window. Wheel up is the backlog shortcut.
                if (Input.mouseScrollDelta.y < 0)
                {
                    if (StatusManager.messageTextMode != StatusManager.MessageTextMode.Auto)
                    {
                        if (messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Open)
                        {
                            ShowText();
                            return;
                        }
                    }
                    else
                    {
                        if (messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Close)
                        {
                            messageWindow.OpenMessageWindow();
                        }
                    }
                }
            }
        }

        private void CtrlSkipCansel()
        {
            // Releasing Ctrl or closing the window ends a Ctrl skip. Skip stops only if neither
            // the skip toggle nor skipButtonFlag is on, and auto is turned back on only when the
            // skip toggle is off.
            if (!(Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            || messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Close)
            {
                if (isCtrlSkip)
                {
                    isCtrlSkip = false;
                    ToggleButtonController skip = messageButton.GetSkipToggleButton();
                    if (skip.ToggleComponent.isOn == false
                     && !skipButtonFlag)
                    {
                        messageText.SkipStop();
                        StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
                        StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
                    }
                    if (skipResetAuto)
                    {
                        if (skip.ToggleComponent.isOn == false)
                        {
                            ToggleButtonController auto = messageButton.GetAutoToggleButton();
                            if (auto.ToggleComponent.isOn == false)
                            {
                                auto.SetIsOn(true);
                            }
                            messageText.AutoStart();
                            skipResetAuto = false;
                        }
                        skipResetAuto = false;
                    }
                }
                else
                {
                    // With no Ctrl skip running, releasing Ctrl re-arms Shortcutkey_MessageSkip to
                    // start a new one.
                    isCtrlDownFlag = false;
                }
            }
            else
            {
                // When Ctrl is held with a continuation pending, a running Ctrl skip is dropped;
                // otherwise isNotCtrlSkipFlag is set, which lets the pending Skip resume despite
                // Ctrl.
                if (StatusManager.messageContinuation != StatusManager.MessageTextMode.Normal)
                {
                    if (isCtrlSkip && isCtrlDownFlag)
                    {
                        isCtrlSkip = false;
                        isCtrlDownFlag = false;
                    }
                    else
                    {
                        isNotCtrlSkipFlag = true;
                    }
                }
            }
        }

        private void Shortcutkey_Cancel()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetMouseButtonDown(1))
            {
                if (messageWindow.GetMessageWindowState() == MessageWindowController.DispValue.Close)
                {
                    messageWindow.OpenMessageWindow();
                }
                else
                {
                    if (StatusManager.isShowBacklog)
                    {
                        AdvSystemUtility.GetInstance().CloseBacklog();
                    }
                }
            }
        }

        private void Shortcutkey_Backlog()
        {
            // Backspace, or wheel up while the window is shown, toggles the backlog; opening it
            // stops skip and auto first.
            if (Input.GetKeyDown(KeyCode.Backspace))
            {
                if (StatusManager.isShowBacklog)
                {
                    AdvSystemUtility.GetInstance().CloseBacklog();
                }
                else
                {
                    messageButton.SkipAutoStop();
                    AdvSystemUtility.GetInstance().CreateBacklog();
                }
            }
            else if (Input.GetAxis("Mouse ScrollWheel") > 0 && StatusManager.isShowMessageWindow)
            {
                if (StatusManager.isShowBacklog)
                {
                    AdvSystemUtility.GetInstance().CloseBacklog();
                }
                else
                {
                    messageButton.SkipAutoStop();
                    AdvSystemUtility.GetInstance().CreateBacklog();
                }
            }
        }

        /// <summary>
        /// Handles Escape by EscRightAction, in the order of the config page's choices: 0 config
        /// screen, 1 backlog, 2 skip while held, 3 auto toggle.
        /// </summary>
        private void RightMouseClickAndEscapeCheck(ref bool esc, ref bool rightclick)
        {
            // Actions 0, 1 and 3 return at once on an Escape press, so the held-Escape check below
            // runs only for action 2 or other values.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                esc = true;
                switch (UserSaveData.UserConfig.System.EscRightAction)
                {
                    case 1:
                        if (StatusManager.isShowBacklog)
                        {
                            AdvSystemUtility.GetInstance().CloseBacklog();
                        }
                        else
                        {
                            messageButton.SkipAutoStop();
                            AdvSystemUtility.GetInstance().CreateBacklog();
                        }
                        return;
                    case 3:
                        messageButton.AutoButton_Click();
                        if (messageButton.GetAutoToggleButton().ToggleComponent.isOn)
                        { messageButton.GetAutoToggleButton().ToggleComponent.isOn = false; }
                        else
                        { messageButton.GetAutoToggleButton().ToggleComponent.isOn = true; }
                        return;
                    case 0:
                        messageButton.SkipAutoStop();
                        SceneManager.Instance.AddScene(new ConfigSceneController(), true, false);
                        return;
                    default: break;
                }
            }
            // Action 2 skips only while Escape is held; releasing it stops a skip that Escape
            // started.
            if (Input.GetKey(KeyCode.Escape))
            {
                // SkipStart is called on every frame that Escape stays held.
                if (UserSaveData.UserConfig.System.EscRightAction == 2)
                {
                    isEscSkip = true;
                    messageText.SkipStart();
                }
            }
            else
            {
                if (isEscSkip)
                {
                    isEscSkip = false;
                    messageText.SkipStop();
                }
            }
        }
    }
}
