/*
 * Eagerly created singleton that owns the game's manager objects. Its properties stay null until
 * Init runs, and Init must run before anything reads them; GameViewController's first Start calls
 * it before loading save data that reaches WrapperManager. NextOrder and ClickNextOrder are the
 * input path into script progress, and StatusManager flags gate them. Depending on those flags, a
 * click reveals the message window, cancels a wait and advances, or completes an animation.
 */
using UnityEngine;
using CaltaDex.AdvSystem;

namespace CaltaDex
{
    public class GameManager
    {

        private static GameManager instance = new GameManager();

        // =======================================
        //
        // Propertys
        //
        // =======================================

        /// <summary>
        /// ゲーム全体の最上位システム
        /// </summary>
        public SystemCore SystemCore { get; private set; }

        /// <summary>
        /// アドベンチャーゲームのシステム
        /// </summary>
        public AdvSystemCore AdvSystemCore { get; private set; }

        /// <summary>
        /// キャンバスマネージャー
        /// </summary>
        public CanvasManager CanvasManager { get; private set; }

        /// <summary>
        /// セーブデータの読み書きを行うマネージャー
        /// </summary>
        public SaveDataManager SaveDataManager { get; private set; }

        /// <summary>
        /// ダイアログ管理
        /// </summary>
        public UI.DialogManager DialogManager { get; private set; }

        /// <summary>
        /// サウンドリソース管理
        /// </summary>
        public SoundResourceManager SoundResourceManager { get; private set; }

        /// <summary>
        /// マウスカーソル動作管理
        /// </summary>
        public MouseCursorManager MouseCursorManager { get; private set; }

        /// <summary>
        /// ダイアログ管理
        /// </summary>
        public CaltaDex.System.WrapperManager WrapperManager { get; private set; }

        /// <summary>
        /// パス管理
        /// </summary>
        public CaltaDex.System.RootPathManager RootPathManager { get; private set; }

        /// <summary>
        /// GameManagerのインスタンス
        /// </summary>
        public static GameManager Instance
        {
            get { return instance; }
        }

        // =======================================
        //
        // 初期化
        //
        // =======================================

        /// <summary>
        /// GameManager内にあるゲームで扱うクラスを生成
        /// </summary>
        public void Init()
        {
            this.SaveDataManager = new SaveDataManager();

            this.CanvasManager = new CanvasManager();

            // SoundResourceManager and SystemCore are components looked up on the canvas that
            // CanvasManager exposes, so CanvasManager has to be constructed before these lookups.
            this.SoundResourceManager = this.CanvasManager.GetCanvas().GetComponent<SoundResourceManager>();

            this.SystemCore = this.CanvasManager.GetCanvas().GetComponent<SystemCore>();

            this.AdvSystemCore = new AdvSystemCore();
            // AdvSystemCore.Init runs here once, and again on each later scene Start from
            // GameViewController.
            this.AdvSystemCore.Init();

            this.DialogManager = new UI.DialogManager();

            this.WrapperManager = new CaltaDex.System.WrapperManager();

            this.RootPathManager = new CaltaDex.System.RootPathManager();

            this.MouseCursorManager = new MouseCursorManager();
        }

        public void NextOrder()
        {
            // While a message is still being shown, an advance request is dropped rather than
            // queued.
            if (StatusManager.isMessageShowing == true)
                return;

            this.AdvSystemCore.ScriptProgress();
        }

        public void ClickNextOrder()
        {
            // The checks are ordered: a hidden message window only gets shown by this click, and
            // the later branches apply only once it is visible.
            if (StatusManager.isShowMessageWindow == false)
            {
                StatusManager.isShowMessageWindow = true;
            }
            else if (StatusManager.isClickNextOrder == true && StatusManager.isNextOrder == true)
            {
                // Any pending wait is cancelled first, then the script advances through NextOrder,
                // which still returns early if a message is showing.
                this.WrapperManager.WaitWrapper.WaitCancel();
                this.NextOrder();
                
            }
            else if (StatusManager.UserActionWait == System.WaitScriptController.UserActionWaitType.Click)
            {
                this.AdvSystemCore.ScriptParser.AnimationComplete();
            }
        }
    }
}
