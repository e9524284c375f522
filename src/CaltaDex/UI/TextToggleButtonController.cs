/*
 * A toggle button whose target graphic is a TextMeshPro label, styled by text tint instead of
 * sprites. SetupComponent must run first: it binds the Toggle and the label and records the
 * current normal tint as the on color. SetColor then fills the Toggle's ColorBlock from HTML color
 * strings, and each value change swaps the normal tint between the stored on and off colors. The
 * font, material, spacing and alignment setters write straight to the label.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using CaltaDex;
using TMPro;

namespace CaltaDex.UI
{
    public class TextToggleButtonController : ToggleButtonController
    {
        protected TextMeshProUGUI text;

        [SerializeField]
        private Color normalColor_on;

        [SerializeField]
        private Color highlightColor_on;

        /// <summary>
        /// Normal tint while off; SetColor replaces it with its first argument.
        /// </summary>
        private Color normalColor_off = Color.white;
        private Color highlightColor_off;
        #region プロパティ

        /// <summary>
        /// 設定している、テキストコンポーネントを取得する
        /// </summary>
        public TextMeshProUGUI Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        #endregion

        /// <summary>
        /// フォントセットの設定、セットアップでつかうので、フォント名所を拾ってほしい
        /// </summary>
        public void SetFontSet(string font)
        {

            // Loads from a Resources path under "FontAssets/"; when no asset matches,
            // Resources.Load returns null and that null is assigned as the font.
            TMP_FontAsset fontAsset = Resources.Load<TMP_FontAsset>("FontAssets/" + font);

            text.font = fontAsset;
        }

        public void SetMaterialPreset(string materialpreset)
        {
            Material material = Resources.Load<Material>("FontAssets/" + materialpreset);
            text.fontMaterial = material;
        }
        /// <summary>
        /// カラー設定（表示）
        /// </summary>
        public void SetColor(string fontColor = "", string fontColorOff = "", string fontColorOnCursor = "", string fontColorOn = "")
        {
            ColorBlock b = toggle.colors;
            Color tempcolor;
            Color tempcolorOff;
            Color temponcolor;
            Color temponpushcolor;
            // White text makes the color tint come out exactly as the ColorBlock colors set below.
            text.color = Color.white;
            // Each string goes through ColorUtility.TryParseHtmlString, e.g. "#FF0000" or "red";
            // an empty or unparsable string falls back to white.
            if (ColorUtility.TryParseHtmlString(fontColor, out tempcolor))
            {
                b.normalColor = tempcolor;
                normalColor_off = tempcolor;
            }
            else { b.normalColor = Color.white; normalColor_off = Color.white; }
            if (ColorUtility.TryParseHtmlString(fontColorOff, out tempcolorOff))
            {
                b.disabledColor = tempcolorOff;
            }
            else { b.disabledColor = Color.white; }
            if (ColorUtility.TryParseHtmlString(fontColorOnCursor, out temponcolor))
            {
                b.highlightedColor = temponcolor;
            }
            else { b.highlightedColor = Color.white; }
            // Only a successful parse updates the stored on color; otherwise the value captured in
            // SetupComponent stays.
            if (ColorUtility.TryParseHtmlString(fontColorOn, out temponpushcolor))
            {
                b.pressedColor = temponpushcolor;
                normalColor_on = temponpushcolor;
            }
            else { b.pressedColor = Color.white; }
            toggle.colors = b;
        }
        /// <summary>
        /// 行間調整
        /// </summary>
        public void SetSpacing(float space_char, float space_par)
        {
            text.characterSpacing = space_char;
            text.paragraphSpacing = space_par;
        }
        /// <summary>
        /// 表示モードの設定とか
        /// ex
        /// MiddleLeft="0x14",Ceterで
        /// </summary>
        public void SetAlignmentSize(string alignment_side,string alignment_length)
        {
            // Each string is parsed as hexadecimal, with an optional "0x" prefix, and the two
            // flags are ORed, e.g. "0x1" and "0x100" give 0x101; a non-hex string throws.
            int parsedValue = Convert.ToInt32(alignment_side, 16);
            int parsedlengthValue = Convert.ToInt32(alignment_length, 16);
            int combinedValue = parsedValue | parsedlengthValue;
            text.alignment = (TextAlignmentOptions)combinedValue;

        }

        public override void SetupComponent(string message)
        {
            // Base SetupComponent is not called, so no image name is stored and no sprites are
            // loaded. The listener is attached only on the first call, while toggle is still
            // unset.
            if (!toggle)
            {
				toggle = GetComponent<Toggle>();
                toggle.onValueChanged.AddListener(ValueChangeImageSprite);
            }
            text =  toggle.targetGraphic.GetComponent<TextMeshProUGUI>();
            text.text = message;
            // Call SetColor after this, or this line overwrites the on color that SetColor stored.
            normalColor_on = toggle.colors.normalColor;
        }

        /// <summary>
        /// ON・OFF時の動作
        /// </summary>
        /// <param name="value">オン・オフ情報</param>
        protected override void ValueChangeImageSprite(bool value)
        {
            if (!value)
            {
                ColorBlock b2 = toggle.colors;
                b2.normalColor = normalColor_off;
                toggle.colors = b2;
            }
            else
            {
                ColorBlock b = toggle.colors;
                b.normalColor = normalColor_on;
                toggle.colors = b;
            }
        }
    }
}
