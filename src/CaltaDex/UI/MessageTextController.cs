/*
 * Shows scenario messages in a TextMeshPro label as a typewriter effect and runs the auto and skip
 * modes that advance them. A click, or the auto or skip loop, calls StartMessageText, which
 * advances the script and runs MessageWaitCoroutine. That coroutine waits on an externally
 * supplied wait coroutine, loads the parser's current text and starts Coroutine_ShowMessage.
 * Coroutine_ShowMessage raises maxVisibleCharacters each frame until EndShowMessage reveals the
 * whole text. Most shared state lives in StatusManager (isMessageShowing, messageTextMode and the
 * script wait flags), and click, auto and skip handling coordinate through those flags. A separate
 * sample mode drives a preview and uses the instance flag isMessageShowing instead, and Initialize
 * or InitializeSampleText must run first because they assign messageText.
 */
namespace CaltaDex.UI
{
    using CaltaDex.System;
    using DG.Tweening;
    using global::System;
    using global::System.Collections;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class MessageTextController : UIBaseObjectController
    {
        /// <summary>
        /// Handle of the running typing coroutine; it is stopped on a click, on skip start, when a
        /// mode stops and on destroy.
        /// </summary>
        private Coroutine showMessageRoutine;
        /// <summary>
        /// The typing iterator itself, kept so OnEnable can resume it mid-message after Unity has
        /// stopped coroutines on deactivation; EndShowMessage nulls it so a finished message is
        /// never resumed.
        /// </summary>
        private IEnumerator showMessageRoutineProcess;
        private Coroutine autoRoutine;
        private Coroutine skipRoutine;
        /// <summary>
        /// The typing loop checks this each frame and ends early when it is set; EndShowMessage
        /// resets it to false.
        /// </summary>
        private bool isStopMessage;
        private TextMeshProUGUI messageText;
        /// <summary>
        /// Text info of messageText; its characterCount is the bound of the typing loop.
        /// </summary>
        private TMP_TextInfo messageTextInfo;
        /// <summary>
        /// Set by InitializeSampleText: state is kept in the instance isMessageShowing instead of
        /// StatusManager, and the script reader is not touched.
        /// </summary>
        private bool isSampleText;
        private CanvasGroup canvasGroup;
        private string oldText = string.Empty;
        private const float SlowMessageSppedValue = 3f;
        private const float FastMessageSpeedValue = 0.5f;
        /// <summary>
        /// Line and file index of the last displayed message, so the text color is recomputed only
        /// when the line or file changes; the initial -1 makes the first line count as changed for
        /// any non-negative index.
        /// </summary>
        private int oldLineNum = -1;
        private int oldFileNum;
        /// <summary>
        /// Handle of the MessageWaitCoroutine started from a click, stopped in OnDestroy.
        /// </summary>
        private Coroutine coroutine;
        /// <summary>
        /// Handle of the externally supplied wait coroutine, stopped by StopWaitCoroutine.
        /// </summary>
        private Coroutine waitCoroutine;
        /// <summary>
        /// True while MessageWaitCoroutine is waiting before typing; a click in that window cuts
        /// the wait short in StartMessageText.
        /// </summary>
        private bool isRunning;
        /// <summary>
        /// Last tween from FadeInMessage or FadeOutMessage, killed when a click cuts the wait
        /// short.
        /// </summary>
        private Tween fadeTween;
        /// <summary>
        /// Remembers that auto mode was on, so SkipStop returns to auto and Auto_Coroutine does not
        /// call StopAutoMessage when it exits.
        /// </summary>
        private bool autoFlag;
        public static UnityEvent onMessageWait = new UnityEvent();
        /// <summary>
        /// Showing flag used only in sample mode; the scenario path uses
        /// StatusManager.isMessageShowing.
        /// </summary>
        public bool isMessageShowing;

        /// <summary>
        /// MessageWaitCoroutine calls this with the computed wait time and yields the coroutine it
        /// returns before typing the next message.
        /// </summary>
        public static event OnMessageWaitCoroutineHandler OnMessageWaitCoroutine;

        /// <summary>
        /// Queried when a click interrupts the wait, and the tween it returns is killed; with no
        /// subscriber the click only clears isRunning.
        /// </summary>
        public static event TweenHandler TweenEvent;

        /// <summary>
        /// Stops the typing, auto, skip and click-wait coroutines and drops the saved typing
        /// iterator.
        /// </summary>
        protected override void OnDestroy()
        {
            if (showMessageRoutine != null)
            {
                base.StopCoroutine(showMessageRoutine);
            }
            if (autoRoutine != null)
            {
                base.StopCoroutine(autoRoutine);
            }
            if (skipRoutine != null)
            {
                base.StopCoroutine(skipRoutine);
            }
            if (this.coroutine != null)
            {
                base.StopCoroutine(this.coroutine);
            }
            this.showMessageRoutineProcess = null;
        }

        /// <summary>
        /// 会話文字を初期化する
        /// </summary>
        public void Initialize()
        {
            isSampleText = false;
            // Clears the shared showing flag so a new scene starts with no message in progress.
            StatusManager.isMessageShowing = false;

            //dotween初期化
            DOTween.Init(null, null, null);
            //メッセージウィンドウのテキストを取得
            this.messageText = base.transform.GetComponentInChildren<TextMeshProUGUI>();
            DBUtility.GetInstance().UISetupFromDB(this.messageText, "adv_area_textview");
            // Forces TMP to build the mesh now, so textInfo holds character data before
            // MessageInit reads it.
            this.messageText.ForceMeshUpdate();
            MessageInit();
            // canvasGroup can be null if the object has none; the fade methods then return without
            // tweening.
            this.canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
        }


        /// <summary>
        /// Loads the parser's current text hidden (zero visible characters and lines) and resets
        /// the mode to Normal. It then calls EndShowMessage, which lifts the character limit and
        /// sets the line limit to TEXT_MAXLINE, so the net result is the current text shown
        /// complete with no typing in progress.
        /// </summary>
        private void MessageInit()
        {
            this.messageText.text = GameManager.Instance.AdvSystemCore.ScriptParser.MessageViewText;
            this.messageTextInfo = this.messageText.textInfo;
            this.messageText.maxVisibleCharacters = 0;
            this.messageText.maxVisibleLines = 0;

            this.messageText.useMaxVisibleDescender = true;
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
            EndShowMessage();
        }

        /// <summary>
        /// サンプル用メッセージの初期化
        /// </summary>
        public void InitializeSampleText(TextMeshProUGUI obj, string showtext)
        {
            isSampleText = true;
            isMessageShowing = false;
            this.messageText = obj;
            this.messageText.ForceMeshUpdate();

            // Without a user font color the preview uses the DB color for
            // config_area_opacitysample; otherwise it uses the user's chosen color.
            if (!UserSaveData.UserConfig.Text.isFontColor)
            {
                //文字表示不透明度の色をセット
                DataBaseHolder dataholder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                FontSetting data = dataholder.GetFontSetting("config_area_opacitysample");
                SetTextColor(SystemUtility.GetInstance().GetColorData(data.fontcolor));
            }
            else
            {
                SetTextColor(SystemUtility.GetInstance().GetColorData(UserSaveData.UserConfig.Text.FontColorValue));
            }

            this.messageTextInfo = this.messageText.textInfo;

            this.messageText.useMaxVisibleDescender = true;

            // The text is set and at once fully revealed by EndShowMessage; ShowSampleMessageText
            // later replaces it with the DB help text and types it.
            this.messageText.text = showtext;
            EndShowMessage();
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
        }

        /// <summary>
        /// Unity stops this component's coroutines when it is disabled, so on re-enable the saved
        /// typing iterator is resumed and auto or skip mode is restarted according to
        /// StatusManager.messageTextMode. Sample text is excluded.
        /// </summary>
        protected override void OnEnable()
        {
            if (this.messageText != null && !isSampleText)
            {
                if (StatusManager.isMessageShowing && StatusManager.messageTextMode == StatusManager.MessageTextMode.Normal)
                {
                    ContinueShowMessageCoroutine();
                }

                if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
                {
                    SkipStart();
                }
                if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
                {
                    AutoStart();
                }
            }
        }
        /// <summary>
        /// テキストの色を変更する
        /// </summary>
        public void SetTextColor(Color color)
        {
            this.messageText.color = color;
        }

        /// <summary>
        /// テキストの色を取得する
        /// </summary>
        public Color GetTextColor()
        {
            return this.messageText.color;
        }
        /// <summary>
        /// メッセージ送り　(左クリック)
        /// </summary>
        public void ClickShowMessageText()
        {
            // A click while typing stops the typing coroutine and reveals the whole message; a
            // click after the message is complete starts the next one, but only in Normal mode, so
            // clicks do not advance during auto or skip.
            if (StatusManager.isMessageShowing)
            {
                isStopMessage = true;
                if (showMessageRoutine != null)
                {
                    base.StopCoroutine(showMessageRoutine);
                }
                EndShowMessage();
            }
            else if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Normal)
            {
                StartMessageText();
            }
        }

        /// <summary>
        /// メッセージ送り
        /// </summary>
        public void ShowMessageText()
        {
            // Used by the auto and skip loops: it advances only when no message is being typed, in
            // any mode.
            if (!StatusManager.isMessageShowing)
            {
                StartMessageText();
            }
        }

        public void ShowSampleMessageText()
        {
            // Sample counterpart of ShowMessageText, checking the instance flag instead of
            // StatusManager.
            if (!this.isMessageShowing)
            {
                StartMessageText();
            }
        }

        public void StopShowMessage()
        {
            // Reveals the full text first, then stops typing; EndShowMessage also drops the saved
            // iterator, so OnEnable cannot resume it.
            EndShowMessage();
            if (showMessageRoutine != null)
            {
                base.StopCoroutine(this.showMessageRoutine);
            }
        }

        /// <summary>
        /// オートモード開始
        /// </summary>
        public void AutoStart()
        {
            // The mode is set before the coroutine starts because Auto_Coroutine exits as soon as
            // the mode is anything other than Auto.
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Auto;
            this.autoFlag = true;
            this.autoRoutine = null;
            this.autoRoutine = base.StartCoroutine(this.Auto_Coroutine());
        }
        /// <summary>
        /// サンプル会話用オートモード開始
        /// </summary>
        public void AutoSampleStart()
        {
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Auto;
            this.autoFlag = true;

            // If no sample message is showing, one starts typing at once before the auto loop
            // begins.
            if (!isMessageShowing)
            {
                StartMessageText();
            }
            else
            {
                this.autoRoutine = null;
            }
            this.autoRoutine = base.StartCoroutine(this.Auto_Coroutine());
        }

        /// <summary>
        /// オートモードの処理
        /// </summary>
        private IEnumerator Auto_Coroutine()
        {
            // The wait conditions are built once and reused on every cycle.
            WaitUntil waitDelay = new WaitUntil(() => { return !GameManager.Instance.AdvSystemCore.ScriptParser.scriptDelayFlag; });
            WaitUntil waitVoice = new WaitUntil(() => { return !AudioManager.Instance.PlayNonChannelVoiceFlag; });
            WaitUntil waitScript = new WaitUntil(() => { return !StatusManager.isScriptWait; });

            int x = UserSaveData.UserConfig.Text.AutoSpeedValue;
            float speed = -2.5f;
            float seconds = SystemUtility.GetInstance().PercentageCalc2(speed, x);
            seconds += 3f;
            float waitTime = 0f;
            while (true)
            {
                //スクリプトが止まっていたら待機させる
                if (StatusManager.isScriptWait)
                {
                    yield return waitScript;
                }
                //ディレイ中だったら終わるまで待機
                if (GameManager.Instance.AdvSystemCore.ScriptParser.scriptDelayFlag) {
                    yield return waitDelay;
                }
                //音声が止まるまで待機
                if (AudioManager.Instance.PlayNonChannelVoiceFlag)
                {
                    yield return waitVoice;
                }

                // The timer restarts each cycle, and time spent while the text is still typing
                // does not count, so the delay runs from the end of typing.
                waitTime = 0;
                while (waitTime < seconds)
                {
                    //待機中に再設定入ったら再計算
                    if (x != UserSaveData.UserConfig.Text.AutoSpeedValue)
                    {
                        x = UserSaveData.UserConfig.Text.AutoSpeedValue;
                        speed = -2.5f;
                        seconds = SystemUtility.GetInstance().PercentageCalc2(speed, x);
                        seconds += 3f;
                    }

                    //サンプル用と非サンプル用で分岐
                    if (isSampleText)
                    {
                        if (!this.isMessageShowing)
                        {
                            waitTime += Time.deltaTime;
                        }
                    }
                    else
                    {
                        if (!StatusManager.isMessageShowing)
                        {
                            waitTime += Time.deltaTime;
                        }
                    }
                    //オートモード中じゃなかったらbreak
                    if (StatusManager.messageTextMode != StatusManager.MessageTextMode.Auto)
                    {
                        break;
                    }
                    yield return null;
                }

                //オートモード中じゃなかったらbreak
                if (StatusManager.messageTextMode != StatusManager.MessageTextMode.Auto)
                {
                    break;
                }
                //オートメッセージ送り
                ShowMessageText();
            }

            // After the loop, auto is stopped fully only when autoFlag is false and no user action
            // wait is pending; while autoFlag stays set, SkipStop can bring auto back.
            if (StatusManager.UserActionWait == WaitScriptController.UserActionWaitType.None && !autoFlag)
            {
                StopAutoMessage();
            }
            yield break;
        }

        /// <summary>
        /// オートモード終了
        /// </summary>
        public void StopAutoMessage()
        {
            // Returns to Normal, reveals the current message, stops typing and the auto loop, and
            // clears autoFlag so SkipStop will not restart auto.
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
            EndShowMessage();
            if (showMessageRoutine != null)
            {
                base.StopCoroutine(showMessageRoutine);
            }
            if (autoRoutine != null)
            {
                base.StopCoroutine(autoRoutine);
            }
            this.autoFlag = false;
        }

        /// <summary>
        /// スキップモード開始
        /// </summary>
        public void SkipStart()
        {
            // If a message is mid-typing, its typing coroutine is started again from zero so it
            // runs at the skip speed; then the skip loop starts.
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Skip;
            if (StatusManager.isMessageShowing)
            {
                if (showMessageRoutine != null)
                {
                    base.StopCoroutine(showMessageRoutine);
                }
                this.showMessageRoutineProcess = this.Coroutine_ShowMessage();
                this.showMessageRoutine = base.StartCoroutine(this.showMessageRoutineProcess);
            }
            else
            {
                this.skipRoutine = null;
            }
            this.skipRoutine = base.StartCoroutine(this.Skip_Coroutine());
        }

        /// <summary>
        /// スキップモードの処理
        /// </summary>
        private IEnumerator Skip_Coroutine()
        {
            // File and line being checked for read state; the line index moves forward as messages
            // are shown.
            int eleNum = GameManager.Instance.AdvSystemCore.ScriptParser.elementNum;
            int lineNum = GameManager.Instance.AdvSystemCore.ScriptParser.nowCurrentNum;

            // The tiny wait makes the loop resume about once per frame.
            WaitForSeconds waitTime = new WaitForSeconds(0.000000001f);
            while (true)
            {
                yield return waitTime;
                // When the parser moves to another script file, the tracked line is reset to the
                // parser's current index in that file.
                if (eleNum != GameManager.Instance.AdvSystemCore.ScriptParser.elementNum)
                {
                    eleNum = GameManager.Instance.AdvSystemCore.ScriptParser.elementNum;
                    lineNum = GameManager.Instance.AdvSystemCore.ScriptParser.nowCurrentNum;
                }
                // Read record for the current file; IsReading holds one entry per line, with 0
                // meaning unread.
                ReadingLines readingCountFile = UserSaveData.ReadingLines.ReadingCountFile[eleNum];
                // With unread-skip off, only read lines are skipped. A read line advances as soon
                // as the previous message is done. An unread line shows its message, switches back
                // to Normal and steps the script once, so skipping stops there.
                if (!UserSaveData.UserConfig.Text.isUnreadSkip)
                {
                    if (readingCountFile != null)
                    {
                        if (readingCountFile.IsReading.Count > lineNum)
                        {
                            if (readingCountFile.IsReading[lineNum] != 0)
                            {
                                if (!StatusManager.isMessageShowing)
                                {
                                    ShowMessageText();
                                    lineNum = GameManager.Instance.AdvSystemCore.ScriptParser.currentLine;
                                }
                            }
                            else
                            {
                                ShowMessageText();
                                StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
                                GameManager.Instance.NextOrder();
                            }
                        }
                        else
                        {
                            // A line past the recorded list, or a file with no record, shows and
                            // advances without leaving skip mode.
                            ShowMessageText();
                            GameManager.Instance.NextOrder();
                        }
                    }
                    else
                    {
                        ShowMessageText();
                        GameManager.Instance.NextOrder();
                    }
                }
                else
                {
                    // With unread-skip on, every line advances as soon as typing ends.
                    if (!StatusManager.isMessageShowing)
                    {
                        ShowMessageText();
                        lineNum = GameManager.Instance.AdvSystemCore.ScriptParser.currentLine;
                    }
                }
                // An open menu or any mode change ends the loop.
                if (StatusManager.UserActionWait == WaitScriptController.UserActionWaitType.Menu || StatusManager.messageTextMode != StatusManager.MessageTextMode.Skip)
                {
                    break;
                }
            }
            // SkipStop runs only when no user action wait is pending; it then returns to Auto if
            // autoFlag is set.
            if (StatusManager.UserActionWait == WaitScriptController.UserActionWaitType.None)
            {
                SkipStop();
            }
            yield return null;
        }

        /// <summary>
        /// スキップモード終了
        /// </summary>
        public void SkipStop()
        {
            // Besides returning to Normal and stopping the typing and skip coroutines, this
            // restarts the auto loop when autoFlag shows auto was on before skipping.
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
            EndShowMessage();
            if (showMessageRoutine != null)
            {
                base.StopCoroutine(showMessageRoutine);
            }
            if (skipRoutine != null)
            {
                base.StopCoroutine(skipRoutine);
            }

            if (this.autoFlag)
            {
                StatusManager.messageTextMode = StatusManager.MessageTextMode.Auto;
                autoRoutine = base.StartCoroutine(this.Auto_Coroutine());
            }
        }

        /// <summary>
        /// メッセージ開始
        /// </summary>
        private void StartMessageText()
        {
            // Sample mode ignores the script and types the DB help text.
            if (isSampleText)
            {
                this.messageText.text = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("config_area_opacitysample").uigishelptext;
                this.showMessageRoutine = base.StartCoroutine(this.Coroutine_ShowMessage());
            }
            else if (this.isRunning)
            {
                WaitScriptController.CancelType cancelType = WaitScriptController.GetCancelType();
                DoTweenOperator.Instance.TweenKill(this.fadeTween);
                // With no TweenEvent subscriber only isRunning is cleared; the wait coroutine
                // keeps going and types the text when it ends.
                if (TweenEvent == null)
                {
                    this.isRunning = false;
                    return;
                }
                Tween tween = TweenEvent();
                DoTweenOperator.Instance.TweenKill(tween);
                StopWaitCoroutine();
                this.isRunning = false;
                this.messageText.text = GameManager.Instance.AdvSystemCore.ScriptParser.MessageViewText;
                this.showMessageRoutineProcess = this.Coroutine_ShowMessage();
                this.showMessageRoutine = null;
                this.showMessageRoutine = base.StartCoroutine(this.showMessageRoutineProcess);
            }
            else
            {
                //スクリプトのWaitTagの待機を飛ばすかを判定する
                if (StatusManager.isScriptWait)
                {
                    // While a script wait tag is active, a None cancel type makes the click do
                    // nothing; outside Auto mode, a click or all-type cancel clears the wait and
                    // requests the next order.
                    if (StatusManager.WaitCancelType == WaitScriptController.CancelType.None)
                    {
                        return;
                    }
                    if (StatusManager.messageTextMode != StatusManager.MessageTextMode.Auto)
                    {
                        if (StatusManager.WaitCancelType == WaitScriptController.CancelType.ClickCancel || StatusManager.WaitCancelType == WaitScriptController.CancelType.AllTypeCancel)
                        {
                            StatusManager.isNextOrder = true;
                            StatusManager.isClickNextOrder = true;
                            StatusManager.isScriptWait = false;
                            GameManager.Instance.WrapperManager.WaitWrapper.WaitCancel();
                        }
                    }
                }

                // Advances the script, then starts the wait-and-type coroutine only if no script
                // wait or user action wait is left pending.
                GameManager.Instance.ClickNextOrder();
                if (!StatusManager.isScriptWait && StatusManager.UserActionWait == WaitScriptController.UserActionWaitType.None)
                {
                    this.coroutine = base.StartCoroutine(this.MessageWaitCoroutine());
                }
            }
        }

        /// <summary>
        /// コルーチンを再開する
        /// </summary>
        private void ContinueShowMessageCoroutine()
        {
            // Running the saved iterator again continues from its last yield rather than from the
            // start of the message.
            if (this.showMessageRoutineProcess != null)
            {
                this.showMessageRoutine = null;
                this.showMessageRoutine = base.StartCoroutine(this.showMessageRoutineProcess);
            }
        }

        /// <summary>
        /// ロード時メッセージ表示
        /// </summary>
        public void SetLoadMessageText()
        {
            // After a load, this shows the parser's current text directly and reapplies the user
            // color if one is set; the visibility limits are not changed.
            if (GameManager.Instance.AdvSystemCore.ScriptParser != null)
            {
                this.messageText.text = GameManager.Instance.AdvSystemCore.ScriptParser.MessageViewText;
                if (UserSaveData.UserConfig.Text.isFontColor)
                {
                    SetTextColor(SystemUtility.GetInstance().GetColorData(UserSaveData.UserConfig.Text.FontColorValue));
                }
            }
        }


        public Coroutine WaitNextMessage()
        {
            // Returns null without starting anything when IsActive is false.
            if (base.IsActive())
            {
                return base.StartCoroutine(this.MessageWaitCoroutine());
            }
            return null;
        }

        public IEnumerator MessageWaitCoroutine()
        {
            // Marks the wait window so a click during it goes to the interrupt branch of
            // StartMessageText.
            this.isRunning = true;
            if (OnMessageWaitCoroutine != null)
            {
                IEnumerator calkeWaitCoroutine = OnMessageWaitCoroutine(WaitScriptController.GetCalckeWaitTime());
                this.waitCoroutine = base.StartCoroutine(calkeWaitCoroutine);
            }
            if (this.waitCoroutine != null)
            {
                yield return this.waitCoroutine;
            }
            // After the wait, the parser's clear delay flag and all graphic wait times are reset
            // before the next message is typed.
            GameManager.Instance.AdvSystemCore.ScriptParser.clearDelayFlag = false;
            GraphicActionHandler.GetInstance().InitializeAllWaitTime();
            this.isRunning = false;
            // Hides the text and marks a message as showing before the new text is assigned, so
            // the new text starts with zero visible characters.
            this.ClearCurrentMessage();
            this.messageText.text = GameManager.Instance.AdvSystemCore.ScriptParser.MessageViewText;
            if (!StatusManager.isMessageShowing)
            {
                ClearCurrentMessage();
                this.showMessageRoutine = null;
            }
            // A fresh typing iterator is saved so OnEnable can resume it.
            this.showMessageRoutineProcess = this.Coroutine_ShowMessage();
            this.showMessageRoutine = null;
            this.showMessageRoutine = base.StartCoroutine(this.showMessageRoutineProcess);
        }

        /// <summary>
        /// メッセージ待機を止める
        /// </summary>
        public void StopWaitCoroutine()
        {
            if (this.waitCoroutine != null)
            {
                base.StopCoroutine(this.waitCoroutine);
            }
        }

        private IEnumerator Coroutine_ShowMessage()
        {
            // Recovers when called before Initialize: it finds the label and runs MessageInit,
            // which also sets textInfo.
            if (this.messageText == null || this.messageTextInfo == null)
            {
                if (this.messageText == null)
                {
                    this.messageText = base.transform.GetComponentInChildren<TextMeshProUGUI>();
                }
                MessageInit();
            }
            //whileに入る前のmeslength = 0時に文字数が確定してしまうため
            //中間だった場合の最大数を設定しておく
            if (this.messageTextInfo.characterCount == 0)
            {
                // The loop bound is reread from textInfo on each iteration, so this value holds
                // only until the info is refreshed with the real count.
                this.messageTextInfo.characterCount = 2147483647;
            }
            float waitTime = 0;
            if (!isSampleText)
            {
                // Marks the shared state as typing, so clicks reveal the text instead of advancing
                // and the auto and skip loops wait.
                StatusManager.isMessageShowing = true;

                int eleNum = GameManager.Instance.AdvSystemCore.ScriptParser.elementNum;
                int lineNum = GameManager.Instance.AdvSystemCore.ScriptParser.nowCurrentNum;

                // The current line's read state decides the text color, and the line is then
                // marked read.
                ReadingLines readingCountFile = UserSaveData.ReadingLines.ReadingCountFile[eleNum];
                string nowText = GameManager.Instance.AdvSystemCore.ScriptParser.MessageViewText;

                if (readingCountFile != null)
                {
                    if (readingCountFile.IsReading.Count > lineNum)
                    {
                        // For an unread line, or with no user color, the DB colors apply:
                        // fontcolor_on for read lines when it is set, fontcolor otherwise. The
                        // color is set only when the line or file differs from the previous
                        // message; otherwise one frame passes with the color unchanged.
                        if (readingCountFile.IsReading[lineNum] == 0 || !UserSaveData.UserConfig.Text.isFontColor)
                        {
                            //DBの文字色をセット
                            string textColor = UserSaveData.UserConfig.Text.FontColorValue;
                            DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                            FontSetting data = database.GetFontSetting("adv_area_textview");
                            if (this.oldLineNum != lineNum)
                            {
                                if (data.fontcolor_on != string.Empty && readingCountFile.IsReading[lineNum] != 0)
                                {
                                    SetTextColor(SystemUtility.GetInstance().GetColorData(data.fontcolor_on));
                                }
                                else
                                {
                                    SetTextColor(SystemUtility.GetInstance().GetColorData(data.fontcolor));
                                }
                            }
                            else if (oldFileNum != eleNum)
                            {
                                if (data.fontcolor_on != string.Empty && readingCountFile.IsReading[lineNum] != 0)
                                {
                                    SetTextColor(SystemUtility.GetInstance().GetColorData(data.fontcolor_on));
                                }
                                else
                                {
                                    SetTextColor(SystemUtility.GetInstance().GetColorData(data.fontcolor));
                                }
                            }
                            else
                            {
                                yield return null;
                            }
                        }
                        else if (this.oldLineNum != lineNum)
                        {
                            //設定している文字色をセット
                            DataBaseHolder dataholder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                            FontSetting setting = dataholder.GetFontSetting("adv_area_textview");
                            if (setting.fontcolor_on != string.Empty && readingCountFile.IsReading[lineNum] != 0)
                            {
                                SetTextColor(SystemUtility.GetInstance().GetColorData(UserSaveData.UserConfig.Text.FontColorValue));
                            }
                            else
                            {
                                SetTextColor(SystemUtility.GetInstance().GetColorData(UserSaveData.UserConfig.Text.FontColorValue));
                            }
                        }
                        // Marks the line read (nonzero) so later passes and the skip loop treat it
                        // as read, and records the line and file for the next comparison.
                        readingCountFile.IsReading[lineNum] = 2;
                        oldLineNum = lineNum;
                        oldFileNum = eleNum;
                    }
                    else
                    {
                        // A line index past the record only waits a frame and changes neither the
                        // color nor the read state.
                        yield return null;
                    }
                }
            }
            else
            {
                //文字表示不透明度の色をセット
                if (!UserSaveData.UserConfig.Text.isFontColor)
                {
                    DataBaseHolder dataholder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                    FontSetting data = dataholder.GetFontSetting("config_area_opacitysample");
                    SetTextColor(SystemUtility.GetInstance().GetColorData(data.fontcolor));
                }
                else
                {
                    SetTextColor(SystemUtility.GetInstance().GetColorData(UserSaveData.UserConfig.Text.FontColorValue));
                }

                // Sample mode resets visibility here because its start path does not go through
                // ClearCurrentMessage.
                this.messageText.maxVisibleCharacters = 0;
                isMessageShowing = true;
            }

            // meslength is a float so fractional progress adds up across frames; the int cast
            // floors it.
            float meslength = 0;
            while (meslength < this.messageTextInfo.characterCount)
            {
                if (this.isStopMessage)
                {
                    break;
                }

                int fastSpeedValue = UserSaveData.UserConfig.Text.MsgSpeedValue;
                if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
                {
                    //タグを飛ばして文字数を進める
                    meslength += 480f * Time.deltaTime;
                }
                else
                {
                    //最速なら一括表示
                    if (fastSpeedValue == 100)
                    {
                        break;
                    }
                    // Example: MsgSpeedValue 99 gives (99+1)/100 = 1, so MESSAGE_SHOWSPEED
                    // characters per second; a value of 0 gives one hundredth of that.
                    meslength += Sysconf.Instance.MESSAGE_SHOWSPEED * Time.deltaTime * (fastSpeedValue + 1) / 100f;
                }

                this.messageText.maxVisibleCharacters = (int)meslength;
                yield return null;
            }
            // Every loop exit (full count, stop flag or fastest speed) comes here and leaves the
            // full text visible.
            EndShowMessage();
            yield return null;
        }

        /// <summary>
        /// メッセージ現在の状態をクリアにする
        /// </summary>
        private void ClearCurrentMessage()
        {
            // Hides the text and sets the showing flags for a message that is about to be typed.
            this.messageText.maxVisibleCharacters = 0;
            if (!isSampleText)
            {
                StatusManager.isMessageShowing = true;
                StatusManager.isMessageShowAll = false;
            }
            else
            {
                isMessageShowing = true;
            }
        }
        /// <summary>
        /// メッセージ終了
        /// </summary>
        public void EndShowMessage()
        {
            // Reveals all characters, restores the line limit TEXT_MAXLINE, clears the showing
            // flags and the stop request, and drops the saved iterator. It does not stop the
            // typing coroutine; callers that need it stopped do that themselves.
            if (!isSampleText)
            {
                StatusManager.isMessageShowAll = true;
                StatusManager.isMessageShowing = false;
            }
            else
            {
                isMessageShowing = false;
            }

            this.messageText.maxVisibleCharacters = int.MaxValue;
            this.messageText.maxVisibleLines = Sysconf.Instance.TEXT_MAXLINE;
            isStopMessage = false;
            this.showMessageRoutineProcess = null;
        }

        /// <summary>
        /// メッセージをフェードインする
        /// </summary>
        /// <param name="fadeTime">フェードにかける時間</param>
        public void FadeInMessage(int fadeTime)
        {
            float calcTime = Calculator.GetCalcMillisecond(fadeTime);
            // The time is computed before the canvas group check; with no group, no tween is made
            // and fadeTween keeps its previous value.
            if (this.canvasGroup == null)
            {
                return;
            }
            this.fadeTween = DoTweenOperator.Instance.FadeIn(this.canvasGroup, calcTime, string.Empty, null, null);
        }

        /// <summary>
        /// メッセージをフェードアウトする
        /// </summary>
        /// <param name="fadeTime">フェードにかける時間</param>
        public void FadeOutMessage(int fadeTime)
        {
            float calcTime = Calculator.GetCalcMillisecond(fadeTime);
            if (this.canvasGroup == null)
            {
                return;
            }
            // When the fade-out completes the text is emptied, so a later fade-in shows nothing
            // until new text is set.
            this.fadeTween = DoTweenOperator.Instance.FadeOut(this.canvasGroup, calcTime, string.Empty, delegate
            {
                this.messageText.text = string.Empty;
            });
        }

        /// <summary>
        /// 現在のメッセージの透明度
        /// </summary>
        public float MessageAlpha()
        {
            return canvasGroup.alpha;
        }

        /// <summary>
        /// 座標指定する
        /// </summary>
        public void SetPosition(int xPos, int yPos)
        {
            DataBaseHolder dataholder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            string propertyCode = "adv_area_textview";
            UiDataSourse data = dataholder.GetUigis(propertyCode);
            // Offsets are relative to the DB position of adv_area_textview: a base of (100, 50)
            // with xPos 10 and yPos -5 gives (110, 45), with z at 0.
            float dispXPos = data.uigisdispX + xPos;
            float dispYPos = data.uigisdispY + yPos;
            if (this.messageText == null)
            {
                return;
            }
            this.messageText.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(dispXPos, dispYPos);
        }

        /// <summary>
        /// Takes the computed wait time and returns the iterator that MessageWaitCoroutine runs
        /// before typing.
        /// </summary>
        public delegate IEnumerator OnMessageWaitCoroutineHandler(float waitTime);

        /// <summary>
        /// Returns the tween that is killed when a click interrupts the wait.
        /// </summary>
        public delegate Tween TweenHandler();
    }
}
