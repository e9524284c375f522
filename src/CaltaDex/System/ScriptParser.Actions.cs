/*
 * Runs several scenario-script commands for the parser. Each command reads the current line from
 * activescriptLine and cuts it at the first line break. Most commands then split the text inside
 * the parentheses into the shared variableLine array before acting. Move only queues a position
 * change in the command manager; ActPlay later plays the whole queue through the graphic wrapper,
 * stores the new positions, decides whether to wait and empties the queue. WaitDisAnimation starts
 * a coroutine that holds the script's status flags in a waiting state until a transition ends or
 * delayTime passes, then advances nowViewLine and issues the next order. AnimationComplete is the
 * fast-forward path: it finishes tweens, stops that coroutine and advances the same way, while
 * RpEnd and JumpToTitle reset text, sound, graphics, menu and dialog state before ending replay
 * mode or going to the title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex.System
{
    /// <summary>
    /// シナリオのテキストファイルを解析する。
    /// シナリオ上のテキスト表示やディレイ、イベント時の処理
    /// </summary>
    public partial class ScriptParser : MonoBehaviour
    {
        /// <summary>
        /// 指定した座標に移動させる
        /// </summary>
        /// <param name="_nowViewLine"></param>
        void Move(int _nowViewLine)
        {
            // 分ける
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            // Splitting on the first character of splitLinefeedn and then of splitLinefeedr leaves
            // labelLine[0] holding the command text up to the first line break of either kind.
            labelLine = labelLine[0].Split(splitLinefeedr[0]);
            string variableStart = "(";
            string variableEnd = ")";
            string variableSeparate = ",";
            //Macroをやる

            if (labelLine[0].Contains(variableStart))
            {
                // The text between the parentheses becomes the argument list. For X(a,b,c), the
                // split on "(" gives "X" and "a,b,c)", the ")" is removed and the rest is split on
                // ",", giving a, b and c. variableLine is a shared field, so a line without "("
                // leaves it as the previous command set it.
                variableLine = labelLine[0].Split(variableStart[0]);
                variableLine[1] = variableLine[1].Replace(variableEnd, string.Empty);
                variableLine = variableLine[1].Split(variableSeparate[0]);
            }

            // These defaults are what gets registered when the target name matches none of the
            // cases further down.
            DrawPriority.ScreenType targetScreen = DrawPriority.ScreenType.PosAll;
            DrawPriority.SpType targetSpType = DrawPriority.SpType.SpNon;
            string targetName = string.Empty;
            int xPos = 0;
            int yPos = 0;
            // アニメーション時間
            int moveTime = 0;
            string easingType = string.Empty;
            int variableLength = 0;
            // The count is taken before SubstitutionVariable runs; that method only replaces
            // elements in place, so the count stays the same.
            variableLength = variableLine.Length;
            int tryintToInt = 0;

            // Arguments that name stored in-game variables are swapped for their values here,
            // before any of them is parsed as a number.
            SubstitutionVariable();

            // Only exactly five arguments (target, x, y, time, easing) are read. Any other count
            // skips this block, leaving the name and easing empty and the numbers at 0.
            if (variableLength == 5)
            {

                if (variableLine[0] != string.Empty)
                {
                    targetName = variableLine[0];
                }
                else
                {
                    // An empty first argument falls back to the name PosSp.
                    targetName = DrawPriority.ScreenType.PosSp.ToString();
                }
                // A coordinate that is not an integer becomes 0, so the move is still registered
                // with that axis at 0; y below follows the same rule.
                if (int.TryParse(variableLine[1], out tryintToInt))
                {
                    xPos = int.Parse(variableLine[1]);
                }
                else
                {
                    xPos = 0;
                }
                if (int.TryParse(variableLine[2], out tryintToInt))
                {
                    yPos = int.Parse(variableLine[2]);
                }
                else
                {
                    yPos = 0;
                }
                // Time is in milliseconds, since ActPlay divides it by 1000 for the wait. A
                // non-integer falls back to 100, which is 0.1 s.
                if (int.TryParse(variableLine[3], out tryintToInt))
                {
                    moveTime = int.Parse(variableLine[3]);
                }
                else
                {
                    moveTime = 100;
                }
                // An empty easing name becomes LINEAR; other names are passed on unchecked.
                if (variableLine[4] != string.Empty)
                {
                    easingType = variableLine[4];
                }
                else
                {
                    easingType = "LINEAR";
                }
            }

            // Quotes are stripped after the defaults are chosen, so a quoted argument such as
            // "PosBg" compares equal to the plain names used below.
            targetName = TextConversion.DoubleQuotationRemove(targetName);
            easingType = TextConversion.DoubleQuotationRemove(easingType);

            var _commandManager = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
            // A target joined with "|" registers one move per part, and every part gets the same
            // x, y, time and easing. Only parts starting with "Sp" are used; Pos names in the list
            // are skipped.
            if (targetName.Contains("|"))
            {
                string[] targetScreens = null;
                string variableOr = "|";
                targetScreens = targetName.Split(variableOr[0]);
                for (int i = 0; i < targetScreens.Length; i++)
                {
                    if (!targetScreens[i].StartsWith("Sp")) continue;
                    targetScreen = DrawPriority.ScreenType.PosSp;
                    // Enum.Parse is case-sensitive and throws ArgumentException when the part is
                    // not an SpType member name.
                    targetSpType = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType), targetScreens[i]);
                    _commandManager.MoveParamValue.RegisterMoveValue(
                        targetScreen.ToString(),
                        targetSpType.ToString(),
                        xPos,
                        yPos,
                        moveTime,
                        easingType
                    );
                }
                // Returning keeps the single registration at the end from adding one more entry
                // for the joined name.
                return;
            }
            else if (targetName.StartsWith("Sp"))
            {
                // A single Sp name selects that sprite layer; the switch below then matches none
                // of its cases and PosSp is kept.
                targetScreen = DrawPriority.ScreenType.PosSp;
                targetSpType = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType), targetName);
            }
            // Plain screen names leave targetSpType at SpNon, and an unrecognised name keeps the
            // PosAll default.
            switch (targetName)
            {
                case "PosAll":
                    targetScreen = DrawPriority.ScreenType.PosAll;
                    break;
                case "PosBg":
                    targetScreen = DrawPriority.ScreenType.PosBg;
                    break;
                case "PosSp":
                    targetScreen = DrawPriority.ScreenType.PosSp;
                    break;
            }

            // Nothing moves yet: the values wait in MoveParamValue until ActPlay plays the whole
            // queue in registration order.
            _commandManager.MoveParamValue.RegisterMoveValue(
                targetScreen.ToString(),
                targetSpType.ToString(),
                xPos,
                yPos,
                moveTime,
                easingType
            );
        }

        /// <summary>
        /// 絵を動かす演出を再生する
        /// </summary>
        /// <param name="_nowViewLine"></param>
        void ActPlay(int _nowViewLine)
        {
            // 分ける
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);
            string variableStart = "(";
            string variableEnd = ")";
            string variableSeparate = ",";
            //Macroをやる
            variableLine = labelLine[0].Split(variableStart[0]);
            // Unlike the other commands, the arguments are not split on commas, so for X(1)
            // variableLine[1] becomes the whole text "1". With no "(" the array has one element,
            // and the Length checks skip it.
            if (variableLine.Length > 1)
                variableLine[1] = variableLine[1].Replace(variableEnd, string.Empty);

            DrawPriority.ScreenType screenType = DrawPriority.ScreenType.PosAll;
            DrawPriority.SpType spType = DrawPriority.SpType.SpNon;

            int xPos = 0;
            int yPos = 0;
            int moveTime = 0;
            // This local shadows the nowViewLine field and only receives the parsed argument, so
            // ActPlay never changes the field.
            int nowViewLine = _nowViewLine;
            string easingType = string.Empty;
            // The wait after the moves is on only when the argument is the integer 1; 0, other
            // numbers, text or a missing argument turn it off.
            if (variableLine.Length > 1 && int.TryParse(variableLine[1], out nowViewLine))
            {
                if (nowViewLine == 1)
                {
                    actPlayDelayFlag = true;
                }
                else
                {
                    actPlayDelayFlag = false;
                }
            }
            else
            {
                actPlayDelayFlag = false;
            }

            // カットスキップならオートフラグを解除
            if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Auto)
            {
                // The message mode overrides the argument: Auto always waits and also sets
                // scriptDelayFlag, while Skip never waits.
                actPlayDelayFlag = true;
                scriptDelayFlag = true;
            }
            else if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
            {
                actPlayDelayFlag = false;
            }

            var _commandManager = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;

            // MoveParamValue is kept here so the queue can be emptied after every entry has
            // played. The next Move calls then start a new batch, and an ActPlay with an empty
            // queue only sets the flags and leaves delayTime at 0.
            var setMoveParamValue = _commandManager.MoveParamValue;
            var setCgcurrentValue = _commandManager.CgCurrentValue;

            // Filled by the Move calls made since the queue was last emptied.
            var moveValueList = _commandManager.MoveParamValue.MoveValueList;
            var cgCurrentValueList = _commandManager.CgCurrentValue.CgCurrentValueList;

            // ACTPLAY内で一個ずつ処理
            delayTime = 0f;
            // Because delayTime was reset just above, only the moves in this batch decide the wait
            // that WaitDisAnimation later uses.
            for (int i = 0; i < moveValueList.Count; i++)
            {
                xPos = moveValueList[i].XPos;
                yPos = moveValueList[i].YPos;
                moveTime = moveValueList[i].MoveTime;
                easingType = moveValueList[i].EasingType;

                // komaを構成する要素
                if (moveValueList[i].SpType != DrawPriority.SpType.SpNon.ToString())
                {
                    // A named sprite layer is parsed back from its stored string. Entries stored
                    // with SpNon, such as plain screen targets, are played with PosSp and SpNon.
                    screenType = DrawPriority.ScreenType.PosSp;
                    spType = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType), moveValueList[i].SpType);
                }
                else
                {
                    screenType = DrawPriority.ScreenType.PosSp;
                    spType = DrawPriority.SpType.SpNon;
                }

                //set_positionの絶対座標 + move_positionの相対座標 をactplay後のset_positionにする。      
                setCgcurrentValue.SetCGPosRelative(screenType.ToString(), spType.ToString(), xPos, yPos);

                // \CUTSKIPをしている時はmoveTimeを0にする
                if (StatusManager.messageTextMode == StatusManager.MessageTextMode.Skip)
                {
                    moveTime = 0;
                }
                GameManager.Instance.WrapperManager.GraphicWrapper.SetMove(screenType, spType, xPos, yPos, moveTime, easingType);
                // The wait lasts the longest move.
                if (actPlayDelayFlag)
                {
                    // Example: moves of 300 ms and 1200 ms leave delayTime at 1.2 s. When the flag
                    // is off, delayTime stays 0.
                    delayTime = Mathf.Max(delayTime, moveTime / 1000f);
                }

                // 現在の座標と動きが終わる座標を足す
                var setMove = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetCgPositionValue;
                // The relative offset becomes the new absolute position: a stored (100, 50) plus a
                // move of (10, -5) stores (110, 45). The stored value is looked up by SpType name
                // only and is read before SetCgPosition overwrites it.
                xPos += setMove.GetCgPositionValue(spType.ToString()).PosXValue;
                yPos += setMove.GetCgPositionValue(spType.ToString()).PosYValue;
                // \ACTPLAYで動いた後、現在座標を更新する。
                setMove.SetCgPosition(
                    screenType.ToString(),
                    spType.ToString(),
                    xPos,
                    yPos
                );
            }

            // 移動の値を削除
            setMoveParamValue.RemoveMoveValue();
        }

        /// <summary>
        /// ユーザー変数があるなら、置換する
        /// </summary>
        private void SubstitutionVariable()
        {
            // Maps in-game variable names to their stored string values.
            Dictionary<string, string> saveList = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            // Nothing is replaced unless checkMacroNumLineList has entries; otherwise the
            // arguments stay as written.
            if (checkMacroNumLineList.Count > 0)
            {
                for (int i = 0; i < variableLine.Length; i++)
                {
                    string variableEquals = "=";
                    // For an argument like "name = 5", only the part before "=" is kept, with
                    // splitHalfSpace removed, and the value after "=" is dropped.
                    if (variableLine[i].Contains(variableEquals))
                    {
                        string[] argument = variableLine[i].Split(variableEquals[0]);
                        argument[0] = argument[0].Replace(splitHalfSpace, string.Empty);
                        variableLine[i] = argument[0];
                    }
                    // An argument that exactly matches a stored name is replaced by the stored
                    // value with splitHalfSpace removed. Other arguments, including plain numbers,
                    // are left as they are.
                    if (saveList.ContainsKey(variableLine[i]))
                    {
                        string to = saveList[variableLine[i]];
                        to = to.Replace(splitHalfSpace, string.Empty);
                        variableLine[i] = to;
                    }
                    else
                    {
                        string testest = variableLine[i];
                    }
                }
            }
        }

        /// <summary>
        /// プレイ中の表示方法がReplayModeかどうか
        /// </summary>
        public static bool GetReplayMode()
        {
            // Being static, this can be called from code that has no ScriptParser instance, such
            // as FunctionHandling; it only forwards to the replay-mode wrapper.
            var getflag = GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode();
            return getflag;
        }

        /// <summary>
        /// ReplayModeを開始する
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void RpSet(int _nowViewLine)
        {
            // 分ける
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);
            string variableStart = "(";
            string variableEnd = ")";
            string variableSeparate = ",";
            //Macroをやる
            if (labelLine[0].Contains(variableStart))
            {
                variableLine = labelLine[0].Split(variableStart[0]);
                variableLine[1] = variableLine[1].Replace(variableEnd, string.Empty);
                variableLine = variableLine[1].Split(variableSeparate[0]);
            }
            string readingIdString = string.Empty;
            int variableLength = 0;
            variableLength = variableLine.Length;
            // Only a single non-empty argument is taken as the reading ID; no argument or several
            // arguments leave it empty.
            if (variableLength == 1)
            {
                if (variableLine[0] != string.Empty)
                {
                    readingIdString = variableLine[0];
                }
            }
            // The ID is expected in quotes, so "\"abc\"" becomes abc. An argument shorter than two
            // characters makes Substring throw ArgumentOutOfRangeException.
            if (readingIdString != string.Empty)
            {
                // 先頭の一文字と末尾の一文字を切り取る
                readingIdString = readingIdString.Substring(1, readingIdString.Length - 2);
            }

            var _commandManager = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
            // The same ID, which may be empty, is first recorded for the gallery and then passed
            // to the replay wrapper.
            _commandManager.GalleryEventReading.SetReadingId(readingIdString);

            // ReplayModeをセット
            GameManager.Instance.WrapperManager.ReplayModeWrapper.ReplaySet(readingIdString);
        }

        /// <summary>
        /// ReplayModeを終了する
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void RpEnd(int _nowViewLine)
        {
            // 分ける
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);
            string variableStart = "(";
            string variableEnd = ")";
            string variableSeparate = ",";
            //Macroをやる
            if (labelLine[0].Contains(variableStart))
            {
                variableLine = labelLine[0].Split(variableStart[0]);
                variableLine[1] = variableLine[1].Replace(variableEnd, string.Empty);
                variableLine = variableLine[1].Split(variableSeparate[0]);
            }
            //コマンド引数
            int variableLength = 0;
            variableLength = variableLine.Length;

            // テキストビュー一時メッセージをクリア
            messageViewText = string.Empty;

            // 顔画像の名前を削除
            MessageWindowController messageWindow = AdventureController.GetMessageWindow();
            messageWindow.FacePanelRemove();

            // 全てのサウンドを停止する
            SingletonMonoBehaviour<AudioManager>.Instance.AllStopSound(false);
            // Any Auto or Skip mode left from the replayed scene is switched back to Normal.
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;

            // \Cutで画面上離れている場合があるので、一時的に離れているやつを制御する
            GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
            // Any choice menu is removed and an open dialog is closed. DialogClose is called only
            // when GetDialogClose reports the dialog is not already closed.
            GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
            if (!GameManager.Instance.WrapperManager.DialogWrapper.GetDialogClose())
            {
                GameManager.Instance.WrapperManager.DialogWrapper.DialogClose();
            }

            // ReplayModeを終了
            GameManager.Instance.WrapperManager.ReplayModeWrapper.ReplayEnd();
        }

        /// <summary>
        /// タイトルに戻る
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void JumpToTitle(int _nowViewLine)
        {
            // 分ける
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);
            string variableStart = "(";
            string variableEnd = ")";
            string variableSeparate = ",";
            //Macroをやる
            if (labelLine[0].Contains(variableStart))
            {
                variableLine = labelLine[0].Split(variableStart[0]);
                variableLine[1] = variableLine[1].Replace(variableEnd, string.Empty);
                variableLine = variableLine[1].Split(variableSeparate[0]);
            }
            //コマンド引数
            int variableLength = 0;
            variableLength = variableLine.Length;

            // テキストビュー一時メッセージをクリア
            messageViewText = string.Empty;

            // 顔画像の名前を削除
            MessageWindowController messageWindow = AdventureController.GetMessageWindow();
            messageWindow.FacePanelRemove();

            // 全てのサウンドを停止する
            SingletonMonoBehaviour<AudioManager>.Instance.AllStopSound(false);
            // The teardown here matches RpEnd step for step and only the final call differs, so
            // keep the two in step when changing either.
            StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;

            // \Cutで画面上離れている場合があるので、一時的に離れているやつを制御する
            GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
            GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
            if (!GameManager.Instance.WrapperManager.DialogWrapper.GetDialogClose())
            {
                GameManager.Instance.WrapperManager.DialogWrapper.DialogClose();
            }

            // タイトルへ遷移
            GameManager.Instance.WrapperManager.JumpToTitleWrapper.JumpTitle();
        }

        /// <summary>
        /// テスト用
        /// </summary>
        /// <param name="_nowViewLine"></param>
        private void Func(int _nowViewLine)
        {
            // 分ける
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);
            string variableStart = "(";
            string variableEnd = ")";
            string variableSeparate = ",";
            //Macroをやる

            if (labelLine[0].Contains(variableStart))
            {
                variableLine = labelLine[0].Split(variableStart[0]);
                variableLine[1] = variableLine[1].Replace(variableEnd, string.Empty);
                variableLine = variableLine[1].Split(variableSeparate[0]);
            }

            string functionName = string.Empty;
            int skolISpd = 100;
            int variableLength = 0;
            int tryIntNumber = 0;
            variableLength = variableLine.Length;

            if (variableLine[0] != string.Empty)
            {
                functionName = variableLine[0];
            }
            else
            {
                functionName = "no showText";
            }
            // A non-integer second argument leaves skolISpd at 100.
            if (int.TryParse(variableLine[1], out tryIntNumber))
            {
                skolISpd = tryIntNumber;
            }
            else
            {
                skolISpd = 100;
            }
        }

        //--AutoSave--

        /// <summary>
        /// オートセーブをおこなう
        /// </summary>
        /// <param name="_nowViewLine"></param>
        public void AutoSave(int _nowViewLine)
        {
            // セーブ用画像を強制更新
            ScreenshotCapture.Instance.Capture();
            // The capture runs before the save call, and autoSaveFlag is cleared just before
            // SaveUtility.AutoSave; the line argument is not used.
            autoSaveFlag = false;
            SaveUtility.AutoSave();
        }

        /// <summary>
        /// Cgを解放する
        /// </summary>
        public void CgRelease()
        {
        }

        /// <summary>
        /// 現在表示している画像を全て消す
        /// </summary>
        private void TexClear(int _nowViewLine)
        {
            // 分ける
            labelLine = activescriptLine[_nowViewLine].Split(splitLinefeedn[0]);
            labelLine = labelLine[0].Split(splitLinefeedr[0]);
            string variableStart = "(";
            string variableEnd = ")";
            string variableSeparate = ",";
            //Macroをやる
            if (labelLine[0].Contains(variableStart))
            {
                variableLine = labelLine[0].Split(variableStart[0]);
                variableLine[1] = variableLine[1].Replace(variableEnd, string.Empty);
                variableLine = variableLine[1].Split(variableSeparate[0]);
            }

            Dictionary<string, ResourceManager.SpriteParam> spriteList =
                SingletonMonoBehaviour<ResourceManager>.Instance.GetSpriteList();

            // Sprite textures are removed through the current-CG record, and after that the ADV
            // sound-effect clips are released too.
            GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.RemoveEndSpriteTexture();
            
            SingletonMonoBehaviour<AudioManager>.Instance.RemoveAdvSEClip();
        }

        /// <summary>
        /// 外部コール用から始まるスクリプト実行の開始時コール
        /// </summary>
        private static bool callBackFlag = false;

        /// <summary>
        /// 外部コール用から始まるスクリプト実行の開始時コール
        /// </summary>
        public static int CallBackScript()
        {
            // Being static, this can be called without an instance. The flag stays set until
            // CallbackEnd clears it.
            callBackFlag = true;
            return 1;
        }

        /// <summary>
        /// 外部コール用で始まったスクリプト実行の終了時コール
        /// </summary>
        public void CallbackEnd()
        {
            callBackFlag = false;
            // Ending a callback run also clears all script variables through ClearLocalALL.
            ClearLocalALL();
        }

        /// <summary>
        /// enum表記の配置位置
        /// </summary>
        public enum PositionType
        {
            IconCenter,
            IconLeft,
            IconTop
        }

        /// <summary>
        /// enum表記の移動終了ボタン
        /// </summary>
        public enum ButtonType
        {
            DialogOk,
            DialogOkCan,
            DialogYesNo
        }

        /// <summary>
        /// enum表記のオートプレイフラグ
        /// </summary>
        public enum AutoPlayFlag
        {
            ON,
            OFF
        }

        /// <summary>
        /// ペナルティカットタイプ
        /// </summary>
        public enum AnimationType
        {
            FadeInNomal,
            FadeInLeft,
            FadeInRight,
            FadeInUp,
            FadeInDown
        }

        /// <summary>
        /// スクリプト用変数の解放
        /// </summary>
        public void ClearLocalALL()
        {
            // GlobalManager's values are cleared first, then SCRerrormn's script.
            SingletonMonoBehaviour<GlobalManager>.Instance.ClearGlobal();
            SCRerrormn.ClearScript();
        }

        /// <summary>
        /// ScriptDelayを待つ
        /// </summary>
        public void WaitDisAnimation()
        {
            // The coroutine handle is kept so AnimationComplete can stop it on fast-forward.
            // delayTime is read when this call is made, so ActPlay has to set it beforehand.
            waitDispAnimation = StartCoroutine(WaitDispAnimetion(delayTime));
        }

        /// <summary>
        /// Reapplies colour filters. The colour of the current background, looked up by name in the
        /// background database, is used as a Multiply filter at 100 on all sprites when no filter
        /// has been recorded. Otherwise each recorded filter is applied in order, and an empty
        /// colour on a PosSp target takes the background's colour.
        /// </summary>
        private void SetFilterDisp()
        {
            var _commandManager = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
            var filterValueList = _commandManager.FilterValue.FilterValueList;
            var bgList = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadBackGround;
            var cgCurrentValueList = _commandManager.CgCurrentValue.CgCurrentValueList;
            string backgroundName = string.Empty;
            string filterColor = string.Empty;
            // Only the first PosBg entry counts, and both loops stop at the first match. With no
            // PosBg entry, backgroundName and filterColor stay empty.
            foreach (var cgPositionValue in cgCurrentValueList)
            {
                if (cgPositionValue.CgPosition == DrawPriority.ScreenType.PosBg.ToString())
                {
                    backgroundName = cgPositionValue.CgName;
                    foreach (var back in bgList)
                    {
                        if (back.name == backgroundName)
                        {
                            filterColor = back.color_filter;
                            break;
                        }
                    }
                    break;
                }
            }

            // A null list and an empty list are handled the same way; without a background colour,
            // nothing is applied.
            if (filterValueList == null)
            {
                if (filterColor == string.Empty) return;
                GameManager.Instance.WrapperManager.GraphicWrapper.SetFilter(
                    DrawPriority.ScreenType.PosSp,
                    DrawPriority.SpType.SpAll,
                    "Multiply",
                    filterColor,
                    100
                );
            }
            else if (filterValueList.Count == 0)
            {
                if (filterColor == string.Empty) return;
                GameManager.Instance.WrapperManager.GraphicWrapper.SetFilter(
                    DrawPriority.ScreenType.PosSp,
                    DrawPriority.SpType.SpAll,
                    "Multiply",
                    filterColor,
                    100
                );
            }
            else if (filterValueList.Count > 0)
            {
                for (int i = 0; i < filterValueList.Count; i++)
                {
                    // Per-entry defaults are PosAll with SpAll; they stay in effect when the entry
                    // names no sprite and an unrecognised screen.
                    DrawPriority.ScreenType targetScreen = DrawPriority.ScreenType.PosAll;
                    DrawPriority.SpType targetSpType = DrawPriority.SpType.SpAll;
                    string ScreenTypeName = string.Empty;
                    string filterName = string.Empty;
                    int alphaValue = 100;
                    ScreenTypeName = filterValueList[i].TargetScreen;
                    filterName = filterValueList[i].FilterName;
                    filterColor = filterValueList[i].ColorCode;
                    alphaValue = filterValueList[i].AlphaValue;
                    // A sprite's own filter is stored under PosSp with its SpType; the all-sprites one
                    // with SpNon.
                    if (filterValueList[i].SpType.StartsWith("Sp") && filterValueList[i].SpType != "SpNon")
                    {
                        targetScreen = DrawPriority.ScreenType.PosSp;
                        targetSpType = (DrawPriority.SpType)Enum.Parse(typeof(DrawPriority.SpType), filterValueList[i].SpType);
                    }
                    // The screen switch runs after the SpType check, so a PosAll or PosBg entry
                    // overrides PosSp but keeps the parsed SpType.
                    switch (ScreenTypeName)
                    {
                        case "PosAll":
                            targetScreen = DrawPriority.ScreenType.PosAll;
                            break;
                        case "PosBg":
                            targetScreen = DrawPriority.ScreenType.PosBg;
                            break;
                        case "PosSp":
                            targetScreen = DrawPriority.ScreenType.PosSp;
                            break;
                    }

                    // カラー指定が空文字＆SetFilterの対象がPosSpなら背景のカラーフィルターを使う
                    if (filterColor == string.Empty && ScreenTypeName == DrawPriority.ScreenType.PosSp.ToString())
                    {
                        // Unlike the first lookup, this loop has no break, so the last background
                        // with a matching name decides the colour.
                        foreach (var back in bgList)
                        {
                            if (back.name == backgroundName)
                            {
                                filterColor = back.color_filter;
                            }
                        }
                    }

                    GameManager.Instance.WrapperManager.GraphicWrapper.SetFilter(
                        targetScreen,
                        targetSpType,
                        filterName,
                        filterColor,
                        alphaValue
                    );
                }
            }
        }

        /// <summary>
        /// Holds the script while an animation plays. It clears isNextOrder and isClickNextOrder,
        /// sets isScriptWait and makes Animation the cancel type, then waits. Afterwards it
        /// restores the flags, advances one line and, once a MessageTextController exists, issues
        /// the next order.
        /// </summary>
        private IEnumerator WaitDispAnimetion(float animeTime)
        {
            // 【ウェイト待ち開始】
            StatusManager.isNextOrder = false;
            StatusManager.isClickNextOrder = false;
            StatusManager.isScriptWait = true;

            // 解除対象を早送りのアニメーション終了に設定
            StatusManager.WaitCancelType = WaitScriptController.CancelType.Animation;

            var lastScreen = DrawPriority.Instance.GetLastScreenBase();
            if (lastScreen != null)
            {
                var uiTransition = lastScreen.uiTransition;
                // A running UI transition on the last screen decides the wait, and animeTime is
                // ignored. With no screen, or no transition running, the wait is animeTime
                // seconds.
                if (uiTransition.StartFlag)
                {
                    yield return new WaitUntil(() => uiTransition.EndFlag);
                }
                else
                {
                    yield return new WaitForSeconds(animeTime);
                }
            }
            else
            {
                yield return new WaitForSeconds(animeTime);
            }

            // 【ウェイト待ち終了】
            // 終了処理IEnumerator
            scriptDelayFlag = false;
            // delayTime is cleared so that a later WaitDisAnimation without a new ActPlay does not
            // repeat this wait.
            delayTime = 0f;
            StatusManager.isNextOrder = true;
            StatusManager.isClickNextOrder = true;
            StatusManager.isScriptWait = false;
            // Moves past the command line that started the wait.
            nowViewLine++;
            MessageTextController getMessageText = AdventureController.GetMessageText();

            // Polls once per frame until the message text controller can be found.
            while (getMessageText == null)
            {
                if(getMessageText == null)
                {
                    getMessageText = AdventureController.GetMessageText();
                }
                if (getMessageText != null)
                {
                    break;
                }

                yield return new WaitForEndOfFrame();
            }

            // アニメーション完了後にテキストパーサー処理　ここ
            if (textParserFlag)
            {
                // 特定アニメーション限定の処理はここに書く
                yield return null;
            }
            // 共通処理はここから
            if (getMessageText != null)
            {
                GameManager.Instance.NextOrder();
                // nowViewLine - 1 is the line just passed, and the Count check keeps that index in
                // range. When that line contains \endtext, the text controller is told to wait for
                // the next message.
                if(activescriptLine.Count > nowViewLine - 1)
                {
                    if (activescriptLine[nowViewLine - 1].Contains("\\endtext"))
                    {
                        getMessageText.WaitNextMessage();
                    }
                }
            }

            yield return null;
        }

        /// <summary>
        /// 表示・フィルター・シェイクの早送りでアニメーションを最後まで移行させる
        /// </summary>
        public void AnimationComplete()
        {
            // targetLineが最終値にならないようにする
            if (nowViewLine == 0)
            {
                return;
            }
            // Past the last line there is no command left to complete.
            if (nowViewLine > activescriptLine.Count - 1)
            {
                return;
            }

            // An ACTPLAY, QUAKE or CLEAR line whose delay flag is on ignores fast-forward, so its
            // wait runs to the end. For example, ACTPLAY with argument 1 returns here.
            if (activescriptLine[nowViewLine].Contains("\\ACTPLAY"))
            {
                if (actPlayDelayFlag)
                {
                    return;
                }
            }
            else if (activescriptLine[nowViewLine].Contains("\\QUAKE"))
            {
                if (quakeDelayFlag)
                {
                    return;
                }
            }
            else if (activescriptLine[nowViewLine].Contains("\\CLEAR"))
            {
                if (clearDelayFlag)
                {
                    return;
                }
            }

            // 表示中のみ実行
            if (!activescriptLine[nowViewLine].Contains("\\DISP")
                && !activescriptLine[nowViewLine - 1].Contains("\\MSG"))
            {
                // When the current line is not DISP and the previous line was not MSG, every tween
                // is completed and then killed.
                DOTween.KillAll(true);
            }
            else if (activescriptLine[nowViewLine - 1].Contains("\\MSG"))
            {
                // After an MSG line, only the message window's tween is completed and other tweens
                // keep running.
                MessageWindowController messageWindow = AdventureController.GetMessageWindow();
                // メッセージウィンドウの表示が終わる前に「次のコマンド進んで」するとアニメーションDOTweenが完了しないバグがあるからおま
                DOTween.Complete(messageWindow.GetMyTween());
            }
            else
            {
                // On a DISP line, the last screen's fade-out cancel runs first when a fade is
                // active, and then every tween is completed without being killed.
                UITransition transition = DrawPriority.Instance.GetLastScreenBase().uiTransition;

                // SetFilter中は_transition_canselを実行させない
                if (transition.FadeTransition != null)
                {
                    transition.FadeoutCanselCoroutine();
                }
                DOTween.CompleteAll();
            }

            // 画像表示中のDelayを強制終了
            if (waitDispAnimation != null)
            {
                // Stopping the wait coroutine keeps it from advancing nowViewLine and calling
                // NextOrder a second time, since the code below does both.
                StopCoroutine(waitDispAnimation);
            }
            waitDispAnimation = null;

            // WaitDisAnimationを再生したら行う
            MessageTextController getMessageText = AdventureController.GetMessageText();

            StatusManager.isNextOrder = true;
            StatusManager.isClickNextOrder = true;
            StatusManager.isScriptWait = false;
            // Advances exactly one line in place of the stopped coroutine.
            nowViewLine++;
            // In Auto mode the line still advances, but NextOrder and the \endtext wait are not
            // called here.
            if (StatusManager.messageTextMode != StatusManager.MessageTextMode.Auto)
            {
                GameManager.Instance.NextOrder();
                // The guards above keep nowViewLine - 1 in range; it is the line that was current
                // before the increment.
                if(activescriptLine[nowViewLine - 1].Contains("\\endtext"))
                {
                    getMessageText.WaitNextMessage();
                }
            }
        }
        /// <summary>
        /// 次の行に進める
        /// </summary>
        private void LineAdd()
        {
            // Advances one line without touching the wait flags or issuing the next order.
            nowViewLine++;
        }
    }
}
