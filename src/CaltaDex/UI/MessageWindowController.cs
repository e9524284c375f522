/*
 * Runs the message window of the script player. It builds the window's parts from the UI records
 * in DataBaseHolder, and each frame it keeps the speaker name plate, the wait icon and the
 * master-volume controls in step with global state. It shows or hides the window by fading or
 * setting the alpha of a CanvasGroup. SetupComponent must run first, because it fills windowUI,
 * panelButtonList, the slider and the collider that the other methods read. Face panel images come
 * from the script parser's body and face lists and go into pools of ImageController objects that
 * grow on demand. Volume and mute input writes UserSaveData's sound config and passes each change
 * on to AudioManager.
 */
using CaltaDex.System;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// Two kinds of visibility exist side by side. dispValue, together with the CanvasGroup alpha
    /// set by Show and the alpha methods, decides which branch Update runs. The active flag of
    /// UIObject, set by Open/CloseMessageWindow, is what GetMessageWindowState reports.
    /// </summary>
    public class MessageWindowController : UIBaseObjectController
    {
        /// <summary>
        /// Looked up by name in SetupComponent; Update looks it up again whenever it is null.
        /// </summary>
        private MessageWindowButton messageWindowButton;
        private GameObject UIObject;
        /// <summary>
        /// Button on the hover area that is sized to the text frame; its enter and exit events set
        /// isMouseOver.
        /// </summary>
        private ButtonController colider;
        private SliderController Slider;
        public HelpWindowText helptext;
        /// <summary>
        /// Set to true when the pointer enters the collider or OpenMessageWindow runs, and to false
        /// when the pointer leaves.
        /// </summary>
        public bool isMouseOver;
        public string nameFramText;
        /// <summary>
        /// Set to zero at setup, when Show opens the window, and when the pointer enters the
        /// collider.
        /// </summary>
        private int mouseWaitFrame;
        private MessageWindowUI windowUI;
        private const string LastDirectoryName = "adv/";
        private bool exitFlag;
        private CanvasGroup canvasGroup;
        /// <summary>
        /// After setup, index 0 holds the volume button and index 1 the mute button. The code
        /// always activates exactly one of the two, and MuteVolumeIconChange reads which one is
        /// active as the current mute state.
        /// </summary>
        private List<ButtonController> panelButtonList = new List<ButtonController>();
        private List<SliderController> panelSliderList = new List<SliderController>();
        /// <summary>
        /// Background, name frame, name plate and menu bar, collected during setup and cleared when
        /// the object is destroyed.
        /// </summary>
        private List<GameObject> fadeObject = new List<GameObject>();
        /// <summary>
        /// Fade tween from the most recent Show call, returned to callers by GetMyTween.
        /// </summary>
        private DG.Tweening.Tween fadeTween;
        private Coroutine waitIconCoroutine;
        /// <summary>
        /// Starts as Open, the enum's first member, until CloseAlphaMessageWindow at the end of
        /// SetupComponent sets Close.
        /// </summary>
        private DispValue dispValue;

        public MessageWindowController()
        {
            // An empty name makes the first SetMessageWindowData call hide the name frame.
            this.nameFramText = string.Empty;
        }

        /// <summary>
        /// Reads windowUI straight away, so SetupComponent must have run before the object is
        /// destroyed. The wait icon is destroyed explicitly because setup created it with
        /// Instantiate.
        /// </summary>
        protected override void OnDestroy()
        {
            this.fadeObject.Clear();
            this.fadeObject = null;
            UnityEngine.Object.Destroy(this.windowUI.waitIcon);
            this.windowUI = null;
            this.colider = null;
            this.UIObject = null;
            this.messageWindowButton = null;
            this.canvasGroup = null;
            // Only stops a coroutine that has been started; the handle is cleared so it is not
            // stopped a second time.
            if (this.waitIconCoroutine != null)
            {
                base.StopCoroutine(this.waitIconCoroutine);
                this.waitIconCoroutine = null;
            }
            this.fadeTween = null;
        }

        /// <summary>
        /// Builds every part of the window from UI records. The order matters: windowUI has to
        /// exist before SetMessageWindowOpacity and SetColider run, and canvasGroup has to be
        /// fetched before CloseAlphaMessageWindow writes its alpha. The method ends with the window
        /// closed and fully transparent.
        /// </summary>
        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
            // CloseAlphaMessageWindow at the end of setup uses this button, so it must be found
            // first.
            this.messageWindowButton = GameObject.Find("MessageWindowButton").GetComponent<MessageWindowButton>();
            this.UIObject = GameObject.Find("MessageWindowObject").transform.Find("UIObject").gameObject;
            this.mouseWaitFrame = 0;
            this.isMouseOver = false;
            // Resets the window's local position to the parent's origin and its scale to one.
            base.gameObject.transform.localPosition = new Vector3();
            base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            ImageController component = base.gameObject.transform.Find("Background").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(component, "adv/", "adv_text_frame");
            // The scan runs only while the list is empty, so calling setup again keeps the
            // existing entries instead of adding duplicates. It needs at least two
            // ButtonController children, because indices 0 and 1 are read right afterwards.
            if (this.panelButtonList.Count == 0)
            {
                foreach (Transform transform in base.transform)
                {
                    ButtonController item = transform.GetComponent<ButtonController>();
                    if (item != null)
                    {
                        this.panelButtonList.Add(item);
                    }
                }
            }
            this.SetSlider();
            // The cursor-sound listeners are attached to whichever buttons the scan put at indices
            // 0 and 1, before those slots are replaced below.
            ButtonController local1 = this.panelButtonList[0];
            UnityAction call = () => this.NormalButtonSelect("adv_btn_volume", false);
            local1.onEnter.AddListener(call);
            ButtonController local2 = this.panelButtonList[1];
            UnityAction action2 = () => this.NormalButtonSelect("adv_btn_volume_mute", false);
            local2.onEnter.AddListener(action2);
            // The slots are replaced with the children named VolumeButton and MuteButton. The
            // click listeners, help text, icon switching and SetEventPanelButton below all act on
            // these two buttons.
            this.panelButtonList[0] = base.gameObject.transform.Find("VolumeButton").GetComponent<ButtonController>();
            this.panelButtonList[1] = base.gameObject.transform.Find("MuteButton").GetComponent<ButtonController>();
            DBUtility.GetInstance().UISetupFromDB(this.panelButtonList[0], "menu/", "adv_btn_volume");
            DBUtility.GetInstance().UISetupFromDB(this.panelButtonList[1], "menu/", "adv_btn_volume_mute");
            this.Slider = base.gameObject.transform.Find("Adv_Volume").GetComponentInChildren<SliderController>();
            DBUtility.GetInstance().UISetupFromDB(this.Slider, "menu/", "adv_volume", null, null);
            SliderController local3 = this.Slider;
            UnityAction action3 = () => this.NormalButtonSelect("adv_volume_controlbar", false);
            local3.onEnter.AddListener(action3);
            // The slider must be assigned first, because EventVolumeSlider reads it right away.
            this.EventVolumeSlider();
            ButtonController local4 = this.panelButtonList[0];
            UnityAction action4 = () => this.ButtonClick("adv_btn_volume");
            local4.onUp.AddListener(action4);
            ButtonController local5 = this.panelButtonList[1];
            UnityAction action5 = () => this.ButtonClick("adv_btn_volume_mute");
            local5.onUp.AddListener(action5);
            // The starting icon follows the saved master-volume flag: the volume icon when sound
            // is on, the mute icon when it is off.
            if (UserSaveData.UserConfig.Sound.isMasterVol)
            {
                this.panelButtonList[1].SetActive(false);
                this.panelButtonList[0].SetActive(true);
            }
            else
            {
                this.panelButtonList[1].SetActive(true);
                this.panelButtonList[0].SetActive(false);
            }
            // The DB-configured background image found above is collected together with the three
            // named children.
            this.fadeObject.Add(component.gameObject);
            this.fadeObject.Add(base.transform.Find("NameFrame").gameObject);
            this.fadeObject.Add(base.transform.Find("NamePlate").gameObject);
            this.fadeObject.Add(base.transform.Find("MenuBar").gameObject);
            // Help text starts empty. Each control is then bound to its own help string from the
            // UI records, so hovering a control can show its text.
            this.helptext = base.transform.Find("HelpWindow").GetComponent<HelpWindowText>();
            this.helptext.SetupComponent(string.Empty);
            DBUtility.GetInstance().UISetupFromDB(this.helptext.GetComponentInChildren<ImageController>(), "menu/", "adv_bg_helparea");
            DBUtility.GetInstance().UISetupFromDB(this.helptext.helpWindowText, "adv_area_helptext");
            this.helptext.SetShowText(string.Empty);
            this.helptext.ExitText = string.Empty;
            string uigishelptext = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_btn_volume").uigishelptext;
            string str2 = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_btn_volume_mute").uigishelptext;
            string str3 = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_volume_controlbar").uigishelptext;
            this.helptext.SetEnterShowText(uigishelptext, this.panelButtonList[0]);
            this.helptext.SetEnterShowText(str2, this.panelButtonList[1]);
            this.helptext.SetEnterShowText(str3, this.Slider);
            ImageController component2 = base.transform.Find("MenuBar").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(component2, "menu/", "adv_bg_menu");
            ImageController controller = base.transform.Find("NameFrame").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(controller, "adv/", "adv_bg_nameframe");
            TextMeshProUGUI textProUgui = base.transform.Find("NamePlate").GetComponent<TextMeshProUGUI>();
            DBUtility.GetInstance().UISetupFromDB(textProUgui, "adv_area_name");
            // The WaitAnima anchor takes its position from the adv_area_waiticon record. The wait
            // icon prefab is instantiated under it and sits at the anchor's origin.
            UiDataSourse source = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_area_waiticon");
            Transform parent = base.transform.Find("WaitAnima");
            parent.GetComponent<RectTransform>().anchoredPosition3D = new Vector2((float) source.uigisdispX, (float) source.uigisdispY);
            GameObject prefab = Resources.Load<GameObject>("adv_icon_wait/adv_icon_wait");
            GameObject local8 = UnityEngine.Object.Instantiate<GameObject>(prefab);
            local8.transform.SetParent(parent);
            local8.GetComponent<RectTransform>().anchoredPosition3D = new Vector3();
            GameObject gameObject = base.transform.Find("CharacterIcon").gameObject;
            // Position and visibility of the face panel area come from the adv_area_facepanel
            // record.
            UiDataSourse source2 = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("adv_area_facepanel");
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float) source2.uigisdispX, (float) source2.uigisdispY, 0f);
            gameObject.SetActive(source2.uigisvisible);
            GameObject body = base.transform.Find("CharacterIcon/BodyParts").gameObject;
            GameObject face = base.transform.Find("CharacterIcon/FaceParts").gameObject;
            // Argument order is background, icon root, face root, body root, wait icon, name
            // frame, menu bar and name text, which matches the constructor.
            this.windowUI = new MessageWindowUI(component, gameObject, face, body, local8, controller, component2, textProUgui);
            this.windowUI.waitIcon.SetActive(false);
            this.SetColider();
            this.SetEventPanelButton();
            // Applies the saved text-window opacity percentage to the background.
            this.SetMessageWindowOpacity(UserSaveData.UserConfig.Text.OpacityValue);
            this.canvasGroup = base.gameObject.GetComponent<CanvasGroup>();
            this.CloseAlphaMessageWindow();
        }

        /// <summary>
        /// Positions and sizes the shared hover collider from the adv_text_frame record, so that
        /// the hover region matches the text frame, and hooks up its enter and exit handlers. It
        /// runs from setup and again from Update whenever colider is null.
        /// </summary>
        private void SetColider()
        {
            RectTransform component = GameObject.Find("MessageWindowObject/Colider/Colider").GetComponent<RectTransform>();
            DataBaseHolder instance = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uigis = instance.GetUigis("adv_text_frame");
            component.anchoredPosition3D = new Vector3((float) uigis.uigisdispX, (float) uigis.uigisdispY);
            component.sizeDelta = new Vector2((float) uigis.uigisareawidth, (float) uigis.uigisareaheight);
            this.colider = GameObject.Find("MessageWindowObject/Colider/Colider").GetComponent<ButtonController>();
            DBUtility.GetInstance().UISetupFromDB(this.colider, "adv/", "adv_text_frame");
            this.colider.onEnter.AddListener(new UnityAction(this.Colider_Enter));
            this.colider.onExit.AddListener(new UnityAction(this.Colider_Exit));
        }

        public ButtonController GetCollider()
        {
            return this.colider;
        }

        /// <summary>
        /// Update calls this every frame. A null or empty name clears the plate and hides the
        /// frame. Otherwise the name is shown, and if a character record exists, its HTML colour
        /// string is parsed into the text colour; without a record, the previous colour stays.
        /// </summary>
        public void SetMessageWindowData()
        {
            if ((this.nameFramText == string.Empty) || (this.nameFramText == null))
            {
                this.windowUI.nameText.text = string.Empty;
                if (this.windowUI.nameframe.IsActive())
                {
                    this.windowUI.nameframe.SetActive(false);
                }
            }
            else
            {
                Avgchar avg = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetAvgchar(this.nameFramText);
                if (avg != null)
                {
                    Color color;
                    ColorUtility.TryParseHtmlString(avg.text_color, out color);
                    this.windowUI.nameText.color = color;
                }
                this.windowUI.nameText.text = this.nameFramText;
                if (!this.windowUI.nameframe.IsActive())
                {
                    this.windowUI.nameframe.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Shows the given name directly, without the character colour lookup. The next
        /// SetMessageWindowData call from Update overwrites it with nameFramText.
        /// </summary>
        public void SetNamePlate(string name)
        {
            this.windowUI.nameText.text = name;
            if (!this.windowUI.nameframe.IsActive())
            {
                this.windowUI.nameframe.SetActive(true);
            }
        }

        /// <summary>
        /// Rebuilds the face panel from the script parser's saved state. If either list is null,
        /// nothing happens, not even the name update. Each file counts as available when a gis.bin
        /// file exists in streaming assets or the file's own .png exists there; the first file that
        /// fails this check ends the method, so SetFacePanelImage is skipped.
        /// </summary>
        public void SetLoadFacePanel()
        {
            int onLoadFlag = GameManager.Instance.AdvSystemCore.ScriptParser.onLoadFlag;
            List<string> facePanelBodyList = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyList;
            List<string> facePanelFaceList = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceList;
            string facePanelBodyRootPath = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyRootPath;
            string facePanelFaceRootPath = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceRootPath;
            List<string> facePanelBodyFileName = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyFileName;
            List<string> facePanelFaceFileName = GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceFileName;
            LoadSprites sprites = new LoadSprites();
            string path = Application.streamingAssetsPath + @"/gis.bin";
            FileInfo info2 = new FileInfo(path);
            if ((facePanelBodyList != null) && (facePanelFaceList != null))
            {
                // The speaker name is taken from the current text value, so the name plate matches
                // the restored panel.
                this.nameFramText = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.TextCurrentValue.GetTextCurrentValue().CharaName;
                this.SetMessageWindowData();
                // When both parser lists are non-empty, they are passed on as the image paths.
                // Otherwise paths are built from the root folders and file names.
                if ((facePanelBodyList.Count != 0) && (facePanelFaceList.Count != 0))
                {
                    for (int i = 0; i < facePanelBodyFileName.Count; i++)
                    {
                        // For example, root R and file F give streamingAssetsPath/R/F.png for the
                        // existence check.
                        string str2 = Application.streamingAssetsPath + @"/" + facePanelBodyRootPath + @"/" + facePanelBodyFileName[i] + ".png";
                        FileInfo info3 = new FileInfo(str2);
                        if (!info2.Exists && !info3.Exists)
                        {
                            return;
                        }
                        sprites.StandCharFace(facePanelBodyRootPath, facePanelBodyFileName[i]);
                    }
                    for (int j = 0; j < facePanelFaceFileName.Count; j++)
                    {
                        string str3 = Application.streamingAssetsPath + @"/" + facePanelFaceRootPath + @"/" + facePanelFaceFileName[j] + ".png";
                        FileInfo info4 = new FileInfo(str3);
                        if (!info2.Exists && !info4.Exists)
                        {
                            return;
                        }
                        sprites.StandCharFace(facePanelFaceRootPath, facePanelFaceFileName[j]);
                    }
                    this.SetFacePanelImage(facePanelBodyList, facePanelFaceList, facePanelBodyFileName, facePanelFaceFileName, string.Empty);
                }
                else
                {
                    // The stored paths leave out the .png extension, which is added only for the
                    // existence check.
                    List<string> bodyImagePathList = new List<string>();
                    List<string> faceImagePathList = new List<string>();
                    for (int i = 0; i < facePanelBodyFileName.Count; i++)
                    {
                        string str4 = Application.streamingAssetsPath + @"/" + facePanelBodyRootPath + @"/" + facePanelBodyFileName[i];
                        FileInfo info5 = new FileInfo(str4 + ".png");
                        if (!info2.Exists && !info5.Exists)
                        {
                            return;
                        }
                        sprites.StandCharFace(facePanelBodyRootPath, facePanelBodyFileName[i]);
                        bodyImagePathList.Add(str4);
                    }
                    for (int j = 0; j < facePanelFaceFileName.Count; j++)
                    {
                        string str5 = Application.streamingAssetsPath + @"/" + facePanelFaceRootPath + @"/" + facePanelFaceFileName[j];
                        FileInfo info6 = new FileInfo(str5 + ".png");
                        if (!info2.Exists && !info6.Exists)
                        {
                            return;
                        }
                        sprites.StandCharFace(facePanelFaceRootPath, facePanelFaceFileName[j]);
                        faceImagePathList.Add(str5);
                    }
                    this.SetFacePanelImage(bodyImagePathList, faceImagePathList, facePanelBodyFileName, facePanelFaceFileName, string.Empty);
                }
            }
        }

        /// <summary>
        /// Clears the parser's face panel state and the current speaker name. A later
        /// SetLoadFacePanel then takes the empty-list branch, calls SetFacePanelImage with no
        /// paths, and so hides every pooled part, while the empty name hides the name frame.
        /// </summary>
        public void FacePanelRemove()
        {
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyList.Clear();
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceList.Clear();
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyRootPath = string.Empty;
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceRootPath = string.Empty;
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelBodyFileName.Clear();
            GameManager.Instance.AdvSystemCore.ScriptParser.facePanelFaceFileName.Clear();
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.TextCurrentValue.GetTextCurrentValue().CharaName = string.Empty;
        }

        /// <summary>
        /// Turns a percentage into an alpha value. For example, 80 becomes 0.8; the tint stays
        /// white, so only transparency changes.
        /// </summary>
        public void SetMessageWindowOpacity(int alpha)
        {
            float num = ((float) alpha) * 0.01f;
            this.windowUI.messagewindowBg.ImageComponent.color = new Color(1f, 1f, 1f, num);
        }

        private void SetSlider()
        {
        }

        /// <summary>
        /// Plays the control's cursor sound, named by its UI record, through system SE slot 0.
        /// Passing true skips the sound.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr, bool flag = false)
        {
            if (!flag)
            {
                string str = buttonUigisStr;
                DataBaseHolder instance = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                UiDataSourse uigis = instance.GetUigis(str);
                SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
            }
        }

        /// <summary>
        /// Same as NormalButtonSelect but uses the record's click sound.
        /// </summary>
        private void ButtonClick(string buttonUigisStr)
        {
            string str = buttonUigisStr;
            DataBaseHolder instance = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uigis = instance.GetUigis(str);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Each lambda captures its own copy _i; capturing i would make every listener see the
        /// final loop value. The list entry is read when the click happens.
        /// </summary>
        public void SetEventPanelButton()
        {
            for (int i = 0; i < this.panelButtonList.Count; i++)
            {
                int _i = i;
                this.panelButtonList[i].onUp.AddListener(() => this.OnButtonDownEvent(this.panelButtonList[_i]));
            }
        }

        /// <summary>
        /// Both the volume and the mute button toggle the mute state. Buttons with any other name,
        /// or a null name, do nothing.
        /// </summary>
        public void OnButtonDownEvent(ButtonController buttonObj)
        {
            string name = buttonObj.name;
            if (name != null)
            {
                if (!(name == "VolumeButton"))
                {
                    if (name == "MuteButton")
                    {
                        this.MuteVolumeIconChange();
                    }
                    return;
                }
                this.MuteVolumeIconChange();
            }
        }

        /// <summary>
        /// The saved value is set before the listener is added, so this first assignment does not
        /// call VolumeSliderChange.
        /// </summary>
        public void EventVolumeSlider()
        {
            this.Slider.SliderComponent.value = UserSaveData.UserConfig.Sound.MasterVolValue;
            this.Slider.SliderComponent.onValueChanged.AddListener(new UnityAction<float>(this.VolumeSliderChange));
        }

        /// <summary>
        /// If the mute icon is showing, sound is currently off. In that case each channel is
        /// unmuted only when its own per-channel flag is on, and the volume icon is shown.
        /// Otherwise all four channels are muted and the mute icon is shown.
        /// </summary>
        public void MuteVolumeIconChange()
        {
            if (this.panelButtonList[1].ButtonComponent.IsActive())
            {
                UserSaveData.UserConfig.Sound.isMasterVol = true;
                if (UserSaveData.UserConfig.Sound.isBgm)
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteBGM(false);
                }
                if (UserSaveData.UserConfig.Sound.isSoundEffect)
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteSE(false);
                }
                if (UserSaveData.UserConfig.Sound.isSystemSe)
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteSysSE(false);
                }
                if (UserSaveData.UserConfig.Sound.isVoiceVol)
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteVoice(false);
                }
                this.panelButtonList[1].SetActive(false);
                this.panelButtonList[0].SetActive(true);
            }
            else
            {
                UserSaveData.UserConfig.Sound.isMasterVol = false;
                SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteBGM(true);
                SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteSE(true);
                SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteSysSE(true);
                SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteVoice(true);
                this.panelButtonList[1].SetActive(true);
                this.panelButtonList[0].SetActive(false);
            }
        }

        /// <summary>
        /// The saved value is truncated to an int while AudioManager gets the float: 37.8 is saved
        /// as 37 and applied as 37.8. When the truncated value is 0, only the icons switch to mute;
        /// isMasterVol is not changed.
        /// </summary>
        public void VolumeSliderChange(float value)
        {
            UserSaveData.UserConfig.Sound.MasterVolValue = (int) value;
            SingletonMonoBehaviour<AudioManager>.Instance.ChangeVolumeBGM(value);
            SingletonMonoBehaviour<AudioManager>.Instance.ChangeVolumeSE(value, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.ChangeVolumeSysSE(value, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.ChangeVolumeVoice(value, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.ChangeVolumeAdvVoice_NonChannel();
            if (((int) value) == 0)
            {
                this.panelButtonList[1].SetActive(true);
                this.panelButtonList[0].SetActive(false);
            }
        }

        /// <summary>
        /// Runs every frame. Besides refreshing the name plate, it finds the button or collider
        /// again if either is null. While the window is open, it sets the two volume icons from
        /// isMasterVol on every frame.
        /// </summary>
        private void Update()
        {
            this.SetMessageWindowData();
            GameManager.Instance.AdvSystemCore.SetCanvasInfo(true);
            if (this.messageWindowButton == null)
            {
                this.messageWindowButton = GameObject.Find("MessageWindowButton").GetComponent<MessageWindowButton>();
            }
            if (this.colider == null)
            {
                this.SetColider();
            }
            if (this.dispValue == DispValue.Close)
            {
                if (this.messageWindowButton != null)
                {
                    this.messageWindowButton.SetActive(false);
                }
            }
            else
            {
                this.WaitIconUpdate();
                if (UserSaveData.UserConfig.Sound.isMasterVol)
                {
                    this.panelButtonList[1].SetActive(false);
                    this.panelButtonList[0].SetActive(true);
                }
                else
                {
                    this.panelButtonList[1].SetActive(true);
                    this.panelButtonList[0].SetActive(false);
                }
                // A locked button is left in whatever state it is in.
                if (!this.messageWindowButton.isLock)
                {
                    this.messageWindowButton.SetActive(true);
                }
            }
        }

        /// <summary>
        /// The wait icon is visible only when the window is shown, the text mode is Normal, and no
        /// message is still being displayed.
        /// </summary>
        private void WaitIconUpdate()
        {
            if (StatusManager.isShowMessageWindow)
            {
                if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Normal)
                {
                    if (StatusManager.isMessageShowing)
                    {
                        this.windowUI.waitIcon.SetActive(false);
                    }
                    else
                    {
                        this.windowUI.waitIcon.SetActive(true);
                    }
                }
                else
                {
                    this.windowUI.waitIcon.SetActive(false);
                }
            }
            else
            {
                this.windowUI.waitIcon.SetActive(false);
            }
        }

        /// <summary>
        /// Stores the new state and clears the name plate and wait icon before fading. If
        /// canvasGroup is null, it returns after that reset without fading. Closing hides the face
        /// panel first. In both directions GetMyTween is registered with
        /// MessageTextController.TweenEvent so that the handler can return the current fade tween.
        /// </summary>
        public void Show(DispValue dispValue, int fadeTime)
        {
            // The duration comes from Calculator.GetCalcMillisecond applied to fadeTime and is
            // used for both fade directions.
            float fadeDuration = Calculator.GetCalcMillisecond(fadeTime);
            this.dispValue = dispValue;
            this.nameFramText = string.Empty;
            this.windowUI.nameText.text = string.Empty;
            this.windowUI.nameframe.SetActive(false);
            this.windowUI.waitIcon.SetActive(false);
            if (dispValue == DispValue.Open)
            {
                if (this.canvasGroup == null)
                {
                    return;
                }
                this.fadeTween = DoTweenOperator.Instance.FadeIn(this.canvasGroup, fadeDuration, string.Empty, null, null);
                MessageTextController.TweenEvent += new MessageTextController.TweenHandler(this.GetMyTween);
                this.mouseWaitFrame = 0;
            }
            else
            {
                if (this.canvasGroup == null)
                {
                    return;
                }
                this.SetFacePanel(false);
                this.fadeTween = DoTweenOperator.Instance.FadeOut(this.canvasGroup, fadeDuration, string.Empty, null);
                MessageTextController.TweenEvent += new MessageTextController.TweenHandler(this.GetMyTween);
            }
        }

        public DG.Tweening.Tween GetMyTween()
        {
            return this.fadeTween;
        }

        /// <summary>
        /// Reuses the pooled body and face images and adds new ones when more are requested. Pool
        /// slots past the requested count are hidden. The file name lists must be at least as long
        /// as the matching path lists. An empty charaName falls back to the parser's faceCharaName.
        /// </summary>
        public void SetFacePanelImage(List<string> bodyImagePathList, List<string> faceImagePathList, List<string> bodyFileNameList, List<string> faceFileNameList, string charaName = "")
        {
            int num = 1;
            int num2 = 1;
            string faceCharaName = GameManager.Instance.AdvSystemCore.ScriptParser.faceCharaName;
            // For example, with 3 pooled body parts and 2 paths, slot 2 is hidden and slots 0 and
            // 1 are set up again.
            for (int i = bodyImagePathList.Count; i < this.windowUI.bodyList.Count; i++)
            {
                this.windowUI.bodyList[i].SetActive(false);
            }
            for (int j = 0; j < bodyImagePathList.Count; j++)
            {
                string fileName = bodyImagePathList[j];
                string bodyName = bodyFileNameList[j];
                string chara = charaName;
                if (chara == string.Empty)
                {
                    chara = faceCharaName;
                }
                // New parts are named Part plus num, which is always j + 1. With 3 pooled parts
                // and 5 paths, Part4 and Part5 are created.
                if (j >= this.windowUI.bodyList.Count)
                {
                    ImageController obj2 = UIManager.Create<ImageController>(this.windowUI.bodyParts, "Part" + num, string.Empty, false);
                    this.windowUI.bodyList.Add(obj2);
                    this.CreateBodyPanel(obj2, fileName, bodyName, chara);
                }
                else
                {
                    this.CreateBodyPanel(this.windowUI.bodyList[j], fileName, bodyName, chara);
                }
                num++;
            }
            for (int k = faceImagePathList.Count; k < this.windowUI.faceList.Count; k++)
            {
                this.windowUI.faceList[k].SetActive(false);
            }
            for (int m = 0; m < faceImagePathList.Count; m++)
            {
                string str5 = faceImagePathList[m];
                string faceName = faceFileNameList[m];
                string str7 = charaName;
                if (str7 == string.Empty)
                {
                    str7 = faceCharaName;
                }
                if (m >= this.windowUI.faceList.Count)
                {
                    ImageController obj3 = UIManager.Create<ImageController>(this.windowUI.faceParts, "Part" + num2, string.Empty, false);
                    this.windowUI.faceList.Add(obj3);
                    this.CreateFacePanel(obj3, str5, faceName, str7);
                }
                else
                {
                    this.CreateFacePanel(this.windowUI.faceList[m], str5, faceName, str7);
                }
                num2++;
            }
        }

        /// <summary>
        /// Loads the image from the path. The part is positioned and activated only when a sprite
        /// loaded; otherwise its active state stays unchanged. The record key is the character name
        /// followed directly by the body name, and its facexpos and faceypos give the local
        /// position.
        /// </summary>
        private void CreateBodyPanel(ImageController obj, string fileName, string bodyName, string charaName)
        {
            obj.SetupComponent(fileName);
            if (obj.isSprite)
            {
                string name = charaName + bodyName;
                Body_parts bodyParts = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetBodyParts(name);
                int facexpos = bodyParts.facexpos;
                int faceypos = bodyParts.faceypos;
                obj.transform.localPosition = new Vector3((float) facexpos, (float) faceypos);
                obj.SetActive(true);
            }
        }

        /// <summary>
        /// Same as CreateBodyPanel, but looks up a Face_parts record keyed by character name plus
        /// face name.
        /// </summary>
        private void CreateFacePanel(ImageController obj, string fileName, string faceName, string charaName)
        {
            obj.SetupComponent(fileName);
            if (obj.isSprite)
            {
                string name = charaName + faceName;
                Face_parts faceParts = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetFaceParts(name);
                int facexpos = faceParts.facexpos;
                int faceypos = faceParts.faceypos;
                obj.transform.localPosition = new Vector3((float) facexpos, (float) faceypos);
                obj.SetActive(true);
            }
        }

        /// <summary>
        /// Only hiding is handled: false deactivates every pooled body and face part, and true does
        /// nothing.
        /// </summary>
        public void SetFacePanel(bool isDisp)
        {
            if (!isDisp)
            {
                foreach (ImageController controller in this.windowUI.bodyList)
                {
                    controller.SetActive(false);
                }
                foreach (ImageController controller2 in this.windowUI.faceList)
                {
                    controller2.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Clears the global shown flag that WaitIconUpdate reads, and hides the window content,
        /// the wait icon and the hover collider. UIObject is looked up again if it was lost.
        /// </summary>
        public void CloseMessageWindow()
        {
            StatusManager.isShowMessageWindow = false;
            if (this.UIObject == null)
            {
                this.UIObject = GameObject.Find("MessageWindowObject").transform.Find("UIObject").gameObject;
            }
            this.UIObject.SetActive(false);
            this.windowUI.waitIcon.SetActive(false);
            GameObject obj2 = GameObject.Find("MessageWindowObject").transform.Find("Colider").gameObject;
            obj2.SetActive(false);
        }

        /// <summary>
        /// Reverse of CloseMessageWindow, except that the wait icon is left to WaitIconUpdate. It
        /// also sets isMouseOver.
        /// </summary>
        public void OpenMessageWindow()
        {
            StatusManager.isShowMessageWindow = true;
            if (this.UIObject == null)
            {
                this.UIObject = GameObject.Find("MessageWindowObject").transform.Find("UIObject").gameObject;
            }
            this.UIObject.SetActive(true);
            this.isMouseOver = true;
            GameObject obj2 = GameObject.Find("MessageWindowObject").transform.Find("Colider").gameObject;
            obj2.SetActive(true);
        }

        /// <summary>
        /// Reports the active state of UIObject, not dispValue, so a window faded out through the
        /// CanvasGroup can still report Open.
        /// </summary>
        public DispValue GetMessageWindowState()
        {
            DispValue open;
            if (this.UIObject == null)
            {
                this.UIObject = GameObject.Find("MessageWindowObject").transform.Find("UIObject").gameObject;
            }
            if (this.UIObject.activeSelf)
            {
                open = DispValue.Open;
            }
            else
            {
                open = DispValue.Close;
            }
            return open;
        }

        /// <summary>
        /// Shows the window button on hover unless it is locked.
        /// </summary>
        private void Colider_Enter()
        {
            if (!this.messageWindowButton.isLock)
            {
                this.messageWindowButton.gameObject.SetActive(true);
            }
            this.isMouseOver = true;
            this.mouseWaitFrame = 0;
        }

        private void Colider_Exit()
        {
            this.isMouseOver = false;
        }

        /// <summary>
        /// Switches visibility at once, with no tween; Update follows the dispValue set here from
        /// the next frame on.
        /// </summary>
        public void OpenAlphaMessageWindow()
        {
            this.dispValue = DispValue.Open;
            this.messageWindowButton.SetActive(true);
            this.canvasGroup.alpha = 1f;
        }

        /// <summary>
        /// SetupComponent calls this last, so a new window starts hidden and Update treats it as
        /// closed.
        /// </summary>
        public void CloseAlphaMessageWindow()
        {
            this.dispValue = DispValue.Close;
            this.messageWindowButton.SetActive(false);
            this.canvasGroup.alpha = 0f;
        }

        public void SetWindowFlame()
        {
        }

        /// <summary>
        /// Holds references to the window's parts. bodyList and faceList start empty and grow only
        /// through SetFacePanelImage.
        /// </summary>
        private class MessageWindowUI
        {
            public ImageController messagewindowBg;
            public GameObject charaIcon;
            public GameObject bodyParts;
            public GameObject faceParts;
            public List<ImageController> bodyList;
            public List<ImageController> faceList;
            public GameObject waitIcon;
            public ImageController nameframe;
            public ImageController menuBar;
            public TextMeshProUGUI nameText;
            private HelpWindowText helpWindowText;

            public MessageWindowUI(ImageController _bg, GameObject _charaIcon, GameObject _face, GameObject _body, GameObject _waitIcon, ImageController _nameframe, ImageController _menuBar, TextMeshProUGUI _nametext)
            {
                this.messagewindowBg = _bg;
                this.charaIcon = _charaIcon;
                this.faceParts = _face;
                this.bodyParts = _body;
                this.waitIcon = _waitIcon;
                this.nameframe = _nameframe;
                this.menuBar = _menuBar;
                this.nameText = _nametext;
                this.bodyList = new List<ImageController>();
                this.faceList = new List<ImageController>();
            }
        }

        private enum ButtonType
        {
            Volume,
            Mute
        }

        /// <summary>
        /// The open or closed state that Update and Show branch on.
        /// </summary>
        public enum DispValue
        {
            Open,
            Close
        }

        private enum SliderObjectType
        {
            VolumeSliderObject
        }

        private enum SliderType
        {
            Volume
        }
    }
}
