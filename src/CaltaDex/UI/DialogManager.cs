/*
 * Keeps at most one confirmation dialog and one notice window at a time, one in each of two
 * fields. Create looks up the message for a task name, blocks user input through
 * StatusManager.isNotUserAction and builds the dialog under the canvas or a given parent. It then
 * lays out the control panel below the dialog and wires Yes and No to Destory, which closes the
 * dialog and lifts the block. IsClose, Destory, ChangeMessageText and the button accessors
 * dereference the dialog field, so they need a prior successful Create. NoticeCreate builds a
 * notice window only when the user setting for report messages is on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CaltaDex.System;
using CaltaDex.UI;
using UnityEngine.Events;
using CaltaDex.AdvSystem;
using CaltaDex;

namespace CaltaDex.UI
{
    /// <summary>
    /// ダイアログ管理。
    /// </summary>
    public class DialogManager
    {
        /// <summary>
        /// 通常ダイアログ。
        /// </summary>
        private DialogObjectController dialog = null;

        /// <summary>
        /// お知らせダイアログ。
        /// </summary>
        private NoticeWindowController notice = null;

        /// <summary>
        /// 通常ダイアログを作成。
        /// </summary>
        /// <param name="taskname">表示するダイアログ</param>
        /// <param name="parent">親</param>
        public DialogObjectController Create(string taskname, GameObject parent = null, ControlPanel panel = null)
        {
            // 通常ダイアログがあるとき。
            if (dialog != null)
            {
                // 何もせず、抜ける。
                return null;
            }
            // ダイアログで使用するスプライトを設定する。
            LoadSprites loadSprites = new LoadSprites();
            // Dialog sprites are loaded even when the task name then turns out to be unknown.
            loadSprites.DialogSprites();

            // An unknown taskname returns null before any object is created and before
            // isNotUserAction is set.
            Dialog_msg dialog_msg = DataBaseHolder.Instance.GetDialogMsg(taskname);

            if(dialog_msg == null)
            {
                return null;
            }
            // From here the dialog holds the input block; Destory, reached from the Yes or No
            // button, is where this class lifts it.
            StatusManager.isNotUserAction = true;

            // 親がないとき。
            if (parent == null)
            {
                // カンバスにダイアログを作成。
                this.dialog = UIManager.Create<DialogObjectController>(GameManager.Instance.CanvasManager.GetCanvasObject(), taskname, string.Empty, false);
                // Without a parent, the dialog goes on the main canvas and its control panel is
                // reset with true; with a parent, the reset passes false.
                SystemUtility.GetInstance().ResettingControlPanel(GameManager.Instance.CanvasManager.GetCanvasObject(),true);
            }
            // 親があるとき。
            else
            {
                // 親にダイアログを作成
                this.dialog = UIManager.Create<DialogObjectController>(parent, taskname, string.Empty, false);
                // Under FadeCanvas, the reset targets the object named Canvas instead of the fade
                // parent.
                if (parent.name != "FadeCanvas")
                {
                    SystemUtility.GetInstance().ResettingControlPanel(parent, false);
                }
                else
                {
                    GameObject a = GameObject.Find("Canvas");
                    SystemUtility.GetInstance().ResettingControlPanel(a, false);
                }
            }

            // 表示位置を設定する。
            this.dialog.SetPosition(this.dialog.background.GetPosition());
            // ダイアログを表示する。
            this.dialog.Show(dialog_msg.message, dialog_msg.button_type, null, null);
            // The dialog takes the background's position first, and the background is zeroed only
            // after Show.
            this.dialog.background.SetPosition(new Vector3(0,0,0));
            if (UserSaveData.UserConfig.System.isCursorTracking)
            {
                // When cursor tracking is on, the mouse cursor is moved to the dialog's x and y.
                GameManager.Instance.MouseCursorManager.SetMouseCursorPos(this.dialog.GetPosition().x, this.dialog.GetPosition().y);
            }
            if (parent != null)
            {
                if (parent.name != "FadeCanvas")
                {

                    int mypos = this.dialog.transform.GetSiblingIndex();
                    // The control panel is placed one sibling index below the dialog; a dialog at
                    // sibling index 5 passes 4.
                    SystemUtility.GetInstance().ShowControlPanel(mypos - 1, panel, 0.6f);
                }
                else
                {
                    GameObject a = GameObject.Find("Canvas");
                    // Under FadeCanvas, LastShowControlPanel is used instead of placing the panel
                    // by index.
                    SystemUtility.GetInstance().LastShowControlPanel(panel, 0.6f);
                }
                    
            }
            else
            {
                int mypos = this.dialog.transform.GetSiblingIndex();
                SystemUtility.GetInstance().ShowControlPanel(mypos - 1, panel, 0.6f);
            }
            
            // Noボタンの押された時のイベントを登録したメソッドで削除する。
            this.dialog.GetNoButton().onClick.AddListener(this.Destory);
			// Yes and No both close the dialog through Destory, in addition to any listeners the
			// caller adds later.
			this.dialog.GetYesButton().onClick.AddListener(this.Destory);

            if (StatusManager.isTitleBackDialog)
            {
                // This dialog consumes the title-back flag, so only its Yes button starts the
                // coroutine that waits for the close and then returns to the title.
                this.dialog.GetYesButton().onClick.AddListener(()=> { CoroutineHandler.StartStaticCoroutine(Coroutine_TitleBack("Title")); });
                StatusManager.isTitleBackDialog = false;
            }

            return this.dialog;
        }

        /// <summary>
        /// コルーチン(DialogCloseが終わるまで待機)。
        /// </summary>
        private IEnumerator Coroutine_TitleBack(string name)
        {
            // Polls once per frame through GameManager.Instance.DialogManager until its dialog
            // reports isClose, then runs the title cleanup only for the name Title, and ends
            // either way.
            while (true)
            {
                //　この値がtrueの時, 通常のダイアログが消え終わっている。
                if (GameManager.Instance.DialogManager.IsClose())
                {
                    if (name == "Title")
                    {
                        SingletonMonoBehaviour<AudioManager>.Instance.AllStopSound(true);
                        SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new TitleSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Cross);
						GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
                        GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
                        // The wrapper dialog is closed only when GetDialogClose reports it still
                        // open, and the face panel is removed only when a message window exists.
                        if (!GameManager.Instance.WrapperManager.DialogWrapper.GetDialogClose())
                        {
                            GameManager.Instance.WrapperManager.DialogWrapper.DialogClose();
                        }

                        if(AdventureController.GetMessageWindow() != null)
                        {
                            AdventureController.GetMessageWindow().FacePanelRemove();
                        }
                    }
                    break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// 通常ダイアログが作成されているか判断。
        /// </summary>
        /// <returns>true:作成されている/false:作成されていない</returns>
        public bool IsCreateDialog()
        {
            if (this.dialog == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 通常ダイアログが消え終わったか。
        /// </summary>
        /// <returns>true:消え終わった/false:消え終わっていない</returns>
        public bool IsClose()
        {
            // Dereferences the dialog field, so a successful Create must come first.
            return this.dialog.isClose;
        }

        /// <summary>
        /// 通常ダイアログを削除。
        /// ダイアログを閉じるボタンが押された時の処理。
        /// </summary>
        public void Destory()
        {
            // Close is started first and the input block is lifted right away, without waiting for
            // isClose.
            this.dialog.Close();
			StatusManager.isNotUserAction = false;
		}

        public void ChangeMessageText(string beforeText, string afterText)
        {
            this.dialog.ChangeMessageText(beforeText, afterText);
        }

        /// <summary>
        /// ダイアログのYesボタンが押された時のイベントを追加する。
        /// </summary>
        /// <param name="method">追加するイベント</param>
        public void SetYesButtonEvent(UnityAction method)
        {
            // Adds to the Yes listeners rather than replacing them, so Destory still runs on
            // click.
            this.dialog.GetYesButton().onClick.AddListener(method);
        }

        /// <summary>
        /// ダイアログのYesボタンが押された時のイベント情報を取得する。
        /// </summary>
        /// <returns>ボタンのイベント情報</returns>
        public ButtonController GetYesButtonEvent()
        {
            // Returns the Yes button controller itself, so callers can reach its listeners
            // directly.
            return this.dialog.GetYesButton();
        }

        /// <summary>
        /// ダイアログのNoボタンが押された時のイベントを追加する。
        /// </summary>
        /// <param name="method">追加するイベント</param>
        public void SetNoButtonEvent(UnityAction method)
        {
            this.dialog.GetNoButton().onClick.AddListener(method);
        }

        /// <summary>
        /// ダイアログのNoボタンが押された時のイベント情報を取得する。
        /// </summary>
        /// <returns>ボタンのNoボタンの情報</returns>
        public ButtonController GetNoButtonEvent()
        {
            return this.dialog.GetNoButton();
        }

        /// <summary>
        /// ダイアログのOKボタンが押された時のイベントを追加する。
        /// </summary>
        /// <param name="method">追加するイベント</param>
        public void SetOkButtonEvent(UnityAction method)
        {
            this.dialog.GetOkButton().onClick.AddListener(method);
        }

        /// <summary>
        /// ダイアログのOKボタンが押された時のイベント情報を取得する。
        /// </summary>
        /// <returns>ボタンのOKボタンの情報</returns>
        public ButtonController GetOkButtonEvent()
        {
            return this.dialog.GetOkButton();
        }

        /// <summary>
        /// お知らせダイアログを作成。
        /// </summary>
        /// <param name="taskname">表示するお知らせ</param>
        /// <param name="parent">親</param>
        public NoticeWindowController NoticeCreate(string taskname, GameObject parent = null)
        {
            // お知らせダイアログがあるとき。
            if (notice != null)
            {
                // 何もせず、抜ける。
                return null;
            }

            // お知らせで使用するスプライトを設定する。
            LoadSprites loadSprites = new LoadSprites();
            // Returns null while a notice is held; otherwise sprites load, and with
            // isShowReportMsg off nothing is created and the still-null notice field is returned.
            loadSprites.DialogSprites();

            // 「文字送りでメッセージログを出さない」になっていない時
            if (UserSaveData.UserConfig.System.isShowReportMsg)
            {
                if (parent == null)
                {
                    // カンバスにダイアログを作成。
                    this.notice = UIManager.Create<NoticeWindowController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "NoticeWindowController", string.Empty, false);
                }
                // 親があるとき。
                else
                {
                    // 親にダイアログを作成
                    this.notice = UIManager.Create<NoticeWindowController>(parent, "NoticeWindowController", string.Empty, false);
                }
                     
                // お知らせ背景の情報を取得。
                UiDataSourse uigisDialogData = DataBaseHolder.Instance.GetUigis("common_notice_bg");
                // 表示するダイアログの情報を取得。
                Dialog_msg dialogMsgData = DataBaseHolder.Instance.GetDialogMsg(taskname);
                // テキストのフォント情報を取得。
                FontSetting fontSetting = DataBaseHolder.Instance.GetFontSetting("common_notice_area_text");

                // The notice's control panel is found by the path Canvas/ControlPanel and placed
                // one index below the notice, for example index 3 for a notice at 4.
                int mypos = this.notice.transform.GetSiblingIndex();
                SystemUtility.GetInstance().ShowControlPanel(mypos - 1, UnityEngine.GameObject.Find("Canvas/ControlPanel").GetComponent<ControlPanel>(), 0);


                // お知らせにパラメータを設定する。
                notice.SetParam(dialogMsgData.message, string.Empty, NoticeWindowController.PositionType.IconLeft, fontSetting.fontcolor);
                // お知らせを表示する
                notice.Show(NoticeWindowController.AnimationType.FadeInNormal, uigisDialogData.uigisinitialvalue, true, false);
            }
            // The notice field stays set after this, so a later NoticeCreate returns null while
            // the field holds a notice.
            return this.notice;            
        }

        /// <summary>
        /// お知らせダイアログが作成されているか判断。
        /// </summary>
        /// <returns>true:作成されている/false:作成されていない</returns>
        public bool IsCreateNotice()
        {
            if (this.notice == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// お知らせダイアログがアルファ値が0になっていたら抜けるようにすす。
        /// </summary>
        /// <returns></returns>
        public bool IsNoticeCloce()
        {
            // Like IsClose, this needs a created notice, which NoticeCreate skips when report
            // messages are off.
            return notice.isClose;
        }
    }
}
