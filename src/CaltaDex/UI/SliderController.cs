/*
 * Wraps a child Slider as a skinned control that can be stepped with two optional repeat buttons.
 * SetupUpDownButtonActive finds and caches the two RepeatButtonController children. SetupComponent
 * then loads the state sprites through the base class and, when those buttons are in use, wires
 * their release and long-press events to step the value by changeValue. The sprite setters load
 * images from ResourceManager by adding suffixes to a base name. Pointer and drag callbacks are
 * passed on, without their event data, to the matching public UnityEvents. Most members read the
 * sliderComponent field directly, so SetupComponent or the SliderComponent getter must run before
 * them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using CaltaDex;

namespace CaltaDex.UI
{
    public class SliderController : UIBaseObjectController, IDragHandler, IEndDragHandler, IPointerUpHandler
    , IPointerDownHandler ,IPointerEnterHandler,IPointerExitHandler
    {
        private Slider sliderComponent;

        private EventHandlerController eventHandler;

        private RepeatButtonController upButton;
        private RepeatButtonController downButton;
        /// <summary>
        /// Set true by SetupUpDownButtonActive when it finds repeat buttons; SetupComponent skips
        /// all button wiring while it is false.
        /// </summary>
        [SerializeField] private bool isUseUpDownButton;
        [SerializeField]
        public Image background;
        [SerializeField]
        public Image fillImage;
        public UnityEngine.Events.UnityEvent onDrag = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent onEndDrag = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent onDown = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent onUp = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent onEnter = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent onExit = new UnityEngine.Events.UnityEvent();
        [SerializeField]
        private float changeValue = 1;
        public UnityEngine.Events.UnityEvent onValueChanged = new UnityEngine.Events.UnityEvent();
        #region プロパティ

        /// <summary>
        /// 設定しているイベントハンドラーコントローラークラス
        /// </summary>
        public EventHandlerController EventHandler
        {
            get
            {
                if (eventHandler == null)
                {
                    // Searches this object and its active children and caches the first match; if
                    // none exists the field stays null, so the search repeats on every read.
                    eventHandler = gameObject.GetComponentInChildren<EventHandlerController>();
                }

                return eventHandler;
            }
            set
            {
                eventHandler = value;
            }
        }

        /// <summary>
        /// 設定しているコンポーネントを取得する
        /// </summary>
        public Slider SliderComponent
        {
            get
            {
                if (sliderComponent == null)
                {
                    // Fills the same field that SetupComponent uses, so reading this property also
                    // prepares the methods that touch sliderComponent directly.
                    sliderComponent = GetComponentInChildren<Slider>();
                }
                return sliderComponent;
            }
        }

        #endregion

        #region private change

        ResourceManager mgr
        {
            get { return ResourceManager.Instance; }
        }

        #endregion

        /// <summary>
        /// 設定しているオブジェクトの位置を設定します。
        /// </summary>
        /// <param name="_x">設定するX座標</param>
        /// <param name="_y">設定するY座標</param>
        public override void SetPosition(double _x, double _y)
        {
            // Moves the Slider's own RectTransform, not this controller's, and sets z to 0.
            sliderComponent.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)_x, (float)_y);
        }

        /// <summary>
        /// Empty override, so nothing from this class runs at Awake; lookups happen lazily or in
        /// SetupComponent.
        /// </summary>
        protected override void Awake()
        {

        }

        /// <summary>
        /// 前後移動ボタンのセットアップ
        /// </summary>
        public void SetupUpDownButtonActive(bool isActive)
        {
            // The lookup runs only while neither button is cached; after that each call only shows
            // or hides the cached pair.
            if (downButton == null && upButton == null)
            {
                // The true argument includes inactive children, so hidden buttons are found; the
                // first result becomes the down button and the second the up button.
                RepeatButtonController[] repeatButtons = gameObject.GetComponentsInChildren<RepeatButtonController>(true);
                if (repeatButtons.Length == 0)
                {
                    return;
                }

                isUseUpDownButton = true;
                downButton = repeatButtons[0];
                upButton = repeatButtons[1];
            }
            //スクロールバーのボタンの有効化
            downButton.gameObject.SetActive(isActive);
            upButton.gameObject.SetActive(isActive);
        }

        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
            if (!sliderComponent)
            {
                sliderComponent = GetComponentInChildren<Slider>();
            }
            // Uses the name stored by base.SetupComponent, e.g. "vol" looks up "vol_off",
            // "vol_over", "vol_on" and "vol_na".
            SetupUIImage(sliderComponent);
            if (!isUseUpDownButton)
            {
                return;
            }
            // Buttons are cached only by SetupUpDownButtonActive, so it has to run before this
            // method for the listeners to be attached. Listeners are added on every call, so after
            // a second call each press moves the value twice.
            if (upButton != null)
            {
                upButton.onUp.AddListener(AddValue);
                downButton.onUp.AddListener(SubValue);
                upButton.onLongPress.AddListener(AddValue);
                downButton.onLongPress.AddListener(SubValue);
            }
            // Integer mode keeps GetValue's int cast exact after each step; it is switched on only
            // when the up/down buttons are in use.
            sliderComponent.wholeNumbers = true;

        }
        /// <summary>
        /// sliderに関するスプライトの一括設定
        /// </summary>
        public void SetAllSprite(string bgName, string fillName, string handleName, string upbuttonName, string downbuttonName)
        {
            this.SetBackGroundSprite(bgName);
            this.SetFillSprite(fillName);
            this.SetSliderHandleSprite(handleName);
            // Button sprites are skipped until SetupUpDownButtonActive has cached the buttons.
            if (upButton != null)
            {
                SetButtonSprite(upbuttonName, downbuttonName);
            }
        }

        public RepeatButtonController GetUpButton()
        {
            return upButton;
        }

        public RepeatButtonController GetDownButton()
        {
            return downButton;
        }
        /// <summary>
        /// 前移動ボタン、後移動ボタンのスプライト設定
        /// </summary>
        public void SetButtonSprite(string upButtonName, string downButtonName)
        {
            upButton.SetupComponent(upButtonName);
            downButton.SetupComponent(downButtonName);
        }
        /// <summary>
        /// スライダーのつまみのボーダー（ハンドルスライドエリア）のスプライト設定
        /// </summary>
        public void SetSliderHandleSprite(string name)
        {
            if (name == string.Empty)
            {
                return;
            }
            // Prefers the Slider's assigned handleRect and otherwise uses the first Image under a
            // child named "Handle Slide Area"; the handle always gets the "_off" variant, e.g.
            // "knob" loads "knob_off".
            if (sliderComponent.handleRect != null)
            {
                sliderComponent.handleRect.GetComponent<Image>().sprite = mgr.GetSprite(name + "_off");

            }
            else
            {
                sliderComponent.transform.Find("Handle Slide Area").GetComponentInChildren<Image>().sprite = mgr.GetSprite(name + "_off");
            }
        }
        /// <summary>
        /// スライダーのゲージのスプライト設定
        /// </summary>
        public void SetFillSprite(string name)
        {
            // The fill always gets the "_on" variant, using the Slider's fillRect or else the
            // first Image under "Fill Area".
            if (sliderComponent.fillRect != null)
            {
                sliderComponent.fillRect.GetComponent<Image>().sprite = mgr.GetSprite(name + "_on");

            }
            else
            {
                sliderComponent.transform.Find("Fill Area").GetComponentInChildren<Image>().sprite = mgr.GetSprite(name + "_on");

            }
        }
        /// <summary>
        /// スライダーの背景（バー）のスプライト設定
        /// </summary>
        public void SetBackGroundSprite(string name)
        {
            if (name == string.Empty)
            {
                return;
            }
            // When no background is assigned in the inspector, the first Image on the Slider
            // object or its active children is used and kept; this name gets no suffix.
            if (background == null)
            {
                background = sliderComponent.GetComponentInChildren<Image>();
            }
            if (background != null)
            {
                background.sprite = mgr.GetSprite(name);
            }
        }

        public void SetMinMaxValue(float minValue, float maxValue)
        {
            sliderComponent.minValue = minValue;
            sliderComponent.maxValue = maxValue;
        }
        public int GetValue()
        {
            // Truncates toward zero, e.g. 2.7 returns 2.
            return (int)sliderComponent.value;
        }
        public void SetValue(int value)
        {
            // The Slider clamps the value to its min/max range and raises its own onValueChanged;
            // this class's onValueChanged event is not raised here.
            sliderComponent.value = value;
        }
        /// <summary>
        /// オプション画面などのスライダーを左に動かす際に押す
        /// </summary>
        private void AddValue()
        {
            // The Slider clamps the sum, e.g. value 9, max 10, changeValue 1 gives 10, and a
            // further press leaves it at 10.
            sliderComponent.value += changeValue;
        }
        /// <summary>
        /// オプションなどの画面でスライダーを右に動かす際に押す
        /// </summary>
        private void SubValue()
        {
            sliderComponent.value -= changeValue;
        }

        /// <summary>
        /// Each handler forwards to its UnityEvent without the PointerEventData, so listeners
        /// cannot tell which button or position triggered it.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            onEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            onExit.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            onUp.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            onDrag.Invoke();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            onEndDrag.Invoke();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            onDown.Invoke();
        }

        /// <summary>
        /// Declared without override, so it hides the base SetSize: calls through a
        /// UIBaseObjectController reference resize this object's RectTransform, while calls typed
        /// as SliderController resize the Slider's.
        /// </summary>
        public void SetSize(Vector2 _sizeDelta)
        {
            sliderComponent.GetComponent<RectTransform>().sizeDelta = _sizeDelta;
        }
        public void SetSize(int _width, int _height)
        {
            sliderComponent.GetComponent<RectTransform>().sizeDelta = new Vector2(_width, _height);
        }

    }
}
