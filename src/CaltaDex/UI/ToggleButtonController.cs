/*
 * Wraps a Unity Toggle whose checked state is shown by switching between the toggle's own image
 * and a checkmark image. SetupComponent stores the image base name and sets a top-left pivot. It
 * binds the Toggle once with ValueChangeImageSprite as its value listener and clears any legacy
 * Text label. It then loads the "_on" sprite into the checkmark, applies the other state sprites
 * through SetupUIImageToggle and passes objects and sprites to ObjectSizeToSprite. Left-button
 * down, up and click, plus enter, exit and select, are raised again as public UnityEvents.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// トグルボタン用クラス（シナリオ画面より持ってきました。等の画像の切り替えとかその辺）
    /// </summary>
    public class ToggleButtonController : UIBaseObjectController,
        IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, ISelectHandler
    {
        #region フィールド

        /// <summary>
        /// 設定している描画コントローラークラス
        /// </summary>
        protected Toggle toggle;
        /// <summary>
        /// 現在設定しているトグルボタン
        /// </summary>
        protected Toggle currentToggle;
        /// <summary>
        /// 設定している背景イメージ
        /// </summary>
        protected Image backGround = null;
        /// <summary>
        /// 設定しているチェックマークのイメージ
        /// </summary>
        protected Image checkImage = null;
        /// <summary>
        /// 設定している文字列
        /// </summary>
        private Text label;

        /// <summary>
        /// Set true by SetupComponent.
        /// </summary>
        public bool togglef = false;

        #endregion

        #region イベント

        public UnityEngine.Events.UnityEvent onDown = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent onUp = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent onSelect = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent onEnter = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent onExit = new UnityEngine.Events.UnityEvent();
        #endregion

        #region プロパティ
        /// <summary>
        /// 設定しているボタンの状態
        /// </summary>
        [SerializeField]
        public int IndexValue { get; set; }

        /// <summary>
        /// 設定しているトグルボタンの情報を設定or取得する
        /// </summary>
        public Toggle ToggleComponent
        {
            get { return toggle; }
            private set { toggle = value; }
        }

        /// <summary>
        /// 背景を取得します
        /// </summary>
        public Image BackGround
        {
            get
            {
                return backGround;
            }
        }

        public Image CheckImage
        {
            get
            {
                return checkImage;
            }
        }
        /// <summary>
        /// 現在の状態をGet・Setで拾います
        /// </summary>
        public Toggle CurrentToggle
        {
            get { return currentToggle; }
            private set { currentToggle = value; }
        }
        #endregion

        /// <summary>
        /// 開始処理
        /// </summary>
        protected override void Start()
        {
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        private void Update()
        {

        }

        #region override
        /// <summary>
        /// ボタン設定を行う
        /// </summary>
        /// <param name="imageUIName">画像ファイルの名称</param>
        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);

            // Pivot (0, 1) is the top-left corner, so SetPosition places the button by its
            // top-left point.
            this.gameObject.GetComponent<RectTransform>().pivot = new Vector2(0, 1.0f);

            //アタッチされているコンポーネントの取得
            if (!toggle)
            {
                toggle = GetComponent<Toggle>();
                toggle.onValueChanged.AddListener(ValueChangeImageSprite);
            }

            // The true argument also finds inactive Text children; the text is emptied so only the
            // sprites show.
            label = GetComponentInChildren<Text>(true);
            if (label)
            {
                label.text = string.Empty;
            }
            // backGround is the first Image on the Toggle object or its children, and checkImage
            // is the first Image on or under the Toggle's graphic.
            backGround = toggle.GetComponentInChildren<Image>(true);
            checkImage = toggle.graphic.GetComponentInChildren<Image>(true);
            togglef = true;

            // The checkmark always holds the "_on" sprite and starts hidden, and
            // ValueChangeImageSprite shows it when the toggle turns on; SetupUIImageToggle runs in
            // between to apply the Off/Over/On/Disable sprites to the toggle itself.
            checkImage.sprite = GetUIImage(UIImageState.On);
                SetupUIImageToggle(toggle);
                checkImage.enabled = false;

                if (checkImage.sprite != null)
                {
                    SystemUtility.GetInstance().ObjectSizeToSprite(this.gameObject, checkImage.sprite);
                }
                // Paths are searched under the Toggle's transform; if "Background" or
                // "Background/Checkmark" is missing, that sizing step is skipped.
                Transform backImage = this.ToggleComponent.transform.Find("Background");
                if (backImage != null)
                {
                    SystemUtility.GetInstance().ObjectSizeToSprite(backImage.gameObject, backImage.GetComponent<Image>().sprite);
                }
                Transform checkImageRec = this.ToggleComponent.transform.Find("Background/Checkmark");
                if(checkImageRec != null)
                {
                    SystemUtility.GetInstance().ObjectSizeToSprite(checkImageRec.gameObject, backImage.GetComponent<Image>().sprite);
                }
        }

        /// <summary>
        /// ON・OFF時の動作
        /// </summary>
        /// <param name="value">オン・オフ情報</param>
        protected virtual void ValueChangeImageSprite(bool value)
        {
            // On hides the toggle's own image and shows the checkmark; off restores the image and
            // hides the first Image under the graphic. currentToggle is only ever set to this
            // instance's own toggle, so the off branch acts only after this toggle has been on
            // once.
            if (value)
            {
                //トグルボタンがONの場合
                toggle.image.enabled = false;
                checkImage.enabled = true;
                currentToggle = toggle;
            }
            else
            {
                if (currentToggle)
                {
                    //最後にトグルボタンを操作したものを取得
                    Image image = currentToggle.graphic.GetComponentInChildren<Image>();

                    //最後にトグルボタンを操作したものをOFFに変更
                    currentToggle.image.enabled = true;

                    //最後にトグルボタンを操作したものが画像も変更
                    image.enabled = false;
                };
            }
        }

        public override void SetInteractive(bool value)
        {
            toggle.interactable = value;

        }

        #endregion

        /// <summary>
        /// トグル可能なボタンかどうか
        /// </summary>
        public bool IsInterctive()
        {
            return toggle.interactable;
        }
        /// <summary>
        /// 押したかどうかのﾌﾗｸﾞの設定取得
        /// </summary>
        public void SetIsOn(bool value)
        {
            // Resolves the Toggle on its own so this works before SetupComponent, but until
            // SetupComponent runs no listener exists and the images do not change.
            if (!toggle)
            {
                toggle = GetComponent<Toggle>();
            }
            toggle.isOn = value;
        }
        /// <summary>
        /// 押したかどうかのﾌﾗｸﾞの設定取得
        /// </summary>
        public bool GetIsOn()
        {
            return toggle.isOn;
        }

        /// <summary>
        /// ボタンのｸﾞﾙｰﾌﾟ登録（関連ﾎﾞﾀﾝの紐づけ）
        /// </summary>
        public void SetToggleGroup(ToggleGroup group)
        {
            // In a ToggleGroup, turning one member on turns the others off, and each of them runs
            // its own ValueChangeImageSprite.
            toggle.group = group;
        }
        #region イベント

        public void OnPointerDown(PointerEventData eventData)
        {
            // Only the left mouse button raises onDown, onUp and onClick; right and middle clicks
            // are ignored, while enter and exit fire for any pointer.
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                onDown.Invoke();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                onUp.Invoke();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                onClick.Invoke();
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            onEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            onExit.Invoke();
        }
        /// <summary>
        /// スナーナポタン専用
        /// </summary>
        public void OnSelect(BaseEventData eventData)
        {
            // When the EventSystem selects this object, the call is passed to the Toggle and then
            // the Toggle is forced on, which raises onValueChanged if it was off, before onSelect
            // fires; selecting never turns it off.
            ToggleComponent.OnSelect(eventData);
            ToggleComponent.isOn = true;
            onSelect.Invoke();

        }
        #endregion
    }
}
