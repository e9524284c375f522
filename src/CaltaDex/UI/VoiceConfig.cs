/*
 * Builds and drives the voice configuration screen: up to twenty character rows, each with a
 * volume slider, an ON/OFF radio pair, a test button and a clickable portrait panel. Initialize
 * finds the rows under the "VoiceConfig" object, styles them from uigis database entries and wires
 * their listeners. After that, Update copies slider positions into UserSaveData each frame and
 * gates the test buttons by the master, voice and per-row switches. Each row maps to a saved voice
 * entry through the group_id of its "_test" uigis entry, where -1 means unmapped. ChangeParameter
 * pushes saved values back into the controls, and ResetParameter reloads defaults from ini
 * settings before calling it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using CaltaDex.System;


namespace CaltaDex.UI
{
    public class VoiceConfig : ConfigBase
    {
        /// <summary>
        /// パネルリスト 
        /// </summary>
        private List<Transform> panelList = null;

        /// <summary>
        /// ユーザーコンフィグデータ
        /// </summary>
        private UserConfigData userConfigData;

        /// <summary>
        /// パネルのリスト
        /// </summary>
        private List<ButtonController> panelButtonList;

        /// <summary>
        /// パネルのラジオリスト
        /// </summary>
        private List<RadioButtonController> panelRadioList;

        /// <summary>
        /// パネルのスライダーリスト 
        /// </summary>
        private List<SliderController> panelSliderList;

        /// <summary>
        /// 音量
        /// </summary>
        private VolumeController volumeController;

        /// <summary>
        /// ビューパネル
        /// </summary>
        [SerializeField] private ImageController viewVoiceCharaPanel = null;

        /// <summary>
        /// チェンジパネル
        /// </summary> 
        [SerializeField] private ImageController changeVoiceCharaPanel = null;

        /// <summary>
        /// ボイスキャラのデータ用定数
        /// </summary>
        private const int VoiceCharaMax = 20;

        /// <summary>
        /// キャラクターのデータ用定数
        /// </summary>
        private const int ItemPanelMax = 16;

        /// <summary>
        /// ボイスキャラ件数の定数
        /// </summary>
        private const int VoiceImagePanelMax = 10;

        /// <summary>
        /// 選択されたボイスキャラステータス
        /// </summary>
        private int selectTestVoice;

        /// <summary>
        /// スライダー数値変更させるステータス
        /// </summary>
        private int selectSliderNumber;

        /// <summary>
        /// 現在選ばれているキャラパネルの数字
        /// </summary>
        private int nowSelectCharaPanel = 1;

        /// <summary>
        /// パネル切り替えの定数
        /// </summary> 
        private readonly float ChangeTime = 0.35f;

        /// <summary>
        /// VoiceConfigの初期化処理を行う
        /// </summary>
        public override void Initialize()
        {
            // Every control below is looked up by name under the scene object "VoiceConfig", which
            // must exist and be active, since GameObject.Find only finds active objects.
            Transform Parent = GameObject.Find("VoiceConfig").transform;
            panelButtonList = new List<ButtonController>();
            panelRadioList = new List<RadioButtonController>();
            panelSliderList = new List<SliderController>();

            // Controls are collected in hierarchy order, so panelRadioList[i] and
            // panelSliderList[i] are taken to belong to row i+1. Reordering children in the scene
            // would pair controls with the wrong row.
            Parent.GetComponentsInChildren<RadioButtonController>(panelRadioList);
            Parent.GetComponentsInChildren<SliderController>(panelSliderList);

            SystemCommonUI systemCommonUI = gameObject.transform.Find("SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.Initialize(LastDirectryName, "config");
            systemCommonUI.HelpWindow.ExitText = string.Empty;

            panelList = new List<Transform>();
            // Walks all twenty possible rows (VoiceCharaMax). For row num, the uigis entry
            // "config_bg_voicechara"+num decides whether the row is shown and styled.
            for (int i = 0; i < VoiceCharaMax; i++)
            {
                int num = i + 1;
                string uigisStr = "config_bg_voicechara" + num;
                LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;
                UiDataSourse uigisDataSourse = loadDatabase.GetUigis(uigisStr);

                Transform panel = Parent.Find("Item" + num).gameObject.transform;
                if (null == panel)
                {
                    continue;
                }
                // A test button is listed for every found row, visible or not, so panelButtonList
                // index i matches row i+1.
                panelButtonList.Add(Parent.Find("Item" + num + "/ButtonObject/TestButton").GetComponent<ButtonController>());

                string[] buttonUigisStr =
                {
                    "config_btn_voicechara" + num + "_on" , "config_btn_voicechara" + num + "_off"
                };
                string uigisStr1 = "config_voicechara" + num;
                string uigisStr2 = uigisStr1 + "_test";
                string uigisStr3 = "config_bg_voicechara" + num;
                string uigisStr4 = "config_voicechara" + num;
                string voiceCharaPanelName = "config_voicechara" + num + "_select";

                SliderController volumeSliderController = panel.Find("SliderObject").GetComponent<SliderController>();

                // Only visible rows are styled from the database. Hidden rows are still added to
                // panelList and are switched off at the end of Initialize.
                if (uigisDataSourse.uigisvisible)
                {
                    if (volumeSliderController)
                    {
                        Transform sliderTextTransform = panel.transform.transform.Find("TextMesh").transform;
                        TMPro.TextMeshProUGUI valueText = sliderTextTransform.Find("SliderValue").GetComponent<TMPro.TextMeshProUGUI>();
                        TMPro.TextMeshProUGUI symbolText = sliderTextTransform.Find("%").GetComponent<TMPro.TextMeshProUGUI>();
                        DBUtility.GetInstance().UISetupFromDB(volumeSliderController, LastDirectryName, uigisStr1, valueText, symbolText);
                        DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, volumeSliderController, uigisStr3);

                        // Gives save entry i the group value num. The length check guards against
                        // a save array shorter than twenty.
                        if (UserSaveData.UserConfig.Voice.VoiceChara.Length > i)
                        {
                            UserSaveData.UserConfig.Voice.VoiceChara[i].VoiceGroupValue = num;
                        }

                    }
                    if (uigisStr2 != string.Empty)
                    {
                        ButtonController volumeTestButton = panel.Find("ButtonObject").GetComponentInChildren<ButtonController>();
                        DBUtility.GetInstance().UISetupFromDB(volumeTestButton, LastDirectryName, uigisStr1 + "_test");
                        DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, volumeTestButton, uigisStr3);
                    }

                    ButtonController voiceCharaPanelButton = panel.Find("VoiceCharaPanel").GetComponent<ButtonController>();
                    DBUtility.GetInstance().UISetupFromDB(voiceCharaPanelButton, LastDirectryName, voiceCharaPanelName);
                    // Hovering the portrait button shows the row's background help text. Releasing
                    // it switches the large portrait to the image named by the uigishelptext of
                    // the row's "_select" entry.
                    voiceCharaPanelButton.onEnter.AddListener(() =>
                    {
                        DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, voiceCharaPanelButton, uigisStr3);
                    });
                    voiceCharaPanelButton.onUp.AddListener(() =>
                    {
                        // nowSelectCharaPanel starts at 1, matching the row 1 image loaded into
                        // the change panel below, so clicking row 1 first does nothing.
                        if (nowSelectCharaPanel == num)
                        {
                            return;
                        }
                        nowSelectCharaPanel = num;
                        UiDataSourse uiDataSourse = DataBaseHolder.Instance.GetUigis(voiceCharaPanelName);
                        ChangeVoiceCharaPanel(uiDataSourse.uigishelptext);
                    });

                    if (buttonUigisStr[0] != string.Empty)
                    {
                        // Takes the radio at the same list index, relying on hierarchy order
                        // matching row order.
                        RadioButtonController volumeRadio = panelRadioList[i];
                        DBUtility.GetInstance().UISetupFromDB(volumeRadio, LastDirectryName, buttonUigisStr);
                        DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, volumeRadio, uigisStr3);
                    }

                    if (uigisStr3 != string.Empty)
                    {
                        ImageController panelImage = panel.Find("bg").GetComponent<ImageController>();
                        DBUtility.GetInstance().UISetupFromDB(panelImage, LastDirectryName, uigisStr3);
                        // When the portrait button is inactive, a collider sized and placed like
                        // the background image is added, and the row's help text is attached to
                        // it.
                        if (!voiceCharaPanelButton.IsActive())
                        {
                            ButtonController panelButton = AdvSystem.AdvSystemUtility.GetInstance().AddCollider(panel.gameObject, panelImage.GetComponent<RectTransform>().sizeDelta, panelImage.GetComponent<RectTransform>().anchoredPosition3D);
                            DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, panelButton, uigisStr3);
                        }
                    }
                }
                // Every found row is kept, so panelList indices line up with row numbers.
                panelList.Add(panel);
            }

            // The view image starts active but with alpha 0, so at first only the change image,
            // loaded with row 1's select image, is visible.
            if (viewVoiceCharaPanel != null)
            {
                DBUtility.GetInstance().UISetupFromDB(viewVoiceCharaPanel,
                LastDirectryName, "config_voiceimage_view");
                viewVoiceCharaPanel.SetActive(true);
                viewVoiceCharaPanel.ImageComponent.color = new Color(1f, 1f, 1f, 0f);
            }

            if (changeVoiceCharaPanel != null)
            {
                DBUtility.GetInstance().UISetupFromDB(changeVoiceCharaPanel,
                LastDirectryName, "config_voiceimage_change");
                UiDataSourse uiDataSourse = DataBaseHolder.Instance.GetUigis("config_voicechara1_select");
                changeVoiceCharaPanel.SetActive(true);
                changeVoiceCharaPanel.SetupComponent(LastDirectryName + uiDataSourse.uigishelptext);
            }

            // Registers one CharVoiceVolume per saved entry with the volume manager, using that
            // entry's group, volume and on flag.
            UserConfigData.VoiceConfig.VoiceCharaData[] voiceDatas = UserSaveData.UserConfig.Voice.VoiceChara;
            foreach (UserConfigData.VoiceConfig.VoiceCharaData item in voiceDatas)
            {
                CharVoiceVolume charVoiceVolume = new CharVoiceVolume(item.VoiceGroupValue, item.VoiceVolumeValue, item.isVoiceOn);
                VolumeController.Instance.CharVoiceVolumeManager.AddCharVoice(charVoiceVolume);
            }

            // Styles VoiceImage1 through VoiceImage10 from entries config_voicechara_image1
            // through config_voicechara_image10.
            for (int i = 1; i < 11; i++)
            {
                ImageController voiceImage = Parent.Find("VoiceImage" + i).GetComponentInChildren<ImageController>();
                DBUtility.GetInstance().UISetupFromDB(voiceImage, LastDirectryName,
                "config_voicechara_image" + i);
            }

            // This and the next two wiring loops stop at the first row whose background entry is
            // not visible, so visible rows are expected to run unbroken from row 1. A visible row
            // after a hidden one gets no listeners.
            for (int i = 0; i < panelButtonList.Count; i++)
            {

                ButtonController button = panelButtonList[i];
                int num = i + 1;
                string uigisStr = "config_bg_voicechara" + num;
                LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;
                UiDataSourse uigisDataSourse = loadDatabase.GetUigis(uigisStr);
                if (!uigisDataSourse.uigisvisible)
                {
                    break;
                }

                string uigisStr2 = "config_voicechara" + num + "_test";
                // ButtonSelect returns early when its flag is true, so the cursor sound plays here
                // only while the button reports itself not interactable.
                button.onEnter.AddListener(() => { ButtonSelect(uigisStr2, button.ButtonComponent.IsInteractable()); });
                // On release, the row is recorded as the tested voice. Voice output is routed to
                // the "Voice" mixer if no mixer or a different one is set, and the test clip for
                // the row's group_id is played.
                button.onUp.AddListener(() =>
                {
                    string testUigisStr = "config_voicechara" + num + "_test";

                    Uigis uiGis = DataBaseHolder.Instance.LoadDataBase.GetUigisData(testUigisStr);
                    selectTestVoice = num;
                    if (AudioManager.Instance.VoiceMixerName == string.Empty || AudioManager.Instance.VoiceMixerName != "Voice")
                    {
                        AudioManager.Instance.SetMixerAllVoice("Voice");
                    }
                    AudioManager.Instance.TestVoiceSetUp(uiGis.group_id);
                    AudioManager.Instance.PlayVoice();
                        
                });
            }

            for (int i = 0; i < panelSliderList.Count; i++)
            {
                int num = i + 1;
                string uigisStr = "config_bg_voicechara" + num;
                LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;
                UiDataSourse uigisDataSourse = loadDatabase.GetUigis(uigisStr);
                if (!uigisDataSourse.uigisvisible)
                {
                    break;
                }

                SliderController slider = panelSliderList[i];
                string sliderName = "config_voicechara" + num + "_controlbar";
                // Every slider shares one handler. selectSliderNumber, set on hover or arrow press
                // just below, tells that handler which row is being touched.
                slider.SliderComponent.onValueChanged.AddListener(OnValueChangedVoiceVolume);

                slider.onEnter.AddListener(() => { ButtonSelect(sliderName); selectSliderNumber = num; });
                slider.GetUpButton().onDown.AddListener(() => { ButtonClick(sliderName); selectSliderNumber = num; });
                slider.GetDownButton().onDown.AddListener(() => { ButtonClick(sliderName); selectSliderNumber = num; });
            }

            for (int i = 0; i < panelRadioList.Count; i++)
            {
                RadioButtonController radio = panelRadioList[i];
                int num = i + 1;
                string uigisStr = "config_bg_voicechara" + num;
                LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;
                UiDataSourse uigisDataSourse = loadDatabase.GetUigis(uigisStr);
                
                if (!uigisDataSourse.uigisvisible)
                {
                    break;
                }

                // Index 0 is the ON toggle and index 1 the OFF toggle. Each action receives the
                // toggle state and the row number.
                UnityAction<bool>[] unityActions =
                {
                    (b) => OnVoiceButtonClick(b, num),
                    (b) => OffVoiceButtonClick(b, num)
                };

                string btnOnName = "config_btn_voicechara" + num + "_on";
                string btnOffName = "config_btn_voicechara" + num + "_off";

                radio.SetAddListener(unityActions);

                // Hover and release sounds are suppressed while the toggle is already on.
                radio.ToggleButtonList[0].onEnter.AddListener(() =>
                {
                    ButtonSelect(btnOnName, radio.ToggleButtonList[0].ToggleComponent.isOn);
                });
                radio.ToggleButtonList[0].onUp.AddListener(() =>
                {
                    ButtonClick(btnOnName, radio.ToggleButtonList[0].ToggleComponent.isOn);
                });

                radio.ToggleButtonList[1].onEnter.AddListener(() =>
                {
                    ButtonSelect(btnOffName, radio.ToggleButtonList[1].ToggleComponent.isOn);
                });
                radio.ToggleButtonList[1].onUp.AddListener(() =>
                {
                    ButtonClick(btnOffName, radio.ToggleButtonList[1].ToggleComponent.isOn);
                });

            }

            // Switches off every invisible row. Unlike the wiring loops above, this one continues
            // past hidden rows.
            for (int i = 0; i < panelList.Count; i++)
            {
                int num = i + 1;
                string uigisStr = "config_bg_voicechara" + num;
                LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;
                UiDataSourse uigisDataSourse = loadDatabase.GetUigis(uigisStr);
                if (!uigisDataSourse.uigisvisible)
                {
                    panelList[i].gameObject.SetActive(false);
                    continue;
                }
            }

            // Pushes saved volumes and ON/OFF state into the controls after all listeners are
            // attached.
            ChangeParameter();

            VoiceConfig.IniSettingCharVolume();
        }

        /// <summary>
        /// ボタンセレクト音再生
        /// </summary>
        /// <param name="buttonUigisStr"></param>
        /// <param name="flag"></param>
        private void ButtonSelect(string buttonUigisStr, bool flag = false)
        {
            // A true flag means no sound. Callers pass a toggle's isOn or a button's interactable
            // state.
            if (flag)
            {
                return;
            }
            string uigisStr = buttonUigisStr;
            DataBaseHolder dataBaseHolder = DataBaseHolder.Instance;
            UiDataSourse uigisDataSourse = dataBaseHolder.GetUigis(uigisStr);
            // Plays the cursor sound file named in the given key's uigis entry through the system
            // SE channel.
            AudioManager.Instance.TestSysSeSetUp(uigisDataSourse.uigissndcursorfilename, 0);
            AudioManager.Instance.PlaySysSE();
        }

        /// <summary>
        /// ボタンクリック音再生
        /// </summary>
        /// <param name="buttonUigisStr"></param>
        /// <param name="flag"></param>
        private void ButtonClick(string buttonUigisStr, bool flag = false)
        {
            // Same gate as ButtonSelect, but plays the entry's click sound file instead of the
            // cursor sound.
            if (flag)
            {
                return;
            }
            string uigisStr = buttonUigisStr;
            DataBaseHolder dataBaseHolder = DataBaseHolder.Instance;
            UiDataSourse uigisDataSourse = dataBaseHolder.GetUigis(uigisStr);
            AudioManager.Instance.TestSysSeSetUp(uigisDataSourse.uigissndclickfileName, 0);
            AudioManager.Instance.PlaySysSE();
        }

        /// <summary>
        /// スライダー値表示の更新処理
        /// </summary>
        private void Update()
        {
            // Each frame, the test buttons are gated first, then slider positions are copied into
            // the save data and the number labels are refreshed.
            SetTestButtonActive();
            ChengeSliderValue();
        }

        /// <summary>
        /// テストボタンのInter設定
        /// </summary>
        private void SetTestButtonActive()
        {
            // Priority order: with master sound off, all visible test buttons are disabled and the
            // method returns, and voice off does the same. Only when both are on does each row
            // follow its own radio.
            if (UserSaveData.UserConfig.Sound.isMasterVol)
            {
                foreach (ButtonController button in panelButtonList)
                {
                    // IndexOf recovers the row number for the uigis key, and each of these loops
                    // stops at the first hidden row.
                    string uigisStr = "config_bg_voicechara" + (panelButtonList.IndexOf(button) + 1);
                    LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;
                    UiDataSourse uigisDataSourse = loadDatabase.GetUigis(uigisStr);
                    if (!uigisDataSourse.uigisvisible)
                    {
                        break;
                    }
                    button.SetInteractive(true);
                }
            }
            else
            {
                foreach (ButtonController button in panelButtonList)
                {
                    string uigisStr = "config_bg_voicechara" + (panelButtonList.IndexOf(button) + 1);
                    LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;
                    UiDataSourse uigisDataSourse = loadDatabase.GetUigis(uigisStr);
                    if (!uigisDataSourse.uigisvisible)
                    {
                        break;
                    }
                    button.SetInteractive(false);
                }
                return;
            }
            if (UserSaveData.UserConfig.Sound.isVoiceVol)
            {

                foreach (ButtonController button in panelButtonList)
                {
                    string uigisStr = "config_bg_voicechara" + (panelButtonList.IndexOf(button) + 1);
                    LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;
                    UiDataSourse uigisDataSourse = loadDatabase.GetUigis(uigisStr);
                    if (!uigisDataSourse.uigisvisible)
                    {
                        break;
                    }
                    button.SetInteractive(true);
                }
            }
            else
            {
                foreach (ButtonController button in panelButtonList)
                {
                    string uigisStr = "config_bg_voicechara" + (panelButtonList.IndexOf(button) + 1);
                    LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;
                    UiDataSourse uigisDataSourse = loadDatabase.GetUigis(uigisStr);
                    if (!uigisDataSourse.uigisvisible)
                    {
                        break;
                    }
                    button.SetInteractive(false);
                }
                return;
            }

            // Row i's test button is enabled when its ON toggle is on and disabled when its OFF
            // toggle is on. If neither is on, the button keeps its current state.
            for (int i = 0; i < panelRadioList.Count; i++)
            {
                int num = i + 1;
                string uigisStr = string.Empty;
                uigisStr = "config_bg_voicechara" + num;
                LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;
                UiDataSourse uigisDataSourse = loadDatabase.GetUigis(uigisStr);
                if (!uigisDataSourse.uigisvisible)
                {
                    break;
                }

                if (panelRadioList[i].GetToggleButton(0).ToggleComponent.isOn)
                {
                    panelButtonList[i].SetInteractive(true);
                }
                else if (panelRadioList[i].GetToggleButton(1).ToggleComponent.isOn)
                {
                    panelButtonList[i].SetInteractive(false);
                }
            }
        }

        /// <summary>
        /// キャラパネルのセットアップ
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="panelName"></param>
        private void SetCharaPanel(ImageController panel, string panelName)
        {
            panel.SetupComponent(LastDirectryName + panelName);
        }

        /// <summary>
        /// パネルの切り替え
        /// </summary>
        /// <param name="changePanelName"></param>
        private void ChangeVoiceCharaPanel(string changePanelName)
        {
            // Two stacked images cross-fade. The one at sibling index 1 gets the new image and
            // fades to alpha 1 over ChangeTime (0.35 s) while the other fades to 0. When the
            // fade-in ends, it is set again and moved to the last sibling, which changes the
            // indices the next call tests. If neither image sits at index 1, nothing happens.
            if (viewVoiceCharaPanel.transform.GetSiblingIndex() == 1)
            {
                changeVoiceCharaPanel.SetupComponent(LastDirectryName + changePanelName);

                DoTweenOperator.Instance.SetFadeAlpha(changeVoiceCharaPanel.ImageComponent, ChangeTime, 1f, () =>
                {
                    SetCharaPanel(changeVoiceCharaPanel, changePanelName);
                    changeVoiceCharaPanel.transform.SetAsLastSibling();
                });
                DoTweenOperator.Instance.SetFadeAlpha(viewVoiceCharaPanel.ImageComponent, ChangeTime, 0f);
            }
            else if (changeVoiceCharaPanel.transform.GetSiblingIndex() == 1)
            {
                viewVoiceCharaPanel.SetupComponent(LastDirectryName + changePanelName);

                DoTweenOperator.Instance.SetFadeAlpha(viewVoiceCharaPanel.ImageComponent, ChangeTime, 1f, () =>
                {
                    SetCharaPanel(viewVoiceCharaPanel, changePanelName);
                    viewVoiceCharaPanel.transform.SetAsLastSibling();
                });
                DoTweenOperator.Instance.SetFadeAlpha(changeVoiceCharaPanel.ImageComponent, ChangeTime, 0f);
            }
        }

        /// <summary>
        /// パラメータの更新処理
        /// </summary>
        public override void ChangeParameter()
        {

            // Row i is looked up by its "_test" entry, and group_id selects save entry group_id-1.
            // For example, row 3 with group_id 5 shows VoiceChara[4]. Rows with group_id -1 are
            // left untouched.
            for (int i = 0; i < UserSaveData.UserConfig.Voice.VoiceChara.Length; i++)
            {
                int num = i + 1;
                string voiceCharaTestGis = "config_voicechara" + num + "_test";
                Uigis temp = DataBaseHolder.Instance.LoadDataBase.GetUigisData(voiceCharaTestGis);
                if (temp.group_id == -1)
                {
                    continue;
                }
                // panelList needs a row for every save index that has a mapped group, so the save
                // array must not be longer than the rows found in Initialize.
                panelList[i].Find("SliderObject").GetComponent<SliderController>().SetValue(UserSaveData.UserConfig.Voice.VoiceChara[temp.group_id - 1].VoiceVolumeValue);

                if (UserSaveData.UserConfig.Voice.VoiceChara[temp.group_id - 1].isVoiceOn)
                {
                    panelRadioList[i].GetToggleButton(0).ToggleComponent.isOn = true;
                }
                else
                {
                    panelRadioList[i].GetToggleButton(1).ToggleComponent.isOn = true;
                }
            }
        }

        /// <summary>
        /// パラメータの初期化処理
        /// </summary>
        public override void ResetParameter()
        {
            LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;

            for (int i = 0; i < UserSaveData.UserConfig.Voice.VoiceChara.Length; i++)
            {
                int num = i + 1;

                // A row whose ini setting "voc_chara"+num has an empty value keeps its saved data.
                if (loadDatabase.GetIniSetting("voc_chara" + num).inisetvalue == string.Empty)
                {
                    continue;
                }
                // Otherwise the value becomes the volume and the flag sets both the test and on
                // switches; for example, "80" with flag true gives volume 80, voice on. int.Parse
                // throws on non-numeric text.
                UserSaveData.UserConfig.Voice.VoiceChara[i].VoiceVolumeValue = int.Parse(loadDatabase.GetIniSetting("voc_chara" + num).inisetvalue);
                UserSaveData.UserConfig.Voice.VoiceChara[i].isVoiceTest = loadDatabase.GetIniSetting("voc_chara" + num).inisetflag;
                UserSaveData.UserConfig.Voice.VoiceChara[i].isVoiceOn = loadDatabase.GetIniSetting("voc_chara" + num).inisetflag;
            }

            // Writes here go to save index i directly, while ChangeParameter reads through
            // group_id, so each row shows whichever entry it maps to.
            ChangeParameter();
        }

        /// <summary>
        /// スライダー値の更新処理
        /// </summary>
        private void ChengeSliderValue()
        {
            // Visits the first ItemPanelMax (16) rows, so panelList must hold at least that many.
            // Rows whose slider is inactive are skipped.
            for (int i = 0; i < ItemPanelMax; i++)
            {
                Transform volumeSlider = panelList[i].Find("SliderObject");
                // GetComponentInChildren with true also finds an inactive slider, so the IsActive
                // test is what decides the skip.
                if (!volumeSlider.GetComponentInChildren<SliderController>(true).IsActive())
                {
                    continue;
                }
                string voiceCharaTestGis = "config_voicechara" + (i + 1).ToString() + "_test";
                Uigis temp = DataBaseHolder.Instance.LoadDataBase.GetUigisData(voiceCharaTestGis);
                // Copies the slider position into the row's mapped save entry every frame. For
                // example, a slider at 65 on a row with group_id 2 writes 65 to VoiceChara[1].
                if (temp != null && temp.group_id != -1)
                {
                    UserSaveData.UserConfig.Voice.VoiceChara[temp.group_id - 1].VoiceVolumeValue = panelList[i].GetComponentInChildren<SliderController>().GetValue();
                }
                // The label shows the raw float from GetSliderValue.
                panelList[i].Find("TextMesh/SliderValue").GetComponent<TMPro.TextMeshProUGUI>().text = GetSliderValue(i).ToString();
            }
        }
        /// <summary>
        /// スライダーの値を取得する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public float GetSliderValue(int index)
        {
            // index is zero-based and reads the first UnityEngine.UI.Slider under that row.
            UnityEngine.UI.Slider slider = panelList[index].GetComponentInChildren<UnityEngine.UI.Slider>();
            float value = slider.value;
            return value;
        }

        /// <summary>
        /// スライダーの値を変更されたときの処理
        /// </summary>
        /// <param name="value"></param>
        public void OnValueChangedVoiceVolume(float value)
        {
            // The change is applied to playback only when the touched slider belongs to the row
            // last played with its test button. Otherwise the value is still saved by
            // ChengeSliderValue, but playback volume is left alone.
            if (selectTestVoice != selectSliderNumber)
            {
                return;
            }
            int masterVol = UserSaveData.UserConfig.Sound.MasterVolValue;
            int voiceVol = UserSaveData.UserConfig.Sound.VoiceVolValue;
            // masterVol * voiceVol / 100 is integer division done before the float assignment.
            // Master 80 and voice 50 give 40, while 33 and 33 give 10 rather than 10.89.
            float voice = masterVol * voiceVol / 100;
            // Scales the result by the slider percentage: 40 with a slider at 75 gives 30.
            float persentageVower = voice * value / 100f;
            AudioManager.Instance.ChangeVolumeVoice(persentageVower);
        }

        /// <summary>
        /// ラジオボタンの「ON」を選んだときの処理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="number"></param>
        public void OnVoiceButtonClick(bool value, int number)
        {
            // The ON toggle's state drives the row's test button. Only turning it on writes
            // isVoiceOn, to entry group_id-1, and a -1 group leaves save data unchanged.
            if (value)
            {
                panelButtonList[number - 1].SetInteractive(true);
                int groupId = DataBaseHolder.Instance.LoadDataBase.GetUigisData("config_voicechara" + number + "_test").group_id;
                if (groupId != -1)
                {
                    UserSaveData.UserConfig.Voice.VoiceChara[groupId - 1].isVoiceOn = true;
                }
            }
            else
            {
                panelButtonList[number - 1].SetInteractive(false);
            }
        }

        /// <summary>
        /// ラジオボタンの「OFF」を選んだときの処理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="number"></param>
        public void OffVoiceButtonClick(bool value, int number)
        {
            // Acts only when the OFF toggle turns on. It then clears isVoiceOn for the row's group
            // and stops any playing voice.
            if (value)
            {
                int groupId = DataBaseHolder.Instance.LoadDataBase.GetUigisData("config_voicechara" + number + "_test").group_id;
                if (groupId != -1)
                {
                    UserSaveData.UserConfig.Voice.VoiceChara[groupId - 1].isVoiceOn = false;
                }
                AudioManager.Instance.StopVoice();
            }
        }

        /// <summary>
        /// 初期設定のキャラボイス用の音量設定を行う
        /// </summary>
        public static void IniSettingCharVolume()
        {
            LoadDatabase loadDataBase = DataBaseHolder.Instance.LoadDataBase;

            Dictionary<string, IniSetting> temp = loadDataBase.GetIniSettingDic();

            List<IniSetting> voice = new List<IniSetting>();

            // Keeps only the ini settings whose task_group is "voice".
            foreach (var item in temp.Values)
            {
                if (item.task_group != "voice")
                {
                    continue;
                }
                voice.Add(item);

            }

            int charaNum = 1;

            for (int i = 0; i < voice.Count; i++)
            {
                float value = 0;
                bool result = float.TryParse(voice[i].inisetvalue, out value);

                if (!result)
                {
                    value = 0;
                }

                charaNum += 1;
            }
        }
    }

}
