/*
 * Defines the contract each scene wrapper implements for the scene manager. The steps are: create
 * its UI, initialize it, update it every frame and destroy it. Each wrapper also exposes active
 * state, its CanvasGroup and a fade tween.
 */
using DG.Tweening;
using UnityEngine;
using Component = UnityEngine.Component;

namespace CaltaDex.AdvSystem
{
    public abstract class SceneBase
    {
        public abstract void Create();
        public abstract void Initialize();
        public abstract void UpdateScene();
        public abstract void Destroy();
        public abstract Tweener Fade(float endValue, float duration);
        public abstract CanvasGroup GetCanvasGroup();
        public abstract void SetActive(bool flag);
        public abstract bool GetActive();
    }
}
