/*
 * Wraps a ConfigController as a SceneBase. Create places it on the shared canvas and loads the
 * config sprite set. Initialize and UpdateScene forward to the controller, and the other overrides
 * act on its GameObject and CanvasGroup.
 */
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem {

    public class ConfigSceneController : SceneBase {
        private ConfigController controller;

        public ConfigSceneController() { }

        public override void Create() {
            controller = UIManager.Create<ConfigController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "ConfigController");
            LoadSprites loadSprites = new LoadSprites();
            loadSprites.ConfigSceneSprites();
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
            // Presetting alpha makes fade-ins start from 0 and fade-outs start from 1.
            // Intermediate end values start from the current alpha.
            if (endValue == 1f) {
                canvasGroup.alpha = 0f;
            } else if (endValue == 0f) {
                canvasGroup.alpha = 1f;
            }
            // GetComponent returns the same CanvasGroup whose alpha was just preset, so the tween
            // starts from that value.
            return controller.GetComponent<CanvasGroup>().DOFade(endValue, duration);
        }

        public override void SetActive(bool flag) {
            controller.gameObject.SetActive(flag);
        }

        public override bool GetActive() {
            return controller.gameObject.activeSelf;
        }
    }
}
