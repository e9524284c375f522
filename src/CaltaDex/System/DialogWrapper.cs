/*
 * Opens a script-driven dialog and a notice window on the game canvas and reports the dialog's
 * outcome back to the caller. ShowDialog builds a fresh DialogObjectController and raises
 * StatusManager.isScriptShowDialog. It also wires every button to close the dialog and lower that
 * flag again, so a script can poll GetDialogClose and then read GetDialogResult and
 * GetDialogTargetLabel. NoticeSet must run before NoticeAct, which only plays the notice NoticeSet
 * prepared.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CaltaDex.UI;

namespace CaltaDex.System
{
    /// <summary>
    /// ダイアログクラス専用のラッパー
    /// </summary>
    public class DialogWrapper
    {
        //ダイアログのコントローラー情報
        private DialogObjectController dialog = null;
        private NoticeWindowController notice = null;

        //初期プロパティ
        public DialogWrapper()
        {
            
        }
        
        //ダイアログ表示
        public void ShowDialog(string showText, string buttonType, string okTarget, string noTarget)
        {
            //スプライトの取得
            LoadSprites load = new LoadSprites();
            // Dialog sprites are loaded before the controller is created.
            // Create<DialogObjectController> maps to the DialogWindow prefab, names the clone
            // DialogObject and sets it up with that same name. Each call makes a new dialog and
            // replaces the stored reference.
            load.DialogSprites();

            //ダイアログの作成
            dialog = UIManager.Create<DialogObjectController>(
            GameManager.Instance.CanvasManager.GetCanvasObject(), "DialogObject"
            );

            // The dialog root takes the background's current position. After Show, the background
            // itself is set to the zero vector.
            dialog.SetPosition(dialog.background.GetPosition());

            //起動
            dialog.Show(showText, buttonType, okTarget, noTarget);
            dialog.background.SetPosition(new Vector3());

            //ダイアログ表示中のフラグ(スクリプトウェイトをかけたい為)
            StatusManager.isScriptShowDialog = true;
            // isScriptShowDialog stays true until one of the three buttons below is clicked.
            // isStopSceneUpdate is set to false at the same point.
            StatusManager.isStopSceneUpdate = false;
            //スクリプトで使われている事をセット
            dialog.isScript = true;

            //OKボタンのイベント登録
            dialog.GetOkButton().onClick.AddListener(() => {
                // Close comes first, then the flag is lowered. The Yes and No handlers repeat the
                // same two steps, so any button ends the dialog wait.
                DialogClose();
                StatusManager.isScriptShowDialog = false;
            });

            //Yesボタンのイベント登録
            dialog.GetYesButton().onClick.AddListener(() => {
                DialogClose();
                StatusManager.isScriptShowDialog = false;
            });

            //Noボタンのイベント登録
            dialog.GetNoButton().onClick.AddListener(() => {
                DialogClose();
                StatusManager.isScriptShowDialog = false;
            });
        }

        //ダイアログクローズ
        public void DialogClose()
        {
            // Requires ShowDialog to have run. The reference is not cleared here, so
            // GetDialogClose keeps reading this controller's isClose afterwards.
            dialog.Close();
            StatusManager.isNotUserAction = false;
        }

        //ダイアログが閉じてるかどうかのフラグを返す
        public bool GetDialogClose()
        {
            // Before any ShowDialog call there is no controller, and that counts as closed.
            if(dialog == null)
            {
                return true;
            }
            return dialog.isClose;
        }

        //ジャンプ先ラベルを返す                b_
        public string GetDialogTargetLabel()
        {
            // This getter and GetDialogResult both need a dialog from ShowDialog. They read from
            // the most recently created one.
            return dialog.GetTargetLabel();
        }

        //ダイアログの結果を返す
        public int GetDialogResult()
        {
            return dialog.GetDialogResult();
        }

        //通知メッセージ表示          b_
        public void NoticeSet(string showText, string iconImage, NoticeWindowController.PositionType positionType, string colorValue)
        {
            //スプライトの取得
            LoadSprites load = new LoadSprites();
            load.DialogSprites();

            //ダイアログの作成
            notice = UIManager.Create<NoticeWindowController>(
            GameManager.Instance.CanvasManager.GetCanvasObject(), "NoticeWindow"
            );

            notice.SetParam(showText, iconImage, positionType, colorValue);
        }

        //通知ステージを表示させる
        public void NoticeAct(NoticeWindowController.AnimationType animationType, int viewTime, bool isCompel)
        {
            // Plays the notice made by the latest NoticeSet. The final false is passed as a fixed
            // value.
            notice.Show(animationType, viewTime, isCompel, false);
        }
    }
}
