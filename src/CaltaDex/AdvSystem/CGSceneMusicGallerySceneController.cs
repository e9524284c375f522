/*
 * Hosts a gallery with three tabs on one canvas object. Create builds the root
 * CGSceneMusicGalleryController. Initialize initialises the root and then looks up its CG, scene
 * and music child controllers by name. Each frame, UpdateScene forwards only to the child that
 * matches the tab type SceneManager reports. Destroy lets the CG child clean up before the root
 * GameObject is destroyed. Create and Initialize must both run before UpdateScene or Destroy.
 */
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem {

    public class CGSceneMusicGallerySceneController : SceneBase {
        private CGSceneMusicGalleryController galleryController;
        private CGGalleryController cgGalleryController;
        private SceneGalleryController sceneGalleryController;
        private MusicGalleryController musicGalleryController;

        public CGSceneMusicGallerySceneController() { }

        public override void Create() {
            galleryController = UIManager.Create<CGSceneMusicGalleryController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "CGSceneGalleryController");
        }

        public override void Initialize() {
            galleryController.Initialize();
            // The children are looked up after the root's Initialize. Transform.Find returns null
            // for a missing name, so renaming a child makes GetComponent throw here.
            cgGalleryController = galleryController.transform.Find("CGGalleryController").GetComponent<CGGalleryController>();
            sceneGalleryController = galleryController.transform.Find("SceneGalleryController").GetComponent<SceneGalleryController>();
            musicGalleryController = galleryController.transform.Find("MusicGalleryController").GetComponent<MusicGalleryController>();
        }

        public override void UpdateScene() {
            // Any tab type other than Visual, Event or Music updates nothing this frame.
            if (SingletonMonoBehaviour<SceneManager>.Instance.GetSceneType() == SceneManager.TabType.Visual) {
                cgGalleryController.UpdateScene();
            } else if (SingletonMonoBehaviour<SceneManager>.Instance.GetSceneType() == SceneManager.TabType.Event) {
                sceneGalleryController.UpdateScene();
            } else if (SingletonMonoBehaviour<SceneManager>.Instance.GetSceneType() == SceneManager.TabType.Music) {
                if (galleryController != null) {
                    // The music controller is looked up again whenever the cached reference is
                    // null. Under Unity's equality, that includes a reference to a destroyed
                    // component.
                    if(musicGalleryController == null) {
                        musicGalleryController = galleryController.transform.Find("MusicGalleryController").GetComponent<MusicGalleryController>();
                    }
                    musicGalleryController.UpdateScene();
                }
            }
        }

        public override void Destroy() {
            // The CG child's Destroy runs first, while its GameObject still exists under the root
            // that is about to be destroyed.
            cgGalleryController.Destroy();
            Object.Destroy(galleryController.gameObject);
        }

        public override CanvasGroup GetCanvasGroup() {
            return galleryController.GetComponent<CanvasGroup>();
        }

        public override Tweener Fade(float endValue, float duration) {
            CanvasGroup canvasGroup = galleryController.GetComponent<CanvasGroup>();
            // As in the sibling scenes, a fade to 1 starts from 0 and a fade to 0 starts from 1.
            if (endValue == 1f) {
                canvasGroup.alpha = 0f;
            } else if (endValue == 0f) {
                canvasGroup.alpha = 1f;
            }
            return canvasGroup.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag) {
            galleryController.gameObject.SetActive(flag);
        }

        public override bool GetActive() {
            return galleryController.gameObject.activeSelf;
        }
    }
}
