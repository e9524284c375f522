/*
 * Wraps the BootController as a SceneBase. Create places it on the shared canvas and loads the
 * title sprite set. The other overrides forward lifecycle, visibility and fade calls to that
 * controller.
 */
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem {

    public class BootSceneController : SceneBase {
        private BootController controller;

        public BootSceneController() { }

        public override void Create() {
            controller = UIManager.Create<BootController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "BootController");
            LoadSprites loadSprites = new LoadSprites();
            loadSprites.TitleSceneSprites();
        }

        public override void Initialize() {
            controller.Initialize();
        }

        public override void UpdateScene() {
            // This check lets the scene loop call UpdateScene before Create without throwing.
            // Because UnityEngine.Object overloads equality, a destroyed controller also compares
            // as null here.
            if (controller != null) {
                controller.UpdateScene();
            }
        }

        public override void Destroy() {
            Object.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup() {
            return controller.GetComponent<CanvasGroup>();
        }

        public override Tweener Fade(float endValue, float duration) {
            CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();
            // Presetting alpha makes a fade-in start fully transparent and a fade-out start fully
            // opaque.
            if (endValue == 1f) {
                canvasGroup.alpha = 0f;
            } else if (endValue == 0f) {
                canvasGroup.alpha = 1f;
            }
            return canvasGroup.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag) {
            // Visibility goes through BootController's own SetActive, whereas the sibling scene
            // classes toggle the GameObject directly.
            controller.SetActive(flag);
        }

        public override bool GetActive() {
            return controller.gameObject.activeSelf;
        }
    }
}
