/*
 * Forwards wait requests to the WaitScriptController found under the scene object
 * "GameViewController" and keeps that controller in a field for later calls. Wait, UserActionWait
 * and StopUserActionWait each look it up again. StopWait and WaitCancel reuse the stored one, so
 * one of the other three has to run first. Only WaitCancel and StopUserActionWait guard against a
 * missing controller.
 */
using System;
using CaltaDex;
using UnityEngine;

namespace CaltaDex.System
{
	/// <summary>
	/// ウェイトクラス
	/// </summary>
	public class WaitWrapper
	{
	    /// <summary>
	    /// Null until Wait, UserActionWait or StopUserActionWait has found a controller. StopWait
	    /// relies on it without a check.
	    /// </summary>
	    WaitScriptController wait;

        /// <summary>
        /// コンストラクタ
		/// </summary>
		public WaitWrapper()
        {
        }

        /// <summary>
        /// ウェイト処理／マウスクリックで戻る
		/// </summary>
		/// <param name="waitTime">Wait time.</param>
        /// <param name="cancelType">None=キャンセル不可 　MouseCancel=右クリックでキャンセル可能　IgnoreMouseCancel=右クリックキャンセル不可 </param>
		public void Wait(int waitTime = 0, WaitScriptController.CancelType cancelType = WaitScriptController.CancelType.AllTypeCancel, Action action = null)
		{
		    // Unlike StopUserActionWait, there is no null check here, so this needs
		    // "GameViewController" to be present in the scene.
		    wait = GameObject.Find("GameViewController").GetComponentInChildren<WaitScriptController>();
		    wait.Wait(waitTime, cancelType, action);    
        }

        /// <summary>
        /// ウェイト破棄
        /// </summary>
        public void StopWait()
        {
            wait.StopWait();
        }
    
        /// <summary>
        /// ウェイトキャンセル
        /// </summary>
		public void WaitCancel()
        {
            // Does nothing if no wait has been set up yet.
            if(wait != null)
            {
                wait.WaitCancel();
            }
        }

        /// <summary>
        /// ユーザー入力待ち
		/// </summary>
        public void StopUserActionWait()
        {
            GameObject viewController = GameObject.Find("GameViewController");
            // If the view controller is missing, the stored wait is left as it was.
            if(viewController!=null)
            {
                wait = viewController.GetComponentInChildren<WaitScriptController>();
                wait.StopUsertActionWait();
            }
        }

		/// <summary>
        /// スクリプト上のユーザー入力待ち
		/// </summary>
        public void UserActionWait(string nextURL)
        {
            // This lookup is repeated inside StopUserActionWait. Any user-action wait already
            // running is stopped before a new one starts with nextURL.
            wait = GameObject.Find("GameViewController").GetComponentInChildren<WaitScriptController>();

            //ユーザー入力をストップ
            StopUserActionWait();

            //ユーザーアクション待機
            wait.UserActionWait(nextURL);
        }
    }
}
