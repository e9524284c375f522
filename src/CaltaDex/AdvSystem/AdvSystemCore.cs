using UnityEngine;
using CaltaDex.System;

namespace CaltaDex.AdvSystem
{
    /// <summary>
    /// アドベンチャーゲームのシステム
    /// Holds the scenario parser and the main camera; starts a scenario file at a label or resumes a
    /// save, and moves the script on.
    /// </summary>
    public class AdvSystemCore
    {
        /// <summary>
        /// メインカメラ
        /// </summary>
        public Camera mainCamera;

        /// <summary>
        /// スクリプトパーサー
        /// </summary>
        public ScriptParser ScriptParser { get; private set; }

        /// <summary>
        /// シーンにスクリプトパーサーを生成する
        /// The parser goes on the GameViewController object, beside the scene's wait component, so it
        /// is built again when the scene is loaded again.
        /// </summary>
        public void Init()
        {
            this.ScriptParser = GameObject.Find("GameViewController").AddComponent<ScriptParser>();
            this.ScriptParser.Init();

            GetMainCamera();
        }

        /// <summary>
        /// シーンのメインカメラを取得する
        /// </summary>
        public void GetMainCamera()
        {
            this.mainCamera = Camera.main;
        }

        /// <summary>
        /// メインカメラの表示切替
        /// </summary>
        public void SetMainCameraActive(bool isActive)
        {
            this.mainCamera.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// キャンバスの描画設定
        /// While the adventure screen is up the main canvas renders through the main camera, as the
        /// dungeon canvases do; otherwise it is an overlay.
        /// </summary>
        public void SetCanvasInfo(bool isCameraRender)
        {
            Canvas canvas = GameManager.Instance.CanvasManager.GetCanvas();
            if (isCameraRender)
            {
                canvas.renderMode = RenderMode.ScreenSpaceCamera;
                canvas.worldCamera = this.mainCamera;
            }
            else
            {
                canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            }
        }

        /// <summary>
        /// シナリオファイルを読み込む
        /// With id -1 the file is read from the label, or from its top when the label is empty. Otherwise
        /// the save of that type and id is read and the script resumes after its last message, in the
        /// file the save names (start.snr if the save cannot be read).
        /// </summary>
        public void LoadScenarioFile(string fileName, string label, string saveType = "", int id = -1, bool isProgress = false)
        {
            BaseScriptStatus baseScriptStatus = this.ScriptParser.GetComponent<BaseScriptStatus>();
            baseScriptStatus.SetStatus(saveType, id);
            if (id != -1)
            {
                fileName = baseScriptStatus.FileName;
            }

            // A jump from the debug screen goes back there when the script leaves the file.
            this.ScriptParser.debugModeFlag = StatusManager.isDebugScriptJump;
            this.ScriptParser.ReadScript(fileName, label);

            if (isProgress)
            {
                ScriptProgress();
            }
        }

        /// <summary>
        /// スクリプトを次の表示まで進める
        /// </summary>
        public void ScriptProgress()
        {
            this.ScriptParser.DispatchScript();
        }

        /// <summary>
        /// 選択肢・ダイアログで選ばれたラベルへジャンプする
        /// </summary>
        public void ScriptJump(string fileName, string label)
        {
            this.ScriptParser.GoAnotherSCR(fileName, label);
        }

        /// <summary>
        /// セーブデータからコマンドクラスを復元する
        /// </summary>
        public void ResetCommndClassList(PackSaveData packSaveData)
        {
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ResetSaveData(packSaveData);
        }

        /// <summary>
        /// システム動作をリセットする
        /// The waits that held the script died with the old scene, so their flags are cleared for the
        /// script to move on again.
        /// </summary>
        public void ResetAdvSystemCore()
        {
            StatusManager.isNextOrder = true;
            StatusManager.isClickNextOrder = true;
            StatusManager.isScriptWait = false;
            StatusManager.isMessageShowing = false;
            StatusManager.UserActionWait = WaitScriptController.UserActionWaitType.None;
        }
    }
}
