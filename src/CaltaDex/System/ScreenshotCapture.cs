/*
 * Captures the screen as PNG bytes through a coroutine and keeps them on one shared instance until
 * the next capture or Clear. Capture stops any earlier run and starts the coroutine. The coroutine
 * waits for the end of the frame, reads the whole screen, encodes it and stores the bytes. Until
 * that point GetScreenShotData returns null.
 */
namespace CaltaDex.System
{
    using global::System.Collections;
    using global::System.Drawing;
    using UnityEngine;

    public class ScreenshotCapture
    {
        public ScreenshotCapture() { }
        private static ScreenshotCapture instance = new ScreenshotCapture();
        public static ScreenshotCapture Instance
        {
            get
            {
                return instance;
            }
        }
    
        /// <summary>
        /// スクリーンショット
        /// </summary>
        public void Capture()
        {
            // キャプチャーをするのでデータをクリアさせ、実行しているコルーチンを止める。
            Clear();
            coroutine = null;
            IEnumerator el = Capture_Coroutine();
            // CoroutineHandler runs the coroutine, and the handle is kept so that Clear can stop
            // it.
            coroutine = CoroutineHandler.StartStaticCoroutine(el);
        }

        /// <summary>
        /// コルーチンのスクリーンショット版
        /// </summary>
        /// <returns></returns>
        private IEnumerator Capture_Coroutine()
        {
            while (true)
            {
                // スクショを撮るタイミング
                yield return new WaitForEndOfFrame();

                // Reading after WaitForEndOfFrame gets the finished frame. The texture matches the
                // screen size, uses ARGB32 and has no mipmaps.
                Texture2D texture = new Texture2D((int)Screen.width, (int)Screen.height, TextureFormat.ARGB32, false, false);

                texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

                texture.Apply(false);

                // PNG形式に変換
                binData = UnityEngine.ImageConversion.EncodeToPNG(texture);
                // The texture is destroyed 0.1 seconds later. The coroutine waits the same time
                // and then breaks, so the loop body runs only once.
                UnityEngine.Object.Destroy(texture, 0.1f);

                // 0.1秒後にメモリから消す
                yield return new WaitForSeconds(0.1f);
                texture = null;
                break;
            }
        }
    
        //変数定義
        private byte[] binData;
        private bool  isCreate;
        private Coroutine coroutine;

        /// <summary>
        /// バイナリーデータの取得
        /// </summary>
        /// <returns>スクショのデータ</returns>
        public byte[] GetScreenShotData()
        {
            return binData;
        }

        /// <summary>
        /// 処理が終わったので初期化する
        /// </summary>
        public void Clear()
        {
            binData = null;
            // Stops a capture that is still running, so its bytes are not stored after this call.
            if (coroutine != null)
            {
                CoroutineHandler.StopStaticCoroutine(coroutine);
            }
        }
    }
}
