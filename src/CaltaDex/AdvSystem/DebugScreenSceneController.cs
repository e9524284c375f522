/*
 * Wraps a DebugScreenController as a SceneBase and forwards lifecycle, visibility and fade calls
 * to it. Unlike most sibling scenes, Create loads no sprite set.
 */
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem {

    public class DebugScreenSceneController : SceneBase {
        private DebugScreenController controller;

        public DebugScreenSceneController() { }

        public override void Create() {
            controller = UIManager.Create<DebugScreenController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "DebugSceneController");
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
            // For example, Fade(0f, 1f) first forces alpha to 1 and then tweens it down to 0 over
            // one second.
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
