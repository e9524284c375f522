/*
 * One thumbnail panel of a gallery screen. SetupComponent has to run first: it finds the child
 * button, image and count text and wires the hover and click handlers. One of the two SetPanelData
 * overloads then positions the thumbnail and styles the button from the UI database, adds cursor
 * and click sounds, and either disables the panel when it is locked or shows the thumbnail and its
 * count. A click puts the shared gallery state into Preview and marks the panel active. Other code
 * reads that flag with GetActive and clears it with SetActive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CaltaDex.System;
using CaltaDex;
using TMPro;
using DG.Tweening;
using CaltaDex.AdvSystem;
using UnityEngine.Events;

namespace CaltaDex.UI
{
    /// <summary>
    /// CGギャラリー管理
    /// </summary>
    public class GalleryPanelBase : UIBaseObjectController
    {
        protected ButtonController panelButton;
        protected ImageController screenShotImage;
        protected ImageController previewFrameImage;
        protected TextMeshProUGUI numberText;
        /// <summary>
        /// Set only by a click or by SetActive, and never cleared here automatically.
        /// </summary>
        private bool isActive;
        /// <summary>
        /// Directory passed to UISetupFromDB when the panel button's graphics are set up.
        /// </summary>
        private const string LastDirectoryName = "extra/";
        public UnityEvent onPanelClick = new UnityEvent();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GalleryPanelBase()
        {
            // isRelease starts false, so a panel counts as locked until SetPanelData says
            // otherwise.
            isRelease = false;
            GalleryNum = 0;
            ReleaseGallery = 0;
        }

        /// <summary>ギャラリー数</summary>
        public int GalleryNum { get; private set; }

        /// <summary>解放ギャラリー数</summary>
        public int ReleaseGallery { get; private set; }

        /// <summary>現在のギャラリーページ数</summary>
        public int CurrentGalleryPage { get; private set; }

        /// <summary>サムネイル画像名</summary>
        public string ThumbnailImage { get; private set; }

        /// <summary>ギャラリー解放フラグ</summary>
        public bool isRelease { get; private set; }
    
        /// <summary>
        /// コンポーネントのセットアップ
        /// </summary>
        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);

            // Every setup starts the panel back on page 0.
            ResetPanelPage();
            panelButton = FindChild(gameObject, "BackGround").GetComponent<ButtonController>();
            // An image that is already assigned is kept, so the first ImageController child is
            // only used as a fallback.
            if (screenShotImage == null)
            {
                screenShotImage = GetComponentInChildren<ImageController>();
            }
            numberText = transform.Find("NumberText").GetComponent<TextMeshProUGUI>();
            numberText.raycastTarget = false;
            // These two calls both move an object to index 0. The button ends up first, behind the
            // thumbnail, until hovering moves it up to index 1.
            screenShotImage.transform.SetSiblingIndex(0);
            PanelButton_Exit();
            // These handlers are added on every SetupComponent call, so calling it twice doubles
            // them.
            panelButton.onUp.AddListener(PanelButton_Click);
            panelButton.onExit.AddListener(PanelButton_Exit);
            panelButton.onEnter.AddListener(PanelButton_Enter);
        }

        /// <summary>
        /// 通常ボタン選択時のサウンドSE
        /// </summary>
        /// <param name="buttonUigisStr">Button uigis string.</param>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string keyString = buttonUigisStr;
            DataBaseHolder dbHolder = DataBaseHolder.Instance;
            UiDataSourse buttonData = dbHolder.GetUigis(keyString);
            // The cursor sound and the click sound share system SE slot 0, so whichever was set up
            // last is the one that plays.
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(buttonData.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// ボタンクリック時サウンドSE
        /// </summary>
        /// <param name="buttonUigisStr">Button uigis string.</param>
        private void ButtonClick(string buttonUigisStr)
        {
            string keyString = buttonUigisStr;
            DataBaseHolder dbHolder = DataBaseHolder.Instance;
            UiDataSourse buttonData = dbHolder.GetUigis(keyString);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(buttonData.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Panelのデータセットアップ
        /// </summary>
        /// <param name="thumbnailImage">Thumbnail images.</param>
        /// <param name="galleryMax">Gallery max.</param>
        public void SetPanelData(string[] thumbnailImage,int galleryReleaseNum, int galleryMax, bool _isRelease)
        {
            //サムネイル色設定
            string taskName = "gallery_area_thum_visual";

            // The path lookup only works in the CG gallery scene. In another scene Find returns
            // null and GetComponent fails.
            SystemCommonUI systemCommonUI = GameObject.Find("CGGalleryController/SystemCommonUI").GetComponent<SystemCommonUI>();

            //サムネイル画像UI設定
            double posX = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(taskName).uigisdispX;
            double posY = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(taskName).uigisdispY;
            double parentPosX = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(taskName +"_panel").uigisdispX;
            double parentPosY = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(taskName +"_panel").uigisdispY;
            // The thumbnail sits inside the panel, so its position is stored relative to the
            // panel. A thumbnail at (120, 80) on a panel at (100, 60) is placed at (20, 20).
            double posOffsetX = posX - parentPosX;
            double posOffsetY = posY - parentPosY;
            screenShotImage.SetPosition(posOffsetX, posOffsetY);

            //Panel
            DBUtility.GetInstance().UISetupFromDB(panelButton, LastDirectoryName, taskName + "_panel");
            panelButton.SetPosition(Vector2.zero);
            DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, panelButton, "gallery_area_thum_visual_panel");
            // The sound listeners pile up with every call, on top of those added in
            // SetupComponent.
            panelButton.onEnter.AddListener(() =>
            {
                NormalButtonSelect(taskName + "_panel");
            });
            panelButton.onUp.AddListener(() =>
            {
                ButtonClick(taskName + "_panel");
            });
            // This is set before the lock check, so a locked panel still reports the total count.
            GalleryNum = galleryMax;

            //解放されていない場合のみ
            this.isRelease = _isRelease;            
            // A locked panel returns here. ReleaseGallery and ThumbnailImage keep their earlier
            // values.
            if (!isRelease)
            {
                panelButton.SetInteractive(false);
                panelButton.enabled = false;
                screenShotImage.gameObject.SetActive(false);
                numberText.gameObject.SetActive(false);
                return;
            }

            ReleaseGallery = galleryReleaseNum;
            // Only the first name becomes the panel's thumbnail. An empty array throws here.
            ThumbnailImage = thumbnailImage[0];
            screenShotImage.ImageComponent = screenShotImage.GetComponent<Image>();
        
            for (int i = 0; i < thumbnailImage.Length; i++)
            {
                string jpgFilePath = Application.streamingAssetsPath + "/gis/thumbs/" + thumbnailImage[i] + ".png";
                string binImageFilePath = Application.streamingAssetsPath + "/gis.bin";
                global::System.IO.FileInfo pngThumbFileInfo = new global::System.IO.FileInfo(jpgFilePath);
                global::System.IO.FileInfo binAssetBundleInfo = new global::System.IO.FileInfo(binImageFilePath);
                // The early return happens only when both the shared gis.bin and this entry's PNG
                // are missing. If gis.bin exists, the loop never returns. When it does return, the
                // count text is set but the thumbnail image is not.
                if (!binAssetBundleInfo.Exists && !pngThumbFileInfo.Exists)
                {
                    DBUtility.GetInstance().UISetupFromDB(numberText, "gallery_area_gole");
                    numberText.text = galleryReleaseNum.ToString() + " / " + galleryMax.ToString();
                    SingletonMonoBehaviour<DebugTelop>.Instance.SetDebugTelop("サムネイル画像が足りません");
                    return;
                }
            }

            //CGから持ってくる
            //DB依存関係を打ち切る
            screenShotImage.SetupComponent("thumbs/" + thumbnailImage[0]);
        
            //残数
            DBUtility.GetInstance().UISetupFromDB(numberText, "gallery_area_gole");
            // For example, 3 released out of 10 shows "3 / 10".
            numberText.text = galleryReleaseNum.ToString() + " / " + galleryMax.ToString();
        }

        /// <summary>
        /// 特定パネルのデータセットアップ(GallerySceneから）
        /// </summary>
        public void SetPanelData(string thumbnailImage, bool isRelease)
        {
            //サムネイル色設定
            string taskName = "gallery_area_thum_event";

            // Same flow as the other overload, but for the scene gallery. It finds its help window
            // under a different root object.
            SystemCommonUI systemCommonUI = GameObject.Find("SceneGalleryController/SystemCommonUI").GetComponent<SystemCommonUI>();

            //サムネイル画像UI設定
            double posX = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(taskName).uigisdispX;
            double posY = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(taskName).uigisdispY;
            double parentPosX = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(taskName + "_panel").uigisdispX;
            double parentPosY = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(taskName + "_panel").uigisdispY;
            double posOffsetX = posX - parentPosX;
            double posOffsetY = posY - parentPosY;
            screenShotImage.SetPosition(posOffsetX, posOffsetY);

            //Panel
            DBUtility.GetInstance().UISetupFromDB(panelButton, LastDirectoryName, taskName + "_panel");
            panelButton.SetPosition(Vector2.zero);
            DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, panelButton, "gallery_area_thum_visual_panel");
            panelButton.onEnter.AddListener(() =>
            {
                NormalButtonSelect(taskName + "_panel");
            });
            panelButton.onUp.AddListener(() =>
            {
                ButtonClick(taskName + "_panel");
            });
            // This overload always describes a single item, so the count is 1, and 1 once
            // released.
            GalleryNum = 1;

            //解放されていない場合のみ
            this.isRelease = isRelease;
            if (!isRelease)
            {
                panelButton.SetInteractive(false);
                panelButton.enabled = false;
                screenShotImage.gameObject.SetActive(false);
                numberText.gameObject.SetActive(false);
                return;
            }
            ReleaseGallery = 1;
            screenShotImage.SetupComponent(thumbnailImage);
            // Naming the image after the thumbnail is what lets GetThumbnailImageName return it.
            // The other overload does not rename it.
            screenShotImage.name = thumbnailImage;
            // Single-item panels never show a count.
            numberText.gameObject.SetActive(false);
        }

        /// <summary>
        /// パネルボタンクリック後処理
        /// </summary>
        private void PanelButton_Click()
        {
            // Sets a static state, so every other gallery panel sees Preview as well.
            StatusManager.cgGalleryState = StatusManager.CGGalleryState.Preview;
            panelButton.transform.SetSiblingIndex(0);
            isActive = true;
        }

        public bool GetActive()
        {
            return isActive;
        }

        public void SetActive(bool bFlag)
        {
            isActive = bFlag;
        }

        /// <summary>
        /// パネルボタンエンター
        /// </summary>
        private void PanelButton_Enter()
        {
            // Moving to index 1 puts the button in front of the thumbnail, which was at index 1
            // after setup. It is moved back by Exit.
            panelButton.transform.SetSiblingIndex(1);
            Image panelImage = panelButton.GetComponent<Image>();
            panelImage.color = new Color(1, 1, 1, 1);
            // Hovering also makes this the EventSystem's selected object, so keyboard or pad
            // navigation starts from the hovered panel.
            EventSystem.current.SetSelectedGameObject(panelButton.gameObject);
        }

        /// <summary>
        /// パネルボタンExit
        /// </summary>
        private void PanelButton_Exit()
        {
            panelButton.transform.SetSiblingIndex(0);
        }

        /// <summary>
        /// パネルページを進める
        /// </summary>
        public void AddPanelPage()
        {
            // Nothing here caps the page number.
            CurrentGalleryPage++;
        }

        /// <summary>
        /// パネルページをリセット
        /// </summary>
        public void ResetPanelPage()
        {
            CurrentGalleryPage = 0;
        }

        /// <summary>
        /// サムネイル画像ファイル名取得
        /// </summary>
        public string GetThumbnailImageName()
        {
            // Returns the image GameObject's name, which only matches the thumbnail name after the
            // single-item SetPanelData.
            return screenShotImage.name;
        }
    }
}
