/*
 * Two scene classes, GameSceneController and BattleSceneController, implement SceneBase by
 * building a UI controller from a prefab in Create. They forward Initialize, UpdateScene, Destroy,
 * SetActive and GetActive to that controller or its GameObject. Create must run first, because
 * every other method dereferences the controller it assigns. Fade sets the canvas group's alpha to
 * the opposite end before starting a DOTween fade, so full fade-ins and fade-outs start from the
 * far end. GemeController is the game scene's controller, and its Initialize and UpdateScene
 * bodies are empty.
 */
using CaltaDex;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex.AdvSystem;
namespace Labyrinth
{
    public class GameSceneController : SceneBase
    {

        GemeController controller;

        public GameSceneController()
        {

        }

        public override void Create()
        {
            controller = UIManager.Create<GemeController>(SystemUtility_Game.GetScenePrefabParent(), "GameSceneController");
            LoadSprites loadSprites = new LoadSprites();
            loadSprites.PopupMenuSprites();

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
            // The comparisons are exact: only an endValue of 1.0 or 0.0 resets alpha, so a fade to
            // 0.5 runs from whatever alpha the group already has.
            if (endValue == 1.0f)
            {
                canvasGroup.alpha = 0;
            }
            else if (endValue == 0.0f)
            {
                canvasGroup.alpha = 1;
            }

            return canvasGroup.DOFade(endValue, duration);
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

    public class GemeController : UIBaseObjectController
    {


        public GemeController()
        {

        }
        /// <summary>
        /// GameObject.Find only matches active objects. If none is named "GameSceneController", it
        /// returns null and the .gameObject access throws.
        /// </summary>
        public static GameObject GetScenePrefabParent()
        {

            return GameObject.Find("GameSceneController").gameObject;

        }

        public void Initialize()
        {

        }


        public void UpdateScene()
        {




        }



    }

public class BattleSceneController : SceneBase
{

    BattleController controller;

    public BattleSceneController()
    {

    }

    public override void Create()
    {
        controller = UIManager.Create<BattleController>(SystemUtility_Game.GetScenePrefabParent(), "BattleSceneController");
        LoadSprites loadSprites = new LoadSprites();
        loadSprites.PopupMenuSprites();
        // Besides the popup menu sprites, the battle scene also loads the info, icon and battle
        // sprite sets.
        LoadSpriteTexture.Instance.InfoSprite();

        LoadSpriteTexture.Instance.IconSprite();
        LoadSpriteTexture.Instance.BattleSprite();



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
        // Destroying the controller's GameObject leaves this scene's reference pointing at a
        // destroyed object, so Create must run again before the scene is reused.
        GameObject.Destroy(controller.gameObject);
    }


    public override CanvasGroup GetCanvasGroup()
    {
        return controller.GetComponent<CanvasGroup>();
    }

    public override Tweener Fade(float endValue, float duration)
    {


        CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();
        if (endValue == 1.0f)
        {
            canvasGroup.alpha = 0;
        }
        else if (endValue == 0.0f)
        {
            canvasGroup.alpha = 1;
        }

        return canvasGroup.DOFade(endValue, duration);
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
