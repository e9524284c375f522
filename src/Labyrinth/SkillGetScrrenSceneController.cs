/*
 * Scene wrapper that builds the skill-get screen from the "SkillGetScreen" prefab and forwards the
 * scene lifecycle to its SkillGetScreenController. Create saves the scene sprites before creating
 * the prefab, then loads the info, icon and battle sprite sets. Create must run before any other
 * override, because it assigns controller.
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
    public class SkillGetScrrenSceneController : SceneBase
    {
        private SkillGetScreenController controller;

        public SkillGetScrrenSceneController()
        {
        }

        public override void Create()
        {
            var loadSprites = new LoadSprites();
            loadSprites.SaveLoadSceneSprites();
            
            controller = UIManager.Create<SkillGetScreenController>(SystemUtility_Game.GetScenePrefabParent(), "SkillGetScreen");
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
        /// Sets the starting alpha to the opposite end before tweening, so a fade to 1 starts from
        /// 0 and a fade to 0 starts from 1. Any other endValue tweens from the current alpha.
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
