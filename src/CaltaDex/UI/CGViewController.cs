/*
 * Sets up the CG gallery screen's twenty thumbnail panels. SetupComponent finds
 * Panel/ThumbnailPanel0 to Panel/ThumbnailPanel19, sets each up with the same UI name and keeps
 * them in panelList, and Initialize later sets every panel up again with an empty name.
 */
using System.Collections.Generic;
using CaltaDex.System;
using UnityEngine;


namespace CaltaDex.UI
{
    /// <summary>
    /// CG(スチル) 鑑賞画面
    /// </summary>
    public class CGViewController : UIBaseObjectController
    {
        private const int PanelMax = 20;

        public List<GalleryPanelBase> panelList { get; private set; }


        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);

            panelList = new List<GalleryPanelBase>();
            for (int i = 0; i < CGViewController.PanelMax; i++)
            {
                string panelNo = i.ToString();

                //CGを表示するパネル
                // CGViewControllerを親にしてるパネルを直で見つけている為、子の子にあるパネルは取れない
                // CGViewController ⇒ Panel でパスを通しておく
                var panel = transform.Find("Panel/ThumbnailPanel" + panelNo).GetComponent<GalleryPanelBase>();
                panel.SetupComponent(imageUIName);
                panelList.Add(panel);
            }
        }

        /// <summary>
        /// panelList is created in SetupComponent, so that must run before this method.
        /// </summary>
        public void Initialize()
        {
            //文字の色によるボタン動かなくなるバグ修正のため
            foreach (var panel in panelList)
            {

                panel.SetupComponent("");
            }
        }
    }
}
