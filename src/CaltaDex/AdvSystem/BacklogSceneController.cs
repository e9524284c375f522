/*
 * Wraps a BacklogController as a SceneBase. Create places it on the shared canvas and loads the
 * backlog sprite set, and Initialize forwards once. The remaining overrides act on the
 * controller's GameObject or CanvasGroup, so Create must come before any of them.
 */
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem {

    public class BacklogSceneController : SceneBase {
        private BacklogController controller;

        public BacklogSceneController() { }

        public override void Create() {
            controller = UIManager.Create<BacklogController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "BacklogController");
            LoadSprites loadSprites = new LoadSprites();
            loadSprites.BacklogSceneSprites();
        }

        public override void Initialize() {
            controller.Initialize();
        }

        /// <summary>
        /// The backlog gets no per-frame work from this class, so the scene loop's update call does
        /// nothing for this scene.
        /// </summary>
        public override void UpdateScene() {
            
        }

        public override void Destroy() {
            Object.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup() {
            return controller.GetComponent<CanvasGroup>();
        }

        public override void SetActive(bool flag) {
            controller.gameObject.SetActive(flag);
        }

        public override Tweener Fade(float endValue, float duration) {
            CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();
            // A fade to 1 always starts from alpha 0 and a fade to 0 always starts from 1. Any
            // other end value tweens from whatever alpha is current.
            if (endValue == 1f) {
                canvasGroup.alpha = 0f;
            } else if (endValue == 0f) {
                canvasGroup.alpha = 1f;
            }
            return canvasGroup.DOFade(endValue, duration);
        }

        public override bool GetActive() {
            return controller.gameObject.activeSelf;
        }
    }
}
