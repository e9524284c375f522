/*
 * Runs the configuration screen. Initialize finds the five settings pages under the ConfigScene
 * object and sets up the background, reset button and page tab from database entries. It also
 * wires hover, release and exit listeners that play cursor or click sounds and fill or clear help
 * text. The shared pageType field indexes configBase, so help text and reset always target the
 * page now on screen. Changing tabs shows one page through ActiceChange, and reset may go through
 * a confirmation dialog before every page's ResetParameter runs. Initialize pauses all sound
 * effects, and OnDestroy resumes them and restores several global status flags.
 */
namespace CaltaDex.UI
{
    using CaltaDex.AdvSystem;
    using CaltaDex.System;
    using DG.Tweening;
    using global::System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class ConfigController : UIBaseObjectController
    {
        // --------------------------
        // Member
        // --------------------------
        private List<ConfigBase> configBase = null;
        /// <summary>
        /// Radio group of five toggles; toggle index n corresponds to configBase index n and
        /// PageType value n.
        /// </summary>
        private RadioButtonController pageTab;
        private DialogObjectController dialog;
        private DataBaseHolder database;
        /// <summary>
        /// Index of the page on screen, used to choose which page's help window receives text; it
        /// starts on the text page, which is the page Initialize leaves active.
        /// </summary>
        private PageType pageType = PageType.TextConfig;
        /// <summary>
        /// Directory argument passed to the DBUtility setup calls for this screen's UI parts.
        /// </summary>
        private const string LastDirectryName = "config/";

        // --------------------------
        // rParam
        // --------------------------
        private enum PageTabNumber
        {
            /// <summary>
            /// Values 0 to 4 follow the toggle order in pageTab and match PageType member for
            /// member, so a tab index can be cast to either enum.
            /// </summary>
            Text = 0,
            System,
            Sound,
            Voice,
            ShortcutKey
        }

        private enum PageType
        {
            /// <summary>
            /// These values double as indices into configBase, so the list built in Initialize must
            /// keep the order Text, System, Sound, Voice, Shortcutkey.
            /// </summary>
            TextConfig = 0,
            SystemConfig,
            SoundConfig,
            VoiceConfig,
            ShortcutkeyConfig
        }

        // ----------------------------
        // method
        // ----------------------------
        protected override void OnDestroy()
        {
            // Undoes the state set while the screen was open: clicks allowed again, characters
            // free to move, message window shown, and the sound effects paused at the end of
            // Initialize resumed.
            StatusManager.isCanNotClick = false;
            LoadSceneParam.Instance.charaNotMoveFlag = false;
            StatusManager.isShowMessageWindow = true;
            SingletonMonoBehaviour<AudioManager>.Instance.UnPauseAllSE();

            Destroy(gameObject);
        }

        /// <summary>
        /// Configシーンを初期化
        /// </summary>
        public void Initialize()
        {
            this.database = SingletonMonoBehaviour<DataBaseHolder>.Instance;

            StatusManager.isCanNotClick = false;
            // Shared controls (background, reset button, page tab) live under CommonSystemPanel,
            // while the pages themselves are looked up separately under the ConfigScene object.
            GameObject configUIObj = this.transform.Find("CommonSystemPanel").gameObject;

            string directryName = LastDirectryName;

            // 背景
            ImageController bg = configUIObj.transform.Find("BackGround").GetComponent<ImageController>();
            // UISetupFromDB returns the configured controller, which is stored back into bg.
            bg = DBUtility.GetInstance().UISetupFromDB(bg, directryName, "config_main_bg");

            // ConfigBase
            this.configBase = new List<ConfigBase>()
            {
                GameObject.Find("ConfigScene").transform.Find("TextConfig").GetComponent<TextConfig>(),
                GameObject.Find("ConfigScene").transform.Find("SystemConfig").GetComponent<SystemConfig>(),
                GameObject.Find("ConfigScene").transform.Find("SoundConfig").GetComponent<SoundConfig>(),
                GameObject.Find("ConfigScene").transform.Find("VoiceConfig").GetComponent<VoiceConfig>(),
                GameObject.Find("ConfigScene").transform.Find("ShortcutkeyConfig").GetComponent<ShortcutkeyConfig>(),
            };

            // リセットボタン設置
            ButtonController resetBtn = configUIObj.transform.Find("ResetButton").GetComponent<ButtonController>();
            DBUtility.GetInstance().UISetupFromDB(resetBtn, directryName, "config_btn_reset");

            // Releasing the reset button goes through ShowResetDialog, which may reset at once
            // depending on the user's dialog setting.
            resetBtn.onUp.AddListener(ShowResetDialog);

            // ポインタがボタン上にある時にhelpTextを表示
            resetBtn.onEnter.AddListener(() =>
            {
                // Only the cursor sound plays here; no toggle index is passed, so ButtonSelect's
                // toggle check does not apply to the reset button.
                ButtonSelect("config_btn_reset");

                // ダイアログのテキストを表示
                UiDataSourse uiDataSourse = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetUigis("config_btn_reset");
                // The help text goes to the page chosen by pageType, so hovering the reset button
                // updates whichever page is open.
                SystemCommonUI systemCommonUI = this.configBase[(int)pageType].transform.Find("SystemCommonUI").GetComponent<SystemCommonUI>();
                systemCommonUI.HelpWindow.helpWindowText.text = uiDataSourse.uigishelptext;
            });

            // ポインタがボタン外の時にhelpTextを消す
            resetBtn.onExit.AddListener(() =>
            {
                this.ResetHelpText();
            });

            // ページ設定
            this.pageTab = configUIObj.transform.Find("PageTab").GetComponent<RadioButtonController>();

            // Database keys for the five tabs, in toggle order; the fifth key, 'config_btn_help',
            // belongs to the shortcut key toggle.
            string[] buttonNames = new string[]
            {
                "config_btn_text",
                "config_btn_system",
                "config_btn_sound",
                "config_btn_voice",
                "config_btn_help",
            };

            // The button names are applied to the group's toggles first, and then
            // PageTab_ValueChange is registered to switch pages when a toggle changes.
            pageTab = DBUtility.GetInstance().UISetupFromDB(pageTab, LastDirectryName, buttonNames);
            pageTab.SetAddListener(this.PageTab_ValueChange);

            // ページ種類
            ToggleButtonController textToggle = pageTab.GetToggleButton(0);
            ToggleButtonController systemToggle = pageTab.GetToggleButton(1);
            ToggleButtonController soundToggle = pageTab.GetToggleButton(2);
            ToggleButtonController voiceToggle = pageTab.GetToggleButton(3);
            ToggleButtonController keyToggle = pageTab.GetToggleButton(4);

            // The tab group is made visible if it starts inactive.
            if (!pageTab.IsActive())
            {
                pageTab.SetActive(true);
            }

            // ポインタがボタン上にある時はSEを鳴らす
            textToggle.onUp.AddListener(() =>
            {
                // Each of the five toggles gets the same three handlers, differing only in index.
                // Release plays the click sound, enter plays the cursor sound and shows that tab's
                // help, and exit clears the help. Both sounds are skipped while that toggle is
                // already on.
                this.ButtonClick(buttonNames[0], 0);
            });

            textToggle.onEnter.AddListener(() =>
            {
                this.NormalButtonSelect(buttonNames[0], 0);
            });

            textToggle.onExit.AddListener(() =>
            {
                this.ResetHelpText();
            });

            systemToggle.onUp.AddListener(() =>
            {
                this.ButtonClick(buttonNames[1], 1);
            });

            systemToggle.onEnter.AddListener(() =>
            {
                this.NormalButtonSelect(buttonNames[1], 1);
            });

            systemToggle.onExit.AddListener(() =>
            {
                this.ResetHelpText();
            });

            soundToggle.onUp.AddListener(() =>
            {
                this.ButtonClick(buttonNames[2], 2);
            });

            soundToggle.onEnter.AddListener(() =>
            {
                this.NormalButtonSelect(buttonNames[2], 2);
            });

            soundToggle.onExit.AddListener(() =>
            {
                this.ResetHelpText();
            });

            voiceToggle.onUp.AddListener(() =>
            {
                this.ButtonClick(buttonNames[3], 3);
            });

            voiceToggle.onEnter.AddListener(() =>
            {
                this.NormalButtonSelect(buttonNames[3], 3);
            });

            voiceToggle.onExit.AddListener(() =>
            {
                this.ResetHelpText();
            });

            keyToggle.onUp.AddListener(() =>
            {
                this.ButtonClick(buttonNames[4], 4);
            });

            keyToggle.onEnter.AddListener(() =>
            {
                this.NormalButtonSelect(buttonNames[4], 4);
            });

            keyToggle.onExit.AddListener(() =>
            {
                this.ResetHelpText();
            });

            VolumeController.Instance.Setup();

            // 各ページの初期化
            foreach (var item in this.configBase)
            {
                // Each page is activated only for its Initialize call and then hidden again, so
                // every page starts hidden except the one re-shown below.
                item.gameObject.SetActive(true);
                item.Initialize();
                item.gameObject.SetActive(false);
            }

            // Shows the page that matches the initial pageType value, TextConfig.
            configBase[(int)PageType.TextConfig].gameObject.SetActive(true);

            // These effects stay paused until OnDestroy resumes them.
            SingletonMonoBehaviour<AudioManager>.Instance.PauseAllSE();
        }

        /// <summary>
        /// Hover handler for page toggles. It does nothing if toggle num is already on; otherwise
        /// it writes that tab's help text to the current page, loads the entry's cursor sound into
        /// system SE slot 0 and plays slot 0.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr, int num)
        {
            if (pageTab.ToggleButtonList[num].ToggleComponent.isOn)
            {
                return;
            }

            string name = buttonUigisStr;
            DataBaseHolder dataHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uiDataSourse = dataHolder.GetUigis(name);

            // ボタンの説明
            this.SetHelpText(num);

            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uiDataSourse.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Plays the entry's cursor sound. The toggle-on check runs only when both radioNum and
        /// toggleNum are given, so a call with the default -1 values always plays the sound.
        /// </summary>
        private void ButtonSelect(string buttonUigisStr, int radioNum = -1, int toggleNum = -1)
        {
            if ((radioNum != -1 && toggleNum != -1) && pageTab.ToggleButtonList[toggleNum].ToggleComponent.isOn)
            {
                return;
            }

            string name = buttonUigisStr;
            DataBaseHolder dataHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uiDataSourse = dataHolder.GetUigis(name);

            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uiDataSourse.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Release handler for page toggles; it plays the entry's click sound through slot 0 unless
        /// toggle radioNum is already on.
        /// </summary>
        private void ButtonClick(string buttonUigisStr, int radioNum)
        {
            if (pageTab.ToggleButtonList[radioNum].ToggleComponent.isOn)
            {
                return;
            }

            string name = buttonUigisStr;
            DataBaseHolder dataHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uiDataSourse = dataHolder.GetUigis(name);

            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uiDataSourse.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// 文字情報の説明をする文字列を設定
        /// </summary>
        /// <param name="num"></param>
        private void SetHelpText(int num)
        {
            // Builds the database key from num: for example, num 2 gives 'config_btn_sound' and
            // num 4 gives 'config_btn_help', while a num outside 0 to 4 leaves the bare
            // 'config_btn_'.
            string uigisName = "config_btn_";

            if (num == 0)
            {
                uigisName += "text";
            }

            if (num == 1)
            {
                uigisName += "system";
            }

            if (num == 2)
            {
                uigisName += "sound";
            }

            if (num == 3)
            {
                uigisName += "voice";
            }

            if (num == 4)
            {
                uigisName += "help";
            }

            // The text is written to the help window of the page in pageType, not to page num.
            UiDataSourse uiDataSourse = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetUigis(uigisName);
            SystemCommonUI systemCommonUI = this.configBase[(int)this.pageType].transform.Find("SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.HelpWindow.helpWindowText.text = uiDataSourse.uigishelptext;
        }

        private void ResetHelpText()
        {
            SystemCommonUI systemCommonUI = this.configBase[(int)this.pageType].transform.Find("SystemCommonUI").GetComponent<SystemCommonUI>();
            // Empties the help window of the page on screen; every exit handler ends here.
            systemCommonUI.HelpWindow.helpWindowText.text = string.Empty;
        }

        /// <summary>
        /// シーン更新
        /// </summary>
        public void UpdateScene()
        {
            // マスター音量が変化したのならボイス再生チェックを初期化
            if (!UserSaveData.UserConfig.Sound.isMasterVol)
            {
                // When isMasterVol is false, the isVoiceTest flag is cleared on the first 13
                // VoiceChara entries.
                for (int i = 0; i < 13; i++)
                {
                    UserSaveData.UserConfig.Voice.VoiceChara[i].isVoiceTest = false;
                }
            }
        }

        /// <summary>
        /// ページボタン押下時イベント
        /// </summary>
        /// <param name="value"></param>
        private void PageTab_ValueChange(bool value)
        {
            // A false value means a toggle turned off; only true events go on to switch pages.
            if (!value)
            {
                return;
            }

            // The page is taken from the group's active toggle rather than from the event; for
            // example, choosing the Sound tab gives 2, which maps to SoundConfig.
            int num = pageTab.GetActiveToggleIndex();
            PageTabNumber pageTabNumber = (PageTabNumber)num;

            string[] buttonNames = new string[]
            {
                "config_btn_text",
                "config_btn_system",
                "config_btn_sound",
                "config_btn_voice",
                "config_btn_help"
            };

            switch (pageTabNumber)
            {
                case PageTabNumber.Text:
                    this.pageType = PageType.TextConfig;
                    break;
                case PageTabNumber.System:
                    this.pageType = PageType.SystemConfig;
                    break;
                case PageTabNumber.Sound:
                    this.pageType = PageType.SoundConfig;
                    break;
                case PageTabNumber.Voice:
                    this.pageType = PageType.VoiceConfig;
                    break;
                case PageTabNumber.ShortcutKey:
                    this.pageType = PageType.ShortcutkeyConfig;
                    break;
            }


            // num is cast directly to PageType; this agrees with the switch above because both
            // enums number their members 0 to 4 in the same order.
            this.ActiceChange((PageType)num);
        }

        /// <summary>
        /// 各ページ表示切替
        /// </summary>
        /// <param name="activePage"></param>
        private void ActiceChange(PageType activePage)
        {
            // Hides every page and then shows the one at index activePage, leaving exactly one
            // page visible.
            foreach (var item in configBase)
            {
                item.gameObject.SetActive(false);
            }

            this.configBase[(int)activePage].gameObject.SetActive(true);
        }

        /// <summary>
        /// リセットボタン押下時ダイアログ表示
        /// </summary>
        private void ShowResetDialog()
        {
            // With the confirmation setting on, reset waits for the dialog's Yes button; otherwise
            // it runs immediately.
            if (UserSaveData.UserConfig.System.isShowDialog)
            {
                GameManager.Instance.DialogManager.Create("ResetButton_Click");
                GameManager.Instance.DialogManager.SetYesButtonEvent(this.ConfigParamReset);
            }
            else
            {
                this.ConfigParamReset();
            }
        }

        /// <summary>
        /// 各ページのパラメータリセット
        /// </summary>
        private void ConfigParamReset()
        {
            // As in Initialize, each page is activated around its ResetParameter call and then
            // hidden. The page in pageType is shown again afterwards, so the visible page does not
            // change.
            foreach (var item in this.configBase)
            {
                item.gameObject.SetActive(true);
                item.ResetParameter();
                item.gameObject.SetActive(false);
            }

            this.configBase[(int)pageType].gameObject.SetActive(true);
        }
    }
}
