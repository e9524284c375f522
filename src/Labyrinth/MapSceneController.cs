/*
 * Presents a MapController UI object as a scene and forwards each scene lifecycle call to it.
 * Create must run first: it builds the controller under the scene prefab parent and loads the
 * sprite sets. Every other method uses that controller field, so it would hit a null reference
 * before Create.
 */
using UnityEngine;
using DG.Tweening;
using CaltaDex.AdvSystem;
using CaltaDex;

namespace Labyrinth
{
public class MapSceneController : SceneBase
{
    MapController controller;
	public MapSceneController() { }

    public override void Create()
    {
        controller = UIManager.Create<MapController>(SystemUtility_Game.GetScenePrefabParent(), "MapSceneController", string.Empty, false);

        LoadSprites Sprite = new LoadSprites();
        Sprite.PopupMenuSprites();
        LoadSpriteTexture.Instance.coomdokoyahageSprite();
        LoadSpriteTexture.Instance.InfoSprite();
        LoadSpriteTexture.Instance.MapSprite();
        LoadSpriteTexture.Instance.IconSprite();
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
        GameObject.Destroy(controller.gameObject);
    }

    public override CanvasGroup GetCanvasGroup()
    {
        return controller.GetComponent<CanvasGroup>();
    }

    public override Tweener Fade(float endValue, float duration)
    {
        CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();
        // Fading to 1 first sets alpha to 0, and fading to 0 first sets it to 1, so the tween
        // covers the full range. Any other endValue fades from the current alpha.
        if (endValue == 1)
        {
            canvasGroup.alpha = 0;
        }
        else if (endValue == 0)
        {
            canvasGroup.alpha = 1;
        }
        return DG.Tweening.DOTweenModuleUI.DOFade(canvasGroup, endValue, duration);
    }

    public override void SetActive(bool flag)
    {
        controller.gameObject.SetActive(flag);
    }

    public override bool GetActive()
    {
        return controller.gameObject.activeSelf;
    }

}
}
