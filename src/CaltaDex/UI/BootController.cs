/*
 * Runs the boot logo screen. Initialize finds the fade panels, the background and ten numbered
 * logo images, applies their layouts from the database and starts the FadeBoot coroutine. The
 * coroutine fades the cover panel away and waits until isChange is set. It then crossfades the
 * background and first logo into the second logo, waits for isChange again and switches to the
 * title scene with a black fade. UpdateScene sets isChange on a mouse press or after WaitTime
 * seconds of accumulated time, so it has to be called repeatedly while the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex;
using CaltaDex.System;
using DG.Tweening;
using CaltaDex.AdvSystem;
namespace CaltaDex.UI
{
    public class BootController : UIBaseObjectController
    {

        /// <summary>
        /// Seconds without input before UpdateScene advances the screen on its own; waitFrame
        /// accumulates Time.deltaTime, so it is measured in seconds.
        /// </summary>
        private const float WaitTime = 300.0f;
        private const float WaitTime2 = 10.0f;

        private int autoChangeTime = 180;
       
        private const float FadeTime = 3.0f;
        private float waitFrame;
        private float fadeFrame;
        private bool isFadeStart = true;
        private const string LastDirectryName = "logo/";
        private Image fadePanel;
		private Image whitePanel;
		private ImageController bg;
		private List<ImageController> boot_main_image;

        private Coroutine b;
        //コルーチン終了フラグ
        private bool isChange = false;

        protected override void OnDestroy()
        {
            if (b != null)
                StopCoroutine(b);

            Destroy(this.gameObject);
        }

        public void Initialize()
        {
			boot_main_image = new List<ImageController>();
            fadePanel = transform.Find("FadePanel").GetComponent<Image>();
			whitePanel = transform.Find("WhitePanel").GetComponent<Image>();
			bg = transform.Find("boot_main_bg").GetComponent<ImageController>();
			// Children must be named boot_main_image1 to boot_main_image10. A missing one makes
			// transform.Find return null, and the GetComponent call then throws.
			for (int i = 0; i < 10; i++)
			{
				int index = i + 1;
				this.boot_main_image.Add(transform.Find("boot_main_image" + index ).GetComponent<ImageController>());
			}
			DBUtility.GetInstance().UISetupFromDB(this.bg, LastDirectryName, "boot_main_bg");
			for (int i = 0; i < this.boot_main_image.Count; i++)
			{
				int index = i + 1;
				DBUtility.GetInstance().UISetupFromDB(this.boot_main_image[i], LastDirectryName, "boot_main_image" + index);
			}
			// The second logo starts fully transparent so FadeBoot can fade it in later.
			boot_main_image[1].GetComponent<ImageController>().ImageComponent.color = new Color(1, 1, 1, 0);


            b = StartCoroutine(FadeBoot());
        }

        public void UpdateScene()
        {
            // GetMouseButton is true on every frame the button is held, and each such frame also
            // restarts the idle timer.
            if (Input.GetMouseButton(0))
            {
                isChange = true;
                waitFrame = 0;
            }

            waitFrame += Time.deltaTime;

            if (waitFrame >= WaitTime)
            {
                waitFrame = 0;
                isChange = true;
            }
        }

        IEnumerator FadeBoot()
        {
            var wait01 = new WaitForSeconds(1);
            var wait02 = new WaitForEndOfFrame();
            var wait03 = new WaitForSeconds(0.1f);

           
            FadeOut(FadeTime, fadePanel.gameObject);
            
            // A press during this one-second wait leaves isChange true, so the loop below exits at
            // once.
            yield return wait01;

            //擬似スキップ
            while (!isChange)
            {
                yield return wait02;
            }
            //フラグ初期化
            yield return wait03;
            // isChange is cleared before the second wait so that the press which ended the first
            // wait does not also skip the second.
            isChange = false;
            FadeOut(FadeTime, bg.gameObject ,boot_main_image[0].gameObject);
			
            FadeIn(FadeTime, boot_main_image[1].gameObject);
            yield return wait01;

            //擬似スキップ
            while (!isChange)
            {
                yield return wait02;
            }
            //フラグ初期化
            isChange = false;
          
            //シーン遷移
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new TitleSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
            yield return null;
        }
        /// <summary>
        /// オートページめくり
        /// </summary>
        /// <returns></returns>
        bool AutoStateChange()
        {
            // Compares waitFrame, which UpdateScene fills with seconds, against autoChangeTime of
            // 180. Once it passes, the method restarts the timer, rearms the fade counter and
            // returns true.
            if (waitFrame > (float)this.autoChangeTime)
            {
                this.isFadeStart = true;
                this.waitFrame = 0.0f;
                return true;
            }
            return false;
        }

        /// <summary>
        /// フェードの終了
        /// </summary>
        /// <returns></returns>
        bool IsFadeFinish()
        {
            if (isFadeStart)
            {
                isFadeStart = false;
                fadeFrame = 0;
            }
            fadeFrame++;
            // Counts calls rather than elapsed time, assuming 60 calls per second. With FadeTime
            // 3, the 181st call gives 181/60 ≈ 3.02 and returns true.
            float time = fadeFrame / 60;
            if (time > FadeTime)
            {
                return true;
            }
            return false;
        }
		public void  FadeIn(float time ,GameObject obj ,GameObject obj2 = null)
		{
            SetAlpha(1, time, obj, obj2);
		}
		public void FadeOut(float time, GameObject obj, GameObject obj2 = null)
		{
            SetAlpha(0, time, obj, obj2);
		}

        private void SetAlpha(float alpha, float time, GameObject obj, GameObject obj2)
        {
            // Only the alpha of each Image's color is tweened, over time seconds. obj2 is optional
            // and gets an identical tween.
            DOTween.ToAlpha(
                () => obj.GetComponent<Image>().color,
                color => obj.GetComponent<Image>().color = color,
                alpha,
                time);
            if (obj2 == null)
                return;
            DOTween.ToAlpha(
                () => obj2.GetComponent<Image>().color,
                color => obj2.GetComponent<Image>().color = color,
                alpha,
                time);

        }
    }
}
