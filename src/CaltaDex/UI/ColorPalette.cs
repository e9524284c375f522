/*
 * Builds the text-color palette on the config screen. Initialize reads a color and layout for each
 * tip image from database entries named config_btn_colortip1, config_btn_colortip2 and so on. It
 * arranges a 20-toggle radio button as a grid over the tiles and wires click and hover sounds to
 * each visible toggle. Finally it turns on the toggle whose color matches the current font color.
 * A click stores the color in UserConfig, then recolors the live message text and the sample text
 * window when font coloring is enabled. ResetColorPalette re-selects the toggle for a given color
 * code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex;
using static CaltaDex.System.UserSaveData;
using CaltaDex.System;

namespace CaltaDex.UI
{
    public class ColorPalette : UIBaseObjectController
    {
        private class TipData
        {
            public string colordata;
            public ImageController colortip;
            public ToggleButtonController colortipCollide;

            public TipData(string _colordata, ImageController _colortip, ToggleButtonController _colortipCollide)
            {
                colordata = _colordata;
                colortip = _colortip;
                colortipCollide = _colortipCollide;
            }
        }

        private DataBaseHolder database;
        public RadioButtonController palleteRadioButton;
       
        List<TipData> tipData;
        private const int tipMax = 20;
        SampleTextWindow mainText;

        List<Vector3> bgPosList;

        List<string> colorList;
        List<string> colorNameList;

        /// <summary>
        /// カラーパレットの初期化
        /// </summary>
        /// <param name="maintext">占有テキストウィンドウ</param>
        public void Initialize(SampleTextWindow maintext)
        {
            database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            mainText = maintext;
            tipData = new List<TipData>();
            bgPosList = new List<Vector3>();
            colorList = new List<string>();
            colorNameList = new List<string>();

            // The order in which ImageControllers are found under Image decides which database
            // entry each gets: the first one found uses config_btn_colortip1, the next
            // config_btn_colortip2, and so on.
            var colortiparray = FindChild(this.gameObject, "Image").GetComponentsInChildren<ImageController>();

            var COLORTIP = FindChild(this.gameObject, "PaletteRadioButton").GetComponent<RadioButtonController>();

            int j = 1;
            foreach (var tip in colortiparray)
            {
                tip.SetupComponent("config/" + database.GetUigis("config_btn_colortip" + j).uigismodulename);
                DBUtility.GetInstance().UISetupFromDB(tip, "config/", "config_btn_colortip" + j);
                bgPosList.Add(tip.GetComponent<RectTransform>().anchoredPosition3D);
                var colorStr = database.GetUigis("config_btn_colortip" + j).uigishpaddress;
                // Tips with no color in the database fall back to 0xffffff.
                if (colorStr == string.Empty) colorStr = "0xffffff";

                colorList.Add(colorStr);
                colorNameList.Add("config_btn_colortip" + j);
                j++;
            }

            //色タイルのレイアウトをそれぞれのボタンに割り当てる
            List<string> colorBtn = new List<string>();
            for (int i = 0; i < tipMax; i++)
            {
                colorBtn.Add("config_btn_fontcolor_select");
            }

            // Every one of the 20 toggles gets the same select layout, passed as an array of
            // identical names.
            DBUtility.GetInstance().UISetupFromDB(COLORTIP, "config/", colorBtn.ToArray());
            //ボタンレイヤーのクリック座標調整
            COLORTIP.SetPosition(SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("config_btn_colortip1").uigisdispX,
                                 SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("config_btn_colortip1").uigisdispY);

            var colorGridLayoutData = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetUigisData("config_btn_fontcolor_select");
            // The grid takes its cell size from the first tip and its spacing from the select
            // entry's areawidth and areaheight. The fixed column count comes from that entry's
            // initial_value.
            COLORTIP.GetComponent<GridLayoutGroup>().cellSize = colortiparray[0].GetSize();
            COLORTIP.GetComponent<GridLayoutGroup>().spacing = new Vector2(colorGridLayoutData.areawidth, colorGridLayoutData.areaheight);
            COLORTIP.GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            COLORTIP.GetComponent<GridLayoutGroup>().constraintCount = colorGridLayoutData.initial_value;

            int _matchTextColorIndex = 0;
            for (int i = 0; i < tipMax; i++)
            {
                // Hidden entries deactivate their toggle and get no listeners. colorList holds one
                // entry per tip image found, so each visible index i needs at least i+1 tip
                // images.
                if (!SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("config_btn_colortip" + (i + 1)).uigisvisible)
                {
                    COLORTIP.GetToggleButton(i).SetActive(false);
                    continue;
                }
                COLORTIP.GetToggleButton(i).SetInteractive(SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("config_btn_colortip" + (i + 1)).uigisvisible);

                //inner関数にローカル変数を使用しているのは、
                //1回目のループの token が5つ目のループで処理されないように、ローカル化していただけ
                var _color = colorList[i];
                var _colorName = colorNameList[i];
                var _i = i;

                COLORTIP.GetToggleButton(i).onUp.AddListener(() => { ColorPaletteButton_Click(_color); ButtonClick(_colorName); });
                COLORTIP.GetToggleButton(i).onEnter.AddListener(() => { ButtonSelect(_colorName); });

                //カラーパレットからテキストバーの色コードを探して、カーソルを当てておく
                var TestLayoutData = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetUigisData("config_btn_colortip" + (i + 1));

                // The last visible tip whose hpaddress equals the current font color wins; with no
                // match, index 0 is selected.
                if (TestLayoutData.hpaddress == UserConfig.Text.FontColorValue)
                    _matchTextColorIndex = i;
            }

            // The active toggle is turned off first so that only the matching toggle ends up on.
            COLORTIP.GetActiveToggleComponent().SetIsOn(false);
            COLORTIP.ToggleButtonList[_matchTextColorIndex].SetIsOn(true);
        }

        /// <summary>
        /// マウスカーソルの音を鳴らす
        /// </summary>
        /// <param name="buttonUigisStr"></param>
        private void ButtonSelect(string buttonUigisStr)
        {
            var token = buttonUigisStr;
            var database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigisData = database.GetUigis(token);

            // Both sound methods share system SE slot 0, so each call replaces the previously
            // loaded sound before playing it.
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigisData.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// クリック音を鳴らす
        /// </summary>
        /// <param name="buttonUigisStr"></param>
        private void ButtonClick(string buttonUigisStr)
        {
            var token = buttonUigisStr;
            var database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigisData = database.GetUigis(token);

            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigisData.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        private void ColorPaletteButton_Click(string data)
        {
            // The color is saved even when font coloring is off; it only reaches the message text
            // and the sample window when isFontColor is set.
            UserConfig.Text.FontColorValue = data;

            var messageText = AdventureController.GetMessageText();
            if (messageText != null && UserConfig.Text.isFontColor)
            {
                Color _fontColor = SystemUtility.GetInstance().GetColorData(UserConfig.Text.FontColorValue);

                // The live message text is recolored only when the new color differs from its
                // current one.
                if (_fontColor != messageText.GetTextColor())
                {
                    messageText.SetTextColor(_fontColor);
                }
            }

            if (UserConfig.Text.isFontColor)
                mainText.ChangeTextColor();
            else
                return;
        }

        public void ResetColorPalette(string data)
        {
            // The radio button is looked up again on each call rather than cached from Initialize.
            RadioButtonController COLORTIP = FindChild(this.gameObject, "PaletteRadioButton").GetComponent<RadioButtonController>();

            COLORTIP.GetActiveToggleComponent().SetIsOn(false);
            int _matchTextColorIndex = 0;
            // Matching works as in Initialize: the last visible entry with this hpaddress is
            // selected, and index 0 is used otherwise.
            for (int i = 0; i < tipMax; i++)
            {
                var _visible = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("config_btn_colortip" + (i + 1)).uigisvisible;
                if (!_visible)
                {
                    continue;
                }

                var tipLayoutData = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetUigisData("config_btn_colortip" + (i + 1));
                if (tipLayoutData.hpaddress == data)
                    _matchTextColorIndex = i;
            }

            COLORTIP.ToggleButtonList[_matchTextColorIndex].SetIsOn(true);
        }
    }
}
