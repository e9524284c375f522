/*
 * Scene wrapper for the treasure-get screen. Create instantiates the "TreasureGetScreen" prefab,
 * saves the scene sprites and loads the info, icon and battle sprite sets. The other overrides
 * forward to TreasureGetScreenController or its GameObject. Unlike the skill scene, the prefab is
 * created before the sprite work here. Initialize and the rest need Create to have run first,
 * since controller is assigned there.
 */
using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using CaltaDex;
using CaltaDex.UI;
using CaltaDex.AdvSystem;

namespace Labyrinth
{
    public class TreasureGetScrrenSceneController : SceneBase
    {
        private TreasureGetScreenController controller;

        public TreasureGetScrrenSceneController()
        {
        }

        public override void Create()
        {
            controller = UIManager.Create<TreasureGetScreenController>(SystemUtility_Game.GetScenePrefabParent(), "TreasureGetScreen");
            var loadSprites = new LoadSprites();
            loadSprites.SaveLoadSceneSprites();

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
            UnityEngine.Object.Destroy(controller.gameObject);
        }

        public override CanvasGroup GetCanvasGroup()
        {
            return controller.GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// A fade to 1 restarts from alpha 0 and a fade to 0 restarts from alpha 1. Any other
        /// target tweens from the current alpha.
        /// </summary>
        public override Tweener Fade(float endValue, float duration)
        {
            CanvasGroup canvasGroup = controller.GetComponent<CanvasGroup>();
            if (endValue == 1)
            {
                canvasGroup.alpha = 0;
            }
            else if (endValue == 0)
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
