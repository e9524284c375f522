/*
 * Wraps a HelpController as a SceneBase. Create places it on the shared canvas and loads the help
 * sprite set. Every other override forwards to that controller or to its GameObject and
 * CanvasGroup, so Create must run first.
 */
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem {

    public class HelpSceneController : SceneBase {
        private HelpController controller;

        public HelpSceneController() { }

        public override void Create() {
            controller = UIManager.Create<HelpController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "HelpSceneController");
            LoadSprites loadSprites = new LoadSprites();
            // The sprites are loaded after the controller exists, in the same order the other
            // scene classes use.
            loadSprites.HelpSceneSprites();
        }

        public override void Initialize() {
            controller.Initialize();
        }

        public override void UpdateScene() {
            controller.UpdateScene();
        }

        public override CanvasGroup GetCanvasGroup() {
            return controller.GetComponent<CanvasGroup>();
        }

        public override void Destroy() {
            Object.Destroy(controller.gameObject);
        }

        public override Tweener Fade(float endValue, float duration) {
            CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();
            // A fade to 1 is forced to start at alpha 0 and a fade to 0 at alpha 1.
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
