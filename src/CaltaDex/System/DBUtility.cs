/*
 * Applies layout and appearance rows from the UI database to existing UI controllers, with one
 * UISetupFromDB overload per control kind. The SetHelpTextFromDB overloads attach hover help text.
 * Each overload looks a row up through DataBaseHolder.Instance.GetUigis by task name and copies
 * its visibility, module path, position and size onto the control; the text overload also consults
 * GetFontSetting. For multi-part controls, the button lists and up/down buttons are indexed only
 * after SetupComponent has run. The class holds no fields beyond the shared instance returned by
 * GetInstance.
 */
using CaltaDex.UI;
using System;

using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace CaltaDex.System
{
	public class DBUtility
	{
		/// <summary>
		/// Returns the instance created when the type is initialized. The public constructor does
		/// not prevent other instances from being made.
		/// </summary>
		public static DBUtility GetInstance()
		{
			return utilityInstance;
		}
		public DBUtility()
		{	
		}
        #region UI関連
        /// <summary>
        /// データベースからUIの設定を反映
        /// </summary>
        /// <returns>The setup from D.</returns>
        public UIBaseObjectController UISetupFromDB( UIBaseObjectController obj, string UIDirectoryName, string taskname )
        {

            // An empty task name leaves the control untouched and returns it as passed in.
            if (taskname != string.Empty)
            {
                // Assumes a row exists for taskname, since every field below is read from it
                // without a null check.
                UiDataSourse uis = DataBaseHolder.Instance.GetUigis(taskname);
                obj.gameObject.SetActive(uis.uigisvisible);
                // The module path is UIDirectoryName concatenated directly with the row's module
                // name, so the directory string must carry its own trailing separator if one is
                // needed.
                obj.SetupComponent(UIDirectoryName + uis.uigismodulename);
                obj.SetPosition(uis.uigisdispX, uis.uigisdispY);
            }
            return obj;
        }
        /// <summary>
        /// データベースからUIの設定を反映
        /// </summary>
        /// <returns>The setup from D.</returns>
        public TextMeshProUGUI UISetupFromDB( TextMeshProUGUI obj, string taskname )
        {
            if (taskname != string.Empty)
            {
                UiDataSourse uis = DataBaseHolder.Instance.GetUigis(taskname);
                FontSetting fonts = DataBaseHolder.Instance.GetFontSetting(taskname);
                //fontsettingからの情報を優先する
                if (fonts != null)
                {
                    // Area size comes from the uigis row even in the font-setting branch. Only the
                    // styling comes from the font row.
                    obj.GetComponent<RectTransform>().sizeDelta = new Vector2(uis.uigisareawidth, uis.uigisareaheight);
                    // Font assets and material presets are both loaded by name from the Resources
                    // folder FontAssets.
                    TMP_FontAsset asset = Resources.Load("FontAssets/" + fonts.fontaset, typeof(TMP_FontAsset)) as TMP_FontAsset;
                    obj.font = asset;
                    Material mat = Resources.Load<Material>("FontAssets/" + fonts.materialpreset);
                    // The current material is kept when the preset name does not resolve to a
                    // Material.
                    if (mat != null)
                    {
                        obj.fontMaterial = mat;
                    }
                    obj.fontSize = fonts.fontsize;
                    Color col = new Color();
                    // Color and position are applied only when fontcolor parses as an HTML color
                    // string such as #RRGGBB. Otherwise the text keeps its previous color and
                    // position.
                    if (ColorUtility.TryParseHtmlString(fonts.fontcolor, out col))
                    {
                        if (fonts.fontcolor_off != string.Empty && fonts.fontcolor_on != string.Empty && fonts.fontcolor_over != string.Empty)
                        {
                            //ボタンの場合は割愛
                        }
                        else
                        {
                            // Reached only when at least one of the off/on/over colors is empty.
                            // When all three are set, the text is not repositioned here.
                            obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(uis.uigisdispX, uis.uigisdispY);
                        }
                        obj.color = col;
                    }
                    obj.characterSpacing = (float)fonts.space_char;
                    obj.paragraphSpacing = (float)fonts.space_par;
                    // Alignment strings are parsed as hexadecimal, and Convert.ToInt32 throws
                    // FormatException on anything else. The horizontal and vertical parts are ORed
                    // into one TextAlignmentOptions value; for example, "1" and "100" give 0x1 |
                    // 0x100 = 0x101.
                    int side_pre = Convert.ToInt32(fonts.alignment_side, 16);
                    int length_pre = Convert.ToInt32(fonts.alignment_length, 16);
                    int ali = side_pre | length_pre;
                    obj.alignment = (TextAlignmentOptions)ali;
                }
                else
                {
                    //uisの値を設定
                    obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(uis.uigisdispX, uis.uigisdispY);
                    // Without a font row, the uigis max value doubles as the font size on the next
                    // line.
                    obj.GetComponent<RectTransform>().sizeDelta = new Vector2(uis.uigisareawidth, uis.uigisareaheight);
                    //font指定はフォールバックテキストで割愛
                    obj.fontSize = uis.uigismaxvalue;
                }


                // Visibility is applied last, after styling, in both branches.
                obj.gameObject.SetActive(uis.uigisvisible);
            }
            return obj;
        }
        /// <summary>
        /// データベースからUIの設定を反映
        /// </summary>
        /// <returns>The setup from D.</returns>
        public ImageController UISetupFromDB( ImageController obj, string UIDirectoryName, string taskname )
        {
            if (taskname != string.Empty)
            {
                UiDataSourse uis = DataBaseHolder.Instance.GetUigis(taskname);
                // A hidden image returns before SetupComponent, so its module and position are
                // neither loaded nor updated.
                if (uis.uigisvisible)
                {
                    obj.gameObject.SetActive(true);
                }
                else
                {
                    obj.gameObject.SetActive(false);
                    return obj;
                }
                obj.SetupComponent(UIDirectoryName + uis.uigismodulename);
                obj.SetPosition(uis.uigisdispX, uis.uigisdispY);
            }
            return obj;
        }
        /// <summary>
        /// データベースからUIの設定を反映
        /// </summary>
        public void UISetupFromDB( ButtonController obj, string UIDirectoryName, string taskname )
        {
            if (taskname != string.Empty)
            {
                UiDataSourse uis = DataBaseHolder.Instance.GetUigis(taskname);
                // Unlike the image overload, visibility is set before setup, so a hidden button is
                // still set up and positioned.
                obj.gameObject.SetActive(uis.uigisvisible);
                obj.SetupComponent(UIDirectoryName + uis.uigismodulename);
                obj.SetPosition(uis.uigisdispX, uis.uigisdispY);
            }
        }
        /// <summary>
        /// データベースからUIの設定を反映
        /// </summary>
        /// <returns>The setup from D.</returns>
        public RadioButtonController UISetupFromDB( RadioButtonController obj, string UIDirectoryName, params string[] taskname )
        {
            // Module paths for all tasks are collected first because SetupComponent takes them all
            // at once. The ToggleButtonList entries indexed in the second loop then line up with
            // taskname by position.
            string[] NameArray = new string[taskname.Length];
            for (int i = 0; i < taskname.Length; ++i)
            {
                NameArray[i] = UIDirectoryName + DataBaseHolder.Instance.GetUigis(taskname[i]).uigismodulename;
            }
            obj.SetupComponent(NameArray);
            for (int i = 0; i < taskname.Length; ++i)
            {
                UiDataSourse uis = DataBaseHolder.Instance.GetUigis(taskname[i]);
                // obj.SetActive runs once per task, so the whole control ends up with the
                // visibility of the last task in the list.
                obj.SetActive(uis.uigisvisible);
                obj.ToggleButtonList[i].SetPosition(uis.uigisdispX, uis.uigisdispY);
                obj.ToggleButtonList[i].gameObject.SetActive(uis.uigisvisible);
            }
            return obj;
        }
        public void UISetupFromDB( SliderController obj, string UIDirectoryName, string basename, TextMeshProUGUI percent = null, TextMeshProUGUI percentText = null )
        {
            string modulePrefix = UIDirectoryName;
            // Sub-part rows are found by suffixing basename: _arow for the handle, _controlbar for
            // the bar and _controlknob for the knob.
            string handlefile = modulePrefix + DataBaseHolder.Instance.GetUigis(basename + "_arow").uigismodulename;
            string fillfile = modulePrefix + DataBaseHolder.Instance.GetUigis(basename + "_controlbar").uigismodulename;

            // 基本的な数値を設定
            //数値加算バー ボタン連動
            int pos = basename.IndexOf("_");
            // basename must contain an underscore, because IndexOf returns -1 otherwise and Insert
            // then throws ArgumentOutOfRangeException. For basename "a_b", the button base becomes
            // "a_btn_b", which gives rows "a_btn_b_up" and "a_btn_b_down".
            string basebtnname = basename.Insert(pos, "_btn");
            string upfile = string.Empty;
            string downfile = string.Empty;
            string knobfile = modulePrefix + DataBaseHolder.Instance.GetUigis(basename + "_controlknob").uigismodulename;
            UiDataSourse updown = DataBaseHolder.Instance.GetUigis(basebtnname + "_up");
            // The up/down rows are optional. Without an _up row, both file names stay empty and
            // the button setup and placement below are skipped; when _up exists, the _down row is
            // assumed to exist too.
            if (updown != null)
            {
                obj.SetupUpDownButtonActive(updown.uigisvisible);
                upfile = modulePrefix + DataBaseHolder.Instance.GetUigis(basebtnname + "_up").uigismodulename;
                downfile = modulePrefix + DataBaseHolder.Instance.GetUigis(basebtnname + "_down").uigismodulename;
            }
            //Activeはここで初期化！
            obj.gameObject.SetActive(DataBaseHolder.Instance.GetUigis(basename + "_controlbar").uigisvisible);
            // The handle module goes to SetupComponent, and then SetAllSprite receives all five
            // sprite paths, with empty strings for missing up/down buttons.
            obj.SetupComponent(UIDirectoryName + DataBaseHolder.Instance.GetUigis(basename + "_arow").uigismodulename);
            obj.SetAllSprite(fillfile, knobfile, handlefile, upfile, downfile);
            // The whole slider is placed at the _controlbar row's position.
            obj.SetPosition(DataBaseHolder.Instance.GetUigis(basename + "_controlbar").uigisdispX, DataBaseHolder.Instance.GetUigis(basename + "_controlbar").uigisdispY);
            if (updown != null)
            {
                obj.GetUpButton().SetupComponent(upfile);
                obj.GetDownButton().SetupComponent(downfile);

                //数値表示箇所のボタンはデータベースで配置する際に、0埋めしていないため必ず連動する形になる。
                //なので、連動させるためにspriteのサイズをソリューション側で設定していく

                //全体の中心座標値を算出
                Vector3 centervec = obj.GetComponent<RectTransform>().anchoredPosition3D;
                //左側にオブジェクトを配置するだけ。おしてたときの殻
                obj.GetUpButton().SetPosition(DataBaseHolder.Instance.GetUigis(basebtnname + "_up").uigisdispX - centervec.x, (-1 * (centervec.y)) + DataBaseHolder.Instance.GetUigis(basebtnname + "_up").uigisdispY);
                // Like the up button, the down button is placed relative to the slider's anchored
                // position read after SetPosition: x = dispX - center.x and y = dispY - center.y.
                // For example, a button at (300, 40) with the slider at (250, 20) lands at (50,
                // 20).
                obj.GetDownButton().SetPosition(DataBaseHolder.Instance.GetUigis(basebtnname + "_down").uigisdispX - centervec.x, (-1 * (centervec.y)) + DataBaseHolder.Instance.GetUigis(basebtnname + "_down").uigisdispY);
            }
            UiDataSourse fuis = DataBaseHolder.Instance.GetUigis(basename + "_controlbar");
            UiDataSourse ouis = DataBaseHolder.Instance.GetUigis(basename + "_arow");
            // Track sizes come from the _controlbar row, except the slide-area height and the
            // handle width, which come from the _arow row. The handle's height is set to 0.
            obj.FindChild(obj.gameObject, "Slider/Background").GetComponent<RectTransform>().sizeDelta = new Vector2(fuis.uigisareawidth, fuis.uigisareaheight);
            obj.FindChild(obj.gameObject, "Slider/Handle Slide Area").GetComponent<RectTransform>().sizeDelta = new Vector2(fuis.uigisareawidth, ouis.uigisareaheight);
            obj.FindChild(obj.gameObject, "Slider/Handle Slide Area/Handle").GetComponent<RectTransform>().sizeDelta = new Vector2(DataBaseHolder.Instance.GetUigis(basename + "_arow").uigisareawidth, 0f);

            //fill
            GameObject slidergameobject = obj.transform
            .GetComponentInChildren<Slider>()
            .gameObject;
            // The Slider child is first sized from the fill sprite. The object found as "Slider"
            // is then given the _controlbar area size explicitly.
            SystemUtility.GetInstance().ObjectSizeToSprite(slidergameobject, SingletonMonoBehaviour<ResourceManager>.Instance.GetSprite(fillfile));
            //全体の大きさを設定するえ
            obj.FindChild(obj.gameObject, "Slider").GetComponent<RectTransform>().sizeDelta = new Vector2(fuis.uigisareawidth, fuis.uigisareaheight);
            //テキスト表示が出るやつは、テキスト要素もここで呼び出しして設定してしまおう
            if (percentText != null)
            {
                // Percent labels are configured only when percentText is given, and percent is
                // passed along as it is. For basename "a_b", the rows used are "a_area_b_percent"
                // and "a_area_b_percent_text".
                int pos2 = basename.IndexOf("_");
                string data = basename.Insert(pos2, "_area");
                this.UISetupFromDB(percent, data + "_percent");
                this.UISetupFromDB(percentText, data + "_percent_text");
            }


        }
        /// <summary>
        /// データベースからUIの設定を反映
        /// </summary>
        /// <returns>The setup from D.</returns>
        public MultiToggleButtonController UISetupFromDB( MultiToggleButtonController obj, string UIDirectoryName, string[] taskname )
        {
            // Same two-pass pattern as the radio overload, but positions go to MultiToggleButtons.
            // The control's active state is set from each task in turn, so the last task's
            // visibility is what remains.
            string[] NameArray = new string[taskname.Length];
            for (int i = 0; i < taskname.Length; ++i)
            {
                NameArray[i] = UIDirectoryName + DataBaseHolder.Instance.GetUigis(taskname[i]).uigismodulename;
            }
            obj.SetupComponent(NameArray);
            for (int i = 0; i < taskname.Length; ++i)
            {
                UiDataSourse uis = DataBaseHolder.Instance.GetUigis(taskname[i]);
                obj.MultiToggleButtons[i].SetPosition(uis.uigisdispX,uis.uigisdispY);
                obj.gameObject.SetActive(uis.uigisvisible);
            }
            return obj;
        }

        /// <summary>
        /// ボタンにヘルプテキストを設定
        /// </summary>
        /// <returns>The help text from D.</returns>
        /// <param name="helpWindowText">Help window text.</param>
        /// <param name="btnObj">Button object.</param>
        /// <param name="taskName">Task name.</param>
        public string SetHelpTextFromDB( HelpWindowText helpWindowText, ButtonController btnObj, string taskName )
        {
            // UIの表示状態を取得
            // 非表示ならボタンも非表示にする
            if (taskName != string.Empty && !DataBaseHolder.Instance.GetUigis(taskName).uigisvisible)
            {
                // Only this Button overload hides the control when its row is invisible. The other
                // overloads just return an empty string and register nothing.
                btnObj.SetActive(false);
                return string.Empty;
            }
            string s = string.Empty;
            if (taskName != string.Empty)
            {
                s = DataBaseHolder.Instance.GetUigis(taskName).uigishelptext;
            }
            // An empty taskName still registers an empty help text with the button.
            helpWindowText.SetEnterShowText(s, btnObj);
            return s;
        }
        public string SetHelpTextFromDB( HelpWindowText helpWindowText, ToggleButtonController btnObj, string taskName )
        {
            // UIの表示状態を取得
            if (taskName != string.Empty && !DataBaseHolder.Instance.GetUigis(taskName).uigisvisible)
            {
                return string.Empty;
            }
            string s = string.Empty;
            if (taskName != string.Empty)
            {
                s = DataBaseHolder.Instance.GetUigis(taskName).uigishelptext;
            }
            helpWindowText.SetEnterShowText(s, btnObj);
            return s;
        }
        public string SetHelpTextFromDB( HelpWindowText helpWindowText, RadioButtonController btnObj, string taskName )
        {
            // UIの表示状態を取得
            if (taskName != string.Empty && !DataBaseHolder.Instance.GetUigis(taskName).uigisvisible)
            {
                return string.Empty;
            }
            string s = string.Empty;
            if (taskName != string.Empty)
            {
                s = DataBaseHolder.Instance.GetUigis(taskName).uigishelptext;
            }
            // The same text is registered on every toggle in the radio group.
            foreach (var toggle in btnObj.ToggleButtonList)
            {
                helpWindowText.SetEnterShowText(s, toggle);
            }
            return s;
        }
        public string SetHelpTextFromDB( HelpWindowText helpWindowText, SliderController obj, string taskName )
        {
            // UIの表示状態を取得
            if (taskName != string.Empty && !DataBaseHolder.Instance.GetUigis(taskName).uigisvisible)
            {
                return string.Empty;
            }
            string s = string.Empty;
            if (taskName != string.Empty)
            {
                s = DataBaseHolder.Instance.GetUigis(taskName).uigishelptext;
            }
            helpWindowText.SetEnterShowText(s, obj);
            return s;
        }
        #endregion UI関連
        #region UI関連のprivate

        /// <summary>
        /// Created when the type is first used, and returned by GetInstance.
        /// </summary>
        static DBUtility utilityInstance = new DBUtility();
        #endregion UI関連のprivate
    }
}
