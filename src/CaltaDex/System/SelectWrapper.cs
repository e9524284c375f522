/*
 * Builds, shows and tears down the in-script choice menu. SetMenu creates one
 * SelectionObjectController on its first call, configures it from the select entry of the
 * adv_area_select table, and adds an entry on each call. ShowMenu then displays the entries, and
 * GetSelectLabel gives the label of the chosen one. DeleteMenu destroys the menu and resets the
 * script's waiting flags.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CaltaDex.UI;

namespace CaltaDex.System
{
    /// <summary>
    /// 選択肢関連のコマンドを纏めるクラス
    /// </summary>
    public class SelectWrapper
    {
        //選択肢メニュー
        private SelectionObjectController select = null;
        public SelectionObjectController Select
        {
            get
            {
                return select;
            }
            set
            {
                select = value;
            }
        }

        public SelectWrapper()
        {
        }

        /// <summary>
        /// 選択肢メニューを設置
        /// </summary>
        public void SetMenu(int menuIndex, string showText, string selectLabel, int selectPermit, string helpText)
        {
            //選択肢メニューがnullの時の処理
            if (select == null)
            {
                //選択肢メニューの作成
                select = UIManager.Create<SelectionObjectController>(
                        GameManager.Instance.CanvasManager.GetCanvasObject(),
                        "SelectObject"
                );
                //DBからデータを取得して
                //とりあえず選択肢メニューはこのテーブルだけ参照するようにし
                //選択肢ボタンはこのボタン基準
                DBUtility.GetInstance().UISetupFromDB(select, "select", "adv_area_select");
            }
            // Later SetMenu calls reuse the same controller, so the DB setup runs once per menu
            // until DeleteMenu or DeleteMenuObject clears select.
            select.SetMenu(menuIndex, showText, selectLabel, selectPermit, helpText);
        }

        //選択肢メニュー削除
        public void DeleteMenu()
        {
            if (select != null)
            {
                select.DeleteObject();
            }
            // The progress state is reset even when no menu exists: next order allowed,
            // click-advance on, script wait off and no pending user action.
            StatusManager.isNextOrder = true;
            StatusManager.isClickNextOrder = true;
            StatusManager.isScriptWait = false;
            StatusManager.UserActionWait = WaitScriptController.UserActionWaitType.None;
            select = null;
        }

        //シーンマネージャー以外で使われた場合primeCursor[strPos]にnullが入った時、一つしかオブジェクトがない時に'StatusManager.isNextOrder = true;'がマジックコードに
        public void DeleteMenuObject()
        {
            if (select != null)
            {
                select.DeleteObject();
            }
            // Unlike DeleteMenu, this leaves every StatusManager flag as it is.
            select = null;
        }

        //選択メニューのボタンを作成
        //ボタン数(一行は4まで。後はそれに合わせてページ増設)
        //文字列
        public void ShowMenu(bool isRandom)
        {

            // Needs SetMenu to have created select first.
            select.ShowMenu(isRandom);
        }

        /// <summary>
        /// 選択したラベルを返す
        /// </summary>
        public string GetSelectLabel()
        {
            if(select != null)
            {
                return select.GetLabel();
            }
            // With no menu, the result is an empty string rather than null.
            return string.Empty;
        }
    }
}
