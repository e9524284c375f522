//-------------------------------------------------
//
// 操作画面制御パネル
//
//-------------------------------------------------
namespace CaltaDex.UI
{
    using UnityEngine;
    using DG.Tweening;
    using UnityEngine.UI;

    /// <summary>
    /// 操作部コントローラ
    /// </summary>
    public class ControlPanel : UIBaseObjectController
    {
        /// <summary>
        /// Holds this same component, looked up on its own GameObject; the Image is then read
        /// through it.
        /// </summary>
        private ControlPanel panel;                                 // コントロールパネル

        private Image image;                                        // コントロールパネルImage

        /// <summary>
        /// 閉じたかどうか
        /// </summary>
        public bool isClose;

        /// <summary>
        /// 開始時処理
        /// </summary>
        private void Start()
        {
            // Caches the component and its Image and turns raycasts off, so a new panel does not
            // catch pointer input until it is shown.
            panel = this.gameObject.GetComponent<ControlPanel>();
            image = panel.GetComponent<Image>();
            SetRaycast(false);
        }

        /// <summary>
        /// コンポーネント設定
        /// </summary>
        /// <param name="imageName">画像名</param>
        public override void SetupComponent(string imageName)
        {
            // Runs the base class Start before setup; the null checks below fill panel and image
            // when this runs before this class's own Start.
            base.Start();

            if (panel == null)
            {
                panel = gameObject.GetComponent<ControlPanel>();
            }

            if (image == null)
            {
                image = panel.GetComponent<Image>();
            }

            // 画面サイズに合わせる
            Vector2 a = GameManager.Instance.CanvasManager.GetCanvasScaler().referenceResolution;
            // Sized to the canvas scaler's reference resolution and placed at anchored position
            // zero.
            panel.GetComponent<RectTransform>().sizeDelta = new Vector2(a.x, a.y);
            panel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0.0f, 0.0f, 0.0f);

            // Starts as fully transparent black with raycasts off, so it neither darkens nor
            // blocks anything.
            image.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
            SetRaycast(false);
        }

        /// <summary>
        /// 色設定
        /// </summary>
        /// <param name="value">値</param>
        public void SetColor(float value)
        {
            // Only alpha changes: 0 is transparent and 1 is opaque black.
            image.color = new Color(0.0f, 0.0f, 0.0f, value);
        }

        /// <summary>
        /// コントロールパネルを表示
        /// </summary>
        /// <param name="siblingindex">階層インデックス</param>
        /// <param name="alpha">アルファ値</param>
        public void Show(int siblingindex, float alpha)
        {
            // Show and LastShow both clear isClose and turn raycasts on so the panel blocks input
            // behind it. Show places the panel at the given sibling index; LastShow moves it to
            // the last sibling so it draws above the others.
            isClose = false;

            // The Image is fetched here when Start has not run yet.
            if (image == null)
            {
                panel = this.gameObject.GetComponent<ControlPanel>();
                image = panel.GetComponent<Image>();
            }

            // ポインタ有効
            image.raycastTarget = true;

            // 表示階層設定
            this.transform.SetSiblingIndex(siblingindex);

            // α値を変更表示
            image.color = new Color(0.0f, 0.0f, 0.0f, alpha);
        }

        /// <summary>
        /// 最終的にコントロールパネルを表示
        /// </summary>
        /// <param name="alpha">アルファ値</param>
        public void LastShow(float alpha)
        {
            isClose = false;

            if (image == null)
            {
                panel = this.gameObject.GetComponent<ControlPanel>();
                image = panel.GetComponent<Image>();
            }

            // ポインタ有効
            image.raycastTarget = true;

            // 表示階層設定
            this.transform.SetAsLastSibling();

            // α値を変更表示
            image.color = new Color(0.0f, 0.0f, 0.0f, alpha);
        }

        /// <summary>
        /// ポインターの有効/無効化
        /// </summary>
        /// <param name="flag">有効無効フラグ</param>
        public void SetRaycast(bool flag)
        {
            // ポインタ有効/無効
            image.raycastTarget = flag;
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        /// <param name="waittime">待機時間</param>
        public void Close(float waittime)
        {
            // Alpha drops to zero at once, then SetAlpha is called with target 0 over waittime.
            // isClose and raycasts change only when the delayed call below fires.
            if (image != null)
            {
                image.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                SystemUtility.GetInstance().SetAlpha(image, 0, waittime);
            }

            // 任意の時間になったら実行
            DOVirtual.DelayedCall(waittime, Func);
        }

        /// <summary>
        /// Runs through DOTween's DelayedCall after waittime seconds; it marks the panel closed and
        /// lets pointer input pass through again.
        /// </summary>
        private void Func()
        {
            isClose = true;

            // ポインタ無効
            image.raycastTarget = false;
        }

        /// <summary>
        /// コントロールパネルを隠すコルーチン
        /// </summary>
        /// <returns>IEnumerator</returns>
        private global::System.Collections.IEnumerator Close_Coroutine()
        {
            // α値を0に変化させる
            SystemUtility.GetInstance().SetAlpha(image, 0.0f, 1.0f);

            // Starts a one-second fade to alpha 0, waits until isClose is true, then deactivates
            // the GameObject. The loop body runs once and leaves through break.
            while (true)
            {
                // α値の変更が終了したら
                if (image.color.a == 0.0f)
                {
                    isClose = true;
                }

                // 操作版が閉じ終わったら
                yield return new WaitUntil(() => isClose);

                // コントロールパネルを非表示化
                this.gameObject.SetActive(false);

                break;
            }

            // コルーチンに値を返す
            yield return null;
        }
    }
}
