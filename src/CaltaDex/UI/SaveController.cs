/*
 * Drives the save side of the save/load screen on top of SaveLoadBase. Initialize builds the page
 * views and wires each panel's click, swap, delete and lock events, and it force-locks quick and
 * auto save views. A panel click either finishes a pending swap or opens an optional confirmation
 * dialog. Saving writes the file, refreshes the matching panel in the sibling LoadController, and
 * then waits for the dialog and the save notice to close. When configured, it finally returns from
 * the sub-scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CaltaDex.AdvSystem;
using CaltaDex.System;

namespace CaltaDex.UI
{
    /// <summary>
    /// Unity runs this component's callbacks before those of scripts at the default order of 0.
    /// </summary>
    [UnityEngine.DefaultExecutionOrder(-1)]
    public class SaveController : SaveLoadBase
    {
        public SaveController()
        {
        }

        public override void Initialize()
        {
            List<FilePanelViewController> filePanelViewList = CommonInitialize();
            foreach (FilePanelViewController viewController in filePanelViewList)
            {
                for (int i = 0; i < viewController.FilePanelList.Count; i++)
                {
                    // Copies the loop index for each iteration. A lambda capturing `i` directly
                    // would share the one loop variable and see its final value.
                    var byteNo = i;
                    FilePanelController filePanel = viewController.GetFilePanel(i);
                    filePanel.onPanelClick.AddListener(() => { Panel_Click(byteNo, filePanel); });
                    filePanel.onChangeClick.AddListener(() => { Change_Click(byteNo, filePanel); });
                    filePanel.onDeleteClick.AddListener(() => { Delete_Click(byteNo, filePanel); });
                    filePanel.onLockClick.AddListener(() => { Lock_Click(byteNo, filePanel); });
                }

                // Only the first panel's type is checked. If it is quick or auto save, every panel
                // in that view is locked so it cannot be saved over from this screen.
                if (viewController.FilePanelList[0].filePanelType == FilePanelController.FilePanelType.QuickSave ||
                    viewController.FilePanelList[0].filePanelType == FilePanelController.FilePanelType.AutoSave)
                {
                    foreach (FilePanelController filePanelController in viewController.FilePanelList)
                    {
                        filePanelController.ForcePanelLock();
                    }
                }
            }

            Show();
        }

        private void Panel_Click(int value, FilePanelController filePanel)
        {
            // Locked panels and clicks made while StatusManager reports a non-user action are
            // ignored.
            if (filePanel.filePanelStatus == FilePanelController.FilePanelStatus.Lock)
            {
                return;
            }

            if (StatusManager.isNotUserAction)
            {
                return;
            }

            // In Change mode, a click on a second panel ends the swap that Change_Click began. It
            // clears the selection, swaps the two files, re-enables buttons, recomputes the new
            // icon and returns to Normal mode.
            if (fileMode == FilePanelMode.Change)
            {
                StatusManager.isSaveDataSwapFlag = false;
                currentSelectFile.SetFilePanelStatus(FilePanelController.FilePanelStatus.Normal);
                SwapFilePanelData(currentSelectFile, filePanel);
                currentSelectFile = null;
                UpdateFilePanel(true);
                UpdateNewIcon();
                fileMode = FilePanelMode.Normal;
                return;
            }

            if (fileMode == FilePanelMode.Normal)
            {
                ShowSaveDialog(filePanel);
                return;
            }
        }

        private void ShowSaveDialog(FilePanelController panel)
        {
            string message = String.Empty;
            // Picks the dialog key. An occupied slot asks for overwrite confirmation; an empty one
            // asks for a plain save confirmation.
            if (panel.IsExistSaveData())
            {
                message = "OverwriteSaveButton_Click";
            }
            else
            {
                message = "SaveButton_Click";
            }

            // With dialogs turned off in the user config, the save runs immediately. Otherwise it
            // waits for the Yes button.
            if (UserSaveData.UserConfig.System.isShowDialog)
            {
                GameManager.Instance.DialogManager.Create(message);
                GameManager.Instance.DialogManager.SetYesButtonEvent(() =>
                {
                    // Records the page that was shown. Lock_Click later passes this value to
                    // UserSaveData.SetParam.
                    StatusManager.isSaveLoadCurrentPageNum = currentPage;
                    SaveAfter_Action(panel);
                });
            }
            else
            {
                StatusManager.isSaveLoadCurrentPageNum = currentPage;
                SaveAfter_Action(panel);
            }
        }

        private void SaveAfter_Action(FilePanelController filePanel)
        {
            SaveFileData(filePanel);

            // Looks up the LoadController among the parent's children, including inactive ones, so
            // the load view can be refreshed while it is hidden.
            LoadController loadController =
                transform.parent.GetComponentInChildren<LoadController>(true);
            var loadFilePanelViewController = loadController.GetFilePanelViewList();
            foreach (FilePanelViewController commonViewCon in loadFilePanelViewController)
            {
                // Panels are matched by id across all load views. Only the first match is
                // refreshed, with its reload flag set, and then the search stops.
                var commonFilePanel = commonViewCon.FilePanelList.Find(x => x.id == filePanel.id);
                if (commonFilePanel != null)
                {
                    commonFilePanel.SetSaveDataParam(commonFilePanel.id, commonFilePanel.filePanelType, true);
                    break;
                }
            }

            StartCoroutine(Coroutine_Wait());
        }

        private IEnumerator Coroutine_Wait()
        {
            // Waits for the confirmation dialog, if one exists, to close before showing the save
            // notice. This keeps the two from overlapping.
            if (GameManager.Instance.DialogManager.IsCreateDialog())
            {
                yield return new UnityEngine.WaitUntil(() => GameManager.Instance.DialogManager.IsClose());
            }

            GameManager.Instance.DialogManager.NoticeCreate("SaveNotice");
            if (GameManager.Instance.DialogManager.IsCreateNotice())
            {
                yield return new UnityEngine.WaitUntil(() => GameManager.Instance.DialogManager.IsNoticeCloce());
            }

            // The return only happens when the user config asks for it and the screen is open as a
            // sub-scene. If the game display flag is off, the adventure message window's UI object
            // is reactivated first and marked as shown.
            if (UserSaveData.UserConfig.System.isSaveEndReturn && SceneManager.Instance.isSubScene)
            {
                if (!StatusManager.isGameDisplay)
                {
                    var advSceneControllerObj = UnityEngine.GameObject.Find("AdventureSceneController");
                    if (advSceneControllerObj == null)
                    {
                        yield return null;
                    }

                    UnityEngine.Transform uiObject = advSceneControllerObj.transform.Find("MessageWindowObject").Find("UIObject");
                    uiObject.gameObject.SetActive(true);
                    StatusManager.isShowMessageWindow = true;
                }

                SystemUtility.GetInstance().BackButton_Click(AdvSystem.SceneManager.FadeType.Black);
            }
        }

        /// <summary>
        /// Writes the panel's data, then recomputes which panel shows the new icon, then persists
        /// the user config.
        /// </summary>
        private void SaveFileData(FilePanelController panel)
        {
            panel.SaveToData();
            UpdateNewIcon();
            Save_UserSaveDataLock();
        }
    }
}
