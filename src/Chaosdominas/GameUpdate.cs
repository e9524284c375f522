/*
 * Runs the shared per-frame work of every scene. It updates the cursor-hide logic when the user
 * config asks for it, handles right-click "go back", and forces a garbage collection every 30
 * frames. ReturnScene first bails out under a chain of global status flags: a fade, a wait,
 * blocked input, a non-script dialog, the popup menu or the backlog. Only then does it read the
 * right mouse button. The help screen is handled separately ahead of the generic branch.
 */
using UnityEngine;
using CaltaDex;
using CaltaDex.System;
using CaltaDex.UI;
using CaltaDex.AdvSystem;

namespace Chaosdominas
{
    /// <summary>
    /// 毎フレームの共通更新処理
    /// </summary>
    public class GameUpdate : MonoBehaviour
    {
        /// <summary>
        /// Update
        /// </summary>
        void Update()
        {
            // The config can still be null before the user save data has loaded, so the cursor
            // check is skipped until then.
            if (UserSaveData.UserConfig != null)
            {
                if (UserSaveData.UserConfig.System.isCursorHide)
                {
                    GameManager.Instance.MouseCursorManager.Update();
                }
            }

            ReturnScene();

            // Runs on frames 30, 60, 90 and so on, which is twice a second at 60 fps.
            if (Time.frameCount % 30 == 0)
            {
                System.GC.Collect();
            }
        }

        private void ReturnScene()
        {
            //シーン切り替え中は処理なし
            if (SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.IsFading)
            {
                return;
            }
            //ウェイト中(選択肢表示中)は処理なし
            if (StatusManager.isWaiting)
            {
                return;
            }
            if (StatusManager.isNotUserAction)
            {
                return;
            }
            // A dialog opened by the script itself does not block; only other dialogs do.
            if (StatusManager.isShowDialog && !StatusManager.isScriptShowDialog)
            {
                return;
            }
            if (StatusManager.isShowPopupmenu)
            {
                return;
            }
            if (StatusManager.isShowBacklog)
            {
                return;
            }

            // This check returns, so the generic right-click branch below does not run in the
            // same frame.
            if (StatusManager.isShowHelp && Input.GetMouseButtonDown(1))
            {
                // Presses the help screen's back button first, with -1 as its second argument,
                // then leaves the scene with a cross fade.
                HelpController helpController = GameObject.Find("HelpSceneController").GetComponent<HelpController>();
                helpController.ButtonClick("help_btn_back", -1);
                SystemUtility.GetInstance().BackButton_Click(CaltaDex.AdvSystem.SceneManager.FadeType.Cross);
                return;
            }

            //右クリックシーン戻り
            if (Input.GetMouseButtonDown(1))
            {
                // In the game display, a right click only goes back while the flag allows it. The
                // flag is then cleared, so one enable permits one back.
                if (StatusManager.isGameDisplay)
                {
                    //右クリック可能状態の時
                    if (StatusManager.isRightClickReturnScene)
                    {
                        SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Cross);
                        StatusManager.isRightClickReturnScene = false;
                    }
                }
                else if (StatusManager.isRightClickReturnScene)
                {
                    // The flag is cleared before going back, so repeated right clicks in later
                    // frames do nothing until something sets it again.
                    StatusManager.isRightClickReturnScene = false;

                    if (StatusManager.isShowBacklog || StatusManager.isShowPopupmenu)
                    {
                        if (StatusManager.isShowPopupmenu)
                        {
                            StatusManager.isShowPopupmenu = false;
                        }
                        else if (StatusManager.isShowBacklog)
                        {
                            StatusManager.isShowBacklog = false;
                        }

                        SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
                    }
                    else
                    {
                        SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Cross);
                    }
                }
            }
        }
    }
}
