/*
 * Drives a UI Image whose sprite comes from the ResourceManager, either by resource name or from
 * raw bytes, and forwards enter, exit and click pointer events through UnityEvents. Each setup
 * path finds the Image lazily. When no sprite is produced, it hides the object and clears
 * isSprite. Otherwise it shows the object, sets clamp wrapping and resizes the object to the
 * sprite. isSprite therefore tells callers whether a sprite is currently shown, and Destroy clears
 * it together with the Image reference.
 */
namespace CaltaDex.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class ImageController : UIBaseObjectController,
                                   IPointerEnterHandler,
                                   IPointerExitHandler,
                                   IPointerClickHandler
    {
        public UnityEvent onDown = new UnityEvent();

        public UnityEvent onEnter = new UnityEvent();

        public UnityEvent onExit = new UnityEvent();

        public UnityEvent onUp = new UnityEvent();

        public UnityEvent onSelect = new UnityEvent();

        public UnityEvent onClick = new UnityEvent();

        public UnityEvent onPointerEnter = new UnityEvent();

        private Image image;

        public bool isSprite { get; private set; }

        public Image ImageComponent { get { return this.image; } set { this.image = value; } }

        private ResourceManager mgr
        {
            get
            {
                return ResourceManager.Instance;
            }
        }

        protected override void Start()
        {
            // Start resets isSprite to false, so a setup done before the first frame has its flag
            // reset afterwards while the sprite stays.
            this.image = this.GetComponent<Image>();
            this.isSprite = false;
        }

        public override void SetupComponent(string imageUIName)
        {
            // The lazy lookup lets setup run before Start has cached the Image.
            if (this.image == null)
            {
                this.image = this.GetComponent<Image>();
            }

            Sprite spr = this.mgr.GetSprite(imageUIName);
            if (spr == null)
            {
                // A missing sprite hides the whole object instead of showing an empty Image.
                this.SetActive(false);
                this.image.sprite = null;
                this.isSprite = false;
                return;
            }

            this.SetActive(true);
            this.image.sprite = spr;
            // wrapMode is set on the sprite's texture, so the change applies to every sprite that
            // shares that texture.
            this.image.sprite.texture.wrapMode = TextureWrapMode.Clamp;
            this.isSprite = true;
            this.image.name = imageUIName;

            SystemUtility.GetInstance().ObjectSizeToSprite(this.image.gameObject, this.image.sprite);
        }

        public void SetupComponent(byte[] binary, int widht = 0, int height = 0)
        {
            if (this.image == null)
            {
                this.image = this.GetComponent<Image>();
            }

            Sprite spr = this.mgr.ByteArrayToSprite(binary, widht, height);
            if (spr == null)
            {
                this.image.sprite = null;
                this.isSprite = false;
                this.SetActive(false);
                return;
            }

            this.SetActive(true);
            this.image.sprite = spr;
            this.image.sprite.texture.wrapMode = TextureWrapMode.Clamp;
            this.isSprite = true;
            this.image.name = binary.ToString();
            SystemUtility.GetInstance().ObjectSizeToSprite(this.image.gameObject, this.image.sprite);
        }

        /// <summary>
        /// Works like the name-based SetupComponent but keeps the Image object's current name.
        /// </summary>
        public void ChangeSprite(string imageUIName)
        {
            if (this.image == null)
            {
                this.image = this.GetComponent<Image>();
            }

            Sprite spr = this.mgr.GetSprite(imageUIName);
            if (spr == null)
            {
                this.image.sprite = null;
                this.isSprite = false;
                this.SetActive(false);
                return;
            }

            this.SetActive(true);
            this.image.sprite = spr;
            this.image.sprite.texture.wrapMode = TextureWrapMode.Clamp;
            this.isSprite = true;

            SystemUtility.GetInstance().ObjectSizeToSprite(this.image.gameObject, this.image.sprite);
        }

        public void OnPointerClick(PointerEventData pointerEventData)
        {
            this.onClick.Invoke();
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            this.onEnter.Invoke();
        }

        /// <summary>
        /// Only drops references and resets the flag; the GameObject is not destroyed, and the
        /// Image has to be set up again before other members use it.
        /// </summary>
        public void Destroy()
        {
            this.image.sprite = null;
            this.image = null;
            this.isSprite = false;
        }

        public void SetSize(double _width, double _height)
        {
            // SetSize resizes this object's RectTransform, while GetSize reads the RectTransform
            // of the Image's object; the two match when the Image sits on this GameObject, as
            // Start's lookup gives.
            this.GetComponent<RectTransform>().sizeDelta = new Vector2((float)_width, (float)_height);
        }

        public Vector2 GetSize()
        {
            return this.image.gameObject.GetComponent<RectTransform>().sizeDelta;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            this.onExit.Invoke();
        }
    }
}
