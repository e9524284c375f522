/*
 * Runs a MusicGalleryController as a standalone SceneBase. Create places it on the shared canvas
 * without loading any sprite set. The other overrides forward lifecycle, visibility and fade calls
 * to it.
 */
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem {
    public class MusicGalleryScene : SceneBase {
        private MusicGalleryController controller;
        
        public MusicGalleryScene() {
        }

        public override void Create() {
            controller = UIManager.Create<MusicGalleryController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "MusicGalleryController");
        }

        public override void Initialize() {
            controller.Initialize();
        }

        public override void UpdateScene() {
            controller.UpdateScene();
        }

        public override Tweener Fade(float endValue, float duration)
        {
            // No alpha is preset here, so the tween starts from whatever alpha the CanvasGroup
            // currently has, unlike the sibling scene classes.
            return controller.GetComponent<CanvasGroup>().DOFade(endValue, duration);
        }

        public override CanvasGroup GetCanvasGroup() {
            return controller.GetComponent<CanvasGroup>();
        }

        public override void Destroy() {
            Object.Destroy(controller.gameObject);
        }

        public override void SetActive(bool flag) {
            controller.gameObject.SetActive(flag);
        }

        public override bool GetActive() {
            return controller.gameObject.activeSelf;
        }
    }
}
