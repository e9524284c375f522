/*
 * Builds and runs the system-settings page of the config scene. The page has eight radio panels:
 * screen mode, dialog, report message, after-save, right-click/Esc action, cursor tracking, cursor
 * hiding and resolution. Initialize finds each panel, loads its images, help texts and hover and
 * click sounds from the UI database, attaches a change handler, then calls ChangeParameter so the
 * toggles show the saved config. Each *_Click handler turns the panel's selected toggle index into
 * a field of UserSaveData.UserConfig.System, and screen mode and resolution are also applied to
 * the display at once. ResetParameter restores the database's initial settings, and Update keeps
 * the screen-mode toggle and cursor visibility in step every frame.
 */
using System;
using System.Collections.Generic;
using CaltaDex.System;
using CaltaDex.AdvSystem;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace CaltaDex.UI
{
    // ------------------------------------------------------------------------------- //

    /// <summary>
    /// SystemConfig
    /// </summary>
    // ------------------------------------------------------------------------------- //
    //Class
    // ------------------------------------------------------------------------------- //
    public class SystemConfig : ConfigBase
    {
        // ------------------------------------------------------ //
        //enum
        // ------------------------------------------------------ //

        private enum PanelType
        {
            /// <summary>
            /// Each value is used three ways: as the index into panelList, as the suffix of the
            /// "Item" child that holds the panel, and as the hardcoded radioNum in ButtonSeSetUp.
            /// Their order must therefore match the scene hierarchy. WindowSize=0 through
            /// ResolutionSize=7 gives the eight panels that Initialize's loop builds.
            /// </summary>
            WindowSize = 0, // ウィンドウサイズ
            CheckDialog, // ダイアログ
            ReportMessage, // 報告メッセージ
            SaveAfter, // セーブ後
            RightEscSetting, // 右クリック・Escキー
            CursorAutoTracking, // カーソル自動追尾
			CursorAutoDelete, // カーソル自動削除
            ResolutionSize, // 解像度
        }

        // ------------------------------------------------------ //
        //Field
        // ------------------------------------------------------ //
        private List<RadioButtonController> panelList;
        /// <summary>
        /// WindowSize_Click sets this flag. While it is true, Update skips matching the screen-mode
        /// toggle to Screen.fullScreen. Update clears it only on a frame where it does not have to
        /// make the cursor visible.
        /// </summary>
        private bool clickFlag;

        // ------------------------------------------------------ //
        //Constructor
        // ------------------------------------------------------ //
        public SystemConfig()
        {
        }

        // ------------------------------------------------------ //
        //Method
        // ------------------------------------------------------ //
        public override void Initialize()
        {
            // Looked up by name. GameObject.Find returns null when no active object has this name,
            // and the next line would then throw.
            GameObject gObj = GameObject.Find("ConfigScene");

            // Every panel ("Item0".."Item7") and decorative image
            // ("SystemImage1".."SystemImage10") is found by name under this child.
            GameObject systemConfigObj = gObj.transform.Find("SystemConfig").gameObject;

            // Filled strictly in PanelType order by the loop below. Every later access indexes it
            // with a PanelType value, so those indexes are only valid after Initialize has run.
            panelList = new List<RadioButtonController>();
            // Found under this component's own gameObject, unlike the panels, which come from the
            // scene-wide lookup above.
            SystemCommonUI systemCommonUIComp = gameObject.transform.Find("SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUIComp.Initialize(LastDirectryName, "config");
            // Empties the help window's exit text for this page.
            systemCommonUIComp.HelpWindow.ExitText = string.Empty;

            //RadioButtonパネル設定
            for (int i = 0, cnt = 8; i < cnt; i++)
            {
                // The string form of the index builds the child name, so i = 3 looks up "Item3".
                string strI = i.ToString();

                // Panel i is appended at position i, so panelList[i] further down in the same
                // iteration refers to this component.
                panelList.Add(systemConfigObj.transform.Find("Item" + strI)
                    .Find("ToggleButton").GetComponent<RadioButtonController>());
                
                // Defaults for an index with no case below. Every i from 0 to 7 has a case, so
                // both values are always replaced.
                string imageUigis = string.Empty;
                string[] toggleUigisList = new string[] { string.Empty };
                // Each case picks the background image key and the toggle keys in toggle order.
                // For the two-way panels, toggle 0 is the "on" key, which matches the handlers
                // treating index 0 as true.
                switch (i)
                {
                    case (int)PanelType.WindowSize:
                        imageUigis = "config_bg_screensize";
                        toggleUigisList = new[] { "config_btn_screensize_on", "config_btn_screensize_off" };
                        break;
                    case (int)PanelType.CheckDialog:
                        imageUigis = "config_bg_dialog";
                        toggleUigisList = new[] { "config_btn_dialog_on", "config_btn_dialog_off" };
                        break;
                    case (int)PanelType.ReportMessage:
                        imageUigis = "config_bg_reportmsg";
                        toggleUigisList = new[] { "config_btn_reportmsg_on", "config_btn_reportmsg_off" };
                        break;
                    case (int)PanelType.SaveAfter:
                        imageUigis = "config_bg_saveend";
                        toggleUigisList = new[] { "config_btn_saveend_on", "config_btn_saveend_off" };
                        break;
                    case (int)PanelType.RightEscSetting:
                        imageUigis = "config_bg_action";
                        string str = "config_btn_action_";
                        // Five action toggles. A toggle's position 0..4 is the number
                        // RightEscSetting_Click stores in EscRightAction, and it is the index
                        // ChangeParameter selects from that value.
                        toggleUigisList = new[] { str + "config", str + "backlog",
                            str + "skip", str + "auto", str + "msghide"
                        };
                        break;
                    case (int)PanelType.CursorAutoTracking:
                        imageUigis = "config_bg_tracking";
                        toggleUigisList = new[] { "config_btn_tracking_on", "config_btn_tracking_off" };
                        break;
                    case (int)PanelType.CursorAutoDelete:
                        imageUigis = "config_bg_cursorhide";
                        toggleUigisList = new[] { "config_btn_cursorhide_on", "config_btn_cursorhide_off" };
                        break;
                    case (int)PanelType.ResolutionSize:
                        imageUigis = "config_bg_resolution";
                        // Three resolution toggles. ResolutionSize_Click reads the same keys for
                        // the pixel size, so position n here pairs with Resolution value n.
                        toggleUigisList = new[] { "config_btn_resolutionsize_1", "config_btn_resolutionsize_2", "config_btn_resolutionsize_3" };
                        break;
                }

                // 画像パネル取得
                GameObject imgItemObj = systemConfigObj.transform.Find("Item" + i).gameObject;

                // 画像コンポーネント取得
                ImageController panelSprite = imgItemObj.GetComponentInChildren<ImageController>();

                //画像・文字生成
                DBUtility.GetInstance().UISetupFromDB(panelList[i], LastDirectryName, toggleUigisList);
                // The panel's background image is keyed by imageUigis, the same key used for both
                // help-text registrations below.
                DBUtility.GetInstance().UISetupFromDB(panelSprite, LastDirectryName, imageUigis);
                // The radio panel gets help text from the background key, not from a toggle key.
                // Hovering the panel or the collider below therefore shows the same help.
                DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUIComp.HelpWindow, panelList[i], imageUigis);

                //コライダー作成
                ButtonController bc = AdvSystemUtility.GetInstance().AddCollider(
                    imgItemObj, panelSprite.GetComponent<RectTransform>().sizeDelta,
                    (Vector2)panelSprite.GetComponent<RectTransform>().anchoredPosition3D);
                // The collider takes its size and anchored position from the background image's
                // RectTransform, so it covers that image's area. Its ButtonController gets the
                // same help text as the panel.
                DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUIComp.HelpWindow, bc, imageUigis);
            }

            // Counts from 1 through 10 inclusive, unlike the 0-based "Item" panels. Each
            // "SystemImage" n is paired with the key "config_system_image" n.
            for (int i = 1, cnt = 10; i <= cnt; i++)
            {
                DBUtility.GetInstance().UISetupFromDB(
                    systemConfigObj.transform.Find("SystemImage" + i).GetComponent<ImageController>(), LastDirectryName, "config_system_image" + i);
            }

            //Radioイベント設定
            //ウィンドウサイズ
            panelList[(int)PanelType.WindowSize].SetAddListener(WindowSize_Click);
            //ダイアログ
            panelList[(int)PanelType.CheckDialog].SetAddListener(CheckDialog_Click);
            //報告メッセージ
            panelList[(int)PanelType.ReportMessage].SetAddListener(ReportMessage_Click);
            //セーブ後
            panelList[(int)PanelType.SaveAfter].SetAddListener(SaveAfter_Click);
            //右クリック・Escキー設定
            panelList[(int)PanelType.RightEscSetting].SetAddListener(RightEscSetting_Click);
            //カーソル自動追尾
            panelList[(int)PanelType.CursorAutoTracking].SetAddListener(CursorAutoTracking_Click);
            //カーソル自動削除
            panelList[(int)PanelType.CursorAutoDelete].SetAddListener(CursorAutoDelete_Click);
            //解像度
            panelList[(int)PanelType.ResolutionSize].SetAddListener(ResolutionSize_Click);

			// Runs after the loop because it indexes ToggleButtonList on all eight entries of
			// panelList.
			ButtonSeSetUp();

            // Runs last, so the toggles start from the saved config rather than from the scene's
            // default state.
            ChangeParameter();
        }

        /// <summary>
        /// サウンド類(ボタンアクション)セットアップ
        /// </summary>
        void ButtonSeSetUp()
        {
            // These key lists repeat the ones in Initialize. Position n in each list is passed
            // together with toggle n, so the two orders must stay the same.
            string[] screenList = new string[] { "config_btn_screensize_on", "config_btn_screensize_off" };
            string[] dialogList = new string[] { "config_btn_dialog_on", "config_btn_dialog_off" };
            string[] reportList = new string[] { "config_btn_reportmsg_on", "config_btn_reportmsg_off" };
            string[] saveList = new string[] { "config_btn_saveend_on", "config_btn_saveend_off" };
            string strAction = "config_btn_action_";
            // Five action keys in the same order as the action toggles.
            string[] actionList = new string[] {
                strAction + "config", strAction + "backlog",
                strAction + "skip", strAction + "auto", strAction + "msghide"
            };
            string[] trackingList = new string[] { "config_btn_tracking_on", "config_btn_tracking_off" };
            string[] cursorList = new string[] { "config_btn_cursorhide_on", "config_btn_cursorhide_off" };
            string[] resolutionList = new string[] { "config_btn_resolutionsize_1", "config_btn_resolutionsize_2", "config_btn_resolutionsize_3" };

            // At most one branch matches each i. The second argument to ButtonSelect and
            // ButtonClick is the panel's PanelType value written as a literal (0..7), and the
            // third is the toggle position.
            for (int i = 0; i < panelList.Count; i++)
            {
                if (i == (int)PanelType.WindowSize)
                {
                    // The key decides which UI database record supplies the sound. The numbers let
                    // the handlers look up whether this toggle is already selected.
                    string screen = screenList[0];
                    // Pointer enter plays the cursor sound through ButtonSelect, and pointer up
                    // plays the click sound through ButtonClick.
                    panelList[i].ToggleButtonList[0].onEnter.AddListener(() => { ButtonSelect(screen, 0, 0); });
                    panelList[i].ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(screen, 0, 0); });

                    screen = screenList[1];
                    panelList[i].ToggleButtonList[1].onEnter.AddListener(() => { ButtonSelect(screen, 0, 1); });
                    panelList[i].ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(screen, 0, 1); });
                }

                if (i == (int)PanelType.CheckDialog)
                {
                    string dialog = dialogList[0];
                    panelList[i].ToggleButtonList[0].onEnter.AddListener(() => { ButtonSelect(dialog, 1, 0); });
                    panelList[i].ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(dialog, 1, 0); });

                    dialog = dialogList[1];
                    panelList[i].ToggleButtonList[1].onEnter.AddListener(() => { ButtonSelect(dialog, 1, 1); });
                    panelList[i].ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(dialog, 1, 1); });
                }

                if (i == (int)PanelType.ReportMessage)
                {
                    string reportmsg = reportList[0];
                    panelList[i].ToggleButtonList[0].onEnter.AddListener(() => { ButtonSelect(reportmsg, 2, 0); });
                    panelList[i].ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(reportmsg, 2, 0); });

                    reportmsg = reportList[1];
                    panelList[i].ToggleButtonList[1].onEnter.AddListener(() => { ButtonSelect(reportmsg, 2, 1); });
                    panelList[i].ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(reportmsg, 2, 1); });
                }

                if (i == (int)PanelType.SaveAfter)
                {
                    string saveend = saveList[0];
                    panelList[i].ToggleButtonList[0].onEnter.AddListener(() => { ButtonSelect(saveend, 3, 0); });
                    panelList[i].ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(saveend, 3, 0); });

                    saveend = saveList[1];
                    panelList[i].ToggleButtonList[1].onEnter.AddListener(() => { ButtonSelect(saveend, 3, 1); });
                    panelList[i].ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(saveend, 3, 1); });
                }

                if (i == (int)PanelType.RightEscSetting)
                {
                    // The action panel wires five toggles, 0 to 4, with radioNum 4.
                    string action = actionList[0];
                    panelList[i].ToggleButtonList[0].onEnter.AddListener(() => { ButtonSelect(action, 4, 0); });
                    panelList[i].ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(action, 4, 0); });

                    action = actionList[1];
                    panelList[i].ToggleButtonList[1].onEnter.AddListener(() => { ButtonSelect(action, 4, 1); });
                    panelList[i].ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(action, 4, 1); });

                    action = actionList[2];
                    panelList[i].ToggleButtonList[2].onEnter.AddListener(() => { ButtonSelect(action, 4, 2); });
                    panelList[i].ToggleButtonList[2].onUp.AddListener(() => { ButtonClick(action, 4, 2); });

                    action = actionList[3];
                    panelList[i].ToggleButtonList[3].onEnter.AddListener(() => { ButtonSelect(action, 4, 3); });
                    panelList[i].ToggleButtonList[3].onUp.AddListener(() => { ButtonClick(action, 4, 3); });

                    action = actionList[4];
                    panelList[i].ToggleButtonList[4].onEnter.AddListener(() => { ButtonSelect(action, 4, 4); });
                    panelList[i].ToggleButtonList[4].onUp.AddListener(() => { ButtonClick(action, 4, 4); });
                }

                if (i == (int)PanelType.CursorAutoTracking)
                {
                    string tracking = trackingList[0];
                    panelList[i].ToggleButtonList[0].onEnter.AddListener(() => { ButtonSelect(tracking, 5, 0); });
                    panelList[i].ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(tracking, 5, 0); });

                    tracking = trackingList[1];
                    panelList[i].ToggleButtonList[1].onEnter.AddListener(() => { ButtonSelect(tracking, 5, 1); });
                    panelList[i].ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(tracking, 5, 1); });
                }

                if (i == (int)PanelType.CursorAutoDelete)
                {
                    string cursorhide = cursorList[0];
                    panelList[i].ToggleButtonList[0].onEnter.AddListener(() => { ButtonSelect(cursorhide, 6, 0); });
                    panelList[i].ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(cursorhide, 6, 0); });

                    cursorhide = cursorList[1];
                    panelList[i].ToggleButtonList[1].onEnter.AddListener(() => { ButtonSelect(cursorhide, 6, 1); });
                    panelList[i].ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(cursorhide, 6, 1); });
                }

                if (i == (int)PanelType.ResolutionSize)
                {
                    // The resolution panel wires three toggles, 0 to 2, with radioNum 7.
                    string resolutionhide = resolutionList[0];
                    panelList[i].ToggleButtonList[0].onEnter.AddListener(() => { ButtonSelect(resolutionhide, 7, 0); });
                    panelList[i].ToggleButtonList[0].onUp.AddListener(() => { ButtonClick(resolutionhide, 7, 0); });

                    resolutionhide = resolutionList[1];
                    panelList[i].ToggleButtonList[1].onEnter.AddListener(() => { ButtonSelect(resolutionhide, 7, 1); });
                    panelList[i].ToggleButtonList[1].onUp.AddListener(() => { ButtonClick(resolutionhide, 7, 1); });

                    resolutionhide = resolutionList[2];
                    panelList[i].ToggleButtonList[2].onEnter.AddListener(() => { ButtonSelect(resolutionhide, 7, 2); });
                    panelList[i].ToggleButtonList[2].onUp.AddListener(() => { ButtonClick(resolutionhide, 7, 2); });
                }
            }
        }

        /// <summary>
        /// Plays the hover sound for a toggle unless that toggle is already selected. It loads the
        /// cursor sound file named in the key's UI record into system SE slot 0, then plays slot 0.
        /// If either number is left at -1, the selection check is skipped and the sound always
        /// plays. Example: hovering dialog toggle 1 while toggle 0 is on passes the check and plays
        /// the sound from "config_btn_dialog_off".
        /// </summary>
        void ButtonSelect(string buttonUigisStr, int radioNum = -1, int toggleNum = -1)
        {
            // && stops at the first false test, so with -1 the list is never indexed.
            if (radioNum != -1 && toggleNum != -1 && panelList[radioNum].ToggleButtonList[toggleNum].ToggleComponent.isOn)
            {
                return;
            }
            //カーソルSE
            string uigis = buttonUigisStr;
            DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uigisMaster = dataBase.GetUigis(uigis);
            // Slot 0 is loaded and then played, so each hover replaces whatever sound slot 0 held
            // before.
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigisMaster.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Plays the click sound the same way as ButtonSelect, reading the record's click sound
        /// file field instead. The toggle must not already be on at that moment.
        /// </summary>
        void ButtonClick(string buttonUigisStr, int radioNum, int toggleNum)
        {
            // There is no -1 guard here, so both numbers must be valid positions in panelList and
            // ToggleButtonList.
            if (panelList[radioNum].ToggleButtonList[toggleNum].ToggleComponent.isOn)
            {
                return;
            }
            //クリックSE
            string uigis = buttonUigisStr;
            DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uigisMaster = dataBase.GetUigis(uigis);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigisMaster.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Parameter変更
        /// </summary>
        public override void ChangeParameter()
        {
            //ウィンドウサイズ
            if (UserSaveData.UserConfig.System.isFullScreen)
            {
                // For every two-way panel, true selects toggle 0 and false selects toggle 1, the
                // same mapping the *_Click handlers use when they read a selection back.
                panelList[(int)PanelType.WindowSize].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.WindowSize].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //ダイアログチェック
            if (UserSaveData.UserConfig.System.isShowDialog)
            {
                panelList[(int)PanelType.CheckDialog].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.CheckDialog].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //メッセージ
            if (UserSaveData.UserConfig.System.isShowReportMsg)
            {
                panelList[(int)PanelType.ReportMessage].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.ReportMessage].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //セーブ後
            if (UserSaveData.UserConfig.System.isSaveEndReturn)
            {
                panelList[(int)PanelType.SaveAfter].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.SaveAfter].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //右クリック・Escキー
            for (int i = 0, cnt = 5; i < cnt; i++)
            {
                // Only the toggle whose index equals EscRightAction is set on. A stored value
                // outside 0..4 selects none of them, and the panel keeps its current state.
                if (UserSaveData.UserConfig.System.EscRightAction == i)
                {
                    panelList[(int)PanelType.RightEscSetting].GetToggleButton(i).ToggleComponent.isOn = true;
                }
            }

            //カーソル追尾
            if (UserSaveData.UserConfig.System.isCursorTracking)
            {
                panelList[(int)PanelType.CursorAutoTracking].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.CursorAutoTracking].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //カーソル非表示
            if (UserSaveData.UserConfig.System.isCursorHide)
            {
                panelList[(int)PanelType.CursorAutoDelete].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.CursorAutoDelete].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //解像度
            for (int i = 0, cnt = 3; i < cnt; i++)
            {
                // Same rule for Resolution. Only values 0, 1 and 2 select a toggle.
                if (UserSaveData.UserConfig.System.Resolution == i)
                {
                    panelList[(int)PanelType.ResolutionSize].GetToggleButton(i).ToggleComponent.isOn = true;
                }
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            // Reads the screen-mode selection every frame, before the clickFlag check.
            int index = panelList[(int)PanelType.WindowSize].GetActiveToggleIndex();

            // Skipped while clickFlag is set, so the toggle the user just picked is not flipped
            // back while Screen.fullScreen may still report the previous mode.
            if (!clickFlag)
            {
                // Example: toggle 0 (full screen) is selected but the game runs windowed, so
                // toggle 1 is selected to match. The reverse case selects toggle 0.
                if (index == 0 && !Screen.fullScreen)
                {
                    panelList[(int)PanelType.WindowSize].GetToggleButton(1).ToggleComponent.isOn = true;
                }
                else if (index == 1 && Screen.fullScreen)
                {
                    panelList[(int)PanelType.WindowSize].GetToggleButton(0).ToggleComponent.isOn = true;
                }
            }

            // While cursor hiding is off, a hidden cursor is made visible again. On such a frame
            // clickFlag is not cleared, so the resync above stays skipped until a frame with
            // nothing to restore.
            if (!Cursor.visible && !UserSaveData.UserConfig.System.isCursorHide)
            {
                Cursor.visible = true;
            }
            else
            {
                // Clearing the flag here lets the next frame match the toggle to the real screen
                // mode again.
                clickFlag = false;
            }
        }

        /// <summary>
        /// 値リセット
        /// </summary>
        public override void ResetParameter()
        {
            // The database's initial settings are the source of every default value restored
            // below.
            LoadDatabase loadData = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase;

            //各設定値取得
            UserSaveData.UserConfig.System.isFullScreen = loadData.GetIniSetting("sys_screensize").inisetflag;
            // The config fields are written first. The toggles are then selected from the same
            // database entries read a second time, which gives the same result.
            UserSaveData.UserConfig.System.isShowDialog = loadData.GetIniSetting("sys_dialgbox").inisetflag;
            UserSaveData.UserConfig.System.isShowReportMsg = loadData.GetIniSetting("sys_reportmsg").inisetflag;
            UserSaveData.UserConfig.System.isSaveEndReturn = loadData.GetIniSetting("sys_saveend").inisetflag;
            // int.Parse throws a FormatException if the stored text is not an integer, which stops
            // the reset part way through. Valid values are 0..4, in action toggle order.
            UserSaveData.UserConfig.System.EscRightAction = int.Parse(loadData.GetIniSetting("sys_rightclick").inisetvalue);
            UserSaveData.UserConfig.System.isCursorTracking = loadData.GetIniSetting("sys_tracking").inisetflag;
            UserSaveData.UserConfig.System.isCursorHide = loadData.GetIniSetting("sys_cursorhide").inisetflag;
            // Resolution index 0..2, in the resolution toggle order, parsed under the same rule.
            UserSaveData.UserConfig.System.Resolution = int.Parse(loadData.GetIniSetting("display_resolution").inisetvalue);

            //ウィンドウサイズ
            if (loadData.GetIniSetting("sys_screensize").inisetflag)
            {
                // Same true-to-toggle-0, false-to-toggle-1 mapping as ChangeParameter.
                panelList[(int)PanelType.WindowSize].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.WindowSize].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //ダイアログチェック
            if (loadData.GetIniSetting("sys_dialgbox").inisetflag)
            {
                panelList[(int)PanelType.CheckDialog].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.CheckDialog].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //メッセージ
            if (loadData.GetIniSetting("sys_reportmsg").inisetflag)
            {
                panelList[(int)PanelType.ReportMessage].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.ReportMessage].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //セーブ後
            if (loadData.GetIniSetting("sys_saveend").inisetflag)
            {
                panelList[(int)PanelType.SaveAfter].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.SaveAfter].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //右クリック・Escキー
            for (int i = 0, cnt = 5; i < cnt; i++)
            {
                // The setting is parsed again on each of the five passes. A value outside 0..4
                // selects no toggle.
                if (int.Parse(loadData.GetIniSetting("sys_rightclick").inisetvalue) == i)
                {
                    panelList[(int)PanelType.RightEscSetting].GetToggleButton(i).ToggleComponent.isOn = true;
                }
            }

            //カーソル追尾
            if (loadData.GetIniSetting("sys_tracking").inisetflag)
            {
                panelList[(int)PanelType.CursorAutoTracking].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.CursorAutoTracking].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //カーソル非表示
            if (loadData.GetIniSetting("sys_cursorhide").inisetflag)
            {
                panelList[(int)PanelType.CursorAutoDelete].GetToggleButton(0).ToggleComponent.isOn = true;
            }
            else
            {
                panelList[(int)PanelType.CursorAutoDelete].GetToggleButton(1).ToggleComponent.isOn = true;
            }

            //解像度
            for (int i = 0, cnt = 3; i < cnt; i++)
            {
                // Same rule for the resolution default: only 0, 1 or 2 selects a toggle.
                if (int.Parse(loadData.GetIniSetting("display_resolution").inisetvalue) == i)
                {
                    panelList[(int)PanelType.ResolutionSize].GetToggleButton(i).ToggleComponent.isOn = true;
                }
            }
        }

        /// <summary>
        /// 画面サイズ変更
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        public void ChangeWindowSize(float width, float height)
        {
            // Width and height are packed into a Vector2 for the canvas manager.
            Vector2 size = new Vector2(width, height);
            // Only the canvas is resized here. The screen resolution and the full-screen state are
            // not changed.
            GameManager.Instance.CanvasManager.SetCanvasSize(size);
        }

        /// <summary>
        /// ウィンドウサイズクリック
        /// </summary>
        /// <param name="value"></param>
        public void WindowSize_Click(bool value)
        {
            // Returns when value is false, so each handler does its work only on a call with value
            // true.
            if (!value) { return; }

            // Set before the mode change so Update does not resync the toggle against the old
            // Screen.fullScreen.
            clickFlag = true;

            // The choice is read from the panel's selected index, not from value.
            int index = panelList[(int)PanelType.WindowSize].GetActiveToggleIndex();
            
            if (index == 0)
            {
                // Index 0 means full screen. The choice is saved to the config and applied at once
                // through SystemUtility. Any other index saves and applies windowed mode.
                UserSaveData.UserConfig.System.isFullScreen = true;
                SystemUtility.GetInstance().ChangeScreenMode(true);
            }
            else
            {
                UserSaveData.UserConfig.System.isFullScreen = false;
                SystemUtility.GetInstance().ChangeScreenMode(false);
            }
        }

        /// <summary>
        /// ダイアログ
        /// </summary>
        /// <param name="value"></param>
        public void CheckDialog_Click(bool value)
        {
            if (!value) { return; }

            // Index 0 turns the dialog setting on, and any other index turns it off.
            int index = panelList[(int)PanelType.CheckDialog].GetActiveToggleIndex();

            // The config is only written here; nothing else on this page reads it.
            if (index == 0)
            {
                UserSaveData.UserConfig.System.isShowDialog = true;
            }
            else
            {
                UserSaveData.UserConfig.System.isShowDialog = false;
            }
        }

        /// <summary>
        /// 報告メッセージ
        /// </summary>
        /// <param name="value"></param>
        public void ReportMessage_Click(bool value)
        {
            if (!value) { return; }

            // Index 0 turns the report-message setting on, and any other index turns it off.
            int index = panelList[(int)PanelType.ReportMessage].GetActiveToggleIndex();

            if (index == 0)
            {
                UserSaveData.UserConfig.System.isShowReportMsg = true;
            }
            else
            {
                UserSaveData.UserConfig.System.isShowReportMsg = false;
            }
        }

        /// <summary>
        /// セーブ後
        /// </summary>
        /// <param name="value"></param>
        public void SaveAfter_Click(bool value)
        {
            if (!value) { return; }

            // Index 0 turns the after-save setting on, and any other index turns it off.
            int index = panelList[(int)PanelType.SaveAfter].GetActiveToggleIndex();

            if (index == 0)
            {
                UserSaveData.UserConfig.System.isSaveEndReturn = true;
            }
            else
            {
                UserSaveData.UserConfig.System.isSaveEndReturn = false;
            }
        }

        /// <summary>
        /// 右クリック・Escキー設定
        /// </summary>
        /// <param name="value"></param>
        public void RightEscSetting_Click(bool value)
        {
            if (!value) { return; }

            int index = panelList[(int)PanelType.RightEscSetting].GetActiveToggleIndex();

            // The selected index is stored as is, so its meaning follows the action toggle order
            // set up in Initialize.
            UserSaveData.UserConfig.System.EscRightAction = index;
        }

        /// <summary>
        /// カーソル自動追尾
        /// </summary>
        /// <param name="value"></param>
        public void CursorAutoTracking_Click(bool value)
        {
            if (!value) { return; }

            // Index 0 turns cursor tracking on, and any other index turns it off.
            int index = panelList[(int)PanelType.CursorAutoTracking].GetActiveToggleIndex();

            if (index == 0)
            {
                UserSaveData.UserConfig.System.isCursorTracking = true;
            }
            else
            {
                UserSaveData.UserConfig.System.isCursorTracking = false;
            }
        }

		/// <summary>
		/// カーソル自動削除
		/// </summary>
		/// <param name="value"></param>
		public void CursorAutoDelete_Click(bool value)
        {
            if (!value) { return; }

            // Index 0 turns cursor hiding on. While hiding is off, Update keeps the cursor
            // visible.
            int index = panelList[(int)PanelType.CursorAutoDelete].GetActiveToggleIndex();
            
            if (index == 0)
            {
                // This only stores the setting. No code in this class hides the cursor.
                UserSaveData.UserConfig.System.isCursorHide = true;
            }
            else
            {
                UserSaveData.UserConfig.System.isCursorHide = false;
            }
        }

        /// <summary>
        /// 解像度
        /// </summary>
        /// <param name="value"></param>
        public void ResolutionSize_Click(bool value)
        {
            if (!value) { return; }

            // Any index other than 0, 1 or 2 matches no branch and changes nothing.
            int index = panelList[(int)PanelType.ResolutionSize].GetActiveToggleIndex();

            //解像度変更
            if (index == 0)
            {
                // The index is stored first, then the pixel size is read from the UI record of the
                // matching toggle key.
                UserSaveData.UserConfig.System.Resolution = 0;

                DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                // The record's max value is used as the width and its min value as the height. The
                // same pattern applies to all three sizes.
                int width = dataBase.GetUigis("config_btn_resolutionsize_1").uigismaxvalue;
                int height = dataBase.GetUigis("config_btn_resolutionsize_1").uigisminvalue;

                // Passes the current full-screen flag from the config, so changing resolution
                // keeps the current screen mode.
                Screen.SetResolution(width, height, UserSaveData.UserConfig.System.isFullScreen);
            }
            else if (index == 1)
            {
                UserSaveData.UserConfig.System.Resolution = 1;

                DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                int width = dataBase.GetUigis("config_btn_resolutionsize_2").uigismaxvalue;
                int height = dataBase.GetUigis("config_btn_resolutionsize_2").uigisminvalue;

                Screen.SetResolution(width, height, UserSaveData.UserConfig.System.isFullScreen);
            }
            else if (index == 2)
            {
                // The third size pairs with Resolution value 2 and the key
                // "config_btn_resolutionsize_3".
                UserSaveData.UserConfig.System.Resolution = 2;

                DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                int width = dataBase.GetUigis("config_btn_resolutionsize_3").uigismaxvalue;
                int height = dataBase.GetUigis("config_btn_resolutionsize_3").uigisminvalue;

                Screen.SetResolution(width, height, UserSaveData.UserConfig.System.isFullScreen);
            }
        }
    }
}
