/*
 * Builds one page of save slots. Initialize reads the grid shape for the panel type from the
 * database and sets the GridLayoutGroup constraint count. It then creates and initializes one
 * FilePanelController for each slot, and a slot starts locked when its lock flag is set. The
 * panels are kept in creation order and can be reached by index, or by finding the one showing the
 * New icon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    public class FilePanelViewController : UIBaseObjectController
    {
        /// <summary>
        /// 中にFilePanelが生成されている
        /// </summary>
        private List<FilePanelController> filePanelList;
        /// <summary>
        /// 一ページ内のFilePanelの数
        /// </summary>
        private int FilePanelNum;

        public List<FilePanelController> FilePanelList { get { return filePanelList; } set { filePanelList = value; } }

        protected override void OnDestroy()
        {
            filePanelList.Clear();
            filePanelList = null;
        }

        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="pageindex">ページの番号</param>
        /// <param name="paneltype">パネルのタイプ</param>
        public void Initialize(int pageindex, FilePanelController.FilePanelType paneltype)
        {
            var retIndex = 0;

            // Only NormalSave and QuickSave read a layout entry. For example, a max of 3 and a min
            // of 2 give 6 panels per page and a constraint count of 3.
            int MaxValue = 0;
            int MinValue = 0;
            if(paneltype == FilePanelController.FilePanelType.NormalSave)
            {
                var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                UiDataSourse uiqsloadanddata = dataBaseHolder.GetUigis("sl_area_saveloadvalue");
                MaxValue = uiqsloadanddata.uigismaxvalue;
                MinValue = uiqsloadanddata.uigisminvalue;
                FilePanelNum = MaxValue * MinValue;
            }
            else if(paneltype == FilePanelController.FilePanelType.QuickSave)
            {
                var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                UiDataSourse uiqsloadanddata = dataBaseHolder.GetUigis("sl_area_qsaveloadvalue");
                MaxValue = uiqsloadanddata.uigismaxvalue;
                MinValue = uiqsloadanddata.uigisminvalue;
                FilePanelNum = MaxValue * MinValue;
            }           

            GridLayoutGroup gridLayoutGroup = GetComponent<GridLayoutGroup>();
            gridLayoutGroup.constraintCount = MaxValue;

            filePanelList = new List<FilePanelController>();
            for (int i = 0; i < FilePanelNum; i++)
            {
                //ロックフラグのチェック
                var fileStatus = FilePanelController.FilePanelStatus.Normal;
                // Slot indices are 1-based and run on across pages. With 6 panels per page, i = 0
                // on page 1 gives 7.
                retIndex = i + 1 + pageindex * FilePanelNum;
                if (GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad.CheckLockFlag(retIndex))
                {
                    fileStatus = FilePanelController.FilePanelStatus.Lock;
                }
                //filepanel name
                var gos = paneltype.ToString() + retIndex;
                var fileObj = UIManager.Create<FilePanelController>(this.gameObject, gos, "fileplate", false);
                fileObj.SetupComponent(string.Empty);
                fileObj.Initialize(retIndex, retIndex, pageindex, paneltype, fileStatus);
                fileObj.name = gos;
                filePanelList.Add(fileObj);
            }
        }

        /// <summary>
        /// New表示をしているFilePanelPanelの位置を返す
        /// </summary>
        /// <returns></returns>
        public int GetShowNewIconPanelValue()
        {
            // Returns the index of the first panel with the flag set. If none has it, Find returns
            // null and IndexOf returns -1.
            var FilePanel = filePanelList.Find(x => x.showNewIconFlag);
            int index = filePanelList.IndexOf(FilePanel);
            return index;
        }

        /// <summary>
        /// 指定した位置のFilePanelControllerを返す
        /// </summary>
        public FilePanelController GetFilePanel(int index)
        {
            // An index outside the list throws ArgumentOutOfRangeException.
            return filePanelList[index];
        }
    }
}
