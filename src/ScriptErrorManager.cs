/*
 * Checks the lines of one script file for duplicate declarations and labels, out-of-range array
 * indices, unknown commands, unbalanced \text blocks and misplaced if/else blocks. Each distinct
 * message goes into ErrorLists with the file name as its value. On first start only, Start
 * snapshots the known variables, labels and command names from GlobalManager.Instance.
 * getErrorList then reads scriptLine, which must already hold the file's lines, and compares them
 * with those snapshots and its own dictionaries. Per-file state is reset on each getErrorList
 * call, but checkGlobalLabel carries over until ClearScript and ifstart carries into the next
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CaltaDex;
using CaltaDex.UI;

/// <summary>
/// スクリプトのエラー
/// </summary>
public class ScriptErrorManager : MonoBehaviour
{
    /// <summary>
    /// Entries can still end in '\r', so the checks split on '\r' and keep the first part before
    /// splitting into tokens.
    /// </summary>
    public string[] scriptLine;     //スクリプトの行情報
    /// <summary>
    /// True when the last if or else-if block was followed directly by a line containing 'else'.
    /// Only then are the else and else-if branches accepted without error.
    /// </summary>
    private bool ifstart;
    /// <summary>
    /// In this and the next three separators, only the first character is used, passed as the char
    /// argument to Split.
    /// </summary>
    private string splitLinefeedn = "\n";
    private string splitHalfSpace = " ";
    private string splitLinefeedr = "\r";
    private string splitPreParenthesisHalf = "(";

    /// <summary>
    /// This is the file value for every message stored from getErrorList and GetIfparenthesis, so
    /// it should name the file being checked before those are called.
    /// </summary>
    public string nowReadFileName = string.Empty;

    /// <summary>
    /// \MACROの名前エラー回避用
    /// </summary>
    private Dictionary<string, int> MacroDictionary = new Dictionary<string, int>();
    public Dictionary<string, int> GlobalArrayAssosiatee = new Dictionary<string, int>();      //配列のつもり、
    /// <summary>
    /// Maps a LOCAL array name such as '$a' to its declared size, for bounds checks on later
    /// assignments in the same file. Redeclaring the name overwrites the stored size.
    /// </summary>
    public Dictionary<string, int> LocalArrayAssosiate = new Dictionary<string, int>();        //配列のつもり、ローカル
    public Dictionary<string, Dictionary<string, string>> ErrorListWord = new Dictionary<string, Dictionary<string, string>>();
    /// <summary>
    /// Keying by the full message text makes identical messages collapse into one entry.
    /// </summary>
    public Dictionary<string, string> ErrorLists = new Dictionary<string, string>();
    /// <summary>
    /// Holds names from LOCAL, EXTERN INGAME and EXTERN PERMAN lines of the current file, in order.
    /// The LOCAL duplicate check compares against all of them.
    /// </summary>
    public List<string> checkvariable = new List<string>(); //変数名のリスト格納用
    /// <summary>
    /// Maps an '@' label name to its 1-based line number as text; it is cleared for each file.
    /// </summary>
    public Dictionary<string, string> checkLocalLabel = new Dictionary<string, string>();//チェック用ローカルラベル
    /// <summary>
    /// Maps a label name to its 1-based line as text. getErrorList never clears it, so a name
    /// defined in two files is reported in the second.
    /// </summary>
    public Dictionary<string, string> checkGlobalLabel = new Dictionary<string, string>();//チェック用グローバルラベル
    /// <summary>
    /// Permans and Ingames values are compared with the value token of EXTERN declarations and,
    /// with '[' removed, parsed as array sizes.
    /// </summary>
    private Dictionary<string, string> Permans = new Dictionary<string, string>();
    private Dictionary<string, string> Ingames = new Dictionary<string, string>();
    /// <summary>
    /// \GO and \GOSUB targets are looked up in these two label snapshots, not in the labels
    /// collected from the file itself.
    /// </summary>
    private Dictionary<string, string> GlobalLabels = new Dictionary<string, string>();
    private Dictionary<string, string> LocalLabels = new Dictionary<string, string>();
    /// <summary>
    /// Holds a header line followed by one line per stored message, rebuilt by setErrorLists.
    /// </summary>
    private string errortext = string.Empty;

    private void Start()
    {
        // On later starts nothing is loaded, so this instance keeps the empty dictionaries its
        // fields were initialised with.
        if (StatusManager.isFirstStart == false) return;

        Permans = GlobalManager.Instance.GetAllPermans();
        Ingames = GlobalManager.Instance.GetAllIngames();
        GlobalLabels = GlobalManager.Instance.GetAllGlobalLabel();
        LocalLabels = GlobalManager.Instance.GetAllLocalLabel();
        MacroDictionary = GlobalManager.Instance.GetAllMacro();
        setErrorLists();
    }

    /// <summary>
    /// スクリプトファイルをクリアします
    /// </summary>
    public void ClearScript()
    {
        // Only the label snapshots are refreshed here; Permans, Ingames and MacroDictionary keep
        // the values from Start.
        GlobalLabels = GlobalManager.Instance.GetAllGlobalLabel();
        LocalLabels = GlobalManager.Instance.GetAllLocalLabel();
        // Clearing these restarts cross-file label duplicate detection and leaves errortext
        // holding only its header after setErrorLists.
        checkGlobalLabel.Clear();
        ErrorLists.Clear();
        setErrorLists();
    }

    public string saveErrorList()
    {
        return null;
    }

    /// <summary>
    /// エラーリストを返す
    /// </summary>
    public Dictionary<string, string> returnErrorList()
    {
        // This returns the live dictionary itself, so the caller sees later PushErrorMessage calls
        // and the emptying done by ClearScript.
        return ErrorLists;
    }

    /// <summary>
    /// ファイルを読み込む
    /// </summary>
    private void ReadFile()
    {
        string[] readFiles = Directory.GetFiles((Application.streamingAssetsPath + "/scripts/"), "*.snr");

        string fileInfo = string.Empty;

        foreach (string readFile in readFiles)
        {
            FileInfo fi_read = new FileInfo(readFile);
            try
            {
                using (StreamReader sr = new StreamReader(fi_read.OpenRead(), Encoding.UTF8))
                {
                    while (sr.Peek() > -1)
                    {
                        fileInfo = sr.ReadToEnd();
                        scriptLine = fileInfo.Split(splitLinefeedn[0]);
                        nowReadFileName = readFile;
                        getErrorList(readFile);
                        ErrorListWord.Add(nowReadFileName, ErrorLists);
                    }
                }
            }
            catch (Exception)
            {
                //ファイルの読み書きに失敗した時の処理
                fileInfo += SetDefaultText();
                PushErrorMessage(readFile + " " + SetDefaultText(), readFile, string.Empty);
            }
        }
    }

    /// <summary>
    /// 読み込まれなかった場合のデフォルト文
    /// </summary>
    private string SetDefaultText()
    {
        return ("no script\n");
    }

    /// <summary>
    /// エラーリストの設定
    /// </summary>
    public void setErrorLists()
    {
        // GetALLError returns ErrorLists itself, so this assignment keeps the same reference. The
        // loop appends each message, the key, on its own line.
        ErrorLists = GetALLError();
        errortext = "エラーリストの表示";
        foreach (KeyValuePair<string, string> errorlist in ErrorLists)
        {
            errortext += ("\n" + errorlist.Key);
        }
    }

    /// <summary>
    /// 変数の重複、命令文エラー、命令文有無などからエラーリストを構築する
    /// </summary>
    public void getErrorList(string _nowReadFileName)
    {
        // Only per-file state is reset, so a LOCAL array or local label from one file is unknown
        // when the next file is checked.
        checkvariable.Clear();
        checkLocalLabel.Clear();
        LocalArrayAssosiate.Clear();
        string[] nowArray;
        bool text2flag = false;             //\text2~\endtextのフラグ
        string nowFileName = _nowReadFileName;         //現在のファイル名
        // index is also advanced inside the loop by the if/else handling, which jumps past each
        // block's lines.
        for (int index = 0; index < scriptLine.Length; index++)    //スクリプト行配列から1行を格納
        {
            string line = scriptLine[index];
            // Only leading whitespace goes, so a trailing '\r' stays and is split off where a
            // check needs it.
            line = line.TrimStart(); //スペース(先頭)を削除

            // For example, 'LOCAL $a[5]' becomes ' $a[5]' once every 'LOCAL' is removed. Splitting
            // on spaces gives '' and '$a[5]', so the recorded name keeps its brackets.
            if (line.StartsWith("LOCAL"))      //ローカル変数
            {
                line = line.Replace("LOCAL", string.Empty);
                nowArray = line.Split(splitLinefeedr[0]);
                nowArray = nowArray[0].Split(splitHalfSpace[0]);
                checkvariable.Add(nowArray[1].ToString());   //checkの変数のリストに保存しておく

                string local = checkvariable[checkvariable.Count - 1];
                int counts = 0;
                // The counter stops the loop before it reaches the newest entry, so the new name
                // is compared only with earlier ones. Several earlier matches build the same
                // message, which PushErrorMessage keeps once.
                foreach (string temp in checkvariable)
                {
                    if (checkvariable.Count - 1 == counts)
                    {
                        break;
                    }
                    counts++;
                    if (temp != local)
                    {
                        continue;
                    }
                    string ErrorMessage = "ローカル変数が重複しています" + local +
                        "重複ファイル" + nowFileName + " 行数:" + (index + 1);

                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }

                // Here ' $a[5]' splits on '[' into ' $a' and '5]', which gives the trimmed name
                // '$a' and the size 5. A non-integer size is reported with a message carrying no
                // file or line, so all such cases share one entry.
                if (line.Contains("]") && line.Contains("["))
                {
                    nowArray = line.Split(splitLinefeedr[0]);
                    string splitParenthesisHalf = "[";
                    nowArray = nowArray[0].Split(splitParenthesisHalf[0]);
                    string splitvariableName = nowArray[0];
                    string splitElementsNum = nowArray[1];
                    splitElementsNum = splitElementsNum.Replace("]", string.Empty);
                    splitvariableName = splitvariableName.TrimStart();

                    int intEelementsNum = 0;

                    bool indexCheck = int.TryParse(splitElementsNum, out intEelementsNum);

                    if (indexCheck)
                    {
                        LocalArrayAssosiate[splitvariableName] = intEelementsNum;
                    }
                    else
                    {
                        string ErrorMessage = "配列の要素数が不正です";
                        PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                    }
                }
            }

            // Only assignments into an indexed '$' variable pass, with '[' before '='. For
            // example, '$a[3] = 1' splits on '=' into '$a[3] ', then on '[' into '$a' and '3] '.
            // After ']' is removed, '3 ' parses because int.TryParse allows trailing spaces.
            if (line.Contains("$") && line.Contains("[") && line.Contains("]") && line.Contains(" = ") && line.IndexOf('[') < line.IndexOf('='))    //配列に文字か数字を代入時
            {
                string splitEqual = "=";
                string VariableSplitBrackt = "[";
                string splitCloseBrackt = "]";
                nowArray = line.Split(splitLinefeedr[0]);
                nowArray = nowArray[0].Split(splitEqual[0]);
                string[] array = nowArray[0].Split(VariableSplitBrackt[0]);
                string splitVariable = array[0];
                string splitassosiateNum = array[1];
                splitassosiateNum = splitassosiateNum.Replace(splitCloseBrackt, string.Empty);
                int intTempAssosiateNum = 0;
                int intAssosiateMaxNum = 0;
                string stringSearchValue = string.Empty;

                bool indexCheck = int.TryParse(splitassosiateNum, out intTempAssosiateNum);

                // LOCAL arrays are searched first, then Ingames, then Permans, so a local name
                // shadows a global one of the same name. A name found in none of them is not
                // checked.
                if (LocalArrayAssosiate.ContainsKey(splitVariable))
                {
                    if (indexCheck)
                    {
                        intAssosiateMaxNum = LocalArrayAssosiate[splitVariable];
                        int tempnum = intTempAssosiateNum;
                        // Greater and equal indices are both reported because valid indices run
                        // from 0 to size-1: with '$a[5]' declared, '$a[4] = x' passes and '$a[5] =
                        // x' is reported.
                        if (tempnum > intAssosiateMaxNum)
                        {
                            string ErrorMessage = "配列外にアクセスしました(" +
                                splitVariable + "[" + intTempAssosiateNum + "]" + " ファイル" + nowFileName + " 行数:" + (index + 1);
                            PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                        }
                        else if (tempnum == intAssosiateMaxNum)
                        {
                            string ErrorMessage = "配列外にアクセスしました(" +
                                splitVariable + "[" + intTempAssosiateNum + "]" + " ファイル" + nowFileName + " 行数:" + (index + 1);
                            PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                        }
                    }
                    else
                    {
                        string ErrorMessage = "配列の要素数が不正です ファイル" + nowFileName + " 行数:" + (index + 1);
                        PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                    }
                }
                else if (Ingames.ContainsKey(splitVariable))
                {
                    if (indexCheck)
                    {
                        // The stored value with every '[' removed is parsed as the size. If it
                        // does not parse, TryParse leaves the size at 0, so any index of 0 or more
                        // is then reported.
                        stringSearchValue = Ingames[splitVariable];
                        stringSearchValue = stringSearchValue.Replace("[", string.Empty);
                        bool indexMaxCheck = int.TryParse(stringSearchValue, out intAssosiateMaxNum);
                        int tempnum = intAssosiateMaxNum;
                        if (intTempAssosiateNum > tempnum)
                        {
                            string ErrorMessage = "配列外にアクセスしました(" +
                                splitVariable + "[" + intTempAssosiateNum + "]" + " ファイル" + nowFileName + " 行数:" + (index + 1);
                            PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                        }
                        else if (intTempAssosiateNum == tempnum)
                        {
                            string ErrorMessage = "配列外にアクセスしました(" +
                                splitVariable + "[" + intTempAssosiateNum + "]" + " ファイル" + nowFileName + " 行数:" + (index + 1);
                            PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                        }
                    }
                    else
                    {
                        string ErrorMessage = "配列の要素数が不正です ファイル" + nowFileName + " 行数:" + (index + 1);
                        PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                    }
                }
                else if (Permans.ContainsKey(splitVariable))
                {
                    if (indexCheck)
                    {
                        // The size is derived and compared in the same way as in the Ingames
                        // branch above.
                        stringSearchValue = Permans[splitVariable];
                        stringSearchValue = stringSearchValue.Replace("[", string.Empty);
                        bool indexMaxCheck = int.TryParse(stringSearchValue, out intAssosiateMaxNum);
                        int tempnum = intAssosiateMaxNum;
                        if (intTempAssosiateNum > tempnum)
                        {
                            string ErrorMessage = "配列外にアクセスしました(" +
                                splitVariable + "[" + intTempAssosiateNum + "]" + " ファイル" + nowFileName + " 行数:" + (index + 1);
                            PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                        }
                        else if (intTempAssosiateNum == tempnum)
                        {
                            string ErrorMessage = "配列外にアクセスしました(" +
                                splitVariable + "[" + intTempAssosiateNum + "]" + " ファイル" + nowFileName + " 行数:" + (index + 1);
                            PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                        }
                    }
                    else
                    {
                        string ErrorMessage = "配列の要素数が不正です ファイル" + nowFileName + " 行数:" + (index + 1);
                        PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                    }
                }
            }

            //グローバル.ゲーム全体で使うことのできる変数
            if (line.StartsWith("EXTERN INGAME"))
            {
                // For example, 'EXTERN INGAME $g = 3' leaves ' $g = 3', which splits on spaces
                // into '', '$g', '=', '3'. The name is token 1 and the value token 3. An error is
                // raised only when Ingames already lists the name with a different value.
                line = line.Replace("EXTERN INGAME", string.Empty);
                nowArray = line.Split(splitLinefeedr[0]);
                nowArray = nowArray[0].Split(splitHalfSpace[0]);
                checkvariable.Add(nowArray[1].ToString());   //checkの変数のリストに保存しておく

                string extanInGameVariable = checkvariable[checkvariable.Count - 1];

                if (nowArray.Length > 2)
                {
                    if (extanInGameVariable == nowArray[1])
                    {
                        if (Ingames.ContainsKey(extanInGameVariable) && Ingames[extanInGameVariable] != nowArray[3])
                        {
                            string ErrorMessage = "EXTERN INGAME変数が重複しています( " + extanInGameVariable + " )" +
                             (index + 1) + "行 重複ファイル( " + nowFileName + " )";
                            PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                        }
                    }
                }
            }
            if (line.StartsWith("EXTERN PERMAN"))
            {
                // This uses the same token layout as EXTERN INGAME, but the value is compared with
                // the Permans snapshot.
                line = line.Replace("EXTERN PERMAN", string.Empty);
                nowArray = line.Split(splitLinefeedr[0]);
                nowArray = nowArray[0].Split(splitHalfSpace[0]);
                checkvariable.Add(nowArray[1].ToString());   //checkの変数のリストに保存しておく
                string extanPermanVariable = checkvariable[checkvariable.Count - 1];

                if (nowArray.Length > 2)
                {
                    if (extanPermanVariable == nowArray[1])
                    {
                        if (Permans[extanPermanVariable] != nowArray[3])
                        {
                            string ErrorMessage = "EXTERN PERMAN変数が重複しています( " + extanPermanVariable + " )" +
                             (index + 1) + " 行 重複ファイル( " + nowFileName + " )";
                            PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                        }
                    }
                }
            }

            if (line.StartsWith(":"))         //ラベルを取得したら
            {
                // For example, ':@loop note' keeps only its first space-separated token, and every
                // ':' is removed, giving '@loop'. The '@' stays in the key.
                nowArray = line.Split(splitLinefeedr[0]);
                nowArray = nowArray[0].Split(splitHalfSpace[0]);
                line = nowArray[0].ToString();
                line = line.Replace(":", string.Empty);

                // '@' labels are checked for duplicates within this file only; other labels are
                // checked across every file since the last ClearScript.
                if (line.StartsWith("@"))     //ローカルラベル
                {
                    if (checkLocalLabel.ContainsKey(line))
                    {
                        string ErrorMessage = "ローカルラベルが重複しています( " + line + " )" +
                            (index + 1) + "行 ファイル( " + nowFileName + " )";
                        PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                    }
                    else
                    {
                        checkLocalLabel.Add(line, (index + 1).ToString());
                    }
                }
                else        //グローバルラベル
                {
                    if (checkGlobalLabel.ContainsKey(line))
                    {
                        string ErrorMessage = "グローバルラベルが重複しています( " + line + " )" +
                            (index + 1) + "行 ファイル( " + nowFileName + " )";
                        PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                    }
                    else
                    {
                        checkGlobalLabel.Add(line, (index + 1).ToString());
                    }
                }
            }

            //ラベル存在チェック
            if (line.StartsWith("\\GOSUB"))
            {
                // This branch must be tested before \GO, which is a prefix of \GOSUB. A line
                // missing '(' is reported and then skips the rest of this line's checks, including
                // the if tests, via continue.
                if (!line.Contains("("))
                {
                    string ErrorMessage = "命令文error" + "\u3000" + "：(がありません " + line + " " + (index + 1) + "行 ファイル( " + nowFileName + " )";
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
                if (!line.Contains(")"))
                {
                    string ErrorMessage = "命令文error" + "\u3000" + "：)がありません" + line + " " + (index + 1) + "行 ファイル( " + nowFileName + " )";
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
                if (!line.Contains("(")) continue;
                // For example, '\GOSUB(lbl)' splits on '(' into '\GOSUB' and 'lbl)', and every ')'
                // is removed, leaving 'lbl' to look up.
                nowArray = line.Split(splitLinefeedr[0]);
                nowArray = nowArray[0].Split(splitPreParenthesisHalf[0]);
                line = nowArray[1].ToString();
                line = line.Replace(")", string.Empty);
                if (!LocalLabels.ContainsKey(line) && !GlobalLabels.ContainsKey(line))
                {
                    string ErrorMessage = "\\GOSUB 指定されたラベルがありません( " + line + " )" +
                                           (index + 1) + "行 ファイル( " + nowFileName + " )";
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
            }
            else if (line.StartsWith("\\GO"))
            {
                if (!line.Contains("("))
                {
                    string ErrorMessage = "命令文error" + "\u3000" + "：(がありません " + line + " " + (index + 1) + "行 ファイル( " + nowFileName + " )";
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
                if (!line.Contains(")"))
                {
                    string ErrorMessage = "命令文error" + "\u3000" + "：)がありません" + line + " " + (index + 1) + "行 ファイル( " + nowFileName + " )";
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
                if (!line.Contains("(")) continue;
                // The target is extracted and looked up in the same way as in the \GOSUB branch.
                nowArray = line.Split(splitLinefeedr[0]);
                nowArray = nowArray[0].Split(splitPreParenthesisHalf[0]);
                line = nowArray[1].ToString();
                line = line.Replace(")", string.Empty);
                if (!LocalLabels.ContainsKey(line) && !GlobalLabels.ContainsKey(line))
                {
                    string ErrorMessage = "\\GO 指定されたラベルがありません( " + line + " )" +
                                           (index + 1) + "行 ファイル( " + nowFileName + " )";
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
            }
            else if (line.StartsWith("\\text") || line.StartsWith("\\endtext"))
            {
                // Only the first \text of a block starts a forward scan. While text2flag is true,
                // further \text lines are ignored and the next line starting with \endtext closes
                // the block.
                if (text2flag == false)
                {
                    if (!line.StartsWith("\\endtext"))   //\\endtextが含まれているところではしない
                    {
                        // A later line containing \endtext ends the scan by pushing i past the end
                        // and leaves the block open. A \text met first is reported, but the scan
                        // goes on. Reaching the last line with neither reports a missing \endtext.
                        for (int i = 1; i + index < scriptLine.Length; i++)
                        {
                            if (scriptLine[i + index].Contains("\\endtext"))
                            {
                                text2flag = true;
                                i = scriptLine.Length;
                            }
                            else if (scriptLine[i + index].Contains("\\text"))
                            {
                                string ErrorMessage = "命令文error" + "\u3000" + "：\\textと\\endtextの対応が不正です" +
                                                       (index + 1) + "行 ファイル( " + nowFileName + " )";

                                PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                                text2flag = true;
                            }
                            else if (i + index == scriptLine.Length - 1)
                            {
                                string ErrorMessage = "命令文error" + "\u3000" + "：\\endtextがありません" +
                                                       (index + 1) + "行 ファイル( " + nowFileName + " )";
                                PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                                text2flag = true;
                            }
                        }
                    }
                    else   //text2が始まる前に\\endtextとなっている
                    {
                        // An \endtext with no open block is reported, and the flag stays false.
                        string ErrorMessage = "命令文error" + "\u3000" + "：\\textがありません" +
                                               (index + 1) + "行 ファイル( " + nowFileName + " )";
                        PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                        text2flag = false;

                    }

                }
                else if (text2flag == true)   //endtext開始するなら入りません
                {
                    if (line.StartsWith("\\endtext"))    //endtextで始まっているなら
                    {
                        text2flag = false;
                    }
                }
            }
            else if (line.StartsWith("\\RETURN"))
            {
            }
            else if (line.StartsWith("\\MACRO"))
            {
            }
            else if (line.StartsWith("\\VO_"))
            {
            }
            else if (line.StartsWith("\\BGM_"))
            {
            }
            else if (line.StartsWith("\\SE_"))
            {
            }
            else if (line.StartsWith("\\ENV_"))
            {
            }
            else if (line.StartsWith("\\WAIT"))
            {
            }
            else if (line.StartsWith("\\MENUEND"))
            {

            }
            else if (line.StartsWith("\\MENU"))
            {

            }
            else if (line.StartsWith("\\BGV_WAIT"))
            {

            }
            else if (line.StartsWith("\\BGV_STOP"))
            {

            }
            else if (line.StartsWith("\\BGV"))
            {

            }
            else if (line.StartsWith("\\MOVIE"))
            {

            }
            else if (line.StartsWith("\\DIALOG"))
            {

            }
            else if (line.StartsWith("\\NOTICE_ACT"))
            {

            }
            else if (line.StartsWith("\\NOTICE"))
            {

            }
            else if (line.StartsWith("\\POS"))
            {

            }
            else if (line.StartsWith("\\CG"))
            {

            }
            else if (line.StartsWith("\\DISP"))
            {

            }
            else if (line.StartsWith("\\CLEAR"))
            {

            }
            else if (line.StartsWith("\\QUAKE"))
            {
            }
            else if (line.StartsWith("\\FILTER"))
            {

            }
            else if (line.StartsWith("\\RPSET"))
            {

            }
            else if (line.StartsWith("\\RPEND"))
            {

            }
            else if (line.StartsWith("\\FUNC"))
            {

            }
            else if (line.StartsWith("\\JUMPTOTITLE"))
            {

            }
            else if (line.StartsWith("\\GetReplayMode()"))
            {
            }
            else if (line.StartsWith("\\"))
            {   //命令文
                // Only backslash lines that match none of the prefixes above reach this branch, so
                // the commands listed there, such as \WAIT or \MENU, are never checked for
                // brackets or registration.
                string ErrorMessage = string.Empty;
                // Any line containing 'MACRO' anywhere skips these checks.
                if (!line.Contains("MACRO"))
                {
                    if (!line.Contains("("))
                    {
                        ErrorMessage = "命令文error" + "\u3000" + "：(がありません " + line + " " + (index + 1) + "行 ファイル( " + nowFileName + " )";
                        PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                    }
                    if (!line.Contains(")"))
                    {
                        ErrorMessage = "命令文error" + "\u3000" + "：)がありません" + line + " " + (index + 1) + "行 ファイル( " + nowFileName + " )";
                        PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                    }
                    string preSplitParenthesisHalf = "(";
                    // For example, '\foo(1)' splits on '(' into '\foo', and every backslash is
                    // removed, giving 'foo' as the MacroDictionary key.
                    string[] splitline = line.Split(preSplitParenthesisHalf[0]);
                    string macroName = splitline[0].Replace("\\", string.Empty);
                    if (MacroDictionary.ContainsKey(macroName) == false)
                    {
                        ErrorMessage = "命令文error" + "\u3000" + "：命令の登録がありません" + line + " " + (index + 1) + "行 ファイル( " + nowFileName + " )";
                        PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                    }
                }
            }

            // This is a separate if after the command chain, so a line is checked here whatever
            // branch it took above. An '=' with spaces on both sides is reported, while 'a == b'
            // is not, because ' == ' does not contain ' = '.
            if (line.StartsWith("if"))           //if文
            {
                if (line.Contains(" = "))
                {
                    string ErrorMessage = "if構文エラー: if内に = は指定できません" + "\u3000" +
                        (index + 1) + "行 ファイル( " + nowFileName + " )";
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
                if (ifstart == false)
                {
                    // GetIfparenthesis counts the lines from the if through its balancing '}', so
                    // index lands on that brace line and the loop's increment moves past it. The
                    // block's inner lines are never examined. For example, an if at index 10
                    // closing at 13 returns 4, index becomes 13, and the next pass reads 14.
                    index = index + GetIfparenthesis(line, index, nowFileName) - 1;
                }
                else
                {
                    // An if met while ifstart is still true is reported, but its block is skipped
                    // the same way.
                    string ErrorMessage = "if構文エラー: 対応するifがありません" + "\u3000" +
                        (index + 1) + "行 ファイル( " + nowFileName + " )";
                    index = index + GetIfparenthesis(line, index, nowFileName) - 1;
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
                ifstart = true;

                // Looks at the line just after the closing brace. Any line containing "else", even
                // as part of a longer word, keeps ifstart true so the following else or else if is
                // accepted.
                if (index + 1 < scriptLine.Length && scriptLine[index + 1].Contains("else"))
                {
                    ifstart = true;
                }
                else
                {
                    ifstart = false;
                }
            }
            else if (line.StartsWith("else if"))           //一つ下の行に繋がっている場合
            {
                if (line.Contains(" = "))
                {
                    string ErrorMessage = "else if構文エラー: if内に = は指定できません" + "\u3000" +
                        (index + 1) + "行 ファイル( " + nowFileName + " )";
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
                // An else if is accepted only while ifstart is true, that is, right after a block
                // whose next line contained 'else'. It is tested before plain else, which is also
                // a prefix of 'else if'.
                if (ifstart == true)
                {
                    index = index + GetIfparenthesis(line, index, nowFileName) - 1;
                }
                else
                {
                    string ErrorMessage = "else if構文エラー: 対応するifがありません" + "\u3000" +
                        (index + 1) + "行 ファイル( " + nowFileName + " )";
                    index = index + GetIfparenthesis(line, index, nowFileName) - 1;
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
                if (index + 1 < scriptLine.Length && scriptLine[index + 1].Contains("else"))
                {
                    ifstart = true;
                }
                else
                {
                    ifstart = false;
                }
            }
            else if (line.StartsWith("else"))           //一つ下の行に繋がっている場合
            {
                if (line.Contains(" = "))
                {
                    string ErrorMessage = "else構文エラー: if内に = は指定できません" + "\u3000" +
                        (index + 1) + "行 ファイル( " + nowFileName + " )";
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
                // The block is skipped exactly as for if, whether or not the else was accepted.
                if (ifstart == true)
                {
                    index = index + GetIfparenthesis(line, index, nowFileName) - 1;
                }
                else
                {
                    string ErrorMessage = "else構文エラー: 対応するifがありません" + "\u3000" +
                        (index + 1) + "行 ファイル( " + nowFileName + " )";
                    index = index + GetIfparenthesis(line, index, nowFileName) - 1;
                    PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
                }
                // A plain else ends the chain, so a following else or else if is reported.
                ifstart = false;
            }
        }
    }

    /// <summary>
    /// if文の{の数をカウント
    /// </summary>
    private int GetIfparenthesis(string _word, int _nowViewLine, string _filename)
    {
        // Walks forward from the starting line, adding up the '{' and '}' counts line by line. It
        // returns the number of lines read, up to and including the one where the totals first
        // match with at least one '{'. For example, 'if (x) {', 'a', '}' reach 1 and 1 on the
        // third line and return 3.
        string strWord = _word;
        int nowViewLine = _nowViewLine;
        string strFileName = _filename;
        string[] nowArray;
        nowArray = strWord.Split(splitLinefeedn[0]);
        nowArray = nowArray[0].Split(splitLinefeedr[0]);
        int parenthesisPre = 0;
        int parenthesisNext = 0;
        int count = 0;
        bool end = false;
        string line = string.Empty;
        Dictionary<string, string> pullTechMap = new Dictionary<string, string>();
        while (!end)
        {
            line = string.Empty;
            int index = nowViewLine + count;    //for処理用
            // Past the end of the file the line is treated as '}' and a missing-brace message is
            // stored, only once since it is identical each time. With no '{' counted yet the walk
            // stops here; otherwise each added '}' brings the totals closer until they match.
            if (scriptLine.Length > index)
            {
                line = scriptLine[index];
            }
            else   //もしなければエラーとして保存する
            {
                string ErrorMessage = "if構文エラー: }がありません" + "\u3000" +
                    (_nowViewLine + 1) + "行 ファイル( " + strFileName + " )";

                line = "}";
                PushErrorMessage(ErrorMessage, nowReadFileName, (_nowViewLine + 1).ToString());
                end = parenthesisPre == 0;
            }

            CountTopSpaces(line);   //前スペース数

            //parenthesesの{が含まれている数の検出
            int prenum = CountChar(line, '{');

            parenthesisPre += prenum;

            //もし{から始まっていない場合
            if (count == 0 && parenthesisPre == 0)
            {
                string ifnextLine = scriptLine[nowViewLine + 1];
                //もし{が無かったら
                if (CountChar(ifnextLine, '{') == 0)
                {
                    string ErrorMessage = "if構文エラー: {がありません" + "\u3000" +
                        (_nowViewLine + 1) + "行 ファイル( " + strFileName + " )";
                    line = "{";
                    PushErrorMessage(ErrorMessage, nowReadFileName, (_nowViewLine + 1).ToString());
                }
            }

            //parenthesesの}が含まれている数の検出
            int nextnum = CountChar(line, '}');

            parenthesisNext += nextnum;

            count += 1;
            // Requiring at least one '{' keeps the walk going past lines that have no braces at
            // all, where both totals are still 0.
            if (parenthesisPre > 0)
            {
                if (parenthesisPre == parenthesisNext)
                {
                    end = true;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// strに文字・記号が含まれている数を返す
    /// </summary>
    public static int CountChar(string s, char c)
    {
        // Counts by removal: the drop in length equals the number of occurrences. For example,
        // '{{}' with '{' gives 3 - 1 = 2, and an empty string gives 0.
        return s.Length - s.Replace(c.ToString(), string.Empty).Length;
    }

    /// <summary>
    /// 文先頭のスペース数（半角スペースでカウント）
    /// </summary>
    public static int CountTopSpaces(string s)
    {
        string line = s;

        int count = 0;

        // Only ' ' is counted, and the first other character, a tab included, ends the count. For
        // example, '  \x' gives 2 and '\tx' gives 0.
        for (int i = 0; i < line.Length; i++)
        {
            if (line[i] == ' ')
            {
                count++;
            }
            else
            {
                break;
            }
        }

        return count;
    }

    /// <summary>
    /// ボイスファイルの存在確認
    /// </summary>
    private void existingNameAndVoice(string _name, string _body, string _face, string _voicenum)
    {
        string name = _name;
        string voicenum = _voicenum;

        string VoicePath = "/CaltaDex/StreamingAssets/voices/";
        string canmio = ".mp3";
        if (voicenum != string.Empty)
        {
            String VoiceFilePath = Application.dataPath + VoicePath + voicenum + canmio;
            if (File.Exists(VoiceFilePath))
            {
                //存在した場合
            }
            else
            {
                //存在しなかった場合
                string ErrorMessage = VoiceFilePath + "'は存在しません";

                PushErrorMessage(ErrorMessage, nowReadFileName, string.Empty);
            }
        }
        else
        {
            //文字なので存在チェックを行わない
        }
    }

    /// <summary>
    /// エラーメッセージを保存する
    /// </summary>
    /// <param name="_ErrorMessage">エラーメッセージの内容</param>
    /// <param name="_filnename">エラーメッセージの起こったファイル名</param>
    public void PushErrorMessage(string _ErrorMessage, string _filnename, string _num)
    {
        string AddKey = _filnename;
        string Addmessages = _ErrorMessage;
        // The message is the key and the file the value, so a message already present keeps its
        // first file and is not added again; _num is never stored. Messages that embed a line and
        // file stay distinct, while fixed texts appear once however often they occur.
        if (ErrorLists.ContainsKey(Addmessages) == false)
        {
            ErrorLists[Addmessages] = AddKey;
        }
    }

    /// <summary>
    /// エラー
    /// </summary>
    /// <returns>エラーリスト</returns>
    public Dictionary<string, string> GetALLError()
    {
        // This returns the same live reference as returnErrorList.
        return ErrorLists;
    }
}
