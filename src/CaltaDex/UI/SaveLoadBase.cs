/*
 * Shared logic for the save and load screens. CommonInitialize builds one FilePanelViewController
 * per page from database values and shows the remembered page with a vertical scale-in. Panel
 * events then drive swapping save files on disk, deleting them after any dialog closes, and
 * marking the newest normal save. ChangeViewPage mirrors another SaveLoadBase's page, locks and
 * data so the save and load screens stay in step. The page list, current page, selected panel and
 * mode are shared state that all these methods read and write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace CaltaDex.UI
{
    public class SaveLoadBase : MonoBehaviour
    {
        /// <summary>
        /// One entry per page, built by CommonInitialize. Most methods index it, so
        /// CommonInitialize must run before them.
        /// </summary>
        protected List<FilePanelViewController> filePanelViewList;
        /// <summary>
        /// The panel picked by Change_Click as the swap source. It is set back to null when the
        /// swap ends.
        /// </summary>
        protected FilePanelController currentSelectFile;
        /// <summary>
        /// Index into filePanelViewList of the page that is currently shown.
        /// </summary>
        protected int currentPage = 0;
        /// <summary>
        /// Total page count, equal to the normal page count plus the quick page count read from the
        /// database.
        /// </summary>
        public int PageNum = 0;
        private const float AnimationTime = 0.5f;
        /// <summary>
        /// Normal lets panel clicks save or load. Change means one panel is selected and the next
        /// click picks the panel to swap with.
        /// </summary>
        protected FilePanelMode fileMode = FilePanelMode.Normal;

        protected enum FilePanelMode
        {
            Normal,
            Change
        }

        public SaveLoadBase()
        {
        }

        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Lock states are persisted only if the object is still active when it is destroyed. The
        /// cast to object checks for a true null reference and skips Unity's overloaded equality
        /// operator. When AudioManager is absent, sound effects are not unpaused.
        /// </summary>
        private void OnDestroy()
        {
            if (gameObject.activeSelf)
            {
                Save_UserSaveDataLock();
            }

            if (filePanelViewList != null)
            {
                filePanelViewList.Clear();
                filePanelViewList = null;
            }

            currentSelectFile = null;
            if ((object)AudioManager.Instance == null)
            {
                return;
            }

            AudioManager.Instance.UnPauseAllSE();
        }

        /// <summary>
        /// Builds the pages in order: normal pages come first and quick pages last. For example,
        /// normalCount 3 and quickCount 1 give PageNum 4. Pages 0 to 2 become NormalSave views with
        /// indices 0 to 2. At num 3, which equals 4 - 1, the flag turns on and stays on, so page 3
        /// becomes QuickSave with index 0.
        /// </summary>
        protected List<FilePanelViewController> CommonInitialize()
        {
            filePanelViewList = new List<FilePanelViewController>();

            DataBaseHolder dataHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;

            var isNormalSave = false;
            int nQuickCount = 0;
            string objectName = String.Empty;
            FilePanelController.FilePanelType type;
            UiDataSourse uigis = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("sl_area_saveloadvalue");
            UiDataSourse uigis2 = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("sl_area_qsaveloadvalue");
            int normalCount = uigis.uigisinitialvalue;
            int quickCount = uigis2.uigisinitialvalue;
            PageNum = normalCount + quickCount;
            {
                for (int num = 0; num < PageNum; num++)
                {
                    int i = num;
                    if (i == PageNum - quickCount)
                    {
                        isNormalSave = true;
                    }

                    if (isNormalSave)
                    {
                        i = nQuickCount;
                        nQuickCount++;
                        type = FilePanelController.FilePanelType.QuickSave;
                    }
                    else
                    {
                        type = FilePanelController.FilePanelType.NormalSave;
                    }

                    // The prefab name comes from the type. For example, NormalSave becomes
                    // "NormalSavePanelView".
                    objectName = type.ToString() + "PanelView";
                    FilePanelViewController viewController =
                        UIManager.Create<FilePanelViewController>(gameObject, objectName);

                    viewController.Initialize(i, type);

                    // Every view gets the same position, cell size and spacing from the
                    // "sl_area_saveplate" record. Its two spacing components come from the max and
                    // min value fields.
                    viewController.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(
                        dataHolder.GetUigis("sl_area_saveplate").uigisdispX,
                        dataHolder.GetUigis("sl_area_saveplate").uigisdispY,
                        dataHolder.GetUigis("sl_area_saveplate").uigisinitialZ);

                    UnityEngine.UI.GridLayoutGroup gridLayoutGroup = viewController.GetComponent<UnityEngine.UI.GridLayoutGroup>();
                    gridLayoutGroup.cellSize = new Vector2(dataHolder.GetUigis("sl_area_saveplate").uigisareawidth,
                        dataHolder.GetUigis("sl_area_saveplate").uigisareaheight);
                    gridLayoutGroup.spacing = new Vector2(
                        dataHolder.GetUigis("sl_area_saveplate").uigismaxvalue,
                        dataHolder.GetUigis("sl_area_saveplate").uigisminvalue);
                    filePanelViewList.Add(viewController);

                    // All views start hidden, and only the current page is reactivated below.
                    viewController.gameObject.SetActive(false);
                }
            }

            // Restores the last page shown from user save data. The value must be below PageNum or
            // the indexing below fails.
            currentPage = UserSaveData.SaveLoadCurrentPageNum;
            StatusManager.isSaveLoadCurrentPageNum = UserSaveData.SaveLoadCurrentPageNum;

            // Loads save data only into the panels of the visible page.
            for (int i = 0; i < filePanelViewList[currentPage].FilePanelList.Count; i++)
            {
                FilePanelController panel = filePanelViewList[currentPage].FilePanelList[i];
                panel.SetSaveDataParam(panel.id, panel.filePanelType);
            }

            filePanelViewList[currentPage].gameObject.SetActive(true);
            // Collapses the page to zero height so that Show can scale it open.
            filePanelViewList[currentPage].GetComponent<RectTransform>().localScale = new Vector3(1, 0, 1);
            foreach (var filePanelView in filePanelViewList)
            {
                filePanelView.SetPosition(Vector3.zero);
            }
            Show();
            return filePanelViewList;
        }

        protected void Show()
        {
            filePanelViewList[currentPage].GetComponent<RectTransform>().DOScaleY(1, AnimationTime);
        }

        /// <summary>
        /// Returns the index of the page that holds the normal save file with the latest last-write
        /// time. Quick and auto panels are skipped. Only files that ReadAndDecript accepts are
        /// counted. A new DateTime is DateTime.MinValue, so any real file wins. If nothing
        /// qualifies, the result is page 0.
        /// </summary>
        private int CheckNewIconPage()
        {
            PackSaveData packSaveData = null;
            DateTime newDate = new DateTime();
            string fileName = String.Empty;
            int page = 0;
            for (int i = 0; i < filePanelViewList.Count; i++)
            {
                for (int j = 0; j < filePanelViewList[i].FilePanelList.Count; j++)
                {
                    FilePanelController panel = filePanelViewList[i].FilePanelList[j];
                    switch (panel.filePanelType)
                    {
                        case FilePanelController.FilePanelType.QuickSave:
                            continue;
                        case FilePanelController.FilePanelType.AutoSave:
                            continue;
                        case FilePanelController.FilePanelType.NormalSave:
                            fileName = SaveUtility.RenameSaveFileName("Save", panel.id.ToString());
                            break;
                    }

                    DataEncrypt encript = new DataEncrypt();
                    if (encript.ReadAndDecript<PackSaveData>(fileName, out packSaveData))
                    {
                        DateTime fileDate1 = File.GetLastWriteTime(SaveUtility.SaveDataPath + fileName);
                        int result = fileDate1.CompareTo(newDate);
                        if (result > 0)
                        {
                            newDate = fileDate1;
                            page = i;
                        }
                    }
                }
            }

            return page;
        }

        /// <summary>
        /// File names use the id padded to three digits; for example, id 7 gives "Save007.dat".
        /// When both files exist, they are exchanged through tmp.dat in three moves. Otherwise the
        /// source is moved onto the destination name, which needs the source file to exist. The
        /// command-side save data is then told about the move. Both panels are marked for reload
        /// and repopulated.
        /// </summary>
        protected void SwapFilePanelData(FilePanelController srcPanel, FilePanelController dstPanel)
        {
            string dir = SaveUtility.SaveDataPath;
            string saveFileSrcPath = dir + "Save" + srcPanel.id.ToString().PadLeft(3, '0') + ".dat";
            string saveFileDstPath = dir + "Save" + dstPanel.id.ToString().PadLeft(3, '0') + ".dat";
            string tmpFilePath = String.Empty;
            if (File.Exists(saveFileSrcPath) && File.Exists(saveFileDstPath))
            {
                tmpFilePath = dir + "tmp.dat";
                File.Move(saveFileSrcPath, tmpFilePath);
                File.Move(saveFileDstPath, saveFileSrcPath);
                File.Move(tmpFilePath, saveFileDstPath);
                SystemUtility.GetInstance().DeleteFile(tmpFilePath);
            }
            else
            {
                File.Move(saveFileSrcPath, saveFileDstPath);
            }
            
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad
                .SetMoveSaveData(srcPanel.id, dstPanel.id, dstPanel.pageNum);

            
            srcPanel.isLoad = false;
            dstPanel.isLoad = false;
            
            srcPanel.SetSaveDataParam(srcPanel.id, srcPanel.filePanelType);
            dstPanel.SetSaveDataParam(dstPanel.id, dstPanel.filePanelType);
        }

        /// <summary>
        /// Only acts in Change mode. Every panel on every page is told whether its buttons are
        /// enabled: false while picking a swap target and true when the swap is done.
        /// </summary>
        protected void UpdateFilePanel(bool isEnableButton)
        {
            if (fileMode == FilePanelMode.Change)
            {
                foreach (FilePanelViewController viewController in filePanelViewList)
                foreach (FilePanelController panel in viewController.FilePanelList)
                {
                    panel.UpdateFileSwapMode(isEnableButton);
                }
            }
        }

        /// <summary>
        /// Ends a swap without performing it. It gives the selected panel the given status,
        /// re-enables buttons and returns to Normal mode. currentSelectFile must be non-null.
        /// </summary>
        public void SetPanelNormalMode(FilePanelController.FilePanelStatus filePanelStatus)
        {
            currentSelectFile.SetFilePanelStatus(filePanelStatus);
            currentSelectFile = null;
            UpdateFilePanel(true);
            fileMode = FilePanelMode.Normal;
        }

        /// <summary>
        /// Hides the new icon on every panel that has data. Panels whose name contains "Quick" are
        /// checked for quick save data, and the rest for normal save data. It then keeps the panel
        /// with the latest dateTime; on equal times the first one found stays. The icon is shown
        /// only when the winner is not a quick panel, so a newest quick save leaves no icon
        /// anywhere.
        /// </summary>
        public void UpdateNewIcon()
        {
            FilePanelController newcon = null;
            foreach (FilePanelViewController con in filePanelViewList)
            {
                foreach (FilePanelController panel in con.FilePanelList)
                {
                    if (!panel.name.Contains("Quick"))
                    {
                        if (!panel.IsExistSaveData())
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (!panel.IsExistQuickSaveData())
                        {
                            continue;
                        }
                    }

                    panel.HideNewIcon();
                    if (newcon == null)
                    {
                        newcon = panel;
                    }
                    else
                    {
                        DateTime t = panel.dateTime;
                        int result = t.CompareTo(newcon.dateTime);
                        if (result > 0)
                        {
                            newcon = panel;
                        }
                    }
                }
            }

            if (newcon && !newcon.name.Contains("Quick"))
            {
                newcon.ShowNewIcon();
            }
        }

        public int GetCurrentPage()
        {
            return currentPage;
        }

        /// <summary>
        /// Makes this screen active and hides src. It jumps to src's page, then copies each panel's
        /// lock toggle, status and changed data from src's current page into this one. Both screens
        /// must have the same number of panels per page.
        /// </summary>
        public void ChangeViewPage(SaveLoadBase src)
        {
            var srcName = name;
            gameObject.SetActive(true);
            src.gameObject.SetActive(false);
            
            ChangePage(src.GetCurrentPage());

            foreach (var viewController in filePanelViewList)
            {
                for (int i = 0; i < viewController.FilePanelList.Count; i++)
                {
                    FilePanelController srcPanel = src.GetFilePanelViewList()[src.currentPage].FilePanelList[i];
                    FilePanelController panel = filePanelViewList[currentPage].FilePanelList[i];
                    if (srcPanel.filePanelStatus == FilePanelController.FilePanelStatus.Lock)
                    {
                        panel.DataLock.ToggleComponent.isOn = true;
                    }

                    // A panel is reloaded when src has data that this panel lacks, or when their
                    // timestamps differ.
                    if (srcPanel.isData && !panel.isData)
                    {
                        panel.isLoad = false;
                        panel.SetSaveDataParam(panel.id, srcPanel.filePanelType);
                    }

                    if (srcPanel.dateTime != panel.dateTime)
                    {
                        panel.isLoad = false;
                        panel.SetSaveDataParam(panel.id, srcPanel.filePanelType);
                    }

                    panel.SetFilePanelStatus(srcPanel.filePanelStatus);
                }
            }

            UpdateNewIcon();
        }

        /// <summary>
        /// Hides the old page and shows page value, which must be a valid index. A panel without
        /// loaded data that has a file on disk is marked for reload, as is any panel whose time
        /// differs from the src panels. Each panel on the page is then repopulated. currentPage is
        /// updated last, so the hide call above still uses the old index.
        /// </summary>
        public void ChangePage(int value, SaveLoadBase src = null)
        {
            filePanelViewList[currentPage].gameObject.SetActive(false);
            filePanelViewList[value].gameObject.SetActive(true);
            foreach (var panel in filePanelViewList[value].FilePanelList)
            {
                if (!panel.isData)
                {
                    if (panel.IsExistQuickSaveData() || panel.IsExistSaveData())
                    {
                        panel.isLoad = false;
                    }
                }

                if (src != null)
                {
                    for (int i = 0; i < filePanelViewList[value].FilePanelList.Count; i++)
                    {
                        FilePanelController srcPanel = src.GetFilePanelViewList()[src.currentPage].FilePanelList[i];

                        if (srcPanel.dateTime != panel.dateTime)
                        {
                            panel.isLoad = false;
                        }
                    }
                }
                
                panel.SetSaveDataParam(panel.id,panel.filePanelType);
            }

            currentPage = value;
        }

        /// <summary>
        /// Starts a swap. The clicked panel becomes the source, the global swap flag is set and
        /// other panels' buttons are disabled. A second swap click while already in Change mode is
        /// ignored.
        /// </summary>
        protected void Change_Click(int value, FilePanelController filePanel)
        {
            if (fileMode == FilePanelMode.Change)
            {
                return;
            }

            fileMode = FilePanelMode.Change;
            StatusManager.isSaveDataSwapFlag = true;
            currentSelectFile = filePanel;
            filePanel.SetFilePanelStatus(FilePanelController.FilePanelStatus.Change);
            UpdateFilePanel(false);
        }

        protected void Delete_Click(int value, FilePanelController filePanel)
        {
            GameObject parent = gameObject;
            Vector3 vec = new Vector3(0, 0, 0);
            ShowDeleteDialog(parent, filePanel, vec);
        }

        /// <summary>
        /// Both branches pass the current user config, the reading lines, the command-side save and
        /// gallery data, and the remembered page to UserSaveData.SetParam.
        /// </summary>
        protected void Lock_Click(int value, FilePanelController filePanel)
        {
            if (filePanel.filePanelStatus != FilePanelController.FilePanelStatus.Lock)
            {
                SetSaveLoadValue saveLoad = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad;
                SetGalleryVisualReading galleryVisualReading =
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading;
                SetGalleryEventReading galleryEventReading  =
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading;
                SetGalleryMusicReading galleryMusicReading =
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading;
                int pageNum = StatusManager.isSaveLoadCurrentPageNum;
                
                UserSaveData.SetParam(
                    UserSaveData.UserConfig,
                    UserSaveData.ReadingLines,
                    saveLoad,
                    galleryVisualReading,
                    galleryEventReading,
                    galleryMusicReading,
                    pageNum
                    );
            }
            else
            {
                SetSaveLoadValue saveLoad = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad;
                SetGalleryVisualReading galleryVisualReading =
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading;
                SetGalleryEventReading galleryEventReading  =
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading;
                SetGalleryMusicReading galleryMusicReading =
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading;
                int pageNum = StatusManager.isSaveLoadCurrentPageNum;
                
                UserSaveData.SetParam(
                    UserSaveData.UserConfig,
                    UserSaveData.ReadingLines,
                    saveLoad,
                    galleryVisualReading,
                    galleryEventReading,
                    galleryMusicReading,
                    pageNum
                );
            }
        }
        
        /// <summary>
        /// The parent and position arguments are not read here. Deletion runs straight away when
        /// dialogs are off, and otherwise from the Yes button.
        /// </summary>
        protected void ShowDeleteDialog(GameObject parent, FilePanelController panel, Vector3 pos)
        {
            if (UserSaveData.UserConfig.System.isShowDialog)
            {
                GameManager.Instance.DialogManager.Create("TrushButton_Click");
                GameManager.Instance.DialogManager.SetYesButtonEvent(() =>
                {
                    StartCoroutine(DeleteFileData(panel));
                });
            }
            else
            {
                StartCoroutine(DeleteFileData(panel));
            }
        }

        /// <summary>
        /// Polls once per frame until no dialog exists. After that it deletes the panel's data and
        /// the command-side save entry, and recomputes the new icon.
        /// </summary>
        protected IEnumerator DeleteFileData(FilePanelController panel)
        {
            while (true)
            {
                if (!GameManager.Instance.DialogManager.IsCreateDialog())
                {
                    panel.DeleteSaveData();
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad
                        .DeleteSaveData(panel.id);
                    UpdateNewIcon();
                    break;
                }

                yield return new WaitForEndOfFrame();
            }

            yield return null;
        }

        public List<FilePanelViewController> GetFilePanelViewList()
        {
            return filePanelViewList;
        }

        /// <summary>
        /// Builds a per-page list of panel lock flags, then writes the user config through
        /// SaveUtility. It needs filePanelViewList to be non-null.
        /// </summary>
        public void Save_UserSaveDataLock()
        {
            List<List<bool>> value = new List<List<bool>>();
            foreach (FilePanelViewController viewController in filePanelViewList)
            {
                List<bool> list = new List<bool>();
                for (int i = 0; i < viewController.FilePanelList.Count; i++)
                {
                    if (viewController.FilePanelList[i].filePanelStatus == FilePanelController.FilePanelStatus.Lock)
                    {
                        list.Add(true);
                    }
                    else
                    {
                        list.Add(false);
                    }
                }

                value.Add(list);
            }

            SaveUtility.Save_UserConfigData(UserSaveData.UserConfig);
        }
    }
}
