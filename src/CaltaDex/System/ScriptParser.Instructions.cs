/*
 * Runs a text-adventure script one command at a time and reads each spoken block of dialogue.
 * selectSCRinstruction takes the current line at nowViewLine and gets its command token, the text
 * before the first "(". It then runs two chains in turn: the first handles game orders, \GO,
 * \GOSUB and \RETURN; the second handles macro definitions, the named commands, \text, \ENDMACRO
 * and macro calls. Both chains share the line cursor nowViewLine, the \endtext block counter
 * currentLine, the GoSub record list and the macro return fields. For \text, TextWithStatus works
 * out the speaker's body and face images, gathers the lines up to "endtext", records read and
 * backlog state, plays any voice, shows the message and leaves nowViewLine on the endtext line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex.UI;
using CaltaDex.AdvSystem;
using TMPro;

namespace CaltaDex.System
{
    /// <summary>
    /// ここで行われるのはスクリプト構文解析
    /// ほとんどここに任せられるようにしている
    /// スクリプトは任意で読める
    /// Macroを解析してる感じもする 
    /// GoSubなども
    /// </summary>
    public partial class ScriptParser : MonoBehaviour
    {
        /// <summary>
        /// スクリプト行を話している時に使用する
        /// 最初のコマンドが使われている場所分け
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void selectSCRinstruction(int _nowViewLine)
        {
            
            // The line is read through the field nowViewLine. The _nowViewLine argument is used
            // only for the GOSUB return position, createLocalLabel and the macro return line. When
            // IfStartCheck is set, leading white space is removed before the token is split off.
            if (IfStartCheck)
            {
                //スクリプトを　改行　（スペース区切りのところだけ）を割り　配列を作る感じ
                labelLine = this.activescriptLine[nowViewLine].Split(splitLinefeedr[0]);
                // TrimStart with an empty array trims all leading white space, so an indented
                // command inside an if block still begins with its backslash.
                labelLine[0] = labelLine[0].TrimStart(new char[0]);
                variableLine = labelLine[0].Split(splitHalfSpace[0]);
                string vChar = "(";
                // Splitting on "(" puts the command in variableLine[0] and the arguments, still
                // ending in ")", in variableLine[1]. For example, \GO("x") gives \GO and "x"). A
                // line with no "(" yields a single element.
                variableLine = labelLine[0].Split(vChar[0]);
            }
            else
            {
                //スクリプトを　改行　（スペース区切りのところだけ）を割り　配列を作る感じ
                labelLine = this.activescriptLine[nowViewLine].Split(splitLinefeedr[0]);
                variableLine = labelLine[0].Split(splitHalfSpace[0]);
                string vChar = "(";
                variableLine = labelLine[0].Split(vChar[0]);
            }
            // Spaces and tabs are removed from the token so that exact comparisons such as ==
            // @"\GO" still match on indented lines or with a space before "(". This matters most
            // when IfStartCheck is off and nothing was trimmed.
            variableLine[0] = variableLine[0].Replace(" ", string.Empty);
            variableLine[0] = variableLine[0].Replace("\t", string.Empty);
            // This GoSub record list works as a stack: a global \GOSUB pushes onto it and \RETURN
            // pops its last entry.
            SetGoSubValue _setGoSub = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GoSubValue;
            // Game orders are checked first. A matching token skips the rest of this first chain,
            // but it still goes through the second chain that starts at \MACRO.
            if (ScriptGameOrder.Instance.CheckGameOrder(variableLine[0]))
            {
                // The whole raw line is passed on, not just the token, together with the
                // debug-jump flag.
                ScriptGameOrder.Instance.ScriptSetGameList(activescriptLine[nowViewLine], StatusManager.isDebugScriptJump);
                // A line containing \HOME drops a pending returnFlag, so the next \text block will
                // not restore the count saved by \RETURN.
                if (activescriptLine[nowViewLine].Contains(@"\HOME") && returnFlag == true)
                {
                    returnFlag = false;
                }
                if (ScriptGameOrder.Instance.JumpLabelFlag)
                {
                    // checkLabelMovementFlag marks this move as a jump, not a return, for
                    // GoAnotherSCR.
                    checkLabelMovementFlag = true;
                    string scriptname = ScriptGameOrder.Instance.JumpScriptName;
                    string labelName = ScriptGameOrder.Instance.JumpLabelName;
                    this.GoAnotherSCR(scriptname, labelName);
                }
            }
            else if (variableLine[0] == @"\GO" && isEndtext == false)
            {
                // The label name is the argument with ")" and double quotes removed, so \GO("x")
                // and \GO(x) both give x. \GO is ignored while isEndtext is set.
                string labelName = variableLine[1].Replace(")",string.Empty);
                if (labelName.Contains("\""))
                {
                    labelName = labelName.Replace("\"",string.Empty);
                }
                //次に飛ぶラベルが現在のファイルUIに存在しなかったら
                if (SingletonMonoBehaviour<GlobalManager>.Instance.CheckExistingLabel(labelName) == true)
                {
                    // Labels that GlobalManager knows are resolved to a stored path and loaded
                    // with GoAnotherSCR; any other name is looked up in the local Label table
                    // below.
                    string text = SingletonMonoBehaviour<GlobalManager>.Instance.returnGlobalLabel(labelName);
                    //ファイルラベルをGetして切り出したファイル名を取って渡す
                    string _fGetFile = Path.GetFileName(text);
                    checkLabelMovementFlag = true;
                    // Only a jump into a different file can be turned into the debug screen, and
                    // only in Debug game mode with debugModeFlag set. Every other global jump
                    // loads the file and label.
                    if (this.nowReadFileName != _fGetFile)
                    {
                        //デバックモードだったらフラグ入ってたらスキップ
                        if(StatusManager.gameMode == StatusManager.GameMode.Debug && debugModeFlag)
                        {
                            // On the debug exit, the block index is reset, the face panel is
                            // removed and the debug scene is opened with a black fade instead of
                            // following the jump.
                            this.nowCurrentNum = 0;
                            MessageWindowController messageWindow = AdventureController.GetMessageWindow();
                            messageWindow.FacePanelRemove();
                            SceneManager.Instance.SetScene(new DebugScreenSceneController(), SceneManager.FadeType.Black);
                        }
                        else
                        {
                            this.GoAnotherSCR(_fGetFile, labelName);
                        }
                    }
                    else
                    {
                        this.GoAnotherSCR(_fGetFile, labelName);
                    }
                }
                else
                {
                    // For a local jump, nextPoint walks from the \GO line towards the label, and
                    // tempCurrentLine carries the block count along the way.
                    int nextPoint = nowViewLine;
                    int tempCurrentLine = currentLine;
                    var _dicLabel = Label[labelName];
                    // The cursor moves to the label's line. In this method the line is then still
                    // advanced once more by the second chain, unless a macro named GO exists.
                    nowViewLine = _dicLabel;
                    //読み込んだキャラクター分のcountfileを取得する
                    var readingCounts = UserSaveData.ReadingLines.ReadingCountFile;
                    //１つ用意(ダミー)
                    var readingCount = UserSaveData.ReadingLines.ReadingCountFile[0];
                    //現在よんでいるスクリプト名と全部のスクリプトを比べて（配列）同じ時に
                    for (int i = 0; i < ScriptFileName.Length; i++)
                    {
                        // Script paths are compared by their last "/" segment, so they match the
                        // bare nowReadFileName.
                        var splitFile = ScriptFileName[i].Split(splitSlash[0]);

                        // If no name matches, readingCount stays the entry at index 0. If several
                        // match, the last one wins, and elementNum is set to that index.
                        if (nowReadFileName == splitFile[splitFile.Length - 1])
                        {
                            //elementNumにその時の配列のNoを渡してcurrentline数を出す
                            this.elementNum = i;
                            readingCount = readingCounts[i];
                        }
                    }
                    while (true)
                    {
                        //飛んだ先が飛ばした先じゃなくなるまで
                        if (nextPoint < Label[labelName])
                        {
                            //飛んだ先の行が\commandや改行だった場合は台詞読み込んでいるわけじゃないのでcurrentlineを増やす必要がない
                            //飛んだ先までの行の間に\でコマンドが出てきたり、\nで改行してきたりしたら台詞のcurrentline増やす必要がないから　それを調べて増やさないようにしている
                            if (activescriptLine[nextPoint].StartsWith(@"\endtext"))
                            {
                                //読んだ部分（Isreaing）までを読んでない部分（intなどはもともと２が入ってる）に変更する
                                if (readingCount.IsReading.Count > tempCurrentLine && readingCount.IsReading[tempCurrentLine] == 2)
                                {
                                    // Only an entry that exists and holds 2 is changed; any other
                                    // value is left as it is.
                                    readingCount.IsReading[tempCurrentLine] = 1;
                                }
                                tempCurrentLine++;
                            }
                            nextPoint++;
                        }
                        else
                        {
                            // The new block count is written to both currentLine and
                            // nowCurrentNum, so later \text blocks and read records continue from
                            // the jump target.
                            this.currentLine = tempCurrentLine;
                            nowCurrentNum = currentLine;
                            break;
                        }

                    }
                }
                if (IfStartCheck)
                {
                    // A \GO ends any open if-start state, so the next line is parsed without the
                    // if trimming.
                    IfStartCheck = false;
                }
            }
            else if (variableLine[0] == @"\GOSUB" && isEndtext == false)
            {
                //Localラベルのみ検索できる、ラベル名重複不可能
                createLocalLabel(_nowViewLine);
                // Unlike \GO, only ")" is removed from the label here, not quotes. Before this,
                // createLocalLabel is called with the line number passed to this method.
                string gosubLabelName = variableLine[1].Replace(")", string.Empty);
                // The if state is reset and returnFlag is cleared before the jump, so a previous
                // return cannot affect the subroutine's first block.
                resetIF();
                returnFlag = false;
                // A global label saves a return point and pushes a record before changing file. A
                // local label only moves the cursor.
                if (SingletonMonoBehaviour<GlobalManager>.Instance.CheckExistingLabel(gosubLabelName) == true)
                {
                    // The return line is this \GOSUB line itself. When \RETURN restores it, the
                    // second chain then moves the cursor one line on, unless a macro named RETURN
                    // exists.
                    returnURL = nowReadFileName; ;
                    returnNum = _nowViewLine;
                    string labelsName = SingletonMonoBehaviour<GlobalManager>.Instance.returnGlobalLabel(gosubLabelName);
                    RunGosub = true;
                    string chara = "/";
                    // Only the text after the last "/" is kept as the file name to load.
                    var arrayName = labelsName.Split(chara[0]);
                    labelsName = arrayName[arrayName.Length - 1];
                    //GoSub時におけるGOを飛んできたと判断する
                    checkLabelMovementFlag = true;
                    // The record saves the caller's currentLine before it is reset. \RETURN puts
                    // it back through ReturnCurrentLine.
                    _setGoSub.SetGoSub(gosubLabelName, returnURL, returnNum, labelsName, currentLine);
                    // Block counting starts over at 0 in the subroutine file, because the \endtext
                    // lines there are counted separately from the caller's.
                    currentLine = 0;
                    //値の格納など
                    GoAnotherSCR(labelsName, gosubLabelName);
                }
                else
                {
                    // The local path pushes no record onto the GoSub list. It only sets returnNum
                    // to the following line, sets returnURL, and moves to the label line.
                    var ss = Label[gosubLabelName];
                    returnNum = _nowViewLine + 1;
                    returnURL = nowReadFileName;
                    nowViewLine = ss;
                }

            }
            else if (variableLine[0] == @"\RETURN" && isEndtext == false && _setGoSub.GoSubValueList.Count != 0)
            {
                // \RETURN is handled only when the list has entries. It always uses the newest
                // record, so nested GOSUB calls unwind last-in, first-out.
                GoSubValue _setGoSubBack = _setGoSub.GoSubValueList[_setGoSub.GoSubValueList.Count - 1];
                // A NestNumber above 1 means an outer subroutine is still active, so RunGosub
                // stays true and returnNum keeps the return line. At the outermost level both are
                // cleared.
                if (_setGoSubBack.NestNumber > 1)
                {
                    returnURL = _setGoSubBack.NowFileName;
                    restartIf();
                    //飛んだわけではないのでfalse
                    checkLabelMovementFlag = false;
                    // GoAnotherSCR is given an empty label to reload the caller's file.
                    // nowViewLine is assigned after that load, so the saved return line is the one
                    // in force.
                    this.GoAnotherSCR(returnURL, string.Empty);
                    nowViewLine = _setGoSubBack.ReturnLine;
                    RunGosub = true;
                    returnNum = _setGoSubBack.ReturnLine;
                    ReturnCurrentLine = _setGoSubBack.NowCurrentLine;
                    // currentLine gets the caller's saved block count straight away. returnFlag,
                    // set below, makes the next \text block keep this value instead of recounting.
                    currentLine = ReturnCurrentLine;
                }
                else
                {
                    returnURL = _setGoSubBack.NowFileName;
                    restartIf();
                    //飛んだわけではないのでfalse
                    checkLabelMovementFlag = false;
                    this.GoAnotherSCR(returnURL, string.Empty);
                    nowViewLine = _setGoSubBack.ReturnLine;
                    //Gosubで戻ってきました
                    RunGosub = false;
                    returnNum = 0;
                    ReturnCurrentLine = _setGoSubBack.NowCurrentLine;
                    currentLine = ReturnCurrentLine;
                }
                // TextWithStatus reads returnFlag to restore ReturnCurrentLine and then clears it.
                returnFlag = true;
                // The record is popped only after its fields have been copied out.
                _setGoSub.GoSubValueList.RemoveAt(_setGoSub.GoSubValueList.Count - 1);
            }
            // \macroが行に入ったいた時アンド　テキストが始まっていなかったら
            if (variableLine[0].Contains(@"\MACRO") && isTexts == false)
            {
                // A \MACRO line sets default and passed values for the macro's parameters. It is
                // skipped while isTexts is set.
                string macroValueName;
                string macroValue;
                string splitComma = ",";
                //末尾の括弧を外して引数定義を区切る
                variableLine[1] = variableLine[1].Substring(0, variableLine[1].Length - 1);
                intoMacroDefine = variableLine[1].Split(splitComma[0]);
                string splitEqual = "=";
                //変数を記憶しているグローバル変数をマクロの中身で変更するため
                if (intoMacro.Length > 0)
                {
                    // Call arguments are applied only when checkMacroNumLineList has fewer than
                    // two entries. Each passed value overrides its definition, matched by
                    // position.
                    if (checkMacroNumLineList.Count < 2)
                    {
                        for (int i = 0; intoMacro.Length > i; i++)
                        {
                            // Splitting on "=" gives the parameter name and its default. The name
                            // has its spaces removed below; the default keeps its spaces on this
                            // path.
                            intoMacroDefineSet = intoMacroDefine[i].Split(splitEqual[0]);
                            if (intoMacroDefineSet[0].Contains(" "))
                            {
                                intoMacroDefineSet[0] = intoMacroDefineSet[0].Replace(" ", string.Empty);
                            }
                            macroValueName = intoMacroDefineSet[0];
                            //呼び出し側に値があればそれを、なければ定義側の値を使う
                            if (intoMacro[i] != string.Empty)
                            {
                                // For example, a definition of a\=1, b\=2 with a call of \name(5,)
                                // gives the arguments "5" and "" and sets a\=5 and b\=2.
                                macroValue = intoMacro[i];
                            }
                            else
                            {
                                // An empty call argument falls back to the default after "=". If
                                // there is no "=", the parameter name itself is used as the value.
                                macroValue = intoMacroDefineSet.Length > 1 ? intoMacroDefineSet[1] : intoMacroDefineSet[0];
                            }
                            // Each value is stored through GlobalManager.UpdateIngame under the
                            // parameter name.
                            SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(macroValueName, macroValue);
                        }
                    }
                }
                else
                {
                    // With no call arguments, only definitions that have an "=" are applied, with
                    // spaces removed from both name and value. An empty argument list sets
                    // nothing.
                    for (int i = 0; intoMacroDefine.Length > i; i++)
                    {
                        intoMacroDefineSet = intoMacroDefine[i].Split(splitEqual[0]);
                        if (intoMacroDefineSet[0].Contains(" "))
                        {
                            intoMacroDefineSet[0] = intoMacroDefineSet[0].Replace(" ", string.Empty);
                        }
                        if (intoMacroDefineSet.Length > 1 && intoMacroDefineSet[1].Contains(" "))
                        {
                            intoMacroDefineSet[1] = intoMacroDefineSet[1].Replace(" ", string.Empty);
                        }
                        if (variableLine[1] != string.Empty && intoMacroDefineSet.Length > 1)
                        {
                            macroValueName = intoMacroDefineSet[0];
                            macroValue = intoMacroDefineSet[1];
                            SingletonMonoBehaviour<GlobalManager>.Instance.UpdateIngame(macroValueName, macroValue);
                        }
                    }
                }
                // The \MACRO line is always passed over after its values are set.
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\WAIT_ACT"))
            {
                // \WAIT_ACT must be tested before \WAIT, because StartsWith would also match it.
                // The same prefix order holds for \MSGCLEAR and \MSGPOS before \MSG, \MENUEND
                // before \MENU, \NOTICEACT before \NOTICE, the \BGV_ forms before \BGV, and
                // \CGREGISTRATION before \CG.
                WaitSCR_ACT(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\WAIT"))
            {
                // \WAIT moves on at once only in auto or skip mode, or when a left click was
                // recorded before this call. The click flag is cleared at the end of this method
                // either way.
                WaitSCR(nowViewLine);
                if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto ||
                    StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip ||
                    LeftClickFlag == true)
                {
                    nowViewLine += 1;
                }
            }
            //コマンド系統
            else if (variableLine[0].StartsWith(@"\BGM_PLAY"))
            {
                BGM_Play(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\BGM_STOP"))
            {
                BGM_Stop(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\BGM_PAUSE"))
            {
                BGM_Pause(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\BGM_VOLUME"))
            {
                BGM_Volume(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\SE_PLAY"))
            {
                SE_Play(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\SE_STOP"))
            {
                SE_Stop(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\SE_VOLUME"))
            {
                SE_Volume(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\SE_WAIT"))
            {
                // SE_Wait is called before the mode check.
                SE_Wait(nowViewLine);
                // In normal reading the wait started here moves the line on when it ends; the
                // other modes move it on here, since that wait does not.
                if (StatusManager.messageTextMode != StatusManager.MessageTextMode.Normal)
                {
                    nowViewLine += 1;
                }
            }
            else if (variableLine[0].StartsWith(@"\SE_EFFECT"))
            {
                SE_Effect(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\ENV_PLAY"))
            {
                ENV_Play(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\ENV_STOP"))
            {
                ENV_Stop(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\ENV_VOLUME"))
            {
                ENV_Volume(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\ENV_EFFECT"))
            {
                ENV_Effect(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\ENV_AUTO"))
            {
                ENV_Auto(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\VO_PLAY"))
            {
                VO_Play(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\VO_STOP"))
            {
                VO_Stop(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\VO_VOLUME"))
            {
                VO_Volume(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\VO_WAIT"))
            {
                VO_Wait(nowViewLine);
                // In normal reading the wait started here moves the line on when it ends; the
                // other modes move it on here, since that wait does not.
                if (StatusManager.messageTextMode != StatusManager.MessageTextMode.Normal)
                {
                    nowViewLine += 1;
                }
            }
            else if (variableLine[0].StartsWith(@"\VO_EFFECT"))
            {
                VO_Effect(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\MSGCHG"))
            {
                // \MSGCHG is tested before \MSG so that it is not caught by the shorter prefix.
                MsgChg(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\MSGCLEAR"))
            {
                // In normal reading the wait that MsgClear starts moves the line on when it ends;
                // as with \WAIT, auto and skip modes move it on here, since that wait does not.
                MsgClear(nowViewLine);
                if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto ||
                    StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
                {
                    nowViewLine += 1;
                }
            }
            else if (variableLine[0].StartsWith(@"\MSGPOS"))
            {
                MsgPos(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\MSG"))
            {
                // \MSG does not move nowViewLine here; it calls WaitDisAnimation instead. \CLEAR,
                // \QUAKE, \ACTPLAY and a delayed \DISP do the same.
                Msg(nowViewLine);
                WaitDisAnimation();
            }
            else if (variableLine[0].StartsWith(@"\MENUEND"))
            {
                MenuEnd(nowViewLine);
                nowViewLine += 1;
                // The line is advanced first, and then the script is put into a menu wait. The
                // cursor therefore already points past \MENUEND while the wait is active.
                StatusManager.UserActionWait = WaitScriptController.UserActionWaitType.Menu;
                StatusManager.isScriptWait = true;
            }
            else if (variableLine[0].StartsWith(@"\MENU"))
            {
                Menu(nowViewLine);
                nowViewLine += 1;

            }
            else if (variableLine[0].StartsWith(@"\DIALOG"))
            {
                // The dialog wait state is set before Dialog runs, so the dialog opens while the
                // script is already waiting; only the dialog's buttons end it, not a click or skip
                // under the cancel type an earlier wait left.
                StatusManager.UserActionWait = WaitScriptController.UserActionWaitType.Dialog;
                StatusManager.isScriptWait = true;
                StatusManager.WaitCancelType = WaitScriptController.CancelType.None;
                Dialog(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\NOTICEACT"))
            {
                Noticeact(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\NOTICE"))
            {
                Notice(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\MOVIE"))
            {
                Movie(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\BGV_WAIT"))
            {
                BgvWait(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\BGV_STOP"))
            {
                BgvStop(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\BGV"))
            {
                Bgv(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\CGREGISTRATION"))
            {
                CgRegistration(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\CG"))
            {
                Cg(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\POS"))
            {
                Pos(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\DISP"))
            {
                Disp(nowViewLine);
                // dispDelayFlag is read after Disp runs: a delayed display calls WaitDisAnimation,
                // and any other display moves on one line.
                if (dispDelayFlag)
                {
                    WaitDisAnimation();
                }
                else
                {
                    nowViewLine += 1;
                }
            }
            else if (variableLine[0].StartsWith(@"\CLEAR"))
            {
                Clear(nowViewLine);
                WaitDisAnimation();
            }
            else if (variableLine[0].StartsWith(@"\QUAKE"))
            {
                Quake(nowViewLine);
                WaitDisAnimation();
            }
            else if (variableLine[0].StartsWith(@"\FILTER"))
            {
                Filter(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\FLASH"))
            {
                // \FLASH and \TRANS take no action here; the line is just passed over.
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\TRANS"))
            {
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\SYNCRO"))
            {
                // isScriptWait is read after Syncro, so only a wait that Syncro itself started
                // holds the line in normal mode.
                Syncro(nowViewLine);
                // In normal reading the wait that the quake targets start moves the line on when it
                // ends; the other targets and modes move it on here.
                if (!StatusManager.isScriptWait || StatusManager.messageTextMode != StatusManager.MessageTextMode.Normal)
                {
                    nowViewLine += 1;
                }
            }
            else if (variableLine[0].StartsWith(@"\MOVE"))
            {
                Move(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\ACTPLAY"))
            {
                ActPlay(nowViewLine);
                WaitDisAnimation();
            }
            else if (variableLine[0].StartsWith(@"\RPSET"))
            {
                RpSet(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\RPEND"))
            {
                RpEnd(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\JUMPTOTITLE"))
            {
                JumpToTitle(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\FUNC"))
            {
                Func(nowViewLine);
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\AUTOSAVE"))
            {
                // \AUTOSAVE only sets a flag. AutoSave runs when a later \text block reaches its
                // endtext.
                autoSaveFlag = true;
                nowViewLine += 1;
            }
            else if (variableLine[0].StartsWith(@"\TEXCLEAR"))
            {
                TexClear(nowViewLine);
                nowViewLine += 1;
            }
            //スクリプト系統
            else if (variableLine[0] == @"\text")
            {
                // \text must match exactly, in lowercase. TextWithStatus leaves nowViewLine on the
                // endtext line, and the +1 here moves past it.
                TextWithStatus(nowViewLine);
                nowViewLine += 1;
            }
            //マクロ終了コマンド
            else if (variableLine[0].Contains(@"\ENDMACRO") && startMacro == true)
            {
                //実行された命令列表示できたら一個消して
                checkMacroNumLineList.RemoveAt(checkMacroNumLineList.Count - 1);
                //マクロの二重解析によるクラッシュを防ぐためのデバック文
                doubleFastenCount -= 1;
                // \ENDMACRO is handled only while startMacro is set. By this point the innermost
                // entry has been removed and doubleFastenCount lowered. If outer entries remain,
                // control returns to the outer macro's recorded line.
                if (checkMacroNumLineList.Count != 0)
                {
                    //命令列表示を一つずつ減らし　それを行数として渡す
                    var num = checkMacroNumLineList[checkMacroNumLineList.Count - 1];
                    // The outer line is moved one step on unless it is itself an \ENDMACRO, so an
                    // outer \ENDMACRO is the next line run and ends that level as well.
                    if (activescriptLine[num].Contains(@"\ENDMACRO") == false)
                    {
                        checkMacroNumLineList[checkMacroNumLineList.Count - 1] += 1;
                    }
                    nowViewLine = checkMacroNumLineList[checkMacroNumLineList.Count - 1];
                    
                }
                // An empty list means the outermost macro has finished, so the caller's file is
                // reloaded and reading resumes at the line after the call.
                if(checkMacroNumLineList.Count == 0)
                {
                    macroFastenCheck = false;
                    GoAnotherSCR(returnMacroURL, string.Empty);
                    // returnMacroNum was set to the line after the calling command, so the call is
                    // not run again.
                    nowViewLine = returnMacroNum;
                    returnMacroNum = 0;
                    returnMacroURL = string.Empty;
                    startMacro = false;
                }
            }
            //マクロファイルを検索するコマンド   
            else if (variableLine[0].Contains(@"\"))
            {
                // Any other backslash token is treated as a possible macro call. With the
                // backslashes removed, the name is looked up in MacroDictionary; for example,
                // \name looks up name.
                string macroNameShoukyo = variableLine[0];
                macroNameShoukyo = macroNameShoukyo.Replace(@"\", string.Empty);
                if (MacroDictionary.ContainsKey(macroNameShoukyo))
                {
                    //マクロ開始領域の条件を得たので行をワープする
                    macroFastenCheck = true;
                    //Dictionaryの中身を使う為に消した後の言葉を入れておく
                    macroOrderName = variableLine[0].Replace(@"\",string.Empty);
                    //消す前の言葉をマクロファイルで呼び出してマクロファイルをReadする  
                    string macro = "macro.snr";
                    // startMacro lets the matching \ENDMACRO be handled.
                    startMacro = true;
                    // The return point is saved only when calling from outside macro.snr. A call
                    // made from inside a macro keeps the outermost caller's file and line.
                    if (nowReadFileName.Contains("macro.snr") == false)
                    {
                        returnMacroURL = nowReadFileName;
                        returnMacroNum = _nowViewLine + 1;
                    }
                    // Call arguments are read only when the line has "(". The final ")" is dropped
                    // and the rest is split on commas into intoMacro, which the macro's \MACRO
                    // line uses.
                    if (activescriptLine[nowViewLine].Contains("("))
                    {
                        string splitComma = ",";
                        variableLine[1] = variableLine[1].Substring(0, variableLine[1].Length - 1);
                        intoMacro = variableLine[1].Split(splitComma[0]);
                    }
                    // Loads macro.snr at the label with the macro's name.
                    GoAnotherSCR(macro, macroNameShoukyo);
                    //マクロ解析が終わって戻ってきたらcheckMacroNameDictionary.ValueのLabelにかかれた行数を格納する
                    if (macroFastenCheck)
                    {
                        // If macroFastenCheck is still set after the load, the cursor goes to the
                        // line stored for this macro in checkMacroNameDictionary. Otherwise it
                        // moves one line on.
                        nowViewLine = checkMacroNameDictionary[macroOrderName];
                    }
                    else
                    {
                        nowViewLine += 1;
                    }
                    
                }
                else
                {
                    // A backslash token that is not a known macro is passed over, as is any line
                    // with no backslash at all.
                    nowViewLine += 1;
                }

            }
            else
            {
                nowViewLine += 1;
            }
            // The click flag is cleared at the end of every call, whichever branch ran, so one
            // click can release only one \WAIT.
            if (LeftClickFlag == true)
            {
                //行が進んだらFlagを下す
                LeftClickFlag = false;
            }

        }

        /// <summary>
        /// 演出しながらの台詞表示
        /// </summary>
        /// <param name="_nowViewLine"></param>
        public void TextWithStatus(int _nowViewLine)
        {
            //行を改行
            labelLine = this.activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            //改行検出　改行したら配列になる
            labelLine = labelLine[0].Split(splitLinefeedr[0]);
            // TextWithStatus reads the optional (name, body, face, voice) arguments of a \text
            // line. It works out which body and face images to show, sets up the face panel, and
            // joins the following lines into one message up to the line containing "endtext". It
            // then records read, current-text and backlog state, handles the voice, pushes the
            // message, and moves nowViewLine to the endtext line.
            var kakkoStart = "(";
            var norkuso = ",";
            string charaName = string.Empty;
            string bodyimage = string.Empty;
            string faceimage = string.Empty;
            List<int> list_body = new List<int>();
            List<int> list_face = new List<int>();
            string charaName_Check = string.Empty;
            string voiceFile = string.Empty;
            // Without "(", the name, body, face and voice all stay empty, and the body is then
            // looked up from the on-screen images.
            if (labelLine[0].Contains("(") == true)
            {
                // All spaces are removed from the argument text before it is split on commas, so
                // names and file names keep no spaces.
                variableLine = labelLine[0].Split(kakkoStart[0]);
                variableLine[1] = variableLine[1].Replace(")", string.Empty);
                variableLine[1] = variableLine[1].Replace(" ", string.Empty);
                variableLine = variableLine[1].Split(norkuso[0]);
                int pramterNum = 1;
                pramterNum = variableLine.Length;
                // One to four arguments fill name, body, face and voice in that order. Five or
                // more leave all four empty.
                switch (pramterNum)
                {
                    case 1:
                        charaName = variableLine[0];
                        break;
                    case 2:
                        charaName = variableLine[0];
                        bodyimage = variableLine[1];
                        break;
                    case 3:
                        charaName = variableLine[0];
                        bodyimage = variableLine[1];
                        faceimage = variableLine[2];
                        break;
                    case 4:
                        charaName = variableLine[0];
                        bodyimage = variableLine[1];
                        faceimage = variableLine[2];
                        voiceFile = variableLine[3];
                        break;
                    default:
                        break;
                }

                // When a value contains a double quote, its first and last characters are dropped;
                // for example, "A" becomes A.
                if (charaName != string.Empty)
                {
                    if (charaName.Contains("\""))
                    {
                        charaName = charaName.Substring(1, charaName.Length - 2);
                    }
                }
                if (bodyimage != string.Empty)
                {
                    if (bodyimage.Contains("\""))
                    {
                        bodyimage = bodyimage.Substring(1, bodyimage.Length - 2);
                    }
                }
                if (faceimage != string.Empty)
                {
                    if(faceimage.Contains("\""))
                    {
                        faceimage = faceimage.Substring(1, faceimage.Length - 2);
                    }
                }
                else
                {
                    // With no face argument, the literal "デフォルト" is used as the face name.
                    faceimage = "デフォルト";
                    if (faceimage.Contains("\""))
                    {
                        faceimage = faceimage.Substring(1, faceimage.Length - 2);
                    }
                }
                if(voiceFile != string.Empty)
                {
                    if (voiceFile.Contains("\""))
                    {
                        // The voice's quotes are removed with TextConversion.DoubleQuotationRemove
                        // rather than by trimming characters.
                        voiceFile = TextConversion.DoubleQuotationRemove(voiceFile);
                    }
                }
            }

            // charaNumCh counts how many lines after the \text line have been read. The end of the
            // block is nowViewLine + charaNumCh.
            bool endFlagCheck = false;
            string txtLine = string.Empty;
            string messageText = string.Empty;
            int charaNumCh = 0;
            int checkCount = 0;
            int CheckCgNumber = 1;
            int charaName_CheckA = 0;
            bool IsCgCurrentValue = false;
            string hasCheck = string.Empty;
            var rpSet = GameManager.Instance.RootPathManager;
            // The face panel's file lists and faceCharaName are cleared for each block, so nothing
            // carries over from the previous speaker.
            this.facePanelBodyFileName.Clear();
            this.facePanelFaceFileName.Clear();
            faceCharaName = string.Empty;
            //もし引数部分のファイルネームに何もなかったら
            if (bodyimage == string.Empty)
            {
                //mainに現在いる立ち絵情報を入れる
                var mainCharaRootPath = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.CgCurrentValueList;
                //Dataベースから　キャラ名　と　立ち絵名前を持つものを入れる
                var loadAdvChara = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadCharaData;

                // With no body argument, the speaker's images come from what is on screen. A
                // LoadAvgchar entry with the same name must exist, and a LoadCharaData entry with
                // that name must have a stand_name equal to an on-screen CgName.
                var loadAvgChar = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadAvgchar;
                foreach (var _Avgchar in loadAvgChar)
                {
                   if(charaName == _Avgchar.name)
                    {
                        hasCheck = charaName;
                        // A stand_path of 0 means this speaker shows no images: body and face are
                        // emptied and the search stops.
                        if (_Avgchar.stand_path == 0)
                        {
                            bodyimage = string.Empty;
                            faceimage = string.Empty;
                            break;
                        }

                        // Every on-screen image is checked against every character record. Each
                        // match overwrites body and face, so the last match wins.
                        foreach (var _currentValue in mainCharaRootPath)
                        {
                            foreach (var _charaData in loadAdvChara)
                            {
                                //キャラ名がデータベースにあるなら
                                //データベースにある立ち絵名前と実際に画面上にある立ち絵名前が一緒なら
                                if (charaName == _charaData.name && _currentValue.CgName == _charaData.stand_name)
                                {
                                    bodyimage = _currentValue.CgName;
                                    faceimage = _currentValue.FaceName;
                                    IsCgCurrentValue = true;
                                }
                            }
                        }
                    }
                    else if(charaName_CheckA == loadAvgChar.Length-1 && IsCgCurrentValue == false)
                    {
                        // Reaching the last LoadAvgchar entry with no match so far empties body
                        // and face.
                        bodyimage = string.Empty;
                        faceimage = string.Empty;
                    }
                    charaName_CheckA++;
                }
              
                //全く関係ない名前が入っている場合は無効
                if (IsCgCurrentValue)
                {
                    // Face variants are found by trying keys made of name + body + a number from 1
                    // to 15. For example, name A and body B try A B1 to A B15 with no spaces. If
                    // only the keys for 2 and 5 exist, list_body gets their bodyFaceValue entries
                    // and list_face gets 2 and 5.
                    charaName_Check = charaName + bodyimage;
                    for (CheckCgNumber = 1; CheckCgNumber <= 15; CheckCgNumber++)
                    {
                        if (rpSet.BodySetRootPath.ContainsKey(charaName_Check + CheckCgNumber.ToString()))
                        {
                            list_body.Add(rpSet.BodySetRootPath[charaName_Check + CheckCgNumber.ToString()].bodyFaceValue);
                            list_face.Add(CheckCgNumber);
                        }
                    }
                }


                //もしCgCurrentVavlueの中身がなかったら
                if (!mainCharaRootPath.Any())
                {
                    // With nothing on screen, no images are shown, whatever the name matching
                    // found.
                    bodyimage = string.Empty;
                    faceimage = string.Empty;
                }
                //そうでなくてBodyがなかったら
                else if(IsCgCurrentValue == false)
                {
                    // Fallback when the database match failed: an on-screen entry whose CharaName
                    // is the speaker supplies body and face. Its face variants are gathered the
                    // same way, and if none exist, no images are used.
                    foreach (var _currentValue in mainCharaRootPath)
                    {
                        if (charaName == _currentValue.CharaName)
                        {
                            bodyimage = _currentValue.CgName;
                            faceimage = _currentValue.FaceName;
                            charaName = _currentValue.CharaName;
                            charaName_Check = charaName + bodyimage;
                            for (CheckCgNumber = 1; CheckCgNumber <= 15; CheckCgNumber++)
                            {
                                if (rpSet.BodySetRootPath.ContainsKey(charaName_Check + CheckCgNumber.ToString()))
                                {
                                    list_body.Add(rpSet.BodySetRootPath[charaName_Check + CheckCgNumber.ToString()].bodyFaceValue);
                                    list_face.Add(CheckCgNumber);
                                }
                            }
                            if(list_body.Count ==0)
                            {
                                bodyimage = string.Empty;
                                faceimage = string.Empty;
                            }
                        }
                        else if (checkCount == mainCharaRootPath.Count - 1 && bodyimage == string.Empty)
                        {
                            // Reaching the last on-screen entry with no body chosen leaves body
                            // and face empty.
                            bodyimage = string.Empty;
                            faceimage = string.Empty;
                        }
                        checkCount++;
                    }
                }
            }
            else
            {
                //Dataベースから　データを取ってきて
                CharaData[] loadAdvChara = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadCharaData;
                //キャラデータベースにあるボディファイルネームと一緒に来たら
                foreach (CharaData _charaData in loadAdvChara)
                {
                    // When a body is given, the first character record with that stand_name
                    // decides the key prefix. The key uses the record's name, not the name
                    // argument.
                    if (_charaData.stand_name == bodyimage)
                    {
                        charaName_Check = _charaData.name + bodyimage;
                        for (CheckCgNumber = 1; CheckCgNumber <= 15; CheckCgNumber++)
                        {
                            if (rpSet.BodySetRootPath.ContainsKey(charaName_Check + CheckCgNumber.ToString()))
                            {
                                list_body.Add(rpSet.BodySetRootPath[charaName_Check + CheckCgNumber.ToString()].bodyFaceValue);
                                list_face.Add(CheckCgNumber);
                            }
                        }
                        // A body with no face variant keys clears body, face and name, so the
                        // block is shown with no speaker images.
                        if (list_body.Count == 0)
                        {
                            bodyimage = string.Empty;
                            faceimage = string.Empty;
                            charaName = string.Empty;
                        }
                        break;
                    }
                    else if (checkCount == loadAdvChara.Length - 1)
                    {
                        // A body that matches no record by the last entry clears body, face and
                        // name too. An empty character table clears nothing.
                        bodyimage = string.Empty;
                        faceimage = string.Empty;
                        charaName = string.Empty;
                    }
                    checkCount++;
                }
            }
            //今のキャラ名　と　上げる立ち絵の警部の格納しておく前の人をMainになおす
            var _setTextCurrent = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.TextCurrentValue;
            // On the first block after onceFlag is cleared, currentLine is rebuilt by counting the
            // lines containing \endtext before nowViewLine. For example, three such lines above
            // give 3. Later blocks just add one each at the endtext.
            if (onceFlag == false)
            {
                oldReadFileName = nowReadFileName;
                //Onceをいじってやることで制御出来るように。
                //saveの時にも下を参照する
                this.currentLine = 0;
                int checkLine = 0;
                foreach (var text in activescriptLine)
                {
                    //今読んでいるスクリプト内にある/endtextが何個あったかを数えて格納してる
                    //飛んできた場合にとんだ
                    if (checkLine == nowViewLine)
                    {
                        break;
                    }
                    if (text.Contains(@"\endtext"))
                    {
                        this.currentLine++;
                    }
                    checkLine++;
                }
                //ここでスクリプトに/endTextが何個あったか数える時に、変数はcurrentまでしか数えないを利用し
                //現在なんファイルの何行目迄にendが何個あったか
            }
            onceFlag = true;
            // After a \RETURN, the caller's saved count replaces the recount above, and then the
            // saved value is cleared.
            if (returnFlag)
            {
                currentLine = ReturnCurrentLine;
                ReturnCurrentLine = 0;
                returnFlag = false;
            }
            //読み込んだキャラクター分のcountfileを取得する
            var readingCounts = UserSaveData.ReadingLines.ReadingCountFile;
            //１つ用意(ダミー)
            var readingCount = UserSaveData.ReadingLines.ReadingCountFile[0];
            //現在よんでいるスクリプト名と全部のスクリプトを比べて（配列）同じ時に
            for (int i = 0; i < ScriptFileName.Length; i++)
            {
                // elementNum is set to the index of the current file in ScriptFileName, found by
                // matching the last "/" segment as in \GO.
                var splitFile = ScriptFileName[i].Split(splitSlash[0]);

                if (nowReadFileName == splitFile[splitFile.Length - 1])
                {
                    //elementNumにその時の配列のNoを渡してcurrentline数を出す
                    this.elementNum = i;
                    readingCount = readingCounts[i];
                }
            }

            // The face variant lists are passed only when name, body and face are all set. A name
            // with no images, or any other mix, gets null lists.
            if (charaName != string.Empty && bodyimage == string.Empty && faceimage == string.Empty)
            {
                SetFacePanel(bodyimage,faceimage,charaName,charaName_Check,null,null);
            }
            else if (bodyimage != string.Empty && faceimage != string.Empty && charaName != string.Empty)
            {
                SetFacePanel(bodyimage, faceimage, charaName, charaName_Check, list_body, list_face);
            }
            else
            {
                SetFacePanel(bodyimage, faceimage, charaName, charaName_Check, null, null);
            }
            //１回の中でendtextが来るまで行数を足していく
            while(endFlagCheck == false)
            {
                // Reads the lines after the \text line one at a time. Each is cut at its first
                // line-break character before it is checked or added.
                charaNumCh++;
                //次の行
                txtLine = this.activescriptLine[nowViewLine + charaNumCh];
                // oldReadLine keeps the first line of the block, which decides how the whole block
                // is indented. It is cleared again once the block is done.
                if (oldReadLine == string.Empty)
                {
                    oldReadLine = txtLine;
                }
                    //行を改行
                    labelLine = txtLine.Split(splitLinefeedn[0]);
                    //改行検出　改行したら配列になる
                    labelLine = labelLine[0].Split(splitLinefeedr[0]);
                    txtLine = labelLine[0];
                    //一行ずつに分けながら選んだスクリプトの改行と改行の間に　endtextが来たら
                    if (txtLine.Contains("endtext"))
                    {
                        //Setメソッドの取得わり
                        SetReadTextFile _setReadTextFile = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ReadTextFile;
                        // The read record gets the block's index before the increment, while the
                        // current-text record gets the index after it. For example, with
                        // currentLine 2 the read record is 2, nowCurrentNum is 2, and
                        // SetTextCurrent gets 3.
                        SetBackLogData _backLogData = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.BackLogData;
                        //既読スキップのため格納
                        //読みきった部分（endtextから他にendが何個あったかcurrentLineで現在どこまで読んでるか足して出した値）
                        //ファイル名を保存
                        _setReadTextFile.SetReadText(nowReadFileName,currentLine);
                        nowCurrentNum = currentLine;
                        currentLine = currentLine + 1;
                        // When the speaker was found in LoadAvgchar, that name is used for the
                        // current-text and backlog records.
                        if(hasCheck != string.Empty)
                        {
                            charaName = hasCheck;
                        }
                        // The current-text and backlog records are written only when the endtext
                        // line is reached, using the fully joined message.
                        _setTextCurrent.SetTextCurrent(currentLine,nowReadFileName,messageText,charaName,faceimage,bodyimage);
                        _backLogData.SetBackLog(messageText,charaName,voiceFile,nowReadFileName);
                        endFlagCheck = true;
                    }
                    else
                    {
                        //endrextまでの台詞を代入する
                        //１回目から、１行目から整理してってる　スクリプト部分
                        //ここでテキストの部分を入れていく
                        if (oldReadLine.StartsWith("「") || oldReadLine.StartsWith("（"))
                        {
                            // In a block that opens with 「 or （, a line without a closing 」 or ）
                            // is followed by "\n" and a full-width space, so the next line is
                            // indented under the opening bracket. Other blocks just join lines
                            // with "\n".
                            if (txtLine.Contains("」") || txtLine.Contains("）"))
                            {
                                messageText = messageText + txtLine + "\n";
                            }
                            else
                            {
                                messageText = messageText + txtLine + "\n" + "　";
                            }
                        }
                        else
                        {
                            messageText = messageText + txtLine + "\n";
                        }
                    }

            }
            if (oldReadLine.StartsWith("「") || oldReadLine.StartsWith("（"))
            {
                if (messageText.EndsWith("）" + "\n" + "　") == false && messageText.EndsWith("」" + "\n" + "　") == false)
                {
                    messageText = messageText.Substring(0,messageText.Length - 1);
                }
                else
                {
                    messageText = messageText.Substring(0, messageText.Length - 1);
                }
            }
            else
            {
                messageText = messageText.Substring(0, messageText.Length - 1);
            }
            // Clearing oldReadLine lets the next block pick its own first line.
            oldReadLine = string.Empty;
            // An autosave requested earlier by \AUTOSAVE runs here, once this block is complete.
            if(autoSaveFlag && txtLine.Contains("endtext"))
            {
                AutoSave(nowViewLine);
            }
            // A voice is played only outside skip mode. With click-stop set, a non-channel voice
            // that is still playing is stopped first so the two voices do not overlap.
            if (voiceFile != string.Empty && StatusManager.messageTextMode !=
                StatusManager.MessageTextMode.Skip)
            {
                if (AudioManager.Instance.PlayNonChannelVoiceFlag && UserSaveData.UserConfig.Sound.isClickStop)
                {
                    //ループボイスならＳｔｏｐ
                    AudioManager.Instance.StopVoice_NonChannel();
                }
                // A voice that is muted is not set up or played, but the earlier stop still
                // applies.
                if (!AudioManager.Instance.ScriptVoiceMuteCheck(voiceFile))
                {
                    //ボイスChange
                    VoiceEffectValue _setVoiceEffect = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.VoiceEffectValue.VoiceEffectValue;
                    // The voice mixer is changed only for an effect type that is set, is not
                    // "NONE", and differs from the current mixer name.
                    if (_setVoiceEffect.EffectType != string.Empty && _setVoiceEffect.EffectType != "NONE" && _setVoiceEffect.EffectType != null)
                    {
                        if (AudioManager.Instance.VoiceMixerName != _setVoiceEffect.EffectType)
                        {
                            //現在使われてるミキサーとスクリプトからもらった名前が違ったら
                            AudioManager.Instance.SetMixerVoice(_setVoiceEffect.EffectType);
                        }
                    }
                    AudioManager.Instance.VoiceSetUp_NonChannel(voiceFile);
                    AudioManager.Instance.PlayVoice_NonChannel();
                }
            }
            else if (voiceFile == string.Empty && UserSaveData.UserConfig.Sound.isClickStop)
            {
                // A block with no voice stops the previous voice only when click-stop is on.
                if (AudioManager.Instance.PlayNonChannelVoiceFlag)
                {
                    //ループボイスならＳｔｏｐ
                    AudioManager.Instance.StopVoice_NonChannel();
                }
            }
            //スキップ中だったら
            else if (StatusManager.messageTextMode ==
                StatusManager.MessageTextMode.Skip)
            {
                // In skip mode a voice still playing is stopped, so skipped blocks leave no voice
                // playing.
                if (AudioManager.Instance.PlayNonChannelVoiceFlag)
                {
                    AudioManager.Instance.StopVoice_NonChannel();
                }
            }
            // The message is pushed after the face panel and the voice are set. nowViewLine is
            // then left on the endtext line, and the caller moves one line past it.
            PushMessage(messageText, charaName, bodyimage, faceimage, voiceFile);
            //_nowviewLineに足していって最後にキャッシュした変数に格納してendtextの行行き
            nowViewLine = nowViewLine + charaNumCh;
        }

        /// <summary>
        /// キャラクターの名前とボイスを代入するメソッド
        /// </summary>
        /// <param name="_name"></param>
        /// <param name="_body"></param>
        /// <param name="_face"></param>
        /// <param name="_voice"></param>
        private void SetNameAndVoice(string _name, string _body, string _face, string _voice)
        {
            // An empty name leaves both the name display and the voice unchanged. Body and face
            // are not used here.
            if (_name != string.Empty)
            {
                PushName(_name);
                LoadVoice(_voice);
            }
        }

        /// <summary>
        /// TextにPushしてあげるだけ
        /// </summary>
        /// <param name="_name"></param>
        private void PushName(string _name)
        {
            //ここで名前表示をだす
            nameViewArea.GetComponent<Text>().text = _name.ToString();
        }

        /// <summary>
        /// ０を含めて表示してくれるやつ
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private string SetZero(int index)
        {
            string _stringIndex = string.Empty;
            // Values below 10 get a leading "0", so 7 gives "07" and 12 gives "12". Values of 100
            // or more come back unpadded.
            if (index < 10)
            {
                _stringIndex = "0" + index.ToString();
            }
            else
            {
                _stringIndex = index.ToString();
            }
            return _stringIndex;
        }
    }
}
