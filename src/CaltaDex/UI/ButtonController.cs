/*
 * Wraps a Unity Button as a UI object that re-raises pointer and selection events through public
 * UnityEvents and can repeat a long-press action every frame. SetupComponent resolves the Button,
 * the Image and the child TextMeshPro label, then sizes the button's object to its Off sprite or,
 * lacking one, its BackGround sprite. A left pointer down sets a flag and a left pointer up clears
 * it. Update checks that flag each frame, so the action given to LongPress runs once per frame
 * while the button is held. The position, text, visibility, scale and interactivity setters act on
 * the resolved Button and its components.
 */
namespace CaltaDex.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using TMPro;

    public class ButtonController : UIBaseObjectController,
                                    IPointerDownHandler,
                                    IPointerEnterHandler,
                                    IPointerExitHandler,
                                    IPointerUpHandler,
                                    ISelectHandler,
                                    IPointerClickHandler
    {
        [SerializeField]
        protected Button button;

        [SerializeField]
        protected Image image;

        /// <summary>
        /// Not serialized; it is found among the button's children during SetupComponent, and
        /// SetText expects that lookup to have found a label.
        /// </summary>
        protected TextMeshProUGUI buttonText;

        /// <summary>
        /// Called from Update on every frame while longPressFlag is set; null means no long-press
        /// action is run.
        /// </summary>
        private UnityAction longPressMethod;

        /// <summary>
        /// Set by a left pointer down and cleared by a left pointer up, including on repeat clicks,
        /// so the long-press action runs until release.
        /// </summary>
        private bool longPressFlag;

        public UnityEvent onDown = new UnityEvent();

        public UnityEvent onEnter = new UnityEvent();

        public UnityEvent onExit = new UnityEvent();

        public UnityEvent onUp = new UnityEvent();

        public UnityEvent onSelect = new UnityEvent();

        public UnityEvent onClick = new UnityEvent();

        public Button ButtonComponent { get { return this.button; } private set { this.button = value; } }

        public Image ImageComponent { get { return this.image; } private set { this.image = value; } }

        public TextMeshProUGUI ButtonText { get { return this.buttonText; } private set { this.buttonText = value; } }

        public void Update()
        {
            if (this.longPressFlag && this.longPressMethod != null)
            {
                this.longPressMethod();
            }
        }

        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);

            // Serialized references take priority; components on this GameObject are only looked
            // up when the inspector fields are empty.
            if (!button)
            {
                button = GetComponent<Button>();
            }

            if (!image)
            {
                image = GetComponent<Image>();
            }

            // The label is blanked so no placeholder text shows until SetText is called.
            if (button.GetComponentInChildren<TextMeshProUGUI>())
            {
                this.buttonText = button.GetComponentInChildren<TextMeshProUGUI>();
                if (this.buttonText)
                {
                    this.buttonText.text = string.Empty;
                }
            }

            SetupUIImage(button);

            // Sizing prefers the Off-state sprite and falls back to the BackGround sprite; when
            // neither exists, the object's size is left as it is.
            var spr = GetUIImage(UIImageState.Off);
            if (spr != null)
            {
                SystemUtility.GetInstance().ObjectSizeToSprite(ButtonComponent.gameObject, spr);
            }
            else
            {
                spr = GetUIImage(UIImageState.BackGround);
                if (spr != null)
                {
                    SetupUIImage(button);
                    SystemUtility.GetInstance().ObjectSizeToSprite(ButtonComponent.gameObject, spr);
                }
            }
        }

        /// <summary>
        /// オブジェクトの位置を変更する
        /// </summary>
        /// <param name="pos">場所</param>
        public override void SetPosition(Vector3 pos)
        {
            base.SetPosition(pos);
            if (this.button == null)
            {
                this.button = GetComponent<Button>();
            }

            // After the base class handles its own position logic, the button's RectTransform is
            // moved; the lazy GetComponent covers calls made before SetupComponent.
            this.button.GetComponent<RectTransform>().anchoredPosition3D = pos;
        }

        /// <summary>
        /// オブジェクトの座標移動を行う
        /// </summary>
        /// <param name="_x">x座標</param>
        /// <param name="_y">y座標</param>
        public override void SetPosition(double _x, double _y)
        {
            base.SetPosition(_x, _y);
            if (this.button == null)
            {
                this.button = GetComponent<Button>();
            }

            this.button.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)_x, (float)_y);
        }

        /// <summary>
        /// テキストを入力し、ボタンオブジェクトにテキストを表示させる
        /// </summary>
        /// <param name="viewText">表示テキスト</param>
        public void SetText(string viewText)
        {
            this.buttonText.text = viewText;
        }

        /// <summary>
        /// オブジェクトを表示・非表示を決める
        /// </summary>
        /// <param name="flag">Flag: true = 表示, false = 非表示</param>
        public void SetActive(bool flag)
        {
            this.gameObject.SetActive(flag);
        }

        /// <summary>
        /// 拡大縮小処理
        /// </summary>
        /// <param name="enalargementValue">enalargementValue: 拡大率(値はボタンビューでやりやすくしてる)</param>
        public void AdjustmentSizeImage(float enalargementValue)
        {
            // The size comes from the sprite's bounds in world units times the factor. For
            // example, a sprite whose bounds are 2 x 1 with a value of 100 gives a sizeDelta of
            // 200 x 100.
            float width = this.ButtonComponent.image.sprite.bounds.size.x * enalargementValue;
            float height = this.ButtonComponent.image.sprite.bounds.size.y * enalargementValue;
            var size = this.gameObject.GetComponent<RectTransform>();
            size.sizeDelta = new Vector2(width, height);
        }

        /// <summary>
        /// Replaces any earlier action; passing null stops the per-frame call.
        /// </summary>
        public void LongPress(UnityAction method)
        {
            this.longPressMethod = method;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                this.longPressFlag = true;

                // The flag is set before this check, so a second click still drives the long
                // press, but only the first click of a multi-click raises onDown.
                if (eventData.clickCount > 1)
                {
                    return;
                }

                this.onDown.Invoke();
            }
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            this.onEnter.Invoke();
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                this.longPressFlag = false;
                // The long-press flag is cleared even on a repeat click; only onUp is skipped.
                if (eventData.clickCount > 1)
                {
                    return;
                }

                this.onUp.Invoke();
            }
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            this.onSelect.Invoke();
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            this.onExit.Invoke();
        }

        /// <summary>
        /// クリック処理　コードから呼び出し可能な汎用性重視
        /// </summary>
        /// <param name="eventData">A PointerEventData object that provides information about the click event, such as which button was clicked, where the pointer is on the screen, and so on. For more information, see PointerEventData.</param>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Only left clicks raise onClick; right and middle clicks are ignored.
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                this.onClick.Invoke();
            }
        }

        public override void SetInteractive(bool flag)
        {
            this.ButtonComponent.interactable = flag;
            // Raycast targeting follows interactivity, so a non-interactive button also stops
            // receiving the pointer events above. This uses the Image on this GameObject, not the
            // image field.
            if (flag)
            {
                this.GetComponent<Image>().raycastTarget = true;
            }
            else
            {
                this.GetComponent<Image>().raycastTarget = false;
            }
        }

        /// <summary>
        /// 保持中表示を切り替える用
        /// </summary>
        /// <param name="taskname"></param>
        /// <param name="directory"></param>
        /// <param name="type"></param>
        public void ChangeSprite_State(string taskname, string directory, int type)
        {
            // type picks the shown sprite: 0 highlighted, 1 the On-state UI image, 2 disabled; any
            // other value changes nothing. The sprite is written to an ImageController on the
            // button's object, which must be present.
            if (type == 0)
            {
                var spritestate = this.button.GetComponent<ImageController>();
                spritestate.ImageComponent.sprite = this.button.spriteState.highlightedSprite;
            }
            else if (type == 1)
            {
                // This SpriteState is a local value, so the button's own sprite state is left
                // unchanged.
                var sprite = new SpriteState();
                sprite.pressedSprite = GetUIImage(UIImageState.On);

                var spritestate = this.button.GetComponent<ImageController>();
                spritestate.ImageComponent.sprite = sprite.pressedSprite;
            }
            else if (type == 2)
            {
                var spritestate = this.button.GetComponent<ImageController>();
                spritestate.ImageComponent.sprite = this.button.spriteState.disabledSprite;
            }
        }

        public struct PathData
        {
            public string path;
            public string pathDown;
            public string pathOver;
            public string pathEnabel;
        }
    }
}
