/*
 * Shows, hides, clears and moves the adventure message window and its text. Every method first
 * asks AdventureController for the current window or text controller, then forwards the call.
 * Showing or hiding the window also fades the text in or out over the same time. MessageClear also
 * starts a wait of the same length through the wait wrapper, so it depends on GameManager's
 * WrapperManager already existing.
 */
using CaltaDex.UI;
using UnityEngine;

namespace CaltaDex.System
{
    /// <summary>
    /// メッセージウインドウの表示,非表示処理制御
    /// </summary>
    public class TextWindowWrapper
    {
        /// <summary>
        /// Written again by every ShowMessageWindow call, so it only ever holds the most recent
        /// controller.
        /// </summary>
        private MessageWindowController messageWindowController;

        /// <summary>
        /// Written again by MessageClear and MessagePosition, not by ShowMessageWindow, which uses
        /// a local variable instead.
        /// </summary>
        private MessageTextController messageTextController;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TextWindowWrapper()
        {
        }

        /// <summary>
        /// メッセージウインドウの表示非表示処理
        /// </summary>
		public void ShowMessageWindow(MessageWindowController.DispValue dispValue, int fadeTime)
        {
            //メッセージウインドウを取得
            messageWindowController = AdventureController.GetMessageWindow();

            //ウインドウを表示、非表示
            messageWindowController.Show(dispValue, fadeTime);

            // メッセージテキストを表示、非表示
            MessageTextController messageText = AdventureController.GetMessageText();

            // Any value other than Open is treated as hide, so the text always fades out alongside
            // the window.
            if (dispValue == MessageWindowController.DispValue.Open)
            {
                // メッセージテキストをフェードイン
                messageText.FadeInMessage(fadeTime);
            }
            else
            {
                messageText.FadeOutMessage(fadeTime);
            }
        }

        /// <summary>
        /// メッセージウインドウの変更
        /// </summary>
        public void MessageChange(string flameValue, MessageWindowController.DispValue dispValue, int fadeTime)
        {

        }

        /// <summary>
        /// テキスト消去
        /// </summary>
        public void MessageClear(int fadeTime)
        {
            // The fade-out and the wait share one fadeTime. With 500, the text fades over 500
            // while the script waits the same 500, and any cancel type can cut the wait short.
            messageTextController = AdventureController.GetMessageText();

            messageTextController.FadeOutMessage(fadeTime);
            GameManager.Instance.WrapperManager.WaitWrapper.Wait((int)(fadeTime), WaitScriptController.CancelType.AllTypeCancel);
        }

        /// <summary>
        /// テキスト位置変更
        /// </summary>
        public void MessagePosition(int xPos, int yPos)
        {
            messageTextController = AdventureController.GetMessageText();

            // The coordinates are passed through unchanged, so they are in whatever units
            // MessageTextController.SetPosition uses.
            messageTextController.SetPosition(xPos, yPos);
        }
    }
}
