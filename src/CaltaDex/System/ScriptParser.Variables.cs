/*
 * Runs the game script one line at a time. DispatchScript reads activescriptLine at nowViewLine,
 * sorts each line into a kind (blank, label, variable declaration, backslash command, if/else,
 * brace, define, variable operation or dialogue), handles it and moves nowViewLine on. It keeps
 * looping until a line shows text, a command ends the loop, or the script is waiting or finished.
 * The variable helpers split a line at splitLinefeedr[0] and splitHalfSpace[0] into the shared
 * fields labelLine and variableLine, which each helper overwrites, and write results into the
 * local, IF-local and array dictionaries or pass them to GlobalManager. Ingame and Perman values
 * are kept both locally and in GlobalManager.
 */
using System.Linq;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.System {
    public partial class ScriptParser : MonoBehaviour {

        /// <summary>
        /// スクリプトコマンドの処理順番
        /// </summary>
        public void DispatchScript() {

            //システム定数
            UiEventList[] uievents = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetUiEvent();

            //スクリプト継続変数
            bool textflag = false;

            // Each pass handles one script line. The loop exits through textflag once a line shows
            // text or a command stops it, or returns early while waiting or when the script has
            // run out, so the next call starts again at nowViewLine.
            while (!textflag) {

                // 中断してスクリプトを止める処理を記入する ウエイトや選択肢表示中止
                //文字表示の処理中はスクリプトを止めておく
                if (StatusManager.isScriptWait) {
                    //ユーザーからのアクション待ちでウエイトのとき
                    if (StatusManager.UserActionWait == WaitScriptController.UserActionWaitType.Dialog) {
                        // Tells the wait wrapper which script file is waiting for a dialog answer.
                        // The return below leaves nowViewLine as it is, so the same line runs
                        // again on the next call.
                        GameManager.Instance.WrapperManager.WaitWrapper.UserActionWait(nowReadFileName);
                    }

                    return;
                }

                //スキップでコマンド受け取ったとき
                if (menuSkipFlag) {
                    // The skip request is used once. With skip-continue off, skipping stops; with
                    // it on, skipping restarts only if the message mode is still Skip.
                    menuSkipFlag = false;

                    if (!UserSaveData.UserConfig.Text.isSkipContinue) {
                        AdventureController.GetMessageText().SkipStop();
                    }
                    else {

                        if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip) {

                            AdventureController.GetMessageText().SkipStart();
                        }
                    }
                }

                //オートでコマンド受け取ったとき
                if (menuAutoFlag) {
                    // The auto request is used once, in the same way; auto mode is stopped only
                    // when auto-continue is off.
                    menuAutoFlag = false;

                    if (!UserSaveData.UserConfig.Text.isAutoContinue) {

                        AdventureController.GetMessageText().StopAutoMessage();
                    }
                }

                //スクリプト終わり
                //コマンドスクリプトの処理が終わっているとき
                if (activescriptLine.Count <= nowViewLine) {

                    // 移動して表示するスクリプトがないので終了する
                    return;
                }

                //スクリプトの一行を格納するローカル変数
                var scriptValue = activescriptLine[nowViewLine];

                //処理文の先頭に\tがあるときそれを消す
                if (scriptValue.StartsWith("\t")) {
                    // Replace removes every tab in the line, not only the leading one, so "\tA\tB"
                    // becomes "AB".
                    scriptValue = scriptValue.Replace("\t", string.Empty);
                }

                //IF文から始まっているとき
                bool nowIfMode = IfStartCheck;

                // A running GOSUB is handled like IF mode, so leading whitespace is trimmed and
                // IF-only rules such as skipping "{" and "//" lines apply.
                if (RunGosub) {

                    nowIfMode = true;
                }

                /////////////////////////////////
                if (nowIfMode) {

                    //処理文の先頭に\tがあるときそれを消す
                    scriptValue = scriptValue.TrimStart();

                }

                //nullのとき
                if (scriptValue == string.Empty) {

                    //ファイルの最終行のとき
                    nowViewLine++;
                }
                else if (scriptValue.StartsWith(":")) {    //はなっから\: だったときの処理を飛ばす
                    // Label lines are only markers and are passed over at run time.
                    nowViewLine++;
                }
                else if (scriptValue.StartsWith("LOCAL ")) {  //LOCAL変数を初期化する時 基本的にIF文がスタートままの時値が定率されないのが原因
                    // Declares a local variable from the current line and moves on without
                    // stopping the loop.
                    CreateLocalVariable(nowViewLine);
                    nowViewLine++;

                }
                else if (scriptValue.StartsWith("EXTERN PERMAN")) {  //trial
                    // The second argument picks the kind of external variable: 0 for PERMAN lines
                    // and 1 for INGAME lines.
                    CreateGlobalVariable(nowViewLine, 0);

                    nowViewLine++;

                }
                else if (scriptValue.StartsWith("EXTERN INGAME")) {  //trial
                    CreateGlobalVariable(nowViewLine, 1);

                    nowViewLine++;

                }
                /// <summary>
                /// ここから下はテキスト内に必ず書かれているコマンドの処理
                /// </summary>
                else if (scriptValue.Contains("\\")) {

                    // Macro bookkeeping. checkMacroNumLineList holds one line number per macro
                    // call, and the last entry is the one being followed. This code assumes at
                    // least one entry whenever it adjusts the last one.
                    if (macroFastenCheck) {

                        // Only one kind of whitespace is removed per pass: tabs if there are any,
                        // otherwise spaces.
                        if (macroOrderName.Contains("\t")) {
                            macroOrderName = macroOrderName.Replace("\t", string.Empty);

                        }

                        else if (macroOrderName.Contains(" ")) {
                            macroOrderName = macroOrderName.Replace(" ", string.Empty);

                        }

                        // A known macro name sends nowViewLine to the stored line. That line is
                        // pushed as a new entry, the pending name is cleared so the jump happens
                        // once, and the call depth counter goes up.
                        if (checkMacroNameDictionary.ContainsKey(macroOrderName)) {  // マクロに飛番したとき、その飛んだ行数をKeyとする
                            nowViewLine = checkMacroNameDictionary[macroOrderName];
                            checkMacroNumLineList.Add(nowViewLine);  //ジャンプした場合そのスクリプトの移動先番号がかさなっているのでListで格納する
                            macroOrderName = string.Empty;  // 飛番状態なので空にしておく

                            doubleFastenCount++;
                        }

                        else if (!scriptValue.Contains("\\ENDMACRO")) {

                            // While inside a macro, each command other than ENDMACRO moves the
                            // last entry forward one line, so the entry follows the current
                            // position within the macro.
                            checkMacroNumLineList[checkMacroNumLineList.Count - 1] += 1; //もし他のコマンドに飛んでマクロルーチンを終了しようとしたときにマクロを呼んだ行数を戻すようにする
                        }

                        // Once two or more jumps have been counted, the last entry is moved back
                        // one. On a pass that also took the step above, the two changes cancel
                        // out.
                        if (doubleFastenCount >= 2) {

                            checkMacroNumLineList[checkMacroNumLineList.Count - 1] -= 1;
                        }
                    }

                    // Runs the command on the line at nowViewLine, which may already be the line a
                    // macro jump moved to.
                    selectSCRinstruction(nowViewLine);

                    //投げるテキストが格納された時点でループを抜ける
                    if (scriptValue.Contains("\\text") || scriptValue.Contains("\\JUMPTOTITLE") || scriptValue.Contains("\\RPEND")) {

                        // Text, return-to-title and RPEND commands end this dispatch pass, so
                        // script stops here until the next call.
                        textflag = true;
                    }

                    //シーン変更が入っているときループを抜ける
                    if (ScriptGameOrder.Instance.SceneChangeFlag) {

                        // A scene change ends the pass. The pending message text is dropped, the
                        // text mode goes back to Normal, and the flag is cleared so the change is
                        // handled only once.
                        textflag = true;

                        //シーンの表示タイプをかえたとき押下表示中のテキストをなかったことにする
                        messageViewText = string.Empty;

                        StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;

                        ScriptGameOrder.Instance.SceneChangeFlag = false;

                        // Only in the Debug game mode with debugModeFlag set: the counter is
                        // reset, the face panel is removed and the debug screen is opened with a
                        // black fade.
                        if (StatusManager.gameMode == StatusManager.GameMode.Debug && debugModeFlag) {

                            nowCurrentNum = 0;

                            //たまに立ち絵残りバグが出るので印征する時に選択画面を表示するとき顔絵をはがすようにしておく
                            MessageWindowController messageWindowController = AdventureController.GetMessageWindow();
                            messageWindowController.FacePanelRemove();

                            SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new DebugScreenSceneController(), SceneManager.FadeType.Black);
                        }
                    }

                    // Records whether this command ended the loop.
                    textParserFlag = textflag;

                }

                else if (scriptValue.Contains("if") || scriptValue.Contains("else")) {

                    // IF-local variables are cleared only when an if starts outside IF or GOSUB
                    // mode, so nested ifs keep the outer block's locals. Because Contains is used,
                    // any line with the text "if" or "else" anywhere takes this branch.
                    if (!nowIfMode) {

                        ClearIFLocal();
                    }

                    runingIfscript = true;

                    if (scriptValue.Contains("if")) {

                        // Any line containing "if", including "else if", resets the if-end state;
                        // elStopSE is reset below only for lines that begin with "if".
                        checkIfEndProcess = false;
                    }

                    if (scriptValue.StartsWith("if")) { //ifから始まっているときには止めておく

                        elStopSE = false;

                    }

                    ///////////////////////
                    GetIfRange(nowViewLine); //if文に飛ばす
                                             ///////////////////////
                }


                else if (scriptValue.StartsWith("}")) {

                    // Closing braces are skipped at every level.
                    nowViewLine++;
                }

                else if (nowIfMode && scriptValue.Contains("{")) {  //次に{が来たときに行を一つ増やす判定

                    // Opening braces are skipped only in IF mode. Outside it a "{" line goes on to
                    // the later branches and may end up shown as text.
                    nowViewLine++;
                }

                else if (scriptValue.StartsWith("define ")) { // define処理を飛ばす
                    // define lines are skipped at run time; SetDefine is the method that records
                    // them.
                    nowViewLine++;
                }

                    ///////////////
                else if (scriptValue.Contains(" : $")) { //変数を表示する処理が来たとき

                        // A variable display line that also assigns (" = ") updates the variable.
                        // Either way the pass ends here, as it does for shown text.
                        if (scriptValue.Contains(" = ")) {  //変数内容更新処理

                        SelectVariableControl(nowViewLine);
                        nowViewLine++;
                        textflag = true;
                    }
                    else {
                        // Shows the variable's value as a message line.
                        PushMessage(ViewVariable(nowViewLine));
                        nowViewLine++;
                        textflag = true;
                    }
                }

                else if (scriptValue.Contains("$")) {  // $付きのコマンドが呼び出されたとき

                        // Other lines containing "$" are variable operations. They change state
                        // and the loop continues, so several can run before the next text appears.
                        SelectVariableControl(nowViewLine);
                    nowViewLine++;
                }

                //IFの中にコメントがあるとき
                else if (nowIfMode && scriptValue.StartsWith("//")) {

                    // Comment lines are skipped only in IF mode. Outside it, a "//" line not taken
                    // by an earlier branch is pushed as dialogue.
                    nowViewLine++;
                }


                //テキストのセリフ
                //テキスト変数表示も通常の会話文として表示する 変数表示は上で処理している
                else {  // もし何も肩当てはまらない場合

                    // Any line not taken by an earlier branch is dialogue. It is pushed as a
                    // message and ends the pass, so each call shows at most one such line.
                    PushMessage(scriptValue);
                    nowViewLine++;

                    textflag = true;
                }


            }
        }


        /// <summary>
        /// ENDMACROしたときの処理
        /// </summary>
        /// <param name="_nowViewLine"></param>
        void createLocalLabel(int _nowViewLine) {

            // Records a label against its line number. ":start" is stored under "start", and a
            // GOSUB line is stored as its first piece with every backslash removed; a repeated
            // label overwrites the earlier line number.
            int _ViewLine = _nowViewLine;

            labelLine = activescriptLine[_ViewLine].Split(splitLinefeedr[0]);
            string locallabel = string.Empty;

            if (labelLine[0].StartsWith(":")) {
                locallabel = labelLine[0].Replace(":", string.Empty);
            }
            else if (labelLine[0].Contains("GOSUB")) {
                locallabel = labelLine[0].Replace("\\", string.Empty);
            }

            Label[locallabel] = _ViewLine;

        }


        /// <summary>
        /// ローカル変数設定処理
        /// </summary>
        /// <param name="_nowViewLine"></param>
        void CreateLocalVariable(int _nowViewLine) {

            // Reads the line at nowViewLine and splits it into tokens, for example [LOCAL, $x, =,
            // 5], where token 1 is the variable name and token 3, if present, is its starting
            // value.
            labelLine = activescriptLine[nowViewLine].Split(splitLinefeedr[0]);

            variableLine = labelLine[0].Split(splitHalfSpace[0]);

            var ValueVariable = variableLine[1].ToString();

            //IF文の実処理中で呼ばれた場合は無視する
            if (!IfStartCheck) {

                // A last token ending in "]" is an array declaration and is handed to CreateArray
                // instead.
                if (variableLine[variableLine.Length - 1].EndsWith("]")) { //もし対象が配列だったら
                    CreateArray(_nowViewLine, -1);

                } else if (variableLine.Length > 3) {  //$XXX $YYYとまず何かの訪対象があり $XXX $YYYとまず何かの訪対象があり、4つめの変数がある場合はそれ格納する。
                    // With [LOCAL, $x, =, 5], "5" parses, so $x becomes 5 in the integer
                    // dictionary. A value such as "abc" goes into the string dictionary instead,
                    // and with no value token the variable starts at 0.
                    var setValue = variableLine[3].ToString();

                    //intに変換できるかで判定する
                    if (int.TryParse(setValue, out int i)) {

                        VariableLocal[ValueVariable] = i;
                    }
                    else {  //intに変換できないときそのまま伝える

                        VariableLocalreplace[ValueVariable] = setValue.ToString();
                    }
                } else {
                    VariableLocal[ValueVariable] = 0;
                }
            } else {

                // While an if is being processed, the same rules write into the IF-local
                // dictionaries, which ClearIFLocal empties when a new top-level if starts.
                if (variableLine[variableLine.Length - 1].EndsWith("]")) { //もし対象が配列だったら
                    CreateArray(_nowViewLine, -1);

                } else if (variableLine.Length > 3) {
                    var setValue = variableLine[3].ToString();

                    //intに変換できるかで判定する
                    if (int.TryParse(setValue, out int i)) {

                        VariableIFLocal[ValueVariable] = i;
                    }
                    else {  //intに変換できないときそのまま伝える

                        VariableIFLocalreplace[ValueVariable] = setValue.ToString();
                    }
                } else {
                    VariableIFLocal[ValueVariable] = 0;
                }
            }
        }


        /// <summary>
        /// 外部変数生成
        /// </summary>
        /// <param name="_nowViewLine"></param>
        /// <param name="_setExtern"></param>
        void CreateGlobalVariable(int _nowViewLine, int _setExtern) {

            // Splits the current line into tokens kept in VariableGlobalLine and reads token 2.
            labelLine = activescriptLine[nowViewLine].Split(splitLinefeedr[0]);

            VariableGlobalLine = labelLine[0].Split(splitHalfSpace[0]);

            var ValueVarreplace = VariableGlobalLine[2].ToString();
        }


        /// <summary>
        /// define命令を登録する
        /// </summary>
        /// <returns>The define.</returns>
        /// <param name="_nowViewLine">Now view line.</param>
        void SetDefine(int _nowViewLine) {

            // Records a define line: token 1 is the name and token 2 is its replacement. A
            // repeated name overwrites the earlier value.
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedr[0]);

            variableLine = labelLine[0].Split(splitHalfSpace[0]);

            var define = variableLine[1];
            var definecontrol = variableLine[2];

            definescriptLine[define] = definecontrol;

        }

        /// <summary>
        /// マクロ名を控えておく辞書
        /// </summary>
        /// <param name="_nowViewLine"></param>
        void SetMacro(int _nowViewLine) {

            // Keeps the part before the first splitLinefeedn and splitLinefeedr characters, cuts
            // it at "(" and takes token 1 as the name. "\MACRO foo(a,b)" becomes [\MACRO, foo], so
            // foo maps to this line. A line with fewer than two tokens throws.
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);

            var cutString = "(";
            variableLine = labelLine[0].Split(cutString[0]);

            variableLine = variableLine[0].Split(splitHalfSpace[0]); // スペースで切ることで マクロ XXXや\MACRO XXXの場合でも切っても一つ目の返り値でマクロ名を取得できるため

            string macroviewname = string.Empty;

            macroviewname = variableLine[1];

            MacroDictionary[macroviewname] = _nowViewLine;

        }


        ///
        void CreateArray(int _nowViewLine, int _setVariable) {

            // Builds a fixed-size array from the last token. The array name is the first piece of
            // that token split at splitPreParenthesis[0].
            labelLine = activescriptLine[nowViewLine].Split(splitLinefeedr[0]);

            variableLine = labelLine[0].Split(splitHalfSpace[0]);

            string[] arrayValue = variableLine[variableLine.Length - 1].Split(splitPreParenthesis[0]);

            // The size is the text between the last "[" and the final character. For "G_a[3]", "["
            // is at index 3 and the length is 6, so only index 4 is read, giving "3".
            int arrayStart = variableLine[variableLine.Length - 1].LastIndexOf('[');

            char[] arrayResult = variableLine[variableLine.Length - 1].ToCharArray();

            string ArrayCount = string.Empty;

            //配列の最後まで調べて配列の中身の数を調べる
            for (int i = arrayStart + 1; variableLine[variableLine.Length - 1].Length - 1 > i; i++) {
                ArrayCount += arrayResult[i];
            }

            // Perman G_a[3]=["a","b","c"];
            // $Perman ["G_a[0]"] = "a"; ["G_a[1]"] = "b"; ["G_a[2]"] = "c"; 

            /// <summary>
            /// キー内に数値が格納されているかどうかを判断する
            /// </summary>
            if (int.TryParse(ArrayCount, out int arraySize)) {

                string varName = arrayValue[0];

                // A size of 3 adds keys name[0], name[1] and name[2], each set to "0". Keys that
                // already exist are left alone, so declaring again does not reset their values.
                for (int j = 0; j < arraySize; j++) {

                    string key = string.Empty + varName + "[" + j.ToString() + "]";

                    if (!AssociateNameNum.ContainsKey(key)) {
                        AssociateNameNum.Add(key, "0");  // 数値は格納されていないので文字列の０を格納する
                    }
                }

                // All elements of every array live in AssociateNameNum under their full keys.
                // AssociateNameKey only marks the array name as known, and is checked by
                // UpdateVariable. If the size does not parse, as with "G_a[]", nothing is
                // registered.
                if (!AssociateNameKey.ContainsKey(varName)) {

                    AssociateNameKey.Add(varName, AssociateNameNum); //連想配列をを格納
                }
            }
        }


        /// <summary>
        /// 変数内容更新処理
        /// </summary>
        /// <returns>The variable control.</returns>
        /// <param name="_nowViewLine">Now view line.</param>
        void SelectVariableControl(int _nowViewLine) {

            // Chooses the operation from one token of the line. Tokens such as [$a, +=, 1] have
            // fewer than four entries, so token 1 is the operator and token 2 is the right-hand
            // side. Longer lines use token 3 and set IFCheck.
            var IFCheck = false;
            string valueText;
            string tTreeLine = string.Empty;

            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedr[0]);

            variableLine = labelLine[0].Split(splitHalfSpace[0]);

            //IF文の中なので普通のループ処理に入れない 要素の数を判定する

            if (variableLine.Length < 4) {  //変数名 数値 となっているとき lengthは4のため
                IFCheck = false;
                valueText = variableLine[1];
                tTreeLine = variableLine[2];
            } else {
                IFCheck = true;
                valueText = variableLine[3];
            }

            // The order of checks matters, because Contains also matches compound operators. "+="
            // is handled here as "+", "&&" and "&=" are tested before "&", "||" and "|=" before
            // "|", and "^=" before "^". An operator that matches nothing does nothing.
            if (valueText.Contains("+")) {
                ValueControl(_nowViewLine, IFCheck, "+");
                return;
            }
            if (valueText.Contains("-")) {
                ValueControl(_nowViewLine, IFCheck, "-");
                return;
            }
            if (valueText.Contains("*")) {
                ValueControl(_nowViewLine, IFCheck, "*");
                return;
            }
            if (valueText.Contains("/")) {
                ValueControl(_nowViewLine, IFCheck, "/");
                return;
            }
            if (valueText.Contains("%")) {
                ValueControl(_nowViewLine, IFCheck, "%");   //余剰を求める
                return;
            }

            // An operator containing ":" passes the variable on as a string rather than a number.
            if (valueText.Contains(":")) {
                StringControl(_nowViewLine, IFCheck, ":");   //変数を文字列として渡す
                return;
            }

            if (valueText.Contains("~")) {
                BitControl(_nowViewLine, IFCheck, "~");
                return;
            }
            if (valueText.Contains("<<")) {
                BitControl(_nowViewLine, IFCheck, "<<");
                return;
            }
            if (valueText.Contains(">>")) {
                BitControl(_nowViewLine, IFCheck, ">>");
                return;
            }
            if (valueText.Contains("&&")) {
                BitControl(_nowViewLine, IFCheck, "&&");
                return;
            }
            if (valueText.Contains("&=")) {
                BitControl(_nowViewLine, IFCheck, "&=");
                return;
            }
            if (valueText.Contains("&")) {
                BitControl(_nowViewLine, IFCheck, "&");
                return;
            }
            if (valueText.Contains("||")) {
                BitControl(_nowViewLine, IFCheck, "||");
                return;
            }
            if (valueText.Contains("|=")) {
                BitControl(_nowViewLine, IFCheck, "|=");
                return;
            }
            if (valueText.Contains("|")) {
                BitControl(_nowViewLine, IFCheck, "|");
                return;
            }
            if (valueText.Contains("^=")) {
                BitControl(_nowViewLine, IFCheck, "^=");
                return;
            }
            if (valueText.Contains("^")) {
                BitControl(_nowViewLine, IFCheck, "^");
                return;
            }

            // Plain "=" comes last. [$a, =, ~$b] reaches this point because token 1 has no "~",
            // and the right-hand side then sends it to the bit-not operation.
            if (valueText.Contains("=")) { //＝のみのとき
                                           //=のあとの値が~のときビット制御が入る
                if (tTreeLine.Contains("~")) {

                    BitControl(_nowViewLine, IFCheck, "~");
                    return;
                }
                //変数代入
                UpdateVariable(_nowViewLine);

                // After $perman_opskip is assigned, a stored Perman value of "1" can switch the
                // opening-skip setting on. An already-set flag is never switched off here.
                if (variableLine[0].Contains("$perman_opskip")) {

                    var _allpermans = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllPermans();
                    if (_allpermans.ContainsKey("$perman_opskip")) {
                        var _perman = _allpermans["$perman_opskip"] == "1";
                        var flag = UserSaveData.UserConfig.opSkip.skipflag;
                        if (!flag) {
                            UserSaveData.UserConfig.opSkip.skipflag = _perman;
                        }
                    }
                }

                return;
            }
        }




        /// <summary>
        /// 変数更新 代入処理
        /// </summary>
        /// <param name="_nowViewLine"></param>
        void UpdateVariable(int _nowViewLine) {


            // Assigns token 2 to the variable named in token 0. The first dictionary that holds
            // the name wins, in this order: integer locals, string locals, Ingame, Perman, IF
            // integer locals, IF string locals, then bracketed array elements. A name found in
            // none of them is ignored.
            labelLine = activescriptLine[nowViewLine].Split(splitLinefeedr[0]);

            variableLine = labelLine[0].Split(splitHalfSpace[0]);

            var ValueVariable = variableLine[0].ToString();
            var ValueVarreplace = variableLine[2].ToString();

            //スペースを取り除く
            if (ValueVariable.Contains("\t")) {

                // Tabs and spaces are removed from the name and from the right-hand token used for
                // lookups. The stored values below still use the raw token variableLine[2].
                ValueVariable = ValueVariable.Replace("\t", string.Empty);
            }

            if (ValueVariable.Contains(" ")) {

                ValueVariable = ValueVariable.Replace(" ", string.Empty);
            }

            if (ValueVarreplace.Contains("\t")) {

                ValueVarreplace = ValueVarreplace.Replace("\t", string.Empty);
            }

            if (ValueVarreplace.Contains(" ")) {

                ValueVarreplace = ValueVarreplace.Replace(" ", string.Empty);
            }

            /// <summary>
            /// ローカル変数
            /// </summary>
            var _localValue = transNum(variableLine[2]);


            // 共有変数と通常の変数に分ける ローカル変数の場合
            if (VariableLocal.ContainsKey(ValueVariable)) {

                // Integer locals store transNum of the token, so a value that does not parse is
                // stored as 0.
                VariableLocal[ValueVariable] = _localValue;  // ローカル変数に値を更新

            }
            else if (VariableLocalreplace.ContainsKey(ValueVariable)) { // 変数内が数値じゃないとき値が入っているかどうか
                VariableLocalreplace[ValueVariable] = variableLine[2];    // strなどの値を入れる
            }

            // ゲーム変数Ingame変数
            else if (Ingames.ContainsKey(ValueVariable)) {

                //Ingame変数に値が入っていない場合（ゲーム変数とゲーム変数の演算の場合） 代入処理はゲーム変数に入っているかどうかでみるのではなく格納されているかどうかに対して
                if (!Ingames.ContainsKey(ValueVarreplace)) {

                    // If the right-hand side is not an Ingame name, the raw token is stored both
                    // locally and in GlobalManager.
                    Ingames[ValueVariable] = variableLine[2];

                    SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(ValueVariable, variableLine[2]);

                }

                else if (ValueVarreplace.Contains("$")) {

                    // If the right-hand side is a $-prefixed Ingame name, that variable's current
                    // value is copied into GlobalManager only.
                    SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(ValueVariable, Ingames[ValueVarreplace]);
                }

                else {
                    SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(ValueVariable, variableLine[2]);
                }
            }



            // 永続変数Perman変数の場合
            else if (Permans.ContainsKey(ValueVariable)) {

                // Perman values are kept locally and passed to GlobalManager as strings.
                Permans[ValueVariable] = variableLine[2];

                SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(ValueVariable, variableLine[2].ToString());
            }


            // IFの処理中のローカル変数の場合
            else if (VariableIFLocal.ContainsKey(ValueVariable)) {

                VariableIFLocal[ValueVariable] = _localValue;  // ローカル変数に値を更新
            }

            else if (VariableIFLocalreplace.ContainsKey(ValueVariable)) {// 変数内が数値じゃないとき値が入っているかどうか
                VariableIFLocalreplace[ValueVariable] = variableLine[2];    // strなどの値を入れる
            }

            //連想配列かどうかはその中に文字列が入っているかどうか

            //一次元連想配列更新
            else if (ValueVariable.Contains("]")) {
                // For an element such as "G_a[1]", the part before "[" ("G_a") decides whether it
                // belongs to an Ingame, Perman or declared array. The full element name is used as
                // the key.
                string cutArray = "[";
                string[] checkArray = ValueVariable.Split(cutArray[0]);

                string keyString = checkArray [0];


                if (Ingames.ContainsKey(keyString)) {
                    SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(ValueVariable, variableLine[2].ToString());
                }

                else if (Permans.ContainsKey(keyString)) {
                    SingletonMonoBehaviour<GlobalManager>.Instance.UpdatePerman(ValueVariable, variableLine[2].ToString());
                }

                else if (AssociateNameKey.ContainsKey(keyString)) {

                    //数値が再度入ることがあるので処理する
                    if (AssociateNameNum.ContainsKey(ValueVariable)) {
                        // An element that exists is overwritten; a new index is added, so an
                        // assignment can grow a declared array.
                        AssociateNameNum[ValueVariable] = variableLine[2].ToString();
                    }

                    else {

                        AssociateNameNum.Add(ValueVariable, variableLine[2].ToString());

                    }
                }
            }



        }

        /// <summary>
        /// int型(string)に受け取った場合string型引数をintに変換して渡す
        /// </summary>
        /// <returns>The num.</returns>
        /// <param name="_Value">Value.</param>
        int transNum(string _Value) {

            // Returns the parsed integer; "12" gives 12, and text that does not parse, such as
            // "abc", gives 0, since TryParse leaves num at 0.
            int num = 0;

            if (int.TryParse(_Value, out num)) {
                return num;
            }
            return num;
        }

        /// <summary>
        /// string型τint型(string)に受け取った場合string型引数をintに変換して渡す
        /// </summary>
        /// <returns></returns>
        /// <param name="_Word"></param>
        string transWord(string _Word) {

            // Returns the integer written in its normal form, so "007" gives "7". Text that does
            // not parse gives null rather than "0".
            int num = 0;

            if (int.TryParse(_Word, out num)) {
                return num.ToString();
            }
            return null;

        }
    }
}
