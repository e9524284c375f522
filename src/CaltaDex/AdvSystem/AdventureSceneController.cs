/*
 * Fits the adventure UI into the SceneBase lifecycle. Create builds an AdventureController under
 * the shared canvas and replaces the loaded sprite set. Initialize and UpdateScene forward to that
 * controller, and the other overrides show, hide, fade or destroy its GameObject. Create must run
 * first, because every other member dereferences controller.
 */
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem {

    public class AdventureSceneController : SceneBase {
        private AdventureController controller;

        public AdventureSceneController() { }

        public override void Create() {
            controller = UIManager.Create<AdventureController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "AdventureSceneController");
            // The old sprites are removed before the adventure set is loaded on the next lines, so
            // the newly loaded sprites are not removed along with them.
            SingletonMonoBehaviour<ResourceManager>.Instance.AllSpriteRemove();
            LoadSprites loadSprites = new LoadSprites();
            loadSprites.AdventureSceneSprites();
        }

        public override void Initialize() {
            controller.Initialize();
        }

        public override void UpdateScene() {
            controller.UpdateScene();
        }

        public override void Destroy() {
            Object.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup() {
            return controller.GetComponent<CanvasGroup>();
        }

        public override Tweener Fade(float endValue, float duration) {
            CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();
            // The start alpha is preset, so Fade(1f, 0.5f) sets alpha to 0 and then tweens it to 1
            // over half a second, and Fade(0f, …) always starts from 1. Any other end value starts
            // from the current alpha.
            if (endValue == 1f) {
                canvasGroup.alpha = 0f;
            } else if (endValue == 0f) {
                canvasGroup.alpha = 1f;
            }
            return canvasGroup.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag) {
            controller.gameObject.SetActive(flag);
        }

        public override bool GetActive() {
            return controller.gameObject.activeSelf;
        }
    }
}
