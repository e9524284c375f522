/*
 * Base class for the UI controllers. It keeps an image base name, derives state sprite names from
 * it by suffix and loads them through ResourceManager. It applies them to a Selectable as a sprite
 * swap or, when sprites are missing, as a color tint. Subclasses call SetupComponent to store the
 * name before any sprite lookup. The remaining members read and write the RectTransform size and
 * anchored position, find children by path and switch the object on or off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CaltaDex
{
    public class UIBaseObjectController : UIBehaviour
    {
        protected string imageUIName = string.Empty;

        /// <summary>
        /// Indexed by the UIImageState value, so the enum order must match: Off "_off", On "_on",
        /// Over "_over", OnOver "_onover", Disable "_na", BackGround "_back", Fill "_mid".
        /// </summary>
        private string[] prefix = { "_off", "_on", "_over", "_onover", "_na", "_back", "_mid" };
        public virtual void SetupComponent(string imageUIName)
        {
            this.imageUIName = imageUIName;
        }
        /// <summary>
        /// Empty here; subclasses override this and SetInteractive.
        /// </summary>
        public virtual void SetupComponent(string[] imageUINames)
        {
        }
        public virtual void SetInteractive(bool flag)
        {
        }
        public enum UIImageState
        {
            Off,
            On,
            Over,
            OnOver,
            Disable,
            BackGround,
            Fill
        }
        protected Sprite GetUIImage(UIImageState state)
        {
            string imageName = GetUIImageName(state);
            return ResourceManager.Instance.GetSprite(imageName);
        }
        protected string GetUIImageName(UIImageState state)
        {
            // BackGround skips the suffix table and returns the bare name, e.g. "btn" gives
            // "btn_na" for Disable and "btn" for BackGround.
            if (state != UIImageState.BackGround)
            {
                return imageUIName + prefix[(int)state];
            }
            return imageUIName;
        }

        protected virtual void SetupUIImageToggle(Selectable selectable)
        {
            selectable.transition = Selectable.Transition.SpriteSwap;
            // The bool test is Unity's null check; with no "_off" sprite the method returns early
            // and leaves the transition on SpriteSwap with the existing sprites.
            if (!GetUIImage(UIImageState.Off))
            {
                return;
            }
            selectable.image.sprite = GetUIImage(UIImageState.Off);
            // Sprite swap needs both hover and pressed sprites; if either is missing, the
            // Selectable keeps the Off sprite and falls back to color tint. A missing "_na" sprite
            // leaves the disabled sprite null.
            if (GetUIImage(UIImageState.Over) == null || GetUIImage(UIImageState.On) == null)
            {
                selectable.transition = Selectable.Transition.ColorTint;
                return;
            }
            SpriteState spriteState = selectable.spriteState;
            spriteState.highlightedSprite = GetUIImage(UIImageState.Over);
            spriteState.pressedSprite = GetUIImage(UIImageState.On);
            spriteState.disabledSprite = GetUIImage(UIImageState.Disable);
            selectable.spriteState = spriteState;
        }

        protected virtual void SetupUIImage(Selectable selectable)
        {
            selectable.transition = Selectable.Transition.SpriteSwap;
            if (GetUIImage(UIImageState.Off))
            {
                selectable.image.sprite = GetUIImage(UIImageState.Off);
                if (GetUIImage(UIImageState.Over) == null || GetUIImage(UIImageState.On) == null)
                {
                    selectable.transition = Selectable.Transition.ColorTint;
                    return;
                }
                SpriteState spriteState = selectable.spriteState;
                spriteState.highlightedSprite = GetUIImage(UIImageState.Over);
                spriteState.pressedSprite = GetUIImage(UIImageState.On);
                spriteState.disabledSprite = GetUIImage(UIImageState.Disable);
                selectable.spriteState = spriteState;
            }
            else
            {
                // Unlike SetupUIImageToggle, a missing "_off" sprite falls back to the suffixless
                // name for the image and for every sprite state, with color tint, e.g. "bar" when
                // "bar_off" is absent.
                selectable.image.sprite = GetUIImage(UIImageState.BackGround);
                selectable.transition = Selectable.Transition.ColorTint;

                SpriteState spriteState = selectable.spriteState;
                spriteState.highlightedSprite = GetUIImage(UIImageState.BackGround);
                spriteState.pressedSprite = GetUIImage(UIImageState.BackGround);
                spriteState.disabledSprite = GetUIImage(UIImageState.BackGround);
                selectable.spriteState = spriteState;
            }
        }

        /// <summary>
        /// 設定しているオブジェクトの大きさを取得します。
        /// </summary>
        /// <returns>取得するオブジェクトの大きさ</returns>
        public virtual Vector2 GetSize()
        {
            // sizeDelta equals the real size only when the anchors meet at one point; with
            // stretched anchors it is the difference from the anchored area.
            return gameObject.GetComponent<RectTransform>().sizeDelta;
        }

        /// <summary>
        /// 設定しているオブジェクトの大きさを設定します。
        /// </summary>
        /// <param name="_sizeDelta">設定するオブジェクトの大きさ</param>
        public virtual void SetSize(Vector2 _sizeDelta)
        {
            gameObject.GetComponent<RectTransform>().sizeDelta = _sizeDelta;
        }
        public virtual void SetSize(int _width,int _height)
        {
            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(_width, _height);
        }

        /// <summary>
        /// 設定しているオブジェクトの位置を設定します。
        /// </summary>
        /// <param name="pos">設定する座標</param>
        public virtual void SetPosition(Vector3 pos)
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = pos;
        }
        public virtual void SetPosition(double _x, double _y)
        {
            float pos_x = (float)_x;
            float pos_y = (float)_y;
            // The doubles are narrowed to float and z is set to 0.
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos_x, pos_y);
        }
        /// <summary>
        /// 設定しているオブジェクトの座標を取得する
        /// </summary>
        /// <returns>座標の値</returns>
        public virtual Vector3 GetPosition()
        {
            return gameObject.GetComponent<RectTransform>().anchoredPosition3D;
        }
        /// <summary>
        /// 指定した名前の子オブジェクトを検索します
        /// </summary>
        /// <param name="gameobject">自身</param>
        /// <param name="name">検索する対象オブジェクトの名前</param>
        public Transform FindChild(GameObject gameobject,string name)
        {
            // Searches the given object, not this one; Transform.Find takes a slash path such as
            // "A/B", checks only that path and returns null when nothing matches.
            return gameobject.transform.Find(name);
        }
        /// <summary>
        /// アクティブ状態を設定する
        /// </summary>
        public void SetActive(bool flag)
        {
            gameObject.SetActive(flag);
        }
    }
}
