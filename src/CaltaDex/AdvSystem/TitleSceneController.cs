/*
 * Wraps the title screen as a scene: Create builds a TitleController UI object under the canvas
 * and loads the title sprites, and Initialize and UpdateScene forward to that controller. Every
 * other member (destroy, visibility, canvas group, fade) works on the controller's GameObject, so
 * Create must run before any of them or they dereference a null controller.
 */
namespace CaltaDex.AdvSystem
{
    using CaltaDex.UI;
    using DG.Tweening;
    using UnityEngine;

    /// <summary>
    /// タイトルシーン
    /// </summary>
    public class TitleSceneController : SceneBase
    {
        /// <summary>
        /// タイトルコントローラ
        /// </summary>
        private TitleController controller;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TitleSceneController()
        {
        }


        //==================================================================
        #region implements

        /// <summary>
        /// 生成
        /// </summary>
        public override void Create()
        {
            // The controller is attached under the canvas object from the CanvasManager, and its
            // result is kept because every later override reaches the UI through it.
            this.controller = UIManager.Create<CaltaDex.UI.TitleController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "TitleController", string.Empty, false);

            // スプライトの設定
            var loadSprites = new LoadSprites();
            loadSprites.TitleSceneSprites();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Initialize()
        {
            this.controller.Initialize();
        }

        /// <summary>
        /// 更新
        /// </summary>
        public override void UpdateScene()
        {
            this.controller.UpdateScene();
        }

        /// <summary>
        /// 破棄
        /// </summary>
        public override void Destroy()
        {
            // Destroying the GameObject removes the whole title UI, but the field keeps its
            // reference, so no other member should be called after this.
            GameObject.Destroy(this.controller.gameObject);
        }

        /// <summary>
        /// キャンバスグループの取得
        /// </summary>
        /// <returns>キャンバスグループ</returns>
        public override CanvasGroup GetCanvasGroup()
        {
            // Looked up on each call rather than cached, so it returns whatever CanvasGroup is on
            // the controller at that moment.
            return this.controller.GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// フェード
        /// </summary>
        /// <param name="endValue">終了値</param>
        /// <param name="duration">時間</param>
        /// <returns>トゥイーン</returns>
        public override Tweener Fade(float endValue, float duration)
        {
            var canvasGroup = this.controller.GetComponent<CanvasGroup>();
            // The exact values 1 and 0 first snap alpha to the opposite end, so a fade-in always
            // starts fully transparent and a fade-out fully opaque; any other endValue tweens from
            // the current alpha.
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

        /// <summary>
        /// 表示非表示
        /// </summary>
        /// <param name="flag">表示ならtrue</param>
        public override void SetActive(bool flag)
        {
            this.controller.gameObject.SetActive(flag);
        }

        /// <summary>
        /// 表示非表示の取得
        /// </summary>
        /// <returns>表示中ならtrue</returns>
        public override bool GetActive()
        {
            return this.controller.gameObject.activeSelf;
        }
        #endregion
    }
}
