/*
 * Runs the script's pauses as coroutines over StatusManager's shared flags. Wait starts a timed
 * pause through StartWait_Coroutine. That coroutine clears isNextOrder and isClickNextOrder, sets
 * isScriptWait and sleeps. Only if nothing else advanced the script meanwhile does it restore the
 * flags, advance the parser and call GameManager.NextOrder. UserActionWait instead polls the
 * dialog or menu wrapper until a label is chosen, then jumps the script there.
 * AdventureController.UpdateScene reads the same flags each frame: it holds input back while
 * isScriptWait is set and calls StopWait according to the WaitCancelType that Wait stores.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using CaltaDex.UI;

namespace CaltaDex.System
{
    /// <summary>
    /// $g  シナリオの途中で任意の時間の待機を入れたい時や、メッセージの表示を待つ際に用いる、ウェイト処理を行うコンポーネント
    /// </summary>
    public class WaitScriptController : MonoBehaviour
    {
        /// <summary>キャンセルタイプ</summary>
        public enum CancelType
        {
            /// <summary>なし</summary>
            None,
            /// <summary>スクリーンタップでキャンセル</summary>
            ClickCancel,
            /// <summary>スキップでキャンセル</summary>
            SkipCancel,
            /// <summary>CTRLキャンセル</summary>
            CtrlCancel,
            /// <summary>全種キャンセル</summary>
            AllTypeCancel,
            Animation
        }

        public enum UserActionWaitType
        {
            None,
            Dialog,
            Menu,
            Click,
        }

        public UnityEvent onWait = new UnityEvent();
        public UnityEvent onWaitComplete = new UnityEvent();
        /// <summary>
        /// Handle of the pending timed wait. Wait sets it, and StartWait_Coroutine, WaitCancel and
        /// StopWait clear it, so non-null means a timed wait has not yet finished.
        /// </summary>
        public Coroutine myCoroutine = null;

        /// <summary>
        /// Handle of the label wait; only StopUsertActionWait clears it, so after the coroutine
        /// ends it may still refer to a finished coroutine.
        /// </summary>
        public Coroutine userActionCoroutine = null;

        /// <summary>
        /// Seconds of the most recent timed wait, shared by all instances; Wait(1500, ...) leads to
        /// 1.5 being stored here.
        /// </summary>
        private static float calckWaitTime = 0.0f;

        /// <summary>
        /// Private and never reassigned in this class, so GetCancelType always returns
        /// AllTypeCancel.
        /// </summary>
        private static CancelType keyCancelType = CancelType.AllTypeCancel;

        private Coroutine coroutine;

        //---------------------------------------------------------
        /// <summary>終了処理</summary>
        //---------------------------------------------------------
        private void OnDestroy()
        {
            // Both waits are stopped, but the StatusManager flags they changed are not restored
            // here, so a wait destroyed mid-way leaves isScriptWait as it was.
            if (myCoroutine != null)
            {
                this.StopCoroutine(myCoroutine);
            }
            if (userActionCoroutine != null)
            {
                this.StopCoroutine(userActionCoroutine);
            }
            onWait = null;
            onWaitComplete = null;
            myCoroutine = null;
            userActionCoroutine = null;
        }

        //---------------------------------------------------------
        /// <summary>Waitイベント発行</summary>
        /// <param name="waitTime">Time.</param>
        /// <param name="cancelType"></param>
        /// <param name="action"></param>
        //---------------------------------------------------------
        public void Wait(int waitTime, CancelType cancelType, global::System.Action action = null)
        {
            float xwaitTime
                = Calculator.GetCalcMillisecond(waitTime);
            // Stored before the coroutine starts, so the next UpdateScene applies this wait's
            // cancel rule.
            StatusManager.WaitCancelType = cancelType;
            myCoroutine 
                = StartCoroutine(StartWait_Coroutine(waitTime,
                                                    cancelType,
                                                    action));
        }

        //----------------------------------------------------------
        /// <summary>Wait停止</summary>
        //----------------------------------------------------------
        public void WaitCancel()
        {
            // Only the timer is stopped: isScriptWait and the next-order flags stay as the
            // coroutine set them, unlike StopWait, which releases them.
            if (myCoroutine != null)
            {
                this.StopCoroutine(myCoroutine);
                myCoroutine = null;
            }
        }

        public bool IsTestFromWaitScript()
        {
            return true;
        }

        public static float GetCalckeWaitTime()
        {
            return calckWaitTime;
        }

        public static void SetCalckeWaitTime(float waitTime)
        {
            calckWaitTime = waitTime;
        }

        public static CancelType GetCancelType()
        {
            return keyCancelType;
        }

        public void UserActionWait(string nextURL)
        {
            // StatusManager.UserActionWait must already be Dialog or Menu; with None or Click the
            // coroutine neither waits nor jumps, and only resets the flags and progresses the
            // script.
            userActionCoroutine = StartCoroutine(UserActionWait_Coroutine(nextURL));
        }

        public void StopUsertActionWait()
        {
            if (userActionCoroutine != null)
            {
                this.StopCoroutine(userActionCoroutine);
                userActionCoroutine = null;
            }
        }

        public void StopWait()
        {
            // Called by UpdateScene's cancel rules. It releases the flags as a normal finish
            // would, but it does not step NowViewLine, clear scriptDelayFlag or call NextOrder; it
            // only starts waiting for the next message.
            if (myCoroutine != null)
            {
                this.StopCoroutine(myCoroutine);
                myCoroutine = null;
                StatusManager.isNextOrder = true;
                StatusManager.isClickNextOrder = true;
                StatusManager.isScriptWait = false;
                if (StatusManager.isScriptWait)
                {
                    return;
                }
                MessageTextController messageText = AdventureController.GetMessageText();
                coroutine = messageText.WaitNextMessage();
            }
        }
        //---------------------------------------------------------
        /// <summary>Wait処理</summary>
        /// <returns>コルーチン.</returns>
        /// <param name="waitTime">Time(ミリセコンド).</param>
        /// <param name="cancelType"></param>
        /// <param name="action"></param>
        //---------------------------------------------------------
        private IEnumerator StartWait_Coroutine(int waitTime,
                                                CancelType cancelType,
                                                global::System.Action action = null)
        {
            // Milliseconds to seconds: 1500 becomes 1.5f.
            float xwaitTime = waitTime / 1000.0f;

            // These flags make UpdateScene return early, so input cannot advance the script during
            // the wait.
            StatusManager.isNextOrder = false;
            StatusManager.isClickNextOrder = false;
            StatusManager.isScriptWait = true;
            SetCalckeWaitTime(xwaitTime);

            // DelayIsScriptWait adds 0.1 s and sets isScriptWait again, and the next two lines
            // clear the next-order flags again, undoing anything that set them meanwhile; a 1500
            // ms wait therefore lasts about 1.6 s.
            yield return DelayIsScriptWait();
            StatusManager.isNextOrder = false;
            StatusManager.isClickNextOrder = false;
            yield return new WaitForSeconds(xwaitTime);

            // Proceeds only if no other code advanced the script or started a dialog or menu wait
            // during the pause; otherwise the coroutine just clears its handle.
            if (!StatusManager.isNextOrder
             && !StatusManager.isClickNextOrder
             && StatusManager.isScriptWait
             && StatusManager.UserActionWait == UserActionWaitType.None)
            {
                StatusManager.isNextOrder = true;
                StatusManager.isClickNextOrder = true;
                StatusManager.isScriptWait = false;

                GameManager.Instance.AdvSystemCore.ScriptParser.scriptDelayFlag = false;

                // The line counter moves here only in Normal mode, not in Auto or Skip.
                if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Normal)
                {
                    GameManager.Instance.AdvSystemCore.ScriptParser.NowViewLine++;
                }

                GameManager.Instance.NextOrder();
                // NextOrder can start another wait that sets isScriptWait again; message waiting
                // starts only when it did not.
                if (!StatusManager.isScriptWait)
                {
                    MessageTextController messageText = AdventureController.GetMessageText();
                    if (messageText != null)
                    {
                        coroutine = messageText.WaitNextMessage();
                    }
                }
            }
            // Reached on both branches, which keeps myCoroutine non-null only while a wait is
            // pending.
            myCoroutine = null;
            yield return null;
        }

        private IEnumerator UserActionWait_Coroutine(string nextURL)
        {
            // Same flags as a timed wait, so UpdateScene holds keyboard shortcuts back while the
            // choice is open; right-click handling still runs because UserActionWait is set.
            StatusManager.isNextOrder = false;
            StatusManager.isClickNextOrder = false;
            StatusManager.isScriptWait = true;
            if(StatusManager.UserActionWait == UserActionWaitType.Dialog)
            {
                // Polled once per frame until the dialog reports a non-empty target label.
                yield return new WaitUntil(() => GameManager.Instance.WrapperManager.DialogWrapper.GetDialogTargetLabel()
                                            != string.Empty);
            }
            else if(StatusManager.UserActionWait == UserActionWaitType.Menu)
            {
                // The select label is cleared first, so a label left from an earlier menu does not
                // end this wait at once.
                GameManager.Instance.WrapperManager.SelectWrapper.Select.SetLabel(string.Empty);
                yield return new WaitUntil(() => GameManager.Instance.WrapperManager.SelectWrapper.GetSelectLabel()
                                            != string.Empty);
            }
          
            StatusManager.isNextOrder = true;
            StatusManager.isClickNextOrder = true;
            StatusManager.isScriptWait = false;


            if(StatusManager.UserActionWait == UserActionWaitType.Dialog)
            {
                GameManager.Instance.AdvSystemCore.ScriptJump(nextURL,
                                   GameManager.Instance.WrapperManager.DialogWrapper.GetDialogTargetLabel());
            }
            else if (StatusManager.UserActionWait == UserActionWaitType.Menu)
            {
                GameManager.Instance.AdvSystemCore.ScriptJump(nextURL,
                                   GameManager.Instance.WrapperManager.SelectWrapper.GetSelectLabel());
                GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenuObject();
            }

            // Reset so that StartWait_Coroutine's completion check, which requires None, can pass
            // for later timed waits.
            StatusManager.UserActionWait = UserActionWaitType.None;

            GameManager.Instance.AdvSystemCore.ScriptParser.MessageViewText = string.Empty;

            GameManager.Instance.AdvSystemCore.ScriptProgress();

            MessageTextController messageText = AdventureController.GetMessageText();
            coroutine = messageText.WaitNextMessage();

            yield return null;
        }

        private IEnumerator DelayIsScriptWait()
        {
            // Fixed 0.1 s delay added to every timed wait before its own duration starts.
            yield return new WaitForSeconds(0.1f);
            StatusManager.isScriptWait = true;
        }

    }
}
