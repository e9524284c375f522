/*
 * Wraps a Unity Scrollbar and sets it up from sprite names. The bar image is set up through the
 * base class and the background through an ImageController on the same object, and the object then
 * takes the background's size. Pointer and drag callbacks are re-raised as UnityEvents, and
 * DragFlag shows whether a drag is in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


namespace CaltaDex.UI
{
    public class ScrollbarController : UIBaseObjectController, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
    {
        private Scrollbar scrollbar;
        private ImageController bg;
        private Image bgImage;
        /// <summary>
        /// Set true on every drag callback and false at drag end.
        /// </summary>
        private bool dragFlag = false;
        public UnityEvent onDrag = new UnityEngine.Events.UnityEvent();
        public UnityEvent onEndDrag = new UnityEngine.Events.UnityEvent();
        public UnityEvent onDown = new UnityEngine.Events.UnityEvent();
        public UnityEvent onUp = new UnityEngine.Events.UnityEvent();
        public UnityEvent onEnter = new UnityEngine.Events.UnityEvent();
        public UnityEvent onExit = new UnityEngine.Events.UnityEvent();
        public Scrollbar ScrollbarComponent
        {
            get
            {
                return scrollbar;
            }
        }

        public bool DragFlag
        {
            get
            {
                return dragFlag;
            }
        }

        /// <summary>
        /// スクロールバーのポジション設定
        /// </summary>
        /// <param name="pos"></param>
		public override void SetPosition(Vector3 pos)
        {
            base.SetPosition(pos);

            if (scrollbar == null)
            {
                // Fetches the Scrollbar lazily, so positioning works before SetupComponent.
                scrollbar = GetComponent<Scrollbar>();
            }
            scrollbar.GetComponent<RectTransform>().anchoredPosition3D = (pos);
        }

        /// <summary>
        /// スクロールバーのポジション設定
        /// </summary>
        /// <param name="_x"></param>
        /// <param name="_y"></param>
		public override void SetPosition(double _x, double _y)
        {
            base.SetPosition(_x, _y);

            if (scrollbar == null)
            {
                scrollbar = GetComponent<Scrollbar>();
            }
            scrollbar.GetComponent<RectTransform>().anchoredPosition3D = (new Vector3((float)_x, (float)_y));
        }

        ///<summary>
        ///スクロールバーのセットアップ関数
        ///</summary> 
        public void SetupComponent(string lastDirectory, string barName, string bgName)
        {
            // Sprite names are built by joining the directory and names directly, so lastDirectory
            // must end with its own separator.
            base.SetupComponent(lastDirectory + barName);
            if (!scrollbar)
            {
                scrollbar = GetComponent<Scrollbar>();
            }
            bg = GetComponent<ImageController>();
            bg.SetupComponent(lastDirectory + bgName);

            SetupUIImage(scrollbar);

            //背景用のサイズ取得
            Sprite spr = GetUIImage(UIImageState.Off);

            //スクロールバーサイズ設定
            gameObject.GetComponent<RectTransform>().sizeDelta = bg.GetSize();
        }

        //セットアップ関数
        public void SetupComponent(Scrollbar scroll)
        {
            // Assigns the Scrollbar only and sets up no images.
            scrollbar = scroll;
        }

        /// <summary>
        /// 画像を参照して枠を作る処理
        /// </summary>
        /// <param name="enalargementValue">拡大したい比率</param>
        public void AdjustmentSizeImage(float enalargementValue)
        {
            // Sprite bounds are in world units, meaning pixels divided by pixels per unit. For
            // example, a 200 by 40 px sprite at 100 units per pixel scale, with a factor of 100,
            // gives a size of 200 by 40.
            var width = scrollbar.image.sprite.bounds.size.x * enalargementValue; // 幅の算出
            var height = scrollbar.image.sprite.bounds.size.y * enalargementValue; // 高さの算出
            var rect = gameObject.GetComponent<RectTransform>();

            rect.sizeDelta = new Vector2(width, height);
        }

        /// <summary>
        /// ドラッグしている処理
        /// </summary>
        /// <param name="eventData"></param>
        public virtual void OnDrag(PointerEventData eventData)
        {
            dragFlag = true;
            onDrag.Invoke();
        }

        /// <summary>
        /// ドラッグが済んだ処理
        /// </summary>
        /// <param name="eventData"></param>
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            dragFlag = false;
            onEndDrag.Invoke();
        }

        /// <summary>
        /// ボタンが押されたとき
        /// </summary>
        /// <param name="eventData"></param>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            // Only the left button raises onDown and onUp, while enter and exit fire for any
            // pointer.
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                onDown.Invoke();
            }
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            onEnter.Invoke();
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                onUp.Invoke();
            }
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            onExit.Invoke();
        }

        public override void SetInteractive(bool flag)
        {
            // Needs scrollbar to be set by SetupComponent or SetPosition first.
            scrollbar.interactable = flag;
        }

    }
}
