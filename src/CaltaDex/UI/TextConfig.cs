/*
 * Runs the text settings page of the config screen: window opacity, message and auto speed
 * sliders, and on/off radio rows for read-text colour, auto continue, skip continue and unread
 * skip. Initialize finds the rows Item0 to Item7 and sets up their images, help text, listeners
 * and hover or click sounds from database keys. It then loads the saved values into the controls
 * through ChangeParameter. Update runs every frame and starts or stops the sample window previews
 * from the hover flags, and it copies the speed sliders into UserSaveData. The radio handlers and
 * ChangeOpacity write user changes straight into UserSaveData.UserConfig.Text, and ResetParameter
 * restores both the data and the controls from the default ini settings.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using CaltaDex.AdvSystem;
using CaltaDex.System;

namespace CaltaDex.UI
{
    /// <summary>
    /// itemList is filled only by Initialize, so Update, ChangeParameter, ResetParameter and every
    /// handler depend on Initialize having run first.
    /// </summary>
    public class TextConfig : ConfigBase
    {
        /// <summary>
        /// The order matters, because each value equals both the row's child name suffix (Item0 to
        /// Item7) and its position in itemList, which later code reaches through fixed indexes 0 to
        /// 6.
        /// </summary>
        private enum ItemName
        {
            WindowOpacity,
            ReadColor,
            MessageShowSpeed,
            AutoMessageShowSpeed,
            AutoSelectAfter,
            SkipSelectAfter,
            UnreadSkip,
            // ブランク
            None,
            /// <summary>
            /// Max is the row count (8) and serves as the loop bound in Initialize; it is not a row
            /// itself.
            /// </summary>
            Max,
        }

        /// <summary>
        /// There is one entry per row, in ItemName order, so index 2 is the message speed row and
        /// index 6 is the unread-skip row.
        /// </summary>
        private List<Item> itemList;
        private SampleTextWindow sampleTextWindow;
        private ColorPalette colorPalette;
        /// <summary>
        /// This is true while the pointer is over the message speed row or its slider; Update reads
        /// it each frame to run the normal preview.
        /// </summary>
        private bool isShowPreview = false;
        /// <summary>
        /// This is true while the pointer is over the auto speed row or its slider; Update reads it
        /// each frame to run the auto preview.
        /// </summary>
        private bool isAutoPreview = false;
        /// <summary>
        /// It is found by a scene path in Initialize, and Update uses it to locate the
        /// SampleTextWindow again if that reference is lost.
        /// </summary>
        private GameObject textConfig = null;

        public TextConfig()
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Initialize()
        {
            // 各アイテムビュー
            itemList = new List<Item>();

            var item = new Item();

            // 各画像の読み込み
            textConfig = GameObject.Find("ConfigScene/TextConfig");
            var systemCommonUI = gameObject.transform.Find("SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.Initialize(LastDirectryName, "config");
            systemCommonUI.HelpWindow.ExitText = string.Empty;

            // i runs from 0 to 7, so row i is found by the child name "Item" + i and matches
            // ItemName value i.
            for (int i = 0; i < (int)ItemName.Max; i++)
            {
                var itemObj = transform.Find("Item" + i).gameObject;
                var itemBg = itemObj.transform.Find("bg").GetComponent<ImageController>();

                string bgUigis = string.Empty;
                string barUigis = string.Empty;

                var itemRadioButton = itemObj.GetComponentInChildren<RadioButtonController>();

                // Slider rows get both a background key and a bar key. Radio rows get a background
                // key, their on/off button images and a value listener. The None row gets only its
                // transparent image key, which the branches below check for.
                switch (i)
                {
                    case (int)ItemName.WindowOpacity:
                        { bgUigis = "config_bg_opacity"; barUigis = "config_opacity"; break; }
                    case (int)ItemName.ReadColor:
                        {
                            bgUigis = "config_bg_fontcolor";
                            DBUtility.GetInstance().UISetupFromDB(itemRadioButton, LastDirectryName, new string[] { "config_btn_fontcolor_on", "config_btn_fontcolor_off" });
                            itemRadioButton.SetAddListener(AlreadyReadColor_ValueChange);
                            break;
                        }
                    case (int)ItemName.MessageShowSpeed:
                        { bgUigis = "config_bg_msgspeed"; barUigis = "config_msgspeed"; break; }
                    case (int)ItemName.AutoMessageShowSpeed:
                        { bgUigis = "config_bg_autospeed"; barUigis = "config_autospeed"; break; }
                    case (int)ItemName.AutoSelectAfter:
                        {
                            bgUigis = "config_bg_autocontinue";
                            DBUtility.GetInstance().UISetupFromDB(itemRadioButton, LastDirectryName, new string[] { "config_btn_autocontinue_on", "config_btn_autocontinue_off" });
                            itemRadioButton.SetAddListener(AutoModeAfterSelection_Click);
                            break;
                        }
                    case (int)ItemName.SkipSelectAfter:
                        {
                            bgUigis = "config_bg_skipcontinue"; DBUtility.GetInstance().UISetupFromDB(itemRadioButton, LastDirectryName, new string[] { "config_btn_skipcontinue_on", "config_btn_skipcontinue_off" });
                            itemRadioButton.SetAddListener(SkipSelectAfter_Click);
                            break;
                        }
                    case (int)ItemName.UnreadSkip:
                        {
                            bgUigis = "config_bg_unreadskip";
                            DBUtility.GetInstance().UISetupFromDB(itemRadioButton, LastDirectryName, new string[] { "config_btn_unreadskip_on", "config_btn_unreadskip_off" });
                            itemRadioButton.SetAddListener(UnreadSkip_Click);
                            break;
                        }
                    case (int)ItemName.None:
                        {
                            bgUigis = "config_text_image1";
                            break;
                        }
                }

                var slider = itemObj.GetComponentInChildren<SliderController>();
                // Every row except None gets its background image plus an invisible collider sized
                // to the background rect, and the help window shows that row's text when the
                // collider is hovered.
                if (bgUigis != string.Empty && bgUigis != "config_text_image1")
                {
                    DBUtility.GetInstance().UISetupFromDB(itemBg, LastDirectryName, bgUigis);

                    // emptybuttonのセット
                    var btn = AdvSystemUtility.GetInstance().AddCollider(itemObj, itemBg.GetComponent<RectTransform>().sizeDelta, itemBg.GetComponent<RectTransform>().anchoredPosition3D);
                    DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, btn, bgUigis);
                    if (i == (int)ItemName.MessageShowSpeed)
                    {
                        // Hovering either the row collider or its slider turns the preview flag
                        // on, and leaving either turns it off, so Update previews the message
                        // speed only while the pointer is over this row.
                        btn.onEnter.AddListener(() => { isShowPreview = true; });
                        btn.onExit.AddListener(() => { isShowPreview = false; });
                        slider.onEnter.AddListener(() => { isShowPreview = true; });
                        slider.onExit.AddListener(() => { isShowPreview = false; });
                    }
                    else if (i == (int)ItemName.AutoMessageShowSpeed)
                    {
                        btn.onEnter.AddListener(() => { isAutoPreview = true; });
                        btn.onExit.AddListener(() => { isAutoPreview = false; });
                        slider.onEnter.AddListener(() => { isAutoPreview = true; });
                        slider.onExit.AddListener(() => { isAutoPreview = false; });
                    }
                    else if (i == (int)ItemName.WindowOpacity)
                    {
                        // Only the opacity slider pushes changes at once through ChangeOpacity;
                        // the two speed sliders are polled by SetSliderParamText in Update
                        // instead.
                        slider.SliderComponent.onValueChanged.AddListener(ChangeOpacity);
                    }
                }
                else if (bgUigis == "config_text_image1")
                {
                    // 透過画像イメージのセット
                    DBUtility.GetInstance().UISetupFromDB(itemBg, LastDirectryName, bgUigis);
                }

                if (barUigis != string.Empty)
                {
                    // This looks up the same slider again to set its bar image, its value label
                    // and its "%" label, but the help text is keyed by the row's background key,
                    // not by the bar key.
                    slider = itemObj.GetComponentInChildren<SliderController>();
                    DBUtility.GetInstance().UISetupFromDB(slider, LastDirectryName, barUigis, itemObj.transform.Find("SliderValueText").GetComponent<TextMeshProUGUI>(), itemObj.transform.Find("%").GetComponent<TextMeshProUGUI>());
                    DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, slider, bgUigis);
                }

                // ラジオボタンのへるぷ。
                if (itemRadioButton != null)
                {
                        // Radio buttons also share the background key for their help text, so the
                        // whole row shows one help message.
                        DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, itemRadioButton, bgUigis);
                }

                item.itemObj = itemObj;
                item.itemRadioButton = itemRadioButton;
                item.itemSlider = slider;

                // itemSliderValue is set only on rows that have a SliderValueText child; on the
                // other rows the field keeps whatever the previous iteration left there.
                var texts = itemObj.transform.Find("SliderValueText");
                if (texts != null)
                {
                    item.itemSliderValue = texts.GetComponent<TextMeshProUGUI>();
                }

                // Item is a struct declared once outside the loop, so each Add stores a copy of
                // its fields as they stand at that moment.
                itemList.Add(item);
            }

            // サウンド
            string[] readColor = { "config_btn_fontcolor_on", "config_btn_fontcolor_off" };
            string[] auto = { "config_btn_autocontinue_on", "config_btn_autocontinue_off" };
            string[] skip = { "config_btn_skipcontinue_on", "config_btn_skipcontinue_off" };
            string[] unreadSkip = { "config_btn_unreadskip_on", "config_btn_unreadskip_off" };

            // These are hover sounds. Sliders pass false and so always play, while each toggle
            // passes its own isOn read when the event fires, so hovering the option already
            // selected plays nothing.
            itemList[0].itemSlider.onEnter.AddListener(() => { NormalButtonSelect("config_opacity_controlbar", false); });
            itemList[1].itemRadioButton.ToggleButtonList[0].onEnter.AddListener(() => { NormalButtonSelect(readColor[0], itemList[1].itemRadioButton.ToggleButtonList[0].ToggleComponent.isOn); });
            itemList[1].itemRadioButton.ToggleButtonList[1].onEnter.AddListener(() => { NormalButtonSelect(readColor[1], itemList[1].itemRadioButton.ToggleButtonList[1].ToggleComponent.isOn); });
            itemList[2].itemSlider.onEnter.AddListener(() => { NormalButtonSelect("config_msgspeed_controlbar", false); });
            itemList[3].itemSlider.onEnter.AddListener(() => { NormalButtonSelect("config_autospeed_controlbar", false); });
            itemList[4].itemRadioButton.ToggleButtonList[0].onEnter.AddListener(() => { NormalButtonSelect(auto[0], itemList[4].itemRadioButton.ToggleButtonList[0].ToggleComponent.isOn); });
            itemList[4].itemRadioButton.ToggleButtonList[1].onEnter.AddListener(() => { NormalButtonSelect(auto[1], itemList[4].itemRadioButton.ToggleButtonList[1].ToggleComponent.isOn); });
            itemList[5].itemRadioButton.ToggleButtonList[0].onEnter.AddListener(() => { NormalButtonSelect(skip[0], itemList[5].itemRadioButton.ToggleButtonList[0].ToggleComponent.isOn); });
            itemList[5].itemRadioButton.ToggleButtonList[1].onEnter.AddListener(() => { NormalButtonSelect(skip[1], itemList[5].itemRadioButton.ToggleButtonList[1].ToggleComponent.isOn); });
            itemList[6].itemRadioButton.ToggleButtonList[0].onEnter.AddListener(() => { NormalButtonSelect(unreadSkip[0], itemList[6].itemRadioButton.ToggleButtonList[0].ToggleComponent.isOn); });
            itemList[6].itemRadioButton.ToggleButtonList[1].onEnter.AddListener(() => { NormalButtonSelect(unreadSkip[1], itemList[6].itemRadioButton.ToggleButtonList[1].ToggleComponent.isOn); });
            // These are click sounds: slider arrows fire on press (onDown) and toggles on release
            // (onUp). The same isOn check keeps a click on the already selected option silent.
            itemList[0].itemSlider.GetUpButton().onDown.AddListener(() => { ButtonClick("config_opacity_controlbar", false); });
            itemList[0].itemSlider.GetDownButton().onDown.AddListener(() => { ButtonClick("config_opacity_controlbar", false); });
            itemList[1].itemRadioButton.ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(readColor[0], itemList[1].itemRadioButton.ToggleButtonList[0].ToggleComponent.isOn); });
            itemList[1].itemRadioButton.ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(readColor[1], itemList[1].itemRadioButton.ToggleButtonList[1].ToggleComponent.isOn); });
            itemList[2].itemSlider.GetUpButton().onDown.AddListener(() => { ButtonClick("config_msgspeed_controlbar", false); });
            itemList[2].itemSlider.GetDownButton().onDown.AddListener(() => { ButtonClick("config_msgspeed_controlbar", false); });
            itemList[3].itemSlider.GetUpButton().onDown.AddListener(() => { ButtonClick("config_autospeed_controlbar", false); });
            itemList[3].itemSlider.GetDownButton().onDown.AddListener(() => { ButtonClick("config_autospeed_controlbar", false); });
            itemList[4].itemRadioButton.ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(auto[0], itemList[4].itemRadioButton.ToggleButtonList[0].ToggleComponent.isOn); });
            itemList[4].itemRadioButton.ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(auto[1], itemList[4].itemRadioButton.ToggleButtonList[1].ToggleComponent.isOn); });
            itemList[5].itemRadioButton.ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(skip[0], itemList[5].itemRadioButton.ToggleButtonList[0].ToggleComponent.isOn); });
            itemList[5].itemRadioButton.ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(skip[1], itemList[5].itemRadioButton.ToggleButtonList[1].ToggleComponent.isOn); });
            itemList[6].itemRadioButton.ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(unreadSkip[0], itemList[6].itemRadioButton.ToggleButtonList[0].ToggleComponent.isOn); });
            itemList[6].itemRadioButton.ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(unreadSkip[1], itemList[6].itemRadioButton.ToggleButtonList[1].ToggleComponent.isOn); });

            // サンプルテキストウィンドウの設定
            sampleTextWindow = textConfig.transform.Find("SampleTextWindow").GetComponent<SampleTextWindow>();
            // The sample window has to be initialized before the palette, because the palette is
            // handed this window and recolours its text.
            sampleTextWindow.Initialize();

            // カラーパレットのコントローラー。
            colorPalette = itemList[1].itemObj.GetComponentInChildren<ColorPalette>();
            colorPalette.Initialize(sampleTextWindow);

            // 現在のパラメータに切り替え
            ChangeParameter();

            // Sliderの数値をセットする
            SetSliderParamText();
        }

        /// <summary>
        /// If flag is true the method returns without sound. Otherwise it looks up the uigis record
        /// for the key and plays its cursor sound on system SE slot 0.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr, bool flag = false)
        {
            if (flag == true)
                return;
            string sep = buttonUigisStr;

            // サウンドをセットして再生
            var dbh = DataBaseHolder.Instance;
            var uigis = dbh.GetUigis(sep);

            AudioManager.Instance.TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
            AudioManager.Instance.PlaySysSE(0);

        }

        /// <summary>
        /// This works the same way as NormalButtonSelect but plays the record's click sound, using
        /// the same slot 0.
        /// </summary>
        private void ButtonClick(string buttonUigisStr, bool flag = false)
        {
            if (flag == true)
                return;
            string sep = buttonUigisStr;

            // サウンドをセットして再生
            var dbh = DataBaseHolder.Instance;
            var uigis = dbh.GetUigis(sep);
            AudioManager.Instance.TestSysSeSetUp(uigis.uigissndclickfileName, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            // The window is found again through textConfig, so this relies on Initialize having
            // already found the TextConfig object.
            if (sampleTextWindow == null)
            {
                sampleTextWindow = textConfig.transform.Find("SampleTextWindow").GetComponent<SampleTextWindow>();
            }

            // プレビュー表示
            if (isShowPreview)
            {
                // ShowPreview is called on every frame while hovered. The stop branch fires only
                // when the current preview is the normal type, so it never cancels an auto
                // preview.
                sampleTextWindow.ShowPreview();
            }
            else if (isShowPreview == false && sampleTextWindow.GetPreviewType() == SampleTextWindow.PreviewType.ShowNomal)
            {
                sampleTextWindow.StopShowPreview();
            }

            // オートプレビュー表示
            if (isAutoPreview)
            {
                // Unlike the normal preview, the auto preview starts only once, when it is not
                // already running, and it is stopped only if it is the active preview type.
                if (sampleTextWindow.GetPreviewType() != SampleTextWindow.PreviewType.ShowAuto)
                    sampleTextWindow.ShowAutoPreview();
            }
            else if (isAutoPreview == false && sampleTextWindow.GetPreviewType() == SampleTextWindow.PreviewType.ShowAuto)
            {
                sampleTextWindow.StopAutoPreview();
            }

            // Sliderの数値をセットする
            SetSliderParamText();
        }

        /// <summary>
        /// Sliderの数値をセットする
        /// </summary>
        private void SetSliderParamText()
        {
            // 文字速度
            itemList[2].itemSliderValue.text = UserSaveData.UserConfig.Text.MsgSpeedValue.ToString();
            // The label shows the stored value before that value is overwritten by the slider, so
            // it lags by one call. For example, with 50 stored and the slider moved to 60, this
            // frame shows 50 and stores 60, and the next frame shows 60.
            UserSaveData.UserConfig.Text.MsgSpeedValue = itemList[2].itemSlider.GetValue();

            // オート速度
            itemList[3].itemSliderValue.text = UserSaveData.UserConfig.Text.AutoSpeedValue.ToString();
            UserSaveData.UserConfig.Text.AutoSpeedValue = itemList[3].itemSlider.GetValue();

        }

        /// <summary>
        /// 現在のパラメータに合わせて表示を変更
        /// </summary>
        public override void ChangeParameter()
        {
            // スライダーの変更
            itemList[0].itemSlider.SetValue(UserSaveData.UserConfig.Text.OpacityValue);
            // Sliders take the saved values directly. The radio rows below map true to toggle 0
            // (on) and false to toggle 1 (off), the same mapping the click handlers read back.
            itemList[2].itemSlider.SetValue(UserSaveData.UserConfig.Text.MsgSpeedValue);
            itemList[3].itemSlider.SetValue(UserSaveData.UserConfig.Text.AutoSpeedValue);

            RadioButtonController radio;
            // 新規色ラジオボタンをセット
            radio = itemList[1].itemRadioButton;
            if (UserSaveData.UserConfig.Text.isFontColor == true)
            {
                radio.GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                radio.GetToggleButton(1).ToggleComponent.isOn = true;
            }

            // 次メッセ自動送り
            radio = itemList[4].itemRadioButton;
            if (UserSaveData.UserConfig.Text.isAutoContinue == true)
            {
                radio.GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                radio.GetToggleButton(1).ToggleComponent.isOn = true;
            }

            // スキップモード
            radio = itemList[5].itemRadioButton;
            if (UserSaveData.UserConfig.Text.isSkipContinue == true)
            {
                radio.GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                radio.GetToggleButton(1).ToggleComponent.isOn = true;
            }

            // 未読スキップ
            radio = itemList[6].itemRadioButton;
            if (UserSaveData.UserConfig.Text.isUnreadSkip == true)
            {
                radio.GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                radio.GetToggleButton(1).ToggleComponent.isOn = true;
            }
        }


        /// <summary>
        /// ゲーム開始時の設定にもどす
        /// </summary>
        public override void ResetParameter()
        {
            // デフォルトパラメータの読み込み。
            var ldb = DataBaseHolder.Instance.LoadDataBase;

            // プレイヤーデータの設定
            IniSetting data = null;
            // Every default below comes from a named ini setting, and int.Parse throws on a
            // non-integer inisetvalue, which leaves any fields assigned before it already
            // overwritten.
            int temp = 0;

            // 設定が重複するゲームで全て上書き更新
            UserSaveData.UserConfig.Text.OpacityValue = int.Parse(ldb.GetIniSetting("msg_windowopacity").inisetvalue);
            UserSaveData.UserConfig.Text.MsgSpeedValue = int.Parse(ldb.GetIniSetting("msg_speed").inisetvalue);
            UserSaveData.UserConfig.Text.AutoSpeedValue = int.Parse(ldb.GetIniSetting("msg_autospeed").inisetvalue);
            UserSaveData.UserConfig.Text.isAutoContinue = ldb.GetIniSetting("msg_autoselect").inisetflag;
            // The read-text colour keeps both a colour value string and an on/off flag, both taken
            // from the one msg_readingfontcolor setting.
            UserSaveData.UserConfig.Text.FontColorValue = ldb.GetIniSetting("msg_readingfontcolor").inisetvalue;
            UserSaveData.UserConfig.Text.isFontColor = ldb.GetIniSetting("msg_readingfontcolor").inisetflag;
            UserSaveData.UserConfig.Text.isSkipContinue = ldb.GetIniSetting("msg_skipselect").inisetflag;
            UserSaveData.UserConfig.Text.isUnreadSkip = ldb.GetIniSetting("msg_unreaad").inisetflag;

            // スライダーに設定値をセットする。
            data = ldb.GetIniSetting("msg_windowopacity");
            // Each slider default is parsed again from its setting; index 0 is opacity, 2 is
            // message speed and 3 is auto speed.
            temp = int.Parse(data.inisetvalue);
            itemList[0].itemSlider.SetValue(temp);

            data = ldb.GetIniSetting("msg_speed");
            temp = int.Parse(data.inisetvalue);
            itemList[2].itemSlider.SetValue(temp);

            data = ldb.GetIniSetting("msg_autospeed");
            temp = int.Parse(data.inisetvalue);
            itemList[3].itemSlider.SetValue(temp);


            RadioButtonController radio = null;
            // 次メッセ自動送り
            radio = itemList[4].itemRadioButton;
            if (ldb.GetIniSetting("msg_autoselect").inisetflag == true)
            {
                radio.GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                radio.GetToggleButton(1).ToggleComponent.isOn = true;
            }

            // 新規色ラジオボタンをセット
            colorPalette.ResetColorPalette(ldb.GetIniSetting("msg_readingfontcolor").inisetvalue);
            radio = itemList[1].itemRadioButton;
            if (ldb.GetIniSetting("msg_readingfontcolor").inisetflag == true)
            {
                radio.GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                radio.GetToggleButton(1).ToggleComponent.isOn = true;
            }

            // スキップモード
            radio = itemList[5].itemRadioButton;
            if (ldb.GetIniSetting("msg_skipselect").inisetflag == true)
            {
                radio.GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                radio.GetToggleButton(1).ToggleComponent.isOn = true;
            }

            // 未読スキップ
            radio = itemList[6].itemRadioButton;
            if (ldb.GetIniSetting("msg_unreaad").inisetflag == true)
            {
                radio.GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                radio.GetToggleButton(1).ToggleComponent.isOn = true;
            }
        }

        /// <summary>
        /// Toggles also report turning off, so false is ignored and only the newly selected toggle
        /// acts. Index 0 turns the new-text colour on and recolours the sample; index 1 turns it
        /// off and restores the sample's default colour.
        /// </summary>
        private void AlreadyReadColor_ValueChange(bool value)
        {
            if (value == false)
                return;

            // ラジオボタンの値を変更
            var radio = itemList[1].itemRadioButton;
            int index = radio.GetActiveToggleIndex();

            if (index == 0)
            {
                // 新規色
                UserSaveData.UserConfig.Text.isFontColor = true;
                sampleTextWindow.ChangeTextColor();
            }
            else if (index == 1)
            {
                // 既読色
                UserSaveData.UserConfig.Text.isFontColor = false;
                sampleTextWindow.ChangeTextColorDefault();
            }
        }

        /// <summary>
        /// Index 0 turns auto continue on and index 1 turns it off; any other index changes
        /// nothing.
        /// </summary>
        public void AutoModeAfterSelection_Click(bool value)
        {
            if (value == false)
                return;

            var radio = itemList[4].itemRadioButton;
            int index = radio.GetActiveToggleIndex();

            if (index == 0)
            {
                UserSaveData.UserConfig.Text.isAutoContinue = true;
            }
            else if (index == 1)
            {
                UserSaveData.UserConfig.Text.isAutoContinue = false;
            }
        }

        /// <summary>
        /// Index 0 turns skip continue on and index 1 turns it off; deselection events are ignored.
        /// </summary>
        public void SkipSelectAfter_Click(bool value)
        {
            if (value == false)
                return;

            var radio = itemList[5].itemRadioButton;
            int index = radio.GetActiveToggleIndex();

            if (index == 0)
            {
                UserSaveData.UserConfig.Text.isSkipContinue = true;
            }
            else if (index == 1)
            {
                UserSaveData.UserConfig.Text.isSkipContinue = false;
            }

        }

        /// <summary>
        /// Index 0 turns unread skip on and index 1 turns it off; deselection events are ignored.
        /// </summary>
        public void UnreadSkip_Click(bool value)
        {
            if (value == false)
                return;

            var radio = itemList[6].itemRadioButton;
            int index = radio.GetActiveToggleIndex();

            if (index == 0)
            {
                UserSaveData.UserConfig.Text.isUnreadSkip = true;
            }
            else if (index == 1)
            {
                UserSaveData.UserConfig.Text.isUnreadSkip = false;
            }
        }

        private void ChangeOpacity(float value)
        {
            // The event argument is not used; the value is read back from the slider's GetValue,
            // and that one number goes to the config, the sample window and the label.
            var tempValue = itemList[0].itemSlider.GetValue();
            UserSaveData.UserConfig.Text.OpacityValue = tempValue;

            // サンプルウィンドウに適用
            sampleTextWindow.SetMessageWindowAlpha(UserSaveData.UserConfig.Text.OpacityValue);

            itemList[0].itemSliderValue.text = tempValue.ToString();

            // メッセージウィンドウに反映
            var messageWindow = AdventureController.GetMessageWindow();
            // The live message window is updated only when AdventureController returns one;
            // otherwise the new opacity sits only in the config.
            if (messageWindow != null)
            {
                messageWindow.SetMessageWindowOpacity(UserSaveData.UserConfig.Text.OpacityValue);
            }


        }

        /// <summary>
        /// This holds the scene objects of one row. Fields a row lacks (its radio button, slider or
        /// value text) can be null or, for the value text, left over from the previous row.
        /// </summary>
        private struct Item
        {
            public GameObject itemObj;
            public RadioButtonController itemRadioButton;
            public SliderController itemSlider;
            public TextMeshProUGUI itemSliderValue;
        }
    }
}
