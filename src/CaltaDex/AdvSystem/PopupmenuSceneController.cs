/*
 * Wraps a PopupMenuController UI object so the scene system can drive it through the SceneBase
 * contract. Create instantiates the controller under the game canvas. Every other member then
 * forwards initialization, per-frame updates, visibility and fading to that object or its
 * CanvasGroup, and Destroy removes the object. Create must run first, because every other member
 * dereferences the controller field.
 */
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;

namespace CaltaDex.AdvSystem
{
    public class PopupmenuSceneController : SceneBase
    {
        /// <summary>
        /// Assigned only by Create. It stays null until then.
        /// </summary>
        private PopupMenuController controller;

        public PopupmenuSceneController()
        {
        }

        public override void Create()
        {
            controller = UIManager.Create<PopupMenuController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "PopUpMenuController");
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
        /// Sets alpha to the opposite end before tweening. A fade to 1 therefore always starts from
        /// 0, and a fade to 0 always starts from 1. Any other end value tweens from whatever alpha
        /// the group already has. The returned DOTween tweener lets the caller chain or wait on the
        /// fade.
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
