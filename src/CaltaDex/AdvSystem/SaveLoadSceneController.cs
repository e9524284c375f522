/*
 * Hosts the save/load screen as a SceneBase. Create first asks LoadSprites to prepare this
 * screen's sprites, then builds a SaveLoadController under the game canvas. Initialization,
 * updates, visibility, fading and destruction are all forwarded to that controller's game object
 * and CanvasGroup. Create must be called before any other member, since each of them dereferences
 * the controller field.
 */
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    public class SaveLoadSceneController : SceneBase
    {
        private SaveLoadController controller;

        public SaveLoadSceneController()
        {
        }

        public override void Create()
        {
            // The sprite request runs before the controller object is created, so the sprites are
            // requested before the UI that is built from that object exists.
            LoadSprites loadSprites = new LoadSprites();
            loadSprites.SaveLoadSceneSprites();
            controller = UIManager.Create<SaveLoadController>(GameManager.Instance.CanvasManager.GetCanvasObject(),
                "SaveLoadController");
        }

        public override void Initialize()
        {
            controller.Initialize();
        }

        public override void UpdateScene()
        {
            controller.UpdateScene();
        }

        public override void Destroy()
        {
            Object.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            var component = controller.GetComponent<CanvasGroup>();
            return component;
        }

        /// <summary>
        /// Matches the popup wrapper. Fading to 1 starts from alpha 0, fading to 0 starts from
        /// alpha 1, and any other target tweens from the current alpha. The tween is returned to
        /// the caller.
        /// </summary>
        public override Tweener Fade(float endValue, float duration)
        {
            var component = controller.GetComponent<CanvasGroup>();
            if (endValue == 1)
            {
                component.alpha = 0;
            }
            else if (endValue == 0)
            {
                component.alpha = 1;
            }

            return component.DOFade(endValue, duration);
        }

        public override void SetActive(bool flag)
        {
            controller.gameObject.SetActive(flag);
        }

        public override bool GetActive()
        {
            var flag = controller.gameObject.activeSelf;
            return flag;
        }
    }
}
