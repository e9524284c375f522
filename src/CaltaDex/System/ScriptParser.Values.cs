/*
 * Holds the parts of the script interpreter that deal with script values: the face panel next to
 * the message window, jumps to labels in the same or another scenario file, and the numeric and
 * string variable commands. SetFacePanel turns a character's body and face identifiers into file
 * paths through the RootPathManager tables. When onLoadFlag is 0 it also loads those sprites and
 * passes the paths to the message window, and it keeps the paths in fields for the history.
 * GoAnotherSCR counts "\endtext" blocks up to the target label, before and after ReadFile loads
 * the destination, so currentLine stays aligned with the per-file reading record. GoAnotherSCR,
 * ViewVariable, ValueControl and StringControl all reparse the line at nowViewLine into the shared
 * labelLine and variableLine fields, then read or write one shared set of variable dictionaries,
 * and each write to Permans or Ingames is followed by the matching GlobalManager update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex.System
{
    public partial class ScriptParser : MonoBehaviour
    {
        /// <summary>
        /// Shows or hides the face panel for one line of dialogue. Empty body, face and name hide
        /// the panel and clear the history lists, while an empty body and face with a name set only
        /// the name plate. Otherwise body variants come from _bodyFaceValue and face variants from
        /// up to 15 numbered keys, all under charaBodyKey's root folder. In that last case
        /// _identity_value[0] is read and _bodyFaceValue is iterated, so callers pass both lists
        /// even though they default to null.
        /// </summary>
        private void SetFacePanel(string _charaBody, string _charaFace, string _charaName, string charaBodyKey, List<int> _identity_value = null, List<int> _bodyFaceValue = null)
        {
            MessageWindowController _messageWindow = AdventureController.GetMessageWindow();

            if (_messageWindow != null)
            {
                // The panel is hidden at the start of every call, so any call that returns early
                // leaves it hidden.
                _messageWindow.SetFacePanel(false);
            }
            // Name only: there is nothing to draw, so only the name plate is set. The remembered
            // body and face path lists are left as they were, because this return comes before any
            // clearing.
            if (_charaBody == string.Empty && _charaFace == string.Empty && _charaName != string.Empty)
            {
                if (_messageWindow != null)
                {
                    _messageWindow.SetNamePlate(_charaName);
                }
                return;
            }
            // Nothing to show at all: along with hiding the panel, the remembered body and face
            // path lists are emptied so they no longer describe a panel.
            if (_charaBody == string.Empty && _charaFace == string.Empty && _charaName == string.Empty)
            {
                if (_messageWindow != null)
                {
                    _messageWindow.SetFacePanel(false);
                }

                //履歴用変数初期化
                facePanelBodyList.Clear();
                facePanelFaceList.Clear();
                return;
            }

            // パス管理用のインスタンス
            RootPathManager m_RootPathManager = GameManager.Instance.RootPathManager;
            string charaBodyKeys = charaBodyKey;

            // 差分のみ
            List<string> faceSetKeyList = new List<string>();

            // 差分のみ
            List<string> faceSetList = new List<string>();
            List<string> bodySetList = new List<string>();

            string bodyFileName = string.Empty;
            string faceFileName = string.Empty;
            string bodyPath = string.Empty;
            string facePath = string.Empty;

            LoadSprites loadSprites = new LoadSprites();

            // gis.bin in StreamingAssets is only checked for existence. When it exists, the
            // per-file .png checks below can never cause a return, so loading always goes ahead.
            string filePath = Application.streamingAssetsPath + "/gis.bin";
            FileInfo file = new FileInfo(filePath);

            // The character record is the first whose stand_name equals _charaBody, and its name
            // is the key for the Avgchar lookup and the value later stored in faceCharaName.
            List<CharaData> _CharaList = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadCharaData.ToList();
            var _data = _CharaList.Find(x => x.stand_name == _charaBody);
            string searchKey = _data.name;

            Avgchar avgChar = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetAvgchar(searchKey);

            // A face_path of -1 marks a character with no face panel: the panel stays hidden and
            // the history lists are cleared, as in the all-empty case. A missing Avgchar record
            // does not take this exit and continues to the path building below.
            if (avgChar != null && avgChar.face_path == -1)
            {
                if (_messageWindow != null)
                {
                    _messageWindow.SetFacePanel(false);
                }

                //履歴用変数初期化
                facePanelBodyList.Clear();
                facePanelFaceList.Clear();
                return;
            }


            //このパスはのindexは_identity_valueと._bodyFaceValueで制御できる。

            //このパスで持つ顔のパスを全部顔パスで列挙している
            for (int i = 0; i < 15; i++)
            {
                // Face keys are _charaFace, then SetZero of the first identity value, then a
                // suffix from 1 to 15. Only keys present in FaceSetRootPath are kept, in suffix
                // order, so a gap in the numbering is skipped rather than ending the search.
                int j = i + 1;
                if (m_RootPathManager.FaceSetRootPath.ContainsKey(_charaFace + SetZero(_identity_value[0]) + j.ToString()))
                {
                    faceSetKeyList.Add(_charaFace + SetZero(_identity_value[0]) + j.ToString());
                }
            }            

            // Each _bodyFaceValue entry names one body variant, keyed as charaBodyKey followed by
            // the number; key "K" with value 2 gives "K2". The path joins streamingAssetsPath, the
            // character's root folder from FaceRootPath and the file name, with no extension;
            // ".png" is added only for the existence check.
            for (int i = 0; i < _bodyFaceValue.Count; i++)
            {
                // パスを格納した変数
                bodyFileName = m_RootPathManager.BodySetRootPath[charaBodyKeys + _bodyFaceValue[i].ToString()].bodyFileName;
                bodyPath = Application.streamingAssetsPath + "/" + m_RootPathManager.FaceRootPath[charaBodyKeys].charaRootPath + "/" + bodyFileName;

                // body差分の一致するやつに集約する
                bodySetList.Add(bodyPath);

                // 保存用 body差分
                facePanelBodyRootPath = m_RootPathManager.FaceRootPath[charaBodyKeys].charaRootPath;
                // This method appends to facePanelBodyFileName and never clears it. The load below
                // always takes the last element, which is the name added in this pass.
                facePanelBodyFileName.Add(m_RootPathManager.BodySetRootPath[charaBodyKeys + _bodyFaceValue[i].ToString()].bodyFileName);


                // With onLoadFlag 0 the sprites are loaded and the window is updated now. With any
                // other value only the paths, root folders and file names are recorded.
                if (onLoadFlag == 0)
                {
                    var _bodyPath = new FileInfo(bodyPath + ".png");
                    if (!file.Exists && !_bodyPath.Exists)
                    {
                        // If neither this .png nor gis.bin exists, the whole method returns here.
                        // File names already appended stay in facePanelBodyFileName, but
                        // facePanelBodyList, facePanelFaceList and faceCharaName keep their
                        // earlier values and the window is not updated.
                        return;
                    }

                    //差分ロード
                    loadSprites.StandCharFace(facePanelBodyRootPath, facePanelBodyFileName[facePanelBodyFileName.Count - 1]);
                }
            }
            // Face variants follow the same steps as bodies, using the keys collected above and
            // the same character root folder, so one character's body and face files always share
            // a folder.
            for (int i = 0; i < faceSetKeyList.Count; i++)
            {
                // face差分
                faceFileName = m_RootPathManager.FaceSetRootPath[faceSetKeyList[i]].faceFileName;
                facePath = Application.streamingAssetsPath + "/" + m_RootPathManager.FaceRootPath[charaBodyKeys].charaRootPath + "/" + faceFileName;

                faceSetList.Add(facePath);

                // 保存用 face差分
                facePanelFaceRootPath = m_RootPathManager.FaceRootPath[charaBodyKeys].charaRootPath;
                facePanelFaceFileName.Add(m_RootPathManager.FaceSetRootPath[faceSetKeyList[i]].faceFileName);


                if (onLoadFlag == 0)
                {
                    var _facePath = new FileInfo(facePath + ".png");
                    if (!file.Exists && !_facePath.Exists)
                    {
                        // Same early exit as for a missing body file. It can only be reached after
                        // every body variant has been handled.
                        return;
                    }

                    //差分ロード
                    loadSprites.StandCharFace(facePanelFaceRootPath, facePanelFaceFileName[facePanelFaceFileName.Count - 1]);

                }


            }

            // The lists built in this call replace the history lists by reference, so those two
            // fields hold only this call's paths, while the file-name lists keep the entries
            // appended by earlier calls.
            facePanelBodyList = bodySetList;
            facePanelFaceList = faceSetList;
            // faceCharaName gets the database name of the character, not the stand name that was
            // passed in.
            faceCharaName = searchKey;
            if (onLoadFlag == 0)
            {
                // SetFacePanelImage receives this call's full paths, the file-name lists and the
                // database character name.
                _messageWindow.SetFacePanelImage(bodySetList, faceSetList, facePanelBodyFileName, facePanelFaceFileName, searchKey);
            }

        }


        private void LoadVoice(string _voicenum)
        {
            string _key = _voicenum;
        }


        #region goSCRCommand
        //繰り返しの箇所を飛ばして、ジャンプする機能
        //別ファイルが指定された場合も機構上は通常と同じ
        public void GoAnotherSCR(string _nextURL, string _goLabel)
        {
            // Refreshes the shared labelLine and variableLine fields from the line being executed,
            // the same first step the other commands in this file take.
            labelLine = activescriptLine[nowViewLine].Split(new char[] { splitLinefeedr[0] });
            variableLine = labelLine[0].Split(new char[] { splitHalfSpace[0] });
            string _nowFilenameURL = nowReadFileName;
            string _goFilenameURL = _nextURL;
            string _goLabelURL = _goLabel;
            // filenameLabelCount walks script lines from the current view line, and nowCount walks
            // text blocks from currentLine. The first scan advances both together; the second scan
            // restarts both at zero.
            int filenameLabelCount = nowViewLine;
            int nowCount = currentLine;
            bool filenameSame = false;

            // Defaults to the reading record of the first scenario file. It is replaced below when
            // the current file name matches an entry of ScriptFileName.
            ReadingLines countData = UserSaveData.ReadingLines.ReadingCountFile[0];

            // シナリオファイルの数だけ回す。
            ReadingLines[] allScenarioLinesChecker = UserSaveData.ReadingLines.ReadingCountFile;
            // Only the last path segment of each ScriptFileName entry is compared with
            // nowReadFileName, so if two folders hold the same name the later entry wins.
            // elementNum and countData then refer to that file's reading record.
            for (int a = 0; a < ScriptFileName.Length; a++)
            {
                string[] getFile = ScriptFileName[a].Split(new char[] { splitSlash[0] });
                if (nowReadFileName == getFile[getFile.Length - 1])
                {

                    // ジャンプ直前のシナリオファイルの要素番号を取得
                    elementNum = a;
                    // ジャンプ直前のシナリオファイルの要素番号が列の箇所を引っ張ってくる。
                    countData = allScenarioLinesChecker[a];
                }
            }

            // マクロの飛び先のファイル名が同じ場合は１度スクリプトを進めて先にカウントしたい。
            // マクロのループの一つ目は計算済み、２つ目以降は未計算のためにマクロのスキップの対象にしている。ただし、
            // リープして対象になる箇所はデッドコードになっているので、計算させたい場合はスクリプト内に直接箇所を作ること。
            if (macroFastenCheck == false)
            {
                // Same-file jump: scan forward from the current view line up to the label's line,
                // counting each "\endtext" line as one text block so currentLine ends on the block
                // index at the label. If the label is at or before the current line, nothing is
                // counted and currentLine is left at its old value. A jump with no label (a
                // \RETURN into the same file) goes the other way, which counts nothing.
                while (true)
                {
                    // A jump within the same file to a known label takes the counting branch. A
                    // different file, or a label missing from Label, sets filenameSame to true and
                    // leaves the counting to the second scan after ReadFile; filenameSame is true
                    // exactly when this branch is not taken.
                    if (nowReadFileName == _nextURL && Label.ContainsKey(_goLabelURL))
                    {
                        // 一致する文字列が見つかるまで行数を調べる
                        if (filenameLabelCount < Label[_goLabelURL])
                        {
                            // As each text block is passed, an IsReading value of 2 at that
                            // block's index is lowered to 1. The Count check keeps the index in
                            // range when the record is shorter than the number of blocks counted.
                            if (activescriptLine[filenameLabelCount].StartsWith("\\endtext") && countData != null)
                            {
                                // 誤差がでるからそれを補正。
                                if (countData.IsReading.Count > nowCount && countData.IsReading[nowCount] == 2)
                                {
                                    countData.IsReading[nowCount] = 1;
                                }
                                nowCount++;
                            }
                            filenameLabelCount++;
                        }
                        else
                        {
                            currentLine = nowCount;
                            nowCurrentNum = currentLine;
                            break;
                        }
                    }
                    // マクロの飛び先のファイル名が違う場合は、通常のループ処理
                    else
                    {

                        filenameSame = true;
                        break;

                    }
                }
            }

            // ReadFile runs on every path, including same-file jumps. The second scan below works
            // on Label and activescriptLine as they stand after this call.
            ReadFile(_nextURL, _goLabel);

            // A jump to SCENE_END while returnFlag is set resets the stored return line to 0 and
            // clears the flag. Any other label, or SCENE_END without the flag, leaves both
            // unchanged.
            if (_goLabel == "SCENE_END" && returnFlag)
            {
                ReturnCurrentLine = 0;
                returnFlag = false;
            }

            if (macroFastenCheck == false)
            {
                filenameLabelCount = 0;
                nowCount = 0;
                while (true)
                {
                    // ラベルにたどり着けば
                    if (filenameSame)
                    {
                        if (Label.ContainsKey(_goLabelURL))
                        {
                            // 一致する文字列が見つかるまで行数を調べる
                            if (filenameLabelCount < Label[_goLabelURL])
                            {
                                if (activescriptLine[filenameLabelCount].StartsWith("\\endtext") && countData != null)
                                {
                                    // 誤差がでるからそれを補正。
                                    if (countData.IsReading.Count > nowCount && countData.IsReading[nowCount] == 2)
                                    {
                                        countData.IsReading[nowCount] = 1;
                                    }
                                    nowCount++;
                                }
                                filenameLabelCount++;
                            }
                            else
                            {
                                currentLine = nowCount;
                                nowCurrentNum = currentLine;
                                break;
                            }
                        }
                        else
                        {
                            // A label missing from the loaded file ends the scan, and currentLine
                            // keeps the value it had before the jump.
                            break;
                        }
                    }
                    else
                    {
                        // The same-file case was already counted before ReadFile, so nothing is
                        // counted again here.
                        break;
                    }
                }
            }

        }
        #endregion
        #region SceneEvent

        /// <summary>
        /// Builds display text for a variable-view line: the first token, then " : ", then the
        /// current value of the last token. It reads the line at the field nowViewLine. For example
        /// "hp : score", with score holding 5 in VariableLocal, gives "hp : 5".
        /// </summary>
        private string ViewVariable(int _nowViewLine)
        {
            labelLine = activescriptLine[nowViewLine].Split(new char[] { splitLinefeedr[0] });
            variableLine = labelLine[0].Split(new char[] { splitHalfSpace[0] });
            string operatorText = " : ";
            // operatorText[0] is a space, so this splits the line on single spaces and replaces
            // the previous split. Repeated spaces give empty tokens, and a trailing space makes
            // the last token empty.
            variableLine = labelLine[0].Split(new char[] { operatorText[0] });
            // 最後の要素を変数名として取り出す

            string _Text = string.Empty;
            string _index = variableLine[variableLine.Length - 1].ToString();
            _Text += LoadValiable(_index);
            _Text = variableLine[0] + operatorText + _Text;
            return _Text;
        }

        /// <summary>
        /// Returns a key's value as text by searching the tables in a fixed order: VariableLocal,
        /// VariableLocalreplace, Permans, Ingames, VariableIFLocal, VariableIFLocalreplace, then
        /// AssociateNameNum. The first table holding the key wins, and "error" comes back when none
        /// does.
        /// </summary>
        private string LoadValiable(string _Key)
        {
            //このlineに渡されたキーを基にして、登録しているスクリプトを引く
            string _key = _Key;
            int _Int = 0;
            string _String = string.Empty;
            if (VariableLocal.ContainsKey(_key))
            {
                _Int = VariableLocal[_key];
                string aa = string.Empty + _Int.ToString();
                return aa.ToString();
            }
            else if (VariableLocalreplace.ContainsKey(_key))
            {
                _String = VariableLocalreplace[_key];
                string bb = string.Empty + _String; return bb;
            }

            else if (SingletonMonoBehaviour<GlobalManager>.Instance.CheckExistingPerman(_key))
            {
                // Once GlobalManager reports the key as a Perman, the later tables are skipped: if
                // Permans itself lacks the key, the result is "error". The Ingame branch below
                // works the same way.
                if (Permans.ContainsKey(_key))
                {
                    _String = Permans[_key];
                    return _String;
                }
            }
            else if (SingletonMonoBehaviour<GlobalManager>.Instance.CheckExistingIngame(_key))
            {
                if (Ingames.ContainsKey(_key))
                {
                    _String = Ingames[_key];
                    return _String;
                }
            }

            else if (VariableIFLocal.ContainsKey(_key))
            {
                _Int = VariableIFLocal[_key];
                return _Int.ToString();
            }
            else if (VariableIFLocalreplace.ContainsKey(_key))
            {
                _String = VariableIFLocalreplace[_key];
                return _String;
            }

            // 立ち絵差分用の値
            else if (AssociateNameNum.ContainsKey(_key))
            {
                // AssociateNameNum is reached only for keys missing from every variable table, so
                // a variable with the same name hides its entry.
                _String = AssociateNameNum[_key];
                return _String;
            }

            else return "error";
            return "error";
        }


        //シーンイベントで使った数値のコントロール
        private void ValueControl(int _nowViewLine, bool _OperatorS, string _Operator)
        {
            // Applies one arithmetic command to an integer variable. The line splits into tokens:
            // token 0 is the target, token 2 is the first operand and, in the two-operand form,
            // token 4 is the second. _Operator is tested with Contains in the order +, -, *, /, %,
            // so the first listed symbol it contains decides, and an operator containing none of
            // them changes nothing.
            labelLine = activescriptLine[nowViewLine].Split(new char[] { splitLinefeedr[0] });
            variableLine = labelLine[0].Split(new char[] { splitHalfSpace[0] });

            #region//ExplanationVisit 単項
            // One-operand form: the target's current value is combined with the operand and stored
            // back. A target of 10, operand 3 and "-" give 7.
            if (_OperatorS == false)
            {
                // "xx = yy"の形から要素番号ゼロを取り出す
                string _keyleft = variableLine[0];

                // transNum gives the starting operand from the literal token, and each lookup
                // below overwrites it when token 2 names a variable. The lookups run
                // VariableLocal, Ingames, Permans, VariableIFLocal without else, so the last table
                // holding the name wins. Ingame or Perman text that is not an integer makes the
                // operand 0, because int.TryParse writes 0 on failure.
                int _Num = transNum(variableLine[2]);

                // 変数の名前って数値でもいいんだなーって。
                if (VariableLocal.ContainsKey(_keyleft))
                {
                    //ローカル変数がローカル変数をいじる処理
                    if (VariableLocal.ContainsKey(variableLine[2]))
                    {
                        _Num = VariableLocal[variableLine[2]];
                    }
                    //glovalのIngame変数が一時変数をいじる処理
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        string _temp = Ingames[variableLine[2]];
                        int.TryParse(_temp, out _Num);
                    }
                    //glovalのPerman変数が一時変数をいじる処理
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        string _temp = Permans[variableLine[2]];
                        int.TryParse(_temp, out _Num);
                    }
                    //一時変数のローカル変数が一時変数をいじる処理
                    if (VariableIFLocal.ContainsKey(variableLine[2]))
                    {
                        _Num = VariableIFLocal[variableLine[2]];
                    }
                    //ここから下は変数計算の種類と内容。肝となる箇所で一度読み込んだ変数の内容を固定で使えば通る。
                    if (_Operator.Contains("+")) { VariableLocal[variableLine[0]] = VariableLocal[_keyleft] + _Num; return; }
                    if (_Operator.Contains("-")) { VariableLocal[_keyleft] = VariableLocal[_keyleft] - _Num; return; }
                    if (_Operator.Contains("*")) { VariableLocal[_keyleft] = VariableLocal[_keyleft] * _Num; return; }
                    // Division or remainder by 0 returns without writing, so the local keeps its
                    // value. int division truncates toward zero: 7 / 2 gives 3, -7 / 2 gives -3,
                    // and 7 % 2 gives 1.
                    if (_Operator.Contains("/")) { if (_Num != 0) { VariableLocal[_keyleft] = VariableLocal[_keyleft] / _Num; } return; }
                    if (_Operator.Contains("%")) { if (_Num != 0) { VariableLocal[_keyleft] = VariableLocal[_keyleft] % _Num; } return; }
                }

                else if (Permans.ContainsKey(_keyleft))
                {
                    //ローカル変数がPermanEventをいじる処理
                    if (VariableLocal.ContainsKey(variableLine[2]))
                    {
                        _Num = VariableLocal[variableLine[2]];
                    }
                    //glovalのIngame変数がPermanをいじる処理
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        string _temp = Ingames[variableLine[2]];
                        int.TryParse(_temp, out _Num);
                    }
                    //glovalのPerman変数がPermanをいじる処理
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        string _temp = Permans[variableLine[2]];
                        int.TryParse(_temp, out _Num);
                    }
                    //一時変数のローカル変数がPermanをいじる処理
                    if (VariableIFLocal.ContainsKey(variableLine[2]))
                    {
                        _Num = VariableIFLocal[variableLine[2]];
                    }
                    //ここから下は変数計算の種類と内容。セーブ対象変数をロードしてから計算させる。
                    if (_Operator.Contains("+"))
                    {
                        //ロードさせ
                        int _temp = 0;
                        // Perman values are stored as text. The current value is parsed (0 if it
                        // is not an integer), combined with the operand, written back as a string
                        // and then passed to UpdatePerman so both copies agree. For example "10"
                        // with "+" and operand 3 stores "13".
                        int.TryParse(Permans[_keyleft], out _temp);
                        //計算や代入はロードした変数に対して実行する
                        _Num = _temp + _Num;
                        //計算した結果をkeyと紐づいたperman変数に代入する
                        Permans[_keyleft] = _Num.ToString();
                        //更新
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(_keyleft, Permans[_keyleft]);
                        return;
                    }
                    if (_Operator.Contains("-"))
                    {
                        int _temp = 0;
                        int.TryParse(Permans[_keyleft], out _temp);
                        _Num = _temp - _Num;
                        Permans[_keyleft] = _Num.ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(_keyleft, Permans[_keyleft]);
                        return;
                    }
                    if (_Operator.Contains("*"))
                    {
                        int _temp = 0;
                        int.TryParse(Permans[_keyleft], out _temp);
                        _Num = _temp * _Num;
                        Permans[_keyleft] = _Num.ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(_keyleft, Permans[_keyleft]);
                        return;
                    }
                    if (_Operator.Contains("/"))
                    {
                        int _temp = 0;
                        int.TryParse(Permans[_keyleft], out _temp);
                        // A zero divisor keeps the parsed current value, which is still written
                        // back and reported, so a Perman holding non-numeric text becomes "0"
                        // here.
                        if (_Num == 0) { _Num = _temp; } else { _Num = _temp / _Num; }
                        Permans[_keyleft] = _Num.ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(_keyleft, Permans[_keyleft]);
                        return;
                    }
                    if (_Operator.Contains("%"))
                    {
                        int _temp = 0;
                        int.TryParse(Permans[_keyleft], out _temp);
                        if (_Num == 0) { _Num = _temp; } else { _Num = _temp % _Num; }
                        Permans[_keyleft] = _Num.ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(_keyleft, Permans[_keyleft]);
                        return;
                    }
                }

                else if (Ingames.ContainsKey(_keyleft))
                {
                    //ローカル変数がIngameをいじる処理
                    if (VariableLocal.ContainsKey(variableLine[2]))
                    {
                        _Num = VariableLocal[variableLine[2]];
                    }
                    //glovalのIngame変数がIngameをいじる処理
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        string _temp = Ingames[variableLine[2]];
                        int.TryParse(_temp, out _Num);
                    }
                    //glovalのPerman変数がIngameをいじる処理
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        string _temp = Permans[variableLine[2]];
                        int.TryParse(_temp, out _Num);
                    }
                    //一時変数のローカル変数がIngameをいじる処理
                    if (VariableIFLocal.ContainsKey(variableLine[2]))
                    {
                        _Num = VariableIFLocal[variableLine[2]];
                    }
                    //ここから下は変数計算の種類と内容。
                    if (_Operator.Contains("+"))
                    {
                        int _temp = 0;
                        // Ingames go through the same parse, combine, store-as-text and report
                        // steps as Permans, reporting through UpdateIngame.
                        int.TryParse(Ingames[_keyleft], out _temp);
                        _Num = _temp + _Num;
                        Ingames[_keyleft] = _Num.ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(_keyleft, Ingames[_keyleft]);
                        return;
                    }
                    if (_Operator.Contains("-"))
                    {
                        int _temp = 0;
                        int.TryParse(Ingames[_keyleft], out _temp);
                        _Num = _temp - _Num;
                        Ingames[_keyleft] = _Num.ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(_keyleft, Ingames[_keyleft]);
                        return;
                    }
                    if (_Operator.Contains("*"))
                    {
                        int _temp = 0;
                        int.TryParse(Ingames[_keyleft], out _temp);
                        _Num = _temp * _Num;
                        Ingames[_keyleft] = _Num.ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(_keyleft, Ingames[_keyleft]);
                        return;
                    }
                    if (_Operator.Contains("/"))
                    {
                        int _temp = 0;
                        int.TryParse(Ingames[_keyleft], out _temp);
                        // As with Permans, a zero divisor rewrites the parsed current value
                        // instead of skipping the write.
                        if (_Num == 0) { _Num = _temp; } else { _Num = _temp / _Num; }
                        Ingames[_keyleft] = string.Empty + _Num.ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(_keyleft, Ingames[_keyleft]);
                        return;
                    }
                    if (_Operator.Contains("%"))
                    {
                        int _temp = 0;
                        int.TryParse(Ingames[_keyleft], out _temp);
                        if (_Num == 0) { _Num = _temp; } else { _Num = _temp % _Num; }
                        Ingames[_keyleft] = _Num.ToString();
                        SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(_keyleft, Ingames[_keyleft]);
                        return;
                    }
                }

                else if (VariableIFLocal.ContainsKey(_keyleft))
                {
                    //ローカル変数が一時変数をいじる処理
                    if (VariableLocal.ContainsKey(variableLine[2]))
                    {
                        _Num = VariableLocal[variableLine[2]];
                    }
                    //glovalのIngame変数が一時変数をいじる処理
                    if (Ingames.ContainsKey(variableLine[2]))
                    {
                        string _temp = Ingames[variableLine[2]];
                        int.TryParse(_temp, out _Num);
                    }
                    //glovalのPerman変数が一時変数をいじる処理
                    if (Permans.ContainsKey(variableLine[2]))
                    {
                        string _temp = Permans[variableLine[2]];
                        int.TryParse(_temp, out _Num);
                    }
                    //一時変数のローカル変数が一時変数をいじる処理
                    if (VariableIFLocal.ContainsKey(variableLine[2]))
                    {
                        _Num = VariableIFLocal[variableLine[2]];
                    }
                    //ここから下は変数計算の種類と内容。肝となる箇所で一度読み込んだ変数の内容を固定で使えば通る。
                    if (_Operator.Contains("+")) { VariableIFLocal[_keyleft] = VariableIFLocal[_keyleft] + _Num; return; }
                    // VariableIFLocal holds plain ints like VariableLocal, so these updates happen
                    // in place with no GlobalManager call, and a zero divisor leaves the value
                    // untouched.
                    if (_Operator.Contains("-")) { VariableIFLocal[_keyleft] = VariableIFLocal[_keyleft] - _Num; return; }
                    if (_Operator.Contains("*")) { VariableIFLocal[_keyleft] = VariableIFLocal[_keyleft] * _Num; return; }
                    if (_Operator.Contains("/")) { if (_Num != 0) { VariableIFLocal[_keyleft] = VariableIFLocal[_keyleft] / _Num; } return; }
                    if (_Operator.Contains("%")) { if (_Num != 0) { VariableIFLocal[_keyleft] = VariableIFLocal[_keyleft] % _Num; } return; }
                }
            }
            #endregion

            #region//ExplanationVisit 複項
            //複項
            //左辺値数値x,yのパターン,Local_Local Local_Perman,Local_Ingame,Local_IF,Perman_Local,Ingame_Local,IF_Ingame,Perman_IF
            else if (_OperatorS == true)
            {
                // Two-operand form: the target is overwritten with token 2 combined with token 4,
                // and its old value is not used. Both operands start from transNum and are then
                // replaced by variable values in the same table order as the one-operand form, so
                // the line needs at least five tokens.
                string _keyleft = variableLine[0];

                int _NumX = transNum(variableLine[2]);
                int _NumY = transNum(variableLine[4]);
                // The target table is chosen in the order VariableLocal, Permans, Ingames,
                // VariableIFLocal, the same order the one-operand form uses. A target found in
                // none of them is left alone and nothing is reported.
                if (VariableLocal.ContainsKey(_keyleft))
                {
                    //左辺と一致したKEYに対して変数代入
                    //まず左右辺の変数を探す
                    if (VariableLocal.ContainsKey(variableLine[2])) { _NumX = VariableLocal[variableLine[2]]; }
                    if (Ingames.ContainsKey(variableLine[2])) { string _temp = Ingames[variableLine[2]]; int.TryParse(_temp, out _NumX); }
                    if (Permans.ContainsKey(variableLine[2])) { string _temp = Permans[variableLine[2]]; int.TryParse(_temp, out _NumX); }
                    if (VariableIFLocal.ContainsKey(variableLine[2])) { _NumX = VariableIFLocal[variableLine[2]]; }

                    //左辺と一致したKEYに対して変数代入
                    if (VariableLocal.ContainsKey(variableLine[4])) { _NumY = VariableLocal[variableLine[4]]; }
                    if (Ingames.ContainsKey(variableLine[4])) { string _temp = Ingames[variableLine[4]]; int.TryParse(_temp, out _NumY); }
                    if (Permans.ContainsKey(variableLine[4])) { string _temp = Permans[variableLine[4]]; int.TryParse(_temp, out _NumY); }
                    if (VariableIFLocal.ContainsKey(variableLine[4])) { _NumY = VariableIFLocal[variableLine[4]]; }

                    //計算して値を代入
                    if (_Operator.Contains("+")) { VariableLocal[_keyleft] = _NumX + _NumY; return; }
                    if (_Operator.Contains("-")) { VariableLocal[_keyleft] = _NumX - _NumY; return; }
                    if (_Operator.Contains("*")) { VariableLocal[_keyleft] = _NumX * _NumY; return; }
                    // Unlike the one-operand Perman and Ingame branches, a zero divisor here skips
                    // the write for every target table, so nothing is stored or reported.
                    if (_Operator.Contains("/")) { if (_NumY != 0) { VariableLocal[_keyleft] = _NumX / _NumY; } return; }
                    if (_Operator.Contains("%")) { if (_NumY != 0) { VariableLocal[_keyleft] = _NumX % _NumY; } return; }
                }
                else if (Permans.ContainsKey(_keyleft))
                {
                    if (VariableLocal.ContainsKey(variableLine[2])) { _NumX = VariableLocal[variableLine[2]]; }
                    if (Ingames.ContainsKey(variableLine[2])) { string _temp = Ingames[variableLine[2]]; int.TryParse(_temp, out _NumX); }
                    if (Permans.ContainsKey(variableLine[2])) { string _temp = Permans[variableLine[2]]; int.TryParse(_temp, out _NumX); }
                    if (VariableIFLocal.ContainsKey(variableLine[2])) { _NumX = VariableIFLocal[variableLine[2]]; }

                    if (VariableLocal.ContainsKey(variableLine[4])) { _NumY = VariableLocal[variableLine[4]]; }
                    if (Ingames.ContainsKey(variableLine[4])) { string _temp = Ingames[variableLine[4]]; int.TryParse(_temp, out _NumY); }
                    if (Permans.ContainsKey(variableLine[4])) { string _temp = Permans[variableLine[4]]; int.TryParse(_temp, out _NumY); }
                    if (VariableIFLocal.ContainsKey(variableLine[4])) { _NumY = VariableIFLocal[variableLine[4]]; }

                    // The result is stored as text and reported to UpdatePerman in the same
                    // statement. Operands 6 and 4 with "*" store "24".
                    if (_Operator.Contains("+")) { Permans[_keyleft] = (_NumX + _NumY).ToString(); SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(_keyleft, Permans[_keyleft]); return; }
                    if (_Operator.Contains("-")) { Permans[_keyleft] = (_NumX - _NumY).ToString(); SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(_keyleft, Permans[_keyleft]); return; }
                    if (_Operator.Contains("*")) { Permans[_keyleft] = (_NumX * _NumY).ToString(); SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(_keyleft, Permans[_keyleft]); return; }
                    if (_Operator.Contains("/")) { if (_NumY != 0) { Permans[_keyleft] = (_NumX / _NumY).ToString(); SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(_keyleft, Permans[_keyleft]); } return; }
                    if (_Operator.Contains("%")) { if (_NumY != 0) { Permans[_keyleft] = (_NumX % _NumY).ToString(); SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(_keyleft, Permans[_keyleft]); } return; }
                }
                else if (Ingames.ContainsKey(_keyleft))
                {
                    if (VariableLocal.ContainsKey(variableLine[2])) { _NumX = VariableLocal[variableLine[2]]; }
                    if (Ingames.ContainsKey(variableLine[2])) { string _temp = Ingames[variableLine[2]]; int.TryParse(_temp, out _NumX); }
                    if (Permans.ContainsKey(variableLine[2])) { string _temp = Permans[variableLine[2]]; int.TryParse(_temp, out _NumX); }
                    if (VariableIFLocal.ContainsKey(variableLine[2])) { _NumX = VariableIFLocal[variableLine[2]]; }

                    if (VariableLocal.ContainsKey(variableLine[4])) { _NumY = VariableLocal[variableLine[4]]; }
                    if (Ingames.ContainsKey(variableLine[4])) { string _temp = Ingames[variableLine[4]]; int.TryParse(_temp, out _NumY); }
                    if (Permans.ContainsKey(variableLine[4])) { string _temp = Permans[variableLine[4]]; int.TryParse(_temp, out _NumY); }
                    if (VariableIFLocal.ContainsKey(variableLine[4])) { _NumY = VariableIFLocal[variableLine[4]]; }

                    // Ingame targets match the Perman ones but report through UpdateIngame.
                    if (_Operator.Contains("+")) { Ingames[_keyleft] = (_NumX + _NumY).ToString(); SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(_keyleft, Ingames[_keyleft]); return; }
                    if (_Operator.Contains("-")) { Ingames[_keyleft] = (_NumX - _NumY).ToString(); SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(_keyleft, Ingames[_keyleft]); return; }
                    if (_Operator.Contains("*")) { Ingames[_keyleft] = (_NumX * _NumY).ToString(); SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(_keyleft, Ingames[_keyleft]); return; }
                    if (_Operator.Contains("/")) { if (_NumY != 0) { Ingames[_keyleft] = (_NumX / _NumY).ToString(); SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(_keyleft, Ingames[_keyleft]); } return; }
                    if (_Operator.Contains("%")) { if (_NumY != 0) { Ingames[_keyleft] = (_NumX % _NumY).ToString(); SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(_keyleft, Ingames[_keyleft]); } return; }
                }
                else if (VariableIFLocal.ContainsKey(_keyleft))
                {
                    if (VariableLocal.ContainsKey(variableLine[2])) { _NumX = VariableLocal[variableLine[2]]; }
                    if (Ingames.ContainsKey(variableLine[2])) { string _temp = Ingames[variableLine[2]]; int.TryParse(_temp, out _NumX); }
                    if (Permans.ContainsKey(variableLine[2])) { string _temp = Permans[variableLine[2]]; int.TryParse(_temp, out _NumX); }
                    if (VariableIFLocal.ContainsKey(variableLine[2])) { _NumX = VariableIFLocal[variableLine[2]]; }

                    if (VariableLocal.ContainsKey(variableLine[4])) { _NumY = VariableLocal[variableLine[4]]; }
                    if (Ingames.ContainsKey(variableLine[4])) { string _temp = Ingames[variableLine[4]]; int.TryParse(_temp, out _NumY); }
                    if (Permans.ContainsKey(variableLine[4])) { string _temp = Permans[variableLine[4]]; int.TryParse(_temp, out _NumY); }
                    if (VariableIFLocal.ContainsKey(variableLine[4])) { _NumY = VariableIFLocal[variableLine[4]]; }

                    // Temporary targets take the int result directly, without a GlobalManager
                    // report.
                    if (_Operator.Contains("+")) { VariableIFLocal[_keyleft] = _NumX + _NumY; return; }
                    if (_Operator.Contains("-")) { VariableIFLocal[_keyleft] = _NumX - _NumY; return; }
                    if (_Operator.Contains("*")) { VariableIFLocal[_keyleft] = _NumX * _NumY; return; }
                    if (_Operator.Contains("/")) { if (_NumY != 0) { VariableIFLocal[_keyleft] = _NumX / _NumY; } return; }
                    if (_Operator.Contains("%")) { if (_NumY != 0) { VariableIFLocal[_keyleft] = _NumX % _NumY; } return; }
                }
            }
            #endregion
        }

        //文字列の操作
        private void StringControl(int _nowViewLine, bool _OperatorS, string _Operator)
        {
            // Handles string variables, and only in the two-operand form: when _Operator contains
            // ":", tokens 2 and 4 are joined with no separator and stored in token 0. A call with
            // _OperatorS false, or an operator without ":", changes nothing.
            labelLine = activescriptLine[nowViewLine].Split(new char[] { splitLinefeedr[0] });
            variableLine = labelLine[0].Split(new char[] { splitHalfSpace[0] });

            if (_OperatorS == true)
            {
                // Operands start as the literal tokens and are replaced by variable values looked
                // up in VariableLocalreplace, Ingames, Permans, VariableIFLocalreplace, with later
                // tables winning. A literal "hello" joined with a variable holding "world" gives
                // "helloworld".
                string _NumX = variableLine[2];
                string _NumY = variableLine[4];

                // Target tables are tried in the order VariableLocalreplace, Ingames, Permans,
                // VariableIFLocalreplace, which puts Ingames before Permans, the reverse of
                // ValueControl. A target name found in none of them is ignored.
                if (VariableLocalreplace.ContainsKey(variableLine[0]))
                {
                    if (VariableLocalreplace.ContainsKey(variableLine[2])) { _NumX = VariableLocalreplace[variableLine[2]]; }
                    if (Ingames.ContainsKey(variableLine[2])) { _NumX = Ingames[variableLine[2]]; }
                    if (Permans.ContainsKey(variableLine[2])) { _NumX = Permans[variableLine[2]]; }
                    if (VariableIFLocalreplace.ContainsKey(variableLine[2])) { _NumX = VariableIFLocalreplace[variableLine[2]]; }

                    if (VariableLocalreplace.ContainsKey(variableLine[4])) { _NumY = VariableLocalreplace[variableLine[4]]; }
                    if (Ingames.ContainsKey(variableLine[4])) { _NumY = Ingames[variableLine[4]]; }
                    if (Permans.ContainsKey(variableLine[4])) { _NumY = Permans[variableLine[4]]; }
                    if (VariableIFLocalreplace.ContainsKey(variableLine[4])) { _NumY = VariableIFLocalreplace[variableLine[4]]; }

                    if (_Operator.Contains(":")) { VariableLocalreplace[variableLine[0]] = _NumX + _NumY; }
                }
                else if (Ingames.ContainsKey(variableLine[0]))
                {
                    if (VariableLocalreplace.ContainsKey(variableLine[2])) { _NumX = VariableLocalreplace[variableLine[2]]; }
                    if (Ingames.ContainsKey(variableLine[2])) { _NumX = Ingames[variableLine[2]]; }
                    if (Permans.ContainsKey(variableLine[2])) { _NumX = Permans[variableLine[2]]; }
                    if (VariableIFLocalreplace.ContainsKey(variableLine[2])) { _NumX = VariableIFLocalreplace[variableLine[2]]; }

                    if (VariableLocalreplace.ContainsKey(variableLine[4])) { _NumY = VariableLocalreplace[variableLine[4]]; }
                    if (Ingames.ContainsKey(variableLine[4])) { _NumY = Ingames[variableLine[4]]; }
                    if (Permans.ContainsKey(variableLine[4])) { _NumY = Permans[variableLine[4]]; }
                    if (VariableIFLocalreplace.ContainsKey(variableLine[4])) { _NumY = VariableIFLocalreplace[variableLine[4]]; }

                    // A global string result is reported to GlobalManager right after the local
                    // write, as in ValueControl.
                    if (_Operator.Contains(":")) { Ingames[variableLine[0]] = _NumX + _NumY; SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(variableLine[0], Ingames[variableLine[0]]); }

                }
                else if (Permans.ContainsKey(variableLine[0]))
                {
                    if (VariableLocalreplace.ContainsKey(variableLine[2])) { _NumX = VariableLocalreplace[variableLine[2]]; }
                    if (Ingames.ContainsKey(variableLine[2])) { _NumX = Ingames[variableLine[2]]; }
                    if (Permans.ContainsKey(variableLine[2])) { _NumX = Permans[variableLine[2]]; }
                    if (VariableIFLocalreplace.ContainsKey(variableLine[2])) { _NumX = VariableIFLocalreplace[variableLine[2]]; }

                    if (VariableLocalreplace.ContainsKey(variableLine[4])) { _NumY = VariableLocalreplace[variableLine[4]]; }
                    if (Ingames.ContainsKey(variableLine[4])) { _NumY = Ingames[variableLine[4]]; }
                    if (Permans.ContainsKey(variableLine[4])) { _NumY = Permans[variableLine[4]]; }
                    if (VariableIFLocalreplace.ContainsKey(variableLine[4])) { _NumY = VariableIFLocalreplace[variableLine[4]]; }

                    if (_Operator.Contains(":")) { Permans[variableLine[0]] = _NumX + _NumY; SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(variableLine[0], Permans[variableLine[0]]); }

                }
                else if (VariableIFLocalreplace.ContainsKey(variableLine[0]))
                {
                    if (VariableLocalreplace.ContainsKey(variableLine[2])) { _NumX = VariableLocalreplace[variableLine[2]]; }
                    if (Ingames.ContainsKey(variableLine[2])) { _NumX = Ingames[variableLine[2]]; }
                    if (Permans.ContainsKey(variableLine[2])) { _NumX = Permans[variableLine[2]]; }
                    if (VariableIFLocalreplace.ContainsKey(variableLine[2])) { _NumX = VariableIFLocalreplace[variableLine[2]]; }

                    if (VariableLocalreplace.ContainsKey(variableLine[4])) { _NumY = VariableLocalreplace[variableLine[4]]; }
                    if (Ingames.ContainsKey(variableLine[4])) { _NumY = Ingames[variableLine[4]]; }
                    if (Permans.ContainsKey(variableLine[4])) { _NumY = Permans[variableLine[4]]; }
                    if (VariableIFLocalreplace.ContainsKey(variableLine[4])) { _NumY = VariableIFLocalreplace[variableLine[4]]; }

                    // Temporary string locals are set directly, with no GlobalManager call.
                    if (_Operator.Contains(":")) { VariableIFLocalreplace[variableLine[0]] = _NumX + _NumY; }

                }
            }
        }
            #endregion
        }

    }
