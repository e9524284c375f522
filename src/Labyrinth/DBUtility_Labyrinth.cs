/*
 * Applies layout rows from the game database to UI objects. Each overload looks up a G_Uigis row
 * by task name, usually the object's own name, and copies visibility, position, size and related
 * fields onto the object; for text it also reads a G_FontSetting row. The class keeps no state of
 * its own, and every call reads fresh from the DataBaseHolder_Game singleton. Image and button
 * overloads prefix the row's module name with a directory so SetupComponent can load the matching
 * asset. The layout-group overloads combine two rows, one for the container and one for its cells.
 */
using System;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Labyrinth
{
    public class DBUtility_Labyrinth
    {
        /// <summary>
        /// Shared instance, created on the first read of Instance and reused after that.
        /// </summary>
        private static DBUtility_Labyrinth instance = null;

        public DBUtility_Labyrinth()
        {
        }

        public static DBUtility_Labyrinth Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DBUtility_Labyrinth();
                }

                return instance;
            }
        }

        /// <summary>
        /// Copies module, visibility, position and size from the row named by taskname. An empty
        /// name or a name with no row leaves obj unchanged, and the same object is returned either
        /// way so calls can be chained. The module path is the directory followed by the row's
        /// modulename, so "battle/" plus "frame" gives "battle/frame".
        /// </summary>
        public UIBaseObjectController UISetupFromDB(UIBaseObjectController obj, string UIDirectoryName, string taskname)
        {
            if (taskname != String.Empty)
            {
                G_Uigis uigis = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(taskname);

                if (uigis != null)
                {
                    obj.SetupComponent(UIDirectoryName + uigis.modulename);
                    obj.SetActive(uigis.visible);
                    obj.SetPosition(uigis.disp_x, uigis.disp_y);
                    obj.SetSize(uigis.areawidth, uigis.areaheight);
                }
            }
            return obj;
        }
        
        /// <summary>
        /// Works on a plain GameObject, which must carry a RectTransform. disp_x and disp_y become
        /// the anchored position with z at 0, and areawidth and areaheight become the size delta;
        /// no module is loaded.
        /// </summary>
        public GameObject UISetupFromDB(GameObject obj, string taskname)
        {
            if (taskname != String.Empty)
            {
                G_Uigis uigis = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(taskname);
                if (uigis != null)
                {
                    Vector3 position = new Vector3((float)uigis.disp_x, (float)uigis.disp_y);
                    obj.SetActive(uigis.visible);
                    obj.GetComponent<RectTransform>().anchoredPosition3D = position;
                    obj.GetComponent<RectTransform>().sizeDelta = new Vector2(uigis.areawidth, uigis.areaheight);
                }
            }
            return obj;
        }
        /// <summary>
        /// Resets the text to empty with overflow allowed, sizes the rect from the layout row, then
        /// styles it from the font row of the same name. The layout row must exist, because its
        /// fields are read before any null check.
        /// </summary>
        public TextMeshProUGUI UISetupFromDB(TextMeshProUGUI obj, string taskname)
        {
            if (taskname != String.Empty)
            {
                G_Uigis uigis = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(taskname);
                G_FontSetting fontsetting = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_FontSetting(taskname);
                obj.text = string.Empty;
                obj.overflowMode = TextOverflowModes.Overflow;
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(uigis.areawidth, uigis.areaheight);

                if (fontsetting != null)
                {
                    // Font asset and material both come from the Resources FontAssets folder. The
                    // material is swapped in only when it loads, so a missing preset keeps the
                    // font's own material.
                    TMP_FontAsset fonts = Resources.Load("FontAssets/"+fontsetting.fontaset, typeof(TMP_FontAsset)) as TMP_FontAsset;
                    obj.font = fonts;

                    Material mate = Resources.Load<Material>("FontAssets/"+fontsetting.materialpreset);
                    if (mate != null)
                    {
                        obj.fontMaterial = mate;
                    }

                    obj.fontSize = fontsetting.fontsize;

                    Color newcol = new Color();
                    // Position and colour are set together, so a colour string that does not parse
                    // leaves both as they were in the prefab.
                    if (ColorUtility.TryParseHtmlString(fontsetting.fontcolor,out newcol))
                    {
                        obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)uigis.disp_x,(float)uigis.disp_y);
                        obj.color = newcol;
                    }
                        
                    obj.characterSpacing = (float)fontsetting.space_char;
                    obj.paragraphSpacing = (float)fontsetting.space_par;

                    // When neither flag is set, the prefab's fontStyle is left as it is.
                    if (fontsetting.fontbold && fontsetting.fontitalic)
                    {
                        obj.fontStyle = TMPro.FontStyles.Bold | TMPro.FontStyles.Italic;
                    }
                    else if(fontsetting.fontbold)
                    {
                        obj.fontStyle = TMPro.FontStyles.Bold;
                    }
                    else if(fontsetting.fontitalic)
                    {
                        obj.fontStyle = TMPro.FontStyles.Italic;
                    }
                    
                    // Two hex strings are ORed into one TextAlignmentOptions value; with TMP's
                    // flag layout, "1" and "100" give 0x101, which is TopLeft. A non-hex string
                    // makes Convert.ToInt32 throw.
                    int side = System.Convert.ToInt32(fontsetting.alignment_side, 16);
                    int length = System.Convert.ToInt32(fontsetting.alignment_length, 16);
                    int dec = side | length;
                    obj.alignment = (TextAlignmentOptions) dec;
                    
                }
                else 
                {
                    // Without a font row, the layout row's max_value serves as the font size.
                    obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((float)uigis.disp_x,(float)uigis.disp_y);
                    obj.fontSize = uigis.max_value;
                }
                obj.gameObject.SetActive(uigis.visible);
            }

            return obj;
        }

        /// <summary>
        /// A taskname containing slashes is cut to its last segment before lookup, so "icon/sword"
        /// looks up "sword". A non-empty modelname replaces the row's modulename as the asset to
        /// load, while position still comes from the row.
        /// </summary>
        public ImageController UISetupFromDB(ImageController obj, string UIDirectoryName, string taskname, string modelname = "")
        {
            if (taskname != String.Empty)
            {
                if (taskname.Contains("/"))
                {
                    string seps = "/";
                    string[] result = taskname.Split(seps[0]);
                    taskname = result[result.Length - 1];
                }
                G_Uigis uigis = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(taskname);
                obj.SetActive(uigis.visible);
                if (modelname == String.Empty) 
                {
                    obj.SetupComponent(UIDirectoryName + uigis.modulename);
                }
                else
                {
                    obj.SetupComponent(UIDirectoryName + modelname);
                }

                // SetupComponent runs first, so the size read here is the loaded image's. With a
                // centred pivot, the position moves right by half the width and down by half the
                // height, using integer halves. For example, a 201x100 image with disp (10, 20) is
                // placed at (110, -30).
                if (obj.GetComponent<RectTransform>().pivot == new Vector2(0.5f,0.5f))
                {
                    int x = (int)obj.GetComponent<RectTransform>().sizeDelta.x;
                    int Xresult = x / 2;
                    int y = (int)obj.GetComponent<RectTransform>().sizeDelta.y;
                    int Yresult = y / 2;
                    obj.SetPosition(uigis.disp_x + Xresult, uigis.disp_y - Yresult);
                }
                else
                {
                    obj.SetPosition(uigis.disp_x, uigis.disp_y);
                }
                
            }
            return obj;
        }
        
        /// <summary>
        /// Size is applied only when resize is true. With buttonsound, a non-empty snd_click plays
        /// on press-down and a non-empty snd_cursor plays on pointer enter. Listeners are appended,
        /// so calling this twice on one button stacks the sounds.
        /// </summary>
        public void UISetupFromDB(ButtonController obj, string UIDirectoryName, string taskname, string modelname = "",bool resize = false, bool buttonsound = false)
        {
            if (taskname != String.Empty)
            {
                G_Uigis datasource = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(taskname);
                obj.SetActive(datasource.visible);
                obj.SetupComponent(UIDirectoryName + datasource.modulename);
                obj.SetPosition(datasource.disp_x, datasource.disp_y);
                if (resize)
                {
                    obj.SetSize(datasource.areawidth, datasource.areaheight);
                }

                if (buttonsound)
                {
                    if (datasource.snd_click != String.Empty)
                    {
                        obj.onDown.AddListener(() =>
                        {
                            AudioManager.Instance.SysSeSetUp_ForGame(datasource.snd_click);
                            AudioManager.Instance.PlaySysSE();
                        });
                    }
                
                    if (datasource.snd_cursor != String.Empty)
                    {
                        obj.onEnter.AddListener(() =>
                        {
                            AudioManager.Instance.SysSeSetUp_ForGame(datasource.snd_cursor);
                            AudioManager.Instance.PlaySysSE();
                        });
                    }
                }
            }
        }
        
        /// <summary>
        /// The layout row gives the anchored position and, through initial_value, the constraint
        /// count. The panel row gives the cell size, plus spacing: initial_value horizontal,
        /// max_value vertical. Both rows must exist, and there is no empty-name check.
        /// </summary>
        public void UIsetupFromDB(GridLayoutGroup obj, string layoutName, string panelName)
        {
            G_Uigis uiSettingData_panel = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(panelName);
            G_Uigis uiSettingData_layout = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(layoutName);
            Vector2 position = new Vector2((float)uiSettingData_layout.disp_x, (float)uiSettingData_layout.disp_y);
            Vector2 cellSize = new Vector2(uiSettingData_panel.areawidth, uiSettingData_panel.areaheight);
            Vector2 spacing = new Vector2(uiSettingData_panel.initial_value, uiSettingData_panel.max_value);

            obj.gameObject.GetComponent<RectTransform>().anchoredPosition = position;
            obj.cellSize = cellSize;
            obj.spacing = spacing;
            obj.constraintCount =  uiSettingData_layout.initial_value;
        }
        
        /// <summary>
        /// Only the position (from the layout row) and a single spacing value (the panel row's
        /// initial_value) apply to a horizontal group.
        /// </summary>
        public void UIsetupFromDB(HorizontalLayoutGroup obj, string layoutName, string panelName)
        {
            G_Uigis uiSettingData_panel = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(panelName);
            G_Uigis uiSettingData_layout = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetG_Uigis(layoutName);
            Vector2 position = new Vector2((float)uiSettingData_layout.disp_x, (float)uiSettingData_layout.disp_y);

            obj.gameObject.GetComponent<RectTransform>().anchoredPosition = position;
            obj.spacing = uiSettingData_panel.initial_value;
        }
    }
}
