/*
 * Handles script commands for movies, background voice, CG, position, display transitions, shake,
 * clear, filter and sync, and every handler parses its arguments the same way. Each one reads
 * activescriptLine[_nowViewLine] and cuts it at the first splitLinefeedn and splitLinefeedr
 * separators, leaving the command in labelLine[0]. It then takes the text after '(', removes every
 * ')' and splits on commas into the shared variableLine field. Most handlers capture the argument
 * count before SubstitutionVariable runs and fill in per-argument defaults by switching on that
 * count. Cg, Pos and Filter record values on GameManager's command manager. Disp later reads the
 * recorded CG list to register gallery ids, pick the thumbnail and ambient sound, and finishes
 * with SetFilterDisp.
 */
using System;
using UnityEngine;

namespace CaltaDex.System
{
    public partial class ScriptParser : MonoBehaviour
    {
        /// <summary>
        /// 再生動画指定
        /// 呼出例* @movie：(<path>\<file name>,<loop>,<sound_level>
        /// </summary>
        /// <param name="_nowViewLine"></param>
        /// <remarks>
        /// path ファイルパス ⇒　省略可能 初期値： "notfile"
        /// file name ファイル名 ⇒　省略可能 初期値：""
        /// loop ループ再生 ⇒　省略可能 初期値："true"
        /// sound_level サウンド・レベル ⇒　省略可能 初期値："100"
        /// </remarks>
        private void Movie(int _nowViewLine)
        {
            //@movie：(<path>\<file name>,<loop>,<sound_level>
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            // Only the first line of the script entry is kept: everything from the first
            // splitLinefeedn character onward is dropped, then everything from the first
            // splitLinefeedr character, so labelLine[0] holds just the command text.
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            string _parenthesisOpen = "(";
            string _ParenthesisClose = ")";
            string _comma = ",";

            // When the command has no '(' this block is skipped and variableLine is not
            // reassigned, so it keeps whatever the previous command stored in the shared field.
            if (labelLine[0].Contains(_parenthesisOpen))
            {
                // Splitting on '(' makes index 1 the text between the first '(' and any second
                // one. Removing every ')' and splitting on ',' then gives one element per
                // argument: (x,false,80) yields x, false and 80. Commas inside quotes split too.
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                variableLine[1] = variableLine[1].Replace(_ParenthesisClose, string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }

            string fileName = string.Empty;
            string layerNo = "1";
            string alpha = "100";
            string fileNameText = string.Empty;
            bool isLoop = true;
            int soundLevel = 100;
            int _count = 0;
            int _tryparse = 0;

            // The count is taken before SubstitutionVariable runs, so the switch is chosen by the
            // number of comma-separated arguments as written in the script.
            _count = variableLine.Length;
            SubstitutionVariable();
            switch (_count)
            {
                case 1:
                    // An empty first argument becomes "notfile". That includes @movie(), which
                    // String.Split still returns as a single empty element.
                    if (variableLine[0] != string.Empty)
                    {
                        fileNameText = variableLine[0];
                    }
                    else
                    {
                        fileNameText = "notfile";
                    }

                    isLoop = true;
                    soundLevel = 100;
                    break;

                case 2:
                    if (variableLine[0] != string.Empty)
                    {
                        fileNameText = variableLine[0];
                    }
                    else
                    {
                        fileNameText = "notfile";
                    }
                    if (variableLine[0] == "true" || variableLine[0] == "1")
                    {
                        isLoop = true;
                    }
                    else if (variableLine[0] == "false" || variableLine[0] == "0")
                    {
                        isLoop = false;
                    }
                    else
                    {
                        isLoop = true;
                    }

                    soundLevel = 100;
                    break;

                case 3:
                    if (variableLine[0] != string.Empty)
                    {
                        fileNameText = variableLine[0];
                    }
                    else
                    {
                        fileNameText = "notfile";
                    }
                    // The loop flag accepts "true" or "1" for on and "false" or "0" for off; any
                    // other text, including an empty argument, keeps it on.
                    if (variableLine[1] == "true" || variableLine[1] == "1")
                    {
                        isLoop = true;
                    }
                    else if (variableLine[1] == "false" || variableLine[1] == "0")
                    {
                        isLoop = false;
                    }
                    else
                    {
                        isLoop = true;
                    }
                    // A sound level that is not an integer falls back to 100; a parsed value is
                    // used as given, with no range check.
                    if (int.TryParse(variableLine[2], out _tryparse))
                    {
                        soundLevel = _tryparse;
                    }
                    else
                    {
                        soundLevel = 100;
                    }
                    break;

                // 初期設定
                default:
                    // With more than three arguments, only the file name is read and the loop flag
                    // and sound level keep their defaults.
                    if (variableLine[0] != string.Empty)
                    {
                        fileNameText = variableLine[0];
                    }
                    else
                    {
                        fileNameText = "notfile";
                    }
                    isLoop = true;
                    soundLevel = 100;
                    break;
            }

            // Any double quote anywhere in the name makes it lose its first and last character, so
            // a name written inside a pair of quotes comes out bare; the text is expected to be
            // wrapped in exactly one quote pair.
            if (fileNameText != string.Empty && fileNameText.Contains("\""))
            {
                fileNameText = fileNameText.Substring(1, fileNameText.Length - 2);
            }
        }

        #region Bgv関連
        /// <summary>
        /// BGVの再生が停止するまで待機
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void BgvWait(int _nowViewLine)
        {
            // 呼出例* @bgvwait
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);
        }

        /// <summary>
        /// BGVの再生を停止
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void BgvStop(int _nowViewLine)
        {
            // 呼出例* @bgvstop([<fadeout_time>][,<force>])
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            string _parenthesisOpen = "(";
            string _comma = ",";

            // Same argument extraction as the other handlers; for @bgvstop(2000,1) variableLine
            // becomes 2000 and 1.
            if (labelLine[0].Contains(_parenthesisOpen))
            {
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                variableLine[1] = variableLine[1].Replace(")", string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }

            int _fadeOutTime = 1000;
            int _count = 0;
            int _tryparse = 0;

            _count = variableLine.Length;
            SubstitutionVariable();
            // The fade-out time defaults to 1000. With one or two arguments only the first is
            // parsed, and a non-integer there also falls back to 1000; with three or more
            // arguments the default is kept.
            switch (_count)
            {
                case 0:
                    _fadeOutTime = 1000;
                    break;

                case 1:
                    if (int.TryParse(variableLine[0], out _tryparse))
                    {
                        _fadeOutTime = _tryparse;
                    }
                    else
                    {
                        _fadeOutTime = 1000;
                    }
                    break;

                case 2:
                    if (int.TryParse(variableLine[0], out _tryparse))
                    {
                        _fadeOutTime = _tryparse;
                    }
                    else
                    {
                        _fadeOutTime = 1000;
                    }
                    break;

                default:
                    _fadeOutTime = 1000;
                    break;
            }
        }

        /// <summary>
        /// Bgv再生予約
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void Bgv(int _nowViewLine)
        {
            // 呼出例* @bgv:(<file_name>,<sound_level>,<ambient_lo_level(bgvTable参照)>,<loop>)
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            //@bgv(農業試験場,0,true,0)
            string _parenthesisOpen = "(";
            string _parenthesisClose = ")";
            string _comma = ",";

            if (labelLine[0].Contains(_parenthesisOpen))
            {
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                //一度「）」を除く
                variableLine[1] = variableLine[1].Replace(_parenthesisClose, string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }

            // パス・ファイル名
            string bgvName = "filename";
            // サウンドレベル
            int soundLevel = 1000;
            // ボリュームレベル
            int volLevel = 100;
            // ループ
            bool isLoop = true;
            int _count = 0;
            int _tryparse = 0;

            _count = variableLine.Length;
            SubstitutionVariable();
            // Trace of the sample @bgv(農業試験場,0,true,0): count 4, name 農業試験場, soundLevel 0. "true"
            // fails int.TryParse, so volLevel falls back to 100, and the fourth argument "0" turns
            // looping off.
            switch (_count)
            {
                //@bgv
                case 0:
                    // Count 0 is reached only when variableLine is an empty array, because
                    // String.Split always returns at least one element.
                    bgvName = "no file name";
                    soundLevel = 1000;
                    volLevel = 100;
                    isLoop = true;
                    break;

                //@bgv(<file_name>)
                case 1:
                    // @bgv() arrives here as one empty element and falls back to "no file name"
                    // with all other defaults.
                    if (variableLine[0] != string.Empty)
                    {
                        bgvName = variableLine[0];
                    }
                    else
                    {
                        bgvName = "no file name";
                    }
                    soundLevel = 1000;
                    volLevel = 100;
                    isLoop = true;
                    break;

                //@bgv(<file_name>,<sound_level>)
                case 2:
                    if (variableLine[0] != string.Empty)
                    {
                        bgvName = variableLine[0];
                    }
                    else
                    {
                        bgvName = "no file name";
                    }
                    // Sound level defaults to 1000 and volume level to 100; each falls back
                    // independently when its argument is not an integer.
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        soundLevel = _tryparse;
                    }
                    else
                    {
                        soundLevel = 1000;
                    }
                    volLevel = 100;
                    isLoop = true;
                    break;

                //@bgv(<file_name>,<sound_level>,<ambient_lo_level(bgvTable参照)>)
                case 3:
                    if (variableLine[0] != string.Empty)
                    {
                        bgvName = variableLine[0];
                    }
                    else
                    {
                        bgvName = "no file name";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        soundLevel = _tryparse;
                    }
                    else
                    {
                        soundLevel = 1000;
                    }
                    if (int.TryParse(variableLine[2], out _tryparse))
                    {
                        volLevel = _tryparse;
                    }
                    else
                    {
                        volLevel = 100;
                    }
                    isLoop = true;
                    break;

                //@bgv(<file_name>,<sound_level>,<ambient_lo_level(bgvTable参照)>,<loop>)
                case 4:
                    if (variableLine[0] != string.Empty)
                    {
                        bgvName = variableLine[0];
                    }
                    else
                    {
                        bgvName = "no file name";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        soundLevel = _tryparse;
                    }
                    else
                    {
                        soundLevel = 1000;
                    }

                    if (int.TryParse(variableLine[2], out _tryparse))
                    {
                        volLevel = _tryparse;
                    }
                    else
                    {
                        volLevel = 100;
                    }

                    // Loop accepts "true"/"1" and "false"/"0"; any other text keeps looping on.
                    if (variableLine[3] == "true" || variableLine[3] == "1")
                    {
                        isLoop = true;
                    }
                    else if (variableLine[3] == "false" || variableLine[3] == "0")
                    {
                        isLoop = false;
                    }
                    else
                    {
                        isLoop = true;
                    }

                    break;

                // Five or more arguments are ignored entirely, including the file name, and every
                // value takes its default.
                default:
                    bgvName = "no file name";
                    soundLevel = 1000;
                    volLevel = 100;
                    isLoop = true;
                    break;
            }

            // Same quote stripping as in Movie: a quoted name loses its first and last character.
            if (bgvName != string.Empty && bgvName.Contains("\""))
            {
                bgvName = bgvName.Substring(1, bgvName.Length - 2);
            }
        }
        #endregion

        #region Cg関連
        /// <summary>
        /// Parses a CG assignment and records it on the shared SetCgCurrentValue through
        /// SetCGCurrent; Disp later reads that object's CgCurrentValueList.
        /// </summary>
        private void Cg(int _nowViewLine)
        {
            //呼出例* @cg
            //@cg(<cg_name>,<layer_no>,<alpha>[,<side>][,<air>][,<x>,<y>][,..])
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            string _parenthesisOpen = "(";
            string _comma = ",";

            if (labelLine[0].Contains(_parenthesisOpen))
            {
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                // 一度「）」を除く
                variableLine[1] = variableLine[1].Replace(")", string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }

            DrawPriority.ScreenType _sType = DrawPriority.ScreenType.PosBg;
            DrawPriority.SpType _type = DrawPriority.SpType.SpNon;
            string _cgName = string.Empty;
            int _layerNo = 1;
            string _showText = string.Empty;
            string _sideText = string.Empty;
            bool _airFlag = false;
            //座標はConfigから振り分ける所なので割愛
            object[] _otherOptions = new object[12];

            int _count = 0;
            int _tryparse = 0;

            _count = variableLine.Length;
            SubstitutionVariable();
            //省略してない場合
            switch (_count)
            {
                // @cg([<cg_name>,<layer_no>,<show>])
                case 3:
                    if (variableLine[0] != string.Empty)
                    {
                        _cgName = variableLine[0];
                    }
                    else
                    {
                        _cgName = "no showText";
                    }
                    // A layer number that is not an integer falls back to layer 1.
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _layerNo = _tryparse;
                    }
                    else
                    {
                        _layerNo = 1;
                    }

                    if (variableLine[2] != string.Empty)
                    {
                        _showText = variableLine[2];
                    }
                    else
                    {
                        _cgName = "no showText";
                    }
                    break;

                // @cg([<cg_name>,<layer_no>,<show>,<side>])
                case 4:
                    if (variableLine[0] != string.Empty)
                    {
                        _cgName = variableLine[0];
                    }
                    else
                    {
                        _cgName = "no showText";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _layerNo = _tryparse;
                    }
                    else
                    {
                        _layerNo = 1;
                    }
                    if (variableLine[2] != string.Empty)
                    {
                        _showText = variableLine[2];
                    }
                    else
                    {
                        _showText = "no showText";
                    }
                    if (variableLine[3] != string.Empty)
                    {
                        _sideText = variableLine[3];
                    }
                    else
                    {
                        // An empty side becomes "デフォルト" in the four-argument form, while the
                        // five-argument and default branches use "OFF".
                        _sideText = "デフォルト";
                    }
                    break;

                // @cg([<cg_name>,<layer_no>,<show>,<side>][,<air>])
                case 5:
                    if (variableLine[0] != string.Empty)
                    {
                        _cgName = variableLine[0];
                    }
                    else
                    {
                        _cgName = "no showText";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _layerNo = _tryparse;
                    }
                    else
                    {
                        _layerNo = 1;
                    }
                    if (variableLine[2] != string.Empty)
                    {
                        _showText = variableLine[2];
                    }
                    else
                    {
                        _showText = "no showText";
                    }
                    if (variableLine[3] != string.Empty)
                    {
                        _sideText = variableLine[3];
                    }
                    else
                    {
                        _sideText = "OFF";
                    }

                    // Air is on only for the exact text "1"; "0", empty or any other text leaves
                    // it off.
                    if (variableLine[4] == "0")
                    {
                        _airFlag = false;
                    }
                    else if (variableLine[4] == "1")
                    {
                        _airFlag = true;
                    }
                    else
                    {
                        _airFlag = false;
                    }
                    break;

                // @cg([<cg_name>,<layer_no>,<show>][,<side>][,<air>][,<x>,<y>]...)
                default:
                    if (variableLine[0] != string.Empty)
                    {
                        _cgName = variableLine[0];
                    }
                    else
                    {
                        _cgName = "no showText";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _layerNo = _tryparse;
                    }
                    else
                    {
                        _layerNo = 1;
                    }
                    if (variableLine[2] != string.Empty)
                    {
                        _showText = variableLine[2];
                    }
                    else
                    {
                        _showText = "no showText";
                    }
                    if (variableLine[3] != string.Empty)
                    {
                        _sideText = variableLine[3];
                    }
                    else
                    {
                        _sideText = "OFF";
                    }

                    if (variableLine[4] == "0")
                    {
                        _airFlag = false;
                    }
                    else if (variableLine[4] == "1")
                    {
                        _airFlag = true;
                    }
                    else
                    {
                        _airFlag = false;
                    }
                    // Arguments from index 5 onward are copied as strings. For example, nine
                    // arguments give _size 4 and fill slots 0 to 3, leaving slots 4 to 11 null.
                    int _size = variableLine.Length - 5;
                    Array.Copy(variableLine, 5, _otherOptions, 0, _size);
                    // Even slots stay as the raw argument strings, and each filled odd slot is
                    // replaced by GetArrayValue of its text. So with trailing arguments p,a,q,b,
                    // slot 1 becomes GetArrayValue("a") and slot 3 GetArrayValue("b"). Null slots
                    // past the copied arguments are skipped.
                    for (int _index = 0; _index < _otherOptions.Length; _index++)
                    {
                        if ((_index % 2) == 0)
                        {
                            continue;
                        }
                        if (_otherOptions[_index] == null)
                        {
                            continue;
                        }
                        _otherOptions[_index] = GetArrayValue((string)_otherOptions[_index]);
                    }
                    break;
            }

            // Quote removal runs after the switch, so every branch and every fallback text goes
            // through TextConversion.DoubleQuotationRemove before reaching SetCGCurrent.
            _showText = TextConversion.DoubleQuotationRemove(_showText);
            _sideText = TextConversion.DoubleQuotationRemove(_sideText);
            _cgName = TextConversion.DoubleQuotationRemove(_cgName);

            // This same SetCgCurrentValue instance is read back by Disp (CgCurrentValueList) and
            // used by Clear (SetClearCurrent) through CommandManager.CgCurrentValue.
            SetCgCurrentValue _setCgCurrent = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue;
            _setCgCurrent.IngamesDictionary = Ingames;
            // The name argument is taken straight from variableLine[0]; show, side, layer, air and
            // the options come from the parsed locals.
            _setCgCurrent.SetCGCurrent(variableLine[0], _showText, _sideText, _layerNo, _airFlag, _otherOptions);
        }

        /// <summary>
        /// Sets the gallery reading id from the first argument, or calls the parameterless
        /// SetReadingId overload when that argument is empty.
        /// </summary>
        private void CgRegistration(int _nowViewLine)
        {
            labelLine = activescriptLine[nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            string _parenthesisOpen = "(";
            string _comma = ",";

            if (labelLine[0].Contains(_parenthesisOpen))
            {
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                variableLine[1] = variableLine[1].Replace(")", string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }
            // The id is passed as written; this handler applies neither SubstitutionVariable nor
            // quote removal.
            string _registNo = variableLine[0];
            if (_registNo != string.Empty)
            {
                GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading.SetReadingId(_registNo);
            }
            else
            {
                GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading.SetReadingId();
            }
        }
        #endregion

        #region Pos関連
        /// <summary>
        /// 関連付けた画像の座標操作
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void Pos(int _nowViewLine)
        {
            //呼出例* @pos
            //@pos(<screen_type>,<x>,<y>)
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            string _parenthesisOpen = "(";
            string _comma = ",";

            if (labelLine[0].Contains(_parenthesisOpen))
            {
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                variableLine[1] = variableLine[1].Replace(")", string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }

            // Defaults target all screens with SpNon; _sType and _type are reassigned only by the
            // name checks below.
            DrawPriority.ScreenType _sType = DrawPriority.ScreenType.PosAll;
            DrawPriority.SpType _type = DrawPriority.SpType.SpNon;
            string _posName = string.Empty;
            int _screenX = 0;
            int _screenY = 0;
            string _typeName = _type.ToString();
            int _count = 0;
            int _tryparse = 0;

            _count = variableLine.Length;
            SubstitutionVariable();
            // Indices 0 to 2 are read without checking the count, so @pos needs at least three
            // arguments or the indexing throws IndexOutOfRangeException.
            if (variableLine[0] != string.Empty)
            {
                _posName = variableLine[0];
            }
            else
            {
                _posName = "no screenTypeText";
            }

            // Coordinates that are not integers fall back to 0 on each axis independently.
            if (int.TryParse(variableLine[1], out _tryparse))
            {
                _screenX = _tryparse;
            }
            else
            {
                _screenX = 0;
            }

            if (int.TryParse(variableLine[2], out _tryparse))
            {
                _screenY = _tryparse;
            }
            else
            {
                _screenY = 0;
            }

            // Quote removal happens before the '|' and "Sp" checks, so a quoted name is matched
            // without its quotes.
            _posName = TextConversion.DoubleQuotationRemove(_posName);

            SetCgPositionValue _setPos = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetCgPositionValue;
            // A '|'-separated list of Sp names applies the same offset to each entry that starts
            // with "Sp", sending PosSp and that entry's SpType; entries without the "Sp" prefix
            // are skipped.
            if (_posName.Contains("|"))
            {
                string[] _posNameArray = null;
                string _lineFeed = "|";
                _posNameArray = _posName.Split(_lineFeed[0]);

                for (int _index = 0; _index < _posNameArray.Length; _index++)
                {
                    if (!_posNameArray[_index].StartsWith("Sp"))
                        continue;

                    _sType = DrawPriority.ScreenType.PosSp;
                    // Enum.Parse is case-sensitive and throws ArgumentException when the text is
                    // not a SpType member name, so every "Sp" entry must name one exactly.
                    _type = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType), _posNameArray[_index]);
                    _setPos.SetCgPosition(_sType.ToString(), _type.ToString(), _screenX, _screenY);
                }
            }
            else
            {
                // A single Sp name selects PosSp with that SpType. The switch then maps the
                // literal names PosAll, PosBg and PosSp, and any other name keeps PosAll with
                // SpNon. For example, PosBg gives SetCgPosition("PosBg", "SpNon", x, y).
                if (_posName.StartsWith("Sp"))
                {
                    _sType = DrawPriority.ScreenType.PosSp;
                    _type = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType), _posName);
                }

                switch (_posName)
                {
                    case "PosAll":
                        _sType = DrawPriority.ScreenType.PosAll;
                        break;
                    case "PosBg":
                        _sType = DrawPriority.ScreenType.PosBg;
                        break;
                    case "PosSp":
                        _sType = DrawPriority.ScreenType.PosSp;
                        break;
                }
                _setPos.SetCgPosition(_sType.ToString(), _type.ToString(), _screenX, _screenY);
            }
        }
        #endregion

        #region Disp関連
        /// <summary>
        /// Cg画像の表示タイプ
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void Disp(int _nowViewLine)
        {
            // 呼出例* @disp
            // @disp(<type>,<time>,<mode>)
            // @disp("FADE",2000,"LINEAR")
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            string _parenthesisOpen = "(";
            string _comma = ",";

            if (labelLine[0].Contains(_parenthesisOpen))
            {
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                variableLine[1] = variableLine[1].Replace(")", string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }

            // _time stays -1 when no integer time is given, which becomes a delayTime of -0.001
            // below.
            string _type = "NORMAL";
            int _time = -1;
            string _mode = "LINEAR";
            bool _dispWait = false;
            int _count = 0;
            int _tryparse = 0;

            _count = variableLine.Length;
            SubstitutionVariable();
            // Count 4 adds the wait flag: integer 1 turns it on, any other integer turns it off,
            // and non-integer text turns it on. Counts outside 1 to 4 keep every default,
            // including NORMAL, -1 and LINEAR.
            switch (_count)
            {
                // @disp(<type>)
                case 1:
                    if (variableLine[0] != string.Empty)
                    {
                        _type = variableLine[0];
                    }
                    else
                    {
                        _type = "NORMAL";
                    }
                    break;

                // @disp(<type>,<time>)
                case 2:
                    if (variableLine[0] != string.Empty)
                    {
                        _type = variableLine[0];
                    }
                    else
                    {
                        _type = "NORMAL";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _time = _tryparse;
                    }
                    else
                    {
                        _time = -1;
                    }
                    break;

                //@disp(<type>,<time>,<mode>)
                case 3:
                    if (variableLine[0] != string.Empty)
                    {
                        _type = variableLine[0];
                    }
                    else
                    {
                        _type = "NORMAL";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _time = _tryparse;
                    }
                    else
                    {
                        _time = -1;
                    }
                    if (variableLine[2] != string.Empty)
                    {
                        _mode = variableLine[2];
                    }
                    else
                    {
                        _mode = "LINEAR";
                    }

                    break;

                // @disp(<type>,<time>,<mode>,<wait>)
                case 4:
                    if (variableLine[0] != string.Empty)
                    {
                        _type = variableLine[0];
                    }
                    else
                    {
                        _type = "NORMAL";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _time = _tryparse;
                    }
                    else
                    {
                        _time = -1;
                    }

                    if (variableLine[2] != string.Empty)
                    {
                        _mode = variableLine[2];
                    }
                    else
                    {
                        _mode = "LINEAR";
                    }

                    if (int.TryParse(variableLine[3], out _tryparse))
                    {
                        if (_tryparse == 1)
                        {
                            _dispWait = true;
                        }
                        else
                        {
                            _dispWait = false;
                        }
                    }
                    else
                    {
                        _dispWait = true;
                    }
                    break;
            }

            // Quoted type and mode, like "FADE" and "LINEAR" in the sample, lose their first and
            // last characters here.
            if (_type != string.Empty && _type.Contains("\""))
            {
                _type = _type.Substring(1, _type.Length - 2);
            }

            if (_mode != string.Empty && _mode.Contains("\""))
            {
                _mode = _mode.Substring(1, _mode.Length - 2);
            }

            // delayTime is _time divided by 1000, so 2000 gives 2.0f and the -1 default gives
            // -0.001f.
            dispDelayFlag = _dispWait;
            delayTime = _time / 1000f;
            // In Skip mode, unless the command asked to wait, the transition is forced to an
            // instant NORMAL display with zero time and zero delay; a waiting display keeps its
            // parsed values.
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
            {
                if (!dispDelayFlag)   // 背景表示待ち時間
                {
                    _time = 0;
                    delayTime = 0f;
                    _type = "NORMAL";
                }
            }
            //イメージが載せられているオブジェクトの情報を取得し、GalleryDataBaseにセットする
            foreach (CgCurrentValue value in GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.CgCurrentValueList)
            {
                GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading.SetReadingId(value.CgName);
            }

            GameManager.Instance.WrapperManager.GraphicWrapper.SetDisplay(_type, _time, _mode);

            // _charaValue and _viewValue come from cgModeTable for the PosBg entry only when
            // RootPathManager.CgSetTable also contains that name; otherwise both stay -1.
            int _charaValue = -1;
            int _viewValue = -1;

            var list = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.CgCurrentValueList;
            var posBgValue = list.Find(x => x.CgPosition == "PosBg");
            var posValue = posBgValue != null ? posBgValue.CgName : null;
            if (posValue != null && GameManager.Instance.RootPathManager.CgSetTable.ContainsKey(posValue))
            {
                CgMode cgMode = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.cgModeTable[posValue];
                _charaValue = cgMode.chara_value;
                _viewValue = cgMode.view_value;
            }

            SetCgCurrentValue _cgCommandCache = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue;
            // The PosBg entry drives the thumbnail and the ambient sound; when there is no PosBg
            // entry the thumbnail name is set to empty.
            CgCurrentValue _value = _cgCommandCache.CgCurrentValueList.Find(x => x.CgPosition == "PosBg");
            if (_value != null)
            {
                // A PosBg CG missing from cgModeTable sets an empty thumbnail name rather than
                // keeping the previous one.
                if (SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.cgModeTable.ContainsKey(_value.CgName))
                {
                    CgMode _cgMode = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.cgModeTable[_value.CgName];
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ThumbFile.SetThumbFileName(_cgMode.thumbnail_image);
                }
                else
                {
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ThumbFile.SetThumbFileName(string.Empty);
                }
                // Ambient sound is touched only when EnvAutoValue is set. With AutoPlayFlag "ON"
                // it follows the background's envsound_name; with any other flag, a playing
                // ambient sound is stopped.
                if (GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.EnvAutoValue.EnvAutoValue != null)
                {
                    if (GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.EnvAutoValue.EnvAutoValue.AutoPlayFlag == "ON")
                    {
                        // A background missing from backGroundTable leaves the current ambient
                        // sound unchanged.
                        if (SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.backGroundTable.ContainsKey(_value.CgName))
                        {
                            BackGround _backGround = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.backGroundTable[_value.CgName];
                            if (_backGround.envsound_name != string.Empty)
                            {
                                // A sound name equal to the current SoundNameAmbSE is left
                                // playing, so repeating the same background does not restart it. A
                                // different name stops the current sound if one is playing, then
                                // sets up and plays the new one.
                                if (_backGround.envsound_name != SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.SoundNameAmbSE)
                                {
                                    if (SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.AmbSePlayFlag)
                                    {
                                        SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.StopAmbSE();
                                    }

                                    SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.AmbSeSetUp_ForGame(_backGround.envsound_name);
                                    SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.PlayAmbSE();
                                }
                            }
                            else
                            {
                                // An empty envsound_name stops any ambient sound that is playing.
                                if (SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.AmbSePlayFlag)
                                {
                                    SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.StopAmbSE();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.AmbSePlayFlag)
                        {
                            SingletonMonoBehaviour<CaltaDex.UI.AudioManager>.Instance.StopAmbSE();
                        }
                    }
                }
            }
            else
            {
                GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ThumbFile.SetThumbFileName(string.Empty);
            }
            // SetFilterDisp runs on every @disp, after SetDisplay and the thumbnail and ambient
            // sound updates.
            SetFilterDisp();
        }
        #endregion

        #region Quake関連
        /// <summary>
        /// 画面バイブレーション
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void Quake(int _nowViewLine)
        {
            //呼出例* @quake
            //@quake(<screen_type>,<x>,<y>[,<time>][,<wait>])
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            string _parenthesisOpen = "(";
            string _comma = ",";

            if (labelLine[0].Contains(_parenthesisOpen))
            {
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                variableLine[1] = variableLine[1].Replace(")", string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }

            DrawPriority.ScreenType _sType = DrawPriority.ScreenType.PosAll;
            DrawPriority.SpType _type = DrawPriority.SpType.SpNon;
            string _posName = string.Empty;
            // Defaults are offsets 10 and 10, time 300 and no wait; each argument falls back to
            // its own default when empty or not an integer.
            int _screenX = 10;
            int _screenY = 10;
            int _time = 300;
            bool _quakeWait = false;
            int _count = 0;
            int _tryparse = 0;

            _count = variableLine.Length;
            SubstitutionVariable();   // 変数化されているものを置換する
            // Count 0 or more than five leaves _posName empty, which passes no name check and ends
            // on PosAll with SpNon.
            switch (_count)
            {
                case 1:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }
                    break;

                case 2:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _screenX = _tryparse;
                    }
                    else
                    {
                        _screenX = 10;
                    }
                    break;

                case 3:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _screenX = _tryparse;
                    }
                    else
                    {
                        _screenX = 10;
                    }
                    if (int.TryParse(variableLine[2], out _tryparse))
                    {
                        _screenY = _tryparse;
                    }
                    else
                    {
                        _screenY = 10;
                    }
                    break;

                case 4:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _screenX = _tryparse;
                    }
                    else
                    {
                        _screenX = 10;
                    }
                    if (int.TryParse(variableLine[2], out _tryparse))
                    {
                        _screenY = _tryparse;
                    }
                    else
                    {
                        _screenY = 10;
                    }
                    if (int.TryParse(variableLine[3], out _tryparse))
                    {
                        _time = _tryparse;
                    }
                    else
                    {
                        _time = 300;
                    }
                    break;

                case 5:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _screenX = _tryparse;
                    }
                    else
                    {
                        _screenX = 10;
                    }
                    if (int.TryParse(variableLine[2], out _tryparse))
                    {
                        _screenY = _tryparse;
                    }
                    else
                    {
                        _screenY = 10;
                    }
                    if (int.TryParse(variableLine[3], out _tryparse))
                    {
                        _time = _tryparse;
                    }
                    else
                    {
                        _time = 300;
                    }
                    // Wait is on only for the exact text "1".
                    if (variableLine[4] == "0")
                    {
                        _quakeWait = false;
                    }
                    else if (variableLine[4] == "1")
                    {
                        _quakeWait = true;
                    }
                    else
                    {
                        _quakeWait = false;
                    }
                    break;
            }

            // Target names written in quotes lose their first and last characters before the '|'
            // and "Sp" checks.
            if (_posName != string.Empty && _posName.Contains("\""))
            {
                _posName = _posName.Substring(1, _posName.Length - 2);
            }

            // quakeDelayFlag copies the wait flag, then the mode overrides apply: Skip zeroes the
            // time but keeps the flag, and Auto forces quakeDelayFlag and scriptDelayFlag on.
            // SetQuake still receives the parsed _quakeWait in both cases.
            quakeDelayFlag = _quakeWait;
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
            {
                _time = 0;
            }
            else if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
            {
                quakeDelayFlag = true;
                scriptDelayFlag = true;
            }

            // As in Pos, each "Sp" entry of a '|' list gets its own SetQuake call with PosSp, and
            // other entries are skipped.
            if (_posName.Contains("|"))
            {
                string[] _posNameArray = null;
                string _lineFeed = "|";
                _posNameArray = _posName.Split(_lineFeed[0]);

                for (int _index = 0; _index < _posNameArray.Length; _index++)
                {
                    if (!_posNameArray[_index].StartsWith("Sp"))
                        continue;
                    _sType = DrawPriority.ScreenType.PosSp;
                    // Enum.Parse throws ArgumentException for a name that is not an exact SpType
                    // member.
                    _type = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType), _posNameArray[_index]);
                    GameManager.Instance.WrapperManager.GraphicWrapper.SetQuake(_sType, _type, _screenX, _screenY, _time, _quakeWait);
                }
            }
            else
            {
                if (_posName.StartsWith("Sp"))
                {
                    _sType = DrawPriority.ScreenType.PosSp;
                    _type = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType), _posName);
                }

                switch (_posName)
                {
                    case "PosAll":
                        _sType = DrawPriority.ScreenType.PosAll;
                        break;
                    case "PosBg":
                        _sType = DrawPriority.ScreenType.PosBg;
                        break;
                    case "PosSp":
                        _sType = DrawPriority.ScreenType.PosSp;
                        break;
                    // Of the handlers here, only Quake maps PosText as a target.
                    case "PosText":
                        _sType = DrawPriority.ScreenType.PosText;
                        break;
                }
                GameManager.Instance.WrapperManager.GraphicWrapper.SetQuake(_sType, _type, _screenX, _screenY, _time, _quakeWait);
            }
        }
        #endregion

        #region Clear関連
        private void Clear(int _nowViewLine)
        {
            //呼出例* @clear
            //@clear(<screen_type>[,<time>,<wait>])
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            string _parenthesisOpen = "(";
            string _comma = ",";

            if (labelLine[0].Contains(_parenthesisOpen))
            {
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                variableLine[1] = variableLine[1].Replace(")", string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }

            DrawPriority.ScreenType _sType = DrawPriority.ScreenType.PosAll;
            DrawPriority.SpType _type = DrawPriority.SpType.SpNon;
            string _posName = string.Empty;
            // Time 300 is kept when the count is 1 or outside 1 to 3.
            int _time = 300;
            bool _clearWait = false;
            int _count = 0;
            int _tryparse = 0;

            _count = variableLine.Length;
            SubstitutionVariable();

            switch (_count)
            {
                case 1:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }
                    break;

                case 2:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _time = _tryparse;
                    }
                    else
                    {
                        // With two arguments a non-integer time becomes 0, while the
                        // three-argument form falls back to 300.
                        _time = 0;
                    }
                    break;

                case 3:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }
                    if (int.TryParse(variableLine[1], out _tryparse))
                    {
                        _time = _tryparse;
                    }
                    else
                    {
                        _time = 300;
                    }

                    // Wait is on only for the exact text "1".
                    if (variableLine[2] == "0")
                    {
                        _clearWait = false;
                    }
                    else if (variableLine[2] == "1")
                    {
                        _clearWait = true;
                    }
                    else
                    {
                        _clearWait = false;
                    }
                    break;
            }

            // delayTime is taken from _time before the mode overrides, so Skip's zero time reaches
            // only SetClear. For example, @clear(PosAll,500,1) in Skip gives delayTime 0.5 and
            // SetClear time 0. Auto forces clearDelayFlag on; Skip forces it off.
            clearDelayFlag = _clearWait;
            delayTime = (_time / 1000f);
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
            {
                clearDelayFlag = true;
                scriptDelayFlag = true;
            }
            else if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
            {
                clearDelayFlag = false;
                _time = 0;
            }

            if (_posName != string.Empty && _posName.Contains("\""))
            {
                _posName = _posName.Substring(1, _posName.Length - 2);
            }

            //スクリプト上で指定されたレイヤー番号に相当する画像名をクリアする
            SetCgCurrentValue _cgCommand = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue;
            // SetClearCurrent receives the first argument from variableLine as it stands after
            // SubstitutionVariable, not the quote-stripped _posName.
            _cgCommand.SetClearCurrent(variableLine[0]);
            // Each "Sp" entry of a '|' list gets its own SetClear call with PosSp; other entries
            // are skipped.
            if (_posName.Contains("|"))
            {
                string[] _posNameArray = null;
                string _lineFeed = "|";
                _posNameArray = _posName.Split(_lineFeed[0]);

                for (int _index = 0; _index < _posNameArray.Length; _index++)
                {
                    if (!_posNameArray[_index].StartsWith("Sp"))
                        continue;
                    _sType = DrawPriority.ScreenType.PosSp;
                    _type = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType), _posNameArray[_index]);
                    GameManager.Instance.WrapperManager.GraphicWrapper.SetClear(_sType, _type, _time, _clearWait);
                }
            }
            else
            {
                // A single Sp name selects PosSp with that SpType; PosAll, PosBg and PosSp map
                // directly, and any other name clears PosAll.
                if (_posName.StartsWith("Sp"))
                {
                    _sType = DrawPriority.ScreenType.PosSp;
                    _type = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType), _posName);
                }

                switch (_posName)
                {
                    case "PosAll":
                        _sType = DrawPriority.ScreenType.PosAll;
                        break;
                    case "PosBg":
                        _sType = DrawPriority.ScreenType.PosBg;
                        break;
                    case "PosSp":
                        _sType = DrawPriority.ScreenType.PosSp;
                        break;
                }
                GameManager.Instance.WrapperManager.GraphicWrapper.SetClear(_sType, _type, _time, _clearWait);
            }
        }
        #endregion

        #region Filter関連
        private void Filter(int _nowViewLine)
        {
            //呼出例* @filter
            //@filter(<screen_type>,<type1'>,<type2'>,<brightnes>)
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            string _parenthesisOpen = "(";
            string _comma = ",";

            if (labelLine[0].Contains(_parenthesisOpen))
            {
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                variableLine[1] = variableLine[1].Replace(")", string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }
            DrawPriority.ScreenType _sType = DrawPriority.ScreenType.PosAll;
            DrawPriority.SpType _type = DrawPriority.SpType.SpNon;
            string _posName = string.Empty;
            string _type1 = string.Empty;
            string _type2 = string.Empty;
            int _brightnes = 100;
            int _count = 0;
            int _tryparse = 0;

            _count = variableLine.Length;
            SubstitutionVariable();
            // Count 2 sets the target and first type, 3 adds the second type, and 4 adds
            // brightness, which defaults to 100 when not an integer. Any other count registers an
            // empty target and empty types with brightness 100.
            switch (_count)
            {
                case 2:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }

                    // An empty first type is left empty rather than given a fallback name.
                    if (variableLine[1] != string.Empty)
                    {
                        _type1 = variableLine[1];
                    }
                    break;

                case 3:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }

                    if (variableLine[1] != string.Empty)
                    {
                        _type1 = variableLine[1];
                    }
                    if (variableLine[2] != string.Empty)
                    {
                        _type2 = variableLine[2];
                    }
                    else
                    {
                        _type2 = string.Empty;
                    }
                    break;

                case 4:
                    if (variableLine[0] != string.Empty)
                    {
                        _posName = variableLine[0];
                    }
                    else
                    {
                        _posName = "PosAll";
                    }

                    if (variableLine[1] != string.Empty)
                    {
                        _type1 = variableLine[1];
                    }
                    if (variableLine[2] != string.Empty)
                    {
                        _type2 = variableLine[2];
                    }
                    else
                    {
                        _type2 = string.Empty;
                    }
                    if (int.TryParse(variableLine[3], out _tryparse))
                    {
                        _brightnes = _tryparse;
                    }
                    else
                    {
                        _brightnes = 100;
                    }
                    break;
            }

            // All three strings pass through DoubleQuotationRemove before registration, including
            // empty ones.
            _type1 = TextConversion.DoubleQuotationRemove(_type1);
            _type2 = TextConversion.DoubleQuotationRemove(_type2);
            _posName = TextConversion.DoubleQuotationRemove(_posName);

            // Unlike Quake and Clear, this handler makes no GraphicWrapper call; it only hands the
            // parsed values to FilterValue.RegisterFilterValue.
            SetCommandManager _cgCommand = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;

            _cgCommand.FilterValue.RegisterFilterValue(_posName, _type1, _type2, _brightnes);
        }
        #endregion

        #region Sync関連
        /// <summary>
        /// Public, unlike the other handlers. It parses a target name and a wait switch and passes
        /// them to GraphicWrapper.SetSyncro, without calling SubstitutionVariable.
        /// </summary>
        public void Syncro(int _nowViewLine)
        {
            //呼出例* @syncro
            //@syncro(<type>,<wait>)
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            string _parenthesisOpen = "(";
            string _comma = ",";

            if (labelLine[0].Contains(_parenthesisOpen))
            {
                variableLine = labelLine[0].Split(_parenthesisOpen[0]);
                variableLine[1] = variableLine[1].Replace(")", string.Empty);
                variableLine = variableLine[1].Split(_comma[0]);
            }

            string _targetProcess = string.Empty;
            TargetProcess _targetType = TargetProcess.ScreenAll;
            string _wait = string.Empty;
            bool _waitFlag = true;
            int _count = 0;

            _count = variableLine.Length;
            // Counts other than 1 and 2 leave both strings empty, giving ScreenAll with waiting
            // on.
            switch (_count)
            {
                case 1:
                    _targetProcess = variableLine[0];
                    break;

                case 2:
                    _targetProcess = variableLine[0];
                    _wait = variableLine[1];
                    break;
            }

            //各文字列を""から取り出す
            _targetProcess = TextConversion.DoubleQuotationRemove(_targetProcess);
            _wait = TextConversion.DoubleQuotationRemove(_wait);

            //取り出した文字列を対象に合わせる
            if (_targetProcess != string.Empty)
            {
                // The name must match a TargetProcess member exactly, or Enum.Parse throws
                // ArgumentException; an empty name keeps ScreenAll.
                _targetType = (TargetProcess)Enum.Parse(typeof(TargetProcess), _targetProcess);
            }
            // Only "ON" and "OFF" change the flag; empty or any other text keeps the default true.
            if (_wait == "ON")
            {
                _waitFlag = true;
            }
            if (_wait == "OFF")
            {
                _waitFlag = false;
            }
            GameManager.Instance.WrapperManager.GraphicWrapper.SetSyncro(_targetType, _waitFlag);
        }
        #endregion
    }
}
