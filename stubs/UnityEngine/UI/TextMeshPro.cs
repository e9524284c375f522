// Stand-in for the TextMeshPro package (TMPro): TMP_Text / TextMeshProUGUI store their text and
// settings; textInfo.characterCount is the number of characters the text shows, i.e. without
// rich-text tags such as <color=...>, <size=...> or <b> (<br> and <sprite> count as one). As in TMP
// the text info is laid out again after the text or the visible limits change: here when it is next
// read or on ForceMeshUpdate, and only while the component is active. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 0x101,
        Center = 0x202
    }

    public enum FontStyles
    {
        Normal = 0,
        Bold = 1,
        Italic = 2
    }

    public enum TextOverflowModes
    {
        Overflow = 0,
        Ellipsis = 1
    }

    public class TMP_FontAsset : ScriptableObject
    {
    }

    public class TMP_TextInfo
    {
        public TMP_Text textComponent;
        private int m_CharacterCount;

        public TMP_TextInfo(TMP_Text textComponent)
        {
            this.textComponent = textComponent;
        }

        public int characterCount
        {
            get
            {
                textComponent.UpdatePendingLayout();
                return m_CharacterCount;
            }
            set { m_CharacterCount = value; }
        }
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        private static readonly HashSet<string> s_Tags = new HashSet<string>
        {
            "a", "action", "align", "allcaps", "alpha", "b", "br", "color", "cspace", "font", "font-weight",
            "gradient", "i", "indent", "line-height", "line-indent", "link", "lowercase", "margin",
            "margin-left", "margin-right", "mark", "material", "mspace", "nobr", "noparse", "page", "pos",
            "rotate", "s", "size", "smallcaps", "space", "sprite", "strikethrough", "style", "sub", "sup",
            "u", "underline", "uppercase", "voffset", "width"
        };

        private string m_text = string.Empty;
        private int m_maxVisibleCharacters = 99999;
        private int m_maxVisibleLines = 99999;
        private bool m_havePropertiesChanged = true;
        [NonSerialized] private TMP_TextInfo m_textInfo;

        public virtual string text
        {
            get { return m_text; }
            set
            {
                if (m_text != value)
                {
                    m_text = value;
                    m_havePropertiesChanged = true;
                }
            }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }

        public TMP_FontAsset font { get; set; }

        public Material fontMaterial { get; set; }

        public float fontSize { get; set; } = 36f;

        public FontStyles fontStyle { get; set; }

        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;

        public float characterSpacing { get; set; }

        public float paragraphSpacing { get; set; }

        public TextOverflowModes overflowMode { get; set; }

        public int maxVisibleCharacters
        {
            get { return m_maxVisibleCharacters; }
            set
            {
                if (m_maxVisibleCharacters != value)
                {
                    m_maxVisibleCharacters = value;
                    m_havePropertiesChanged = true;
                }
            }
        }

        public int maxVisibleLines
        {
            get { return m_maxVisibleLines; }
            set
            {
                if (m_maxVisibleLines != value)
                {
                    m_maxVisibleLines = value;
                    m_havePropertiesChanged = true;
                }
            }
        }

        public bool useMaxVisibleDescender { get; set; } = true;

        public TMP_TextInfo textInfo
        {
            get
            {
                if (m_textInfo == null)
                {
                    m_textInfo = new TMP_TextInfo(this);
                    m_havePropertiesChanged = true;
                }
                return m_textInfo;
            }
        }

        /// <summary>
        /// forceTextReparsing is ignored here, because each run parses the whole text again.
        /// </summary>
        public virtual void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false)
        {
            if (ignoreActiveState || IsActive())
            {
                GenerateTextInfo();
            }
        }

        // The text as laid out: without rich-text tags, <br> as a line feed and a sprite as U+FFFC.
        public string GetParsedText()
        {
            // TMP's GetParsedText returns the characters of the last generated text info, so its
            // result can lag while the component is inactive. This one parses the current text on
            // every call, active or not.
            UpdatePendingLayout();
            return ParseRichText(m_text);
        }

        internal void UpdatePendingLayout()
        {
            if (m_havePropertiesChanged && IsActive())
            {
                GenerateTextInfo();
            }
        }

        private void GenerateTextInfo()
        {
            m_havePropertiesChanged = false;
            textInfo.characterCount = ParseRichText(m_text).Length;
        }

        // A tag is "<name...>" or "</name>" with a known name (any case), or a "<#rrggbb>" colour;
        // anything else is shown as written, and so is everything between <noparse> and </noparse>.
        private static string ParseRichText(string source)
        {
            StringBuilder parsed = new StringBuilder();
            if (source == null)
            {
                return string.Empty;
            }
            bool noParse = false;
            for (int i = 0; i < source.Length; i++)
            {
                int end = source[i] == '<' ? source.IndexOf('>', i + 1) : -1;
                if (end > i + 1 && end - i <= 128 && source.IndexOf('<', i + 1, end - i - 1) < 0)
                {
                    string tag = source.Substring(i + 1, end - i - 1);
                    bool closing = tag[0] == '/';
                    string name = tag.Substring(closing ? 1 : 0).Split('=', ' ')[0].ToLowerInvariant();
                    // Any name that starts with # counts as a colour here. TMP takes only 3, 4, 6
                    // or 8 hex digits, so "<#12345>" is hidden here but shown as written by TMP.
                    bool known = s_Tags.Contains(name) || (!closing && name.Length > 1 && name[0] == '#');
                    if (known && (!noParse || (closing && name == "noparse")))
                    {
                        if (name == "noparse")
                        {
                            noParse = !closing;
                        }
                        else if (!closing && name == "br")
                        {
                            parsed.Append('\n');
                        }
                        else if (!closing && name == "sprite")
                        {
                            parsed.Append('\uFFFC');
                        }
                        i = end;
                        continue;
                    }
                }
                parsed.Append(source[i]);
            }
            return parsed.ToString();
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
