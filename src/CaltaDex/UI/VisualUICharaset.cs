/*
 * Gives one chara set's gallery, event and visual-count records from the shared LoadDatabase and
 * toggles the gallery's right-arrow visibility. The constructor caches the database and its
 * UiCharaSet, so the DataBaseHolder singleton must be loaded before this is built. GetVisualTitle
 * writes the group into uiCharaSet.charaSetValue, then LoadVisualScene reads that slot back to
 * decide the arrow. The three Get methods each filter one database list by a group value and keep
 * list order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CaltaDex.UI
{
    public class VisualUICharaSet
    {
        private LoadDatabase database;
        private UiCharaSet uiCharaSet;

        public VisualUICharaSet()
        {
            // Both references are read once here, so changes the holder makes to its LoadDataBase
            // afterwards are not seen by this instance.
            database = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase;
            uiCharaSet = database.UiCharaSet;
        }

        /// <summary>
        /// VisualScene扱い決定
        /// </summary>
        /// <param name="groupValue"></param>
        public void GetVisualTitle(int groupValue = 1)
        {
            // The mode is copied into a local, so switching it to Visual below does not write back
            // to uiCharaSet.charaSetMode.
            CharaSetMode charaSetMode = uiCharaSet.charaSetMode;
            if (charaSetMode == CharaSetMode.None)
            {
                charaSetMode = CharaSetMode.Visual;
                // Slot (int)CharaSetMode.Visual is set to 1 instead of groupValue, while slot 1 is
                // what gets passed on below.
                uiCharaSet.charaSetValue[(int)charaSetMode] = 1;
            }
            else
            {
                // For example, with a mode already set and groupValue 3, slot 1 becomes 3 and the
                // scene loads with (3, 3).
                uiCharaSet.charaSetValue[1] = groupValue;
            }

            LoadVisualScene(groupValue, uiCharaSet.charaSetValue[1]);
        }

        /// <summary>
        /// ビジュアルシーンのロード
        /// </summary>
        /// <param name="_groupValue"></param>
        /// <param name="_charaSetValue"></param>
        private void LoadVisualScene(int _groupValue, int _charaSetValue)
        {
            List<UiVisualCount> uvcs = database.LoadVisualCount;
            List<GalleryVisualList> glvs = database.LoadGalleryVisualList;

            for (int i = 0; i < uvcs.Count;i++)
            {
                UiVisualCount  uvc = uvcs[i];

                int minValue = 0;
                bool endloop = false;

                // Only count rows for this chara set whose countViewValue is -1 are considered.
                if (uvc.countCharaValue == _charaSetValue && uvc.countViewValue == -1)
                {
                    // The threshold is the panel's max times min value; with max 4 and min 2 it is
                    // 8, so the arrow shows once countAllValue reaches 9.
                    minValue = database.GetUigis("gallery_area_panel").uigismaxvalue * database.GetUigis("gallery_area_panel").uigisminvalue;

                    if (uvc.countAllValue > minValue)
                    {
                        for (int j = 0; j < glvs.Count;j++)
                        {
                            GalleryVisualList glv = (glvs[j]);

                            if (glv.galleryCharaValue==_groupValue)
                            {
                                if (endloop == true) 
                                {
                                    if(i>minValue)
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                        // Only sets the flag to true; nothing here sets it back to false.
                        database.GetUigis("gallery_btn_arrowright").uigisvisible = true;
                        endloop = true;
                    }
                }
            }
        }

        /// <summary>
        /// チャラセットごとのギャラリー情報を格納する配列の生成
        /// </summary>
        /// <param name="groupValue"></param>
        /// <returns></returns>
        public GalleryVisualList[] GetGalleryPanelData(int groupValue)
        {
            List<GalleryVisualList> gPDatas = new List<GalleryVisualList>();
            for (int  i = 0; i < database.LoadGalleryVisualList.Count; i++)
            {
                GalleryVisualList gPData = database.LoadGalleryVisualList[i];

                if (gPData.galleryCharaValue == groupValue)
                {

                    gPDatas.Add(gPData);

                }
            }
            return gPDatas.ToArray();
        }

        public UiEventList[] GetEventPanelData(int groupValue)
        {
            List<UiEventList> ePDatas = new List<UiEventList>();
            // The bound comes from GetUiEvent() while entries are read from LoadEventList, so that
            // list must hold at least as many entries.
            for (int i = 0; i < database.GetUiEvent().Length; i++)
            {
                UiEventList ePData = database.LoadEventList[i];
                if (ePData.eventCharaValue == groupValue)
                {
                    ePDatas.Add(ePData);
                }
            }
            return ePDatas.ToArray();
        }


        /// <summary>
        /// Returns an empty array when no count row matches the group.
        /// </summary>
        public UiVisualCount[] GetUiVisualCount(int groupValue)
        {
            List<UiVisualCount> vCDatas = new List<UiVisualCount>();
            for (int i = 0; i < database.LoadVisualCount.Count; i++)
            {
                UiVisualCount vCData = database.LoadVisualCount[i];
                if (vCData.countCharaValue == groupValue)
                {
                    vCDatas.Add(vCData);
                }
            }
            return vCDatas.ToArray();
        }
    }
}
