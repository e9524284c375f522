/*
 * Dry-runs a script from a label to decide whether it reaches a \SCENE_START line. The walk
 * follows \GO, \GOSUB, \RETURN, if/else blocks and $ variable lines, and ignores every other
 * command. Script text comes from scripts.bin, found through the scripts.idx index loaded by the
 * constructor, or from plain files under streamingAssets/scripts. ReadFile loads a file, and
 * SplitScript reduces it to analysisScriptline and fills Label. AnalysisScriptLine then steps
 * nowActiveLine through that list. Values set by $ lines go into oneTimeVariableDic and are tried
 * when an in-game comparison fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CaltaDex.System;
using UnityEngine;
public class ScriptCheckParser
{
	private List<PackInfo> packInfoList = new List<PackInfo>();
	private string splitLinefeedn = "\n";
	private string splitLinefeedr = "\r";
	private string splitHalfSpace = " ";
	private string splitPreParenthesis = "[";
	private string splitTilda = "~";
	private string splitSlash = "/";
	private GlobalManager globalManager;
	private string[] scriptAllFileName;
	private string[] scriptLine;
	private List<string> analysisScriptline = new List<string>();
	/// <summary>
	/// Maps a local label name to its line index in analysisScriptline. Every SplitScript call
	/// rebuilds it, so it covers only the file loaded last.
	/// </summary>
	private Dictionary<string, int> Label = new Dictionary<string, int>();
	/// <summary>
	/// Index into analysisScriptline of the line currently being checked.
	/// </summary>
	private int nowActiveLine;
	private string nowFileName = string.Empty;
	/// <summary>
	/// ifFastenFlag and ifFastenCount track how many taken if/else blocks are open, so that a
	/// closing-brace line can close one of them.
	/// </summary>
	private bool ifFastenFlag;
	private int ifFastenCount;
	private bool ifFlag;
	private bool elseIfFlag;
	/// <summary>
	/// Parallel stacks for \GOSUB, holding the caller's file name and line. GoMethodAnalysis pushes
	/// onto them and ReturnMethodAnalysis pops from them.
	/// </summary>
	private List<string> returnScriptFileName = new List<string>();
	private List<int> returnScriptLineNum = new List<int>();
	/// <summary>
	/// Values assigned or added by $ lines during the walk, keyed by variable name. The in-game
	/// table is not changed unless SetVariableCalculation copies these values over.
	/// </summary>
	private Dictionary<string, string> oneTimeVariableDic = new Dictionary<string, string>();
	private List<string> oneTimeMethodDic = new List<string>();

    public ScriptCheckParser()
    {
        globalManager = SingletonMonoBehaviour<GlobalManager>.Instance;

		// If scripts.bin or scripts.idx is missing, packInfoList stays empty, and GetScriptFile
		// then finds nothing.
		if (CheckScriptBinFile())
		{

			DataEncrypt dataEncrypt = new DataEncrypt();

			string path = Application.streamingAssetsPath + "/scripts.idx";
			if (System.IO.File.Exists(path))
			{
				dataEncrypt.DecryptPackInfo(path, out packInfoList);
			}
		}
	}

    /// <summary>
    /// サーバー実行スクリプトの行数解析を行う
    /// </summary>
    /// <param name="labelName"></param>
    /// <returns>成否</returns>
    public bool CheckScriptParser(string labelName)
    {
		// 全部のスクリプトファイルをラベルから割り出す
		scriptAllFileName = globalManager.GetAllScriptFile();

        // An empty script name makes ReadFile find the file through the global label table. An
        // unknown label returns without loading anything, which leaves the list empty on a new
        // parser, so AnalysisScriptLine returns false.
        ReadFile(string.Empty, labelName);

        // True only when the walk from the label reaches a \SCENE_START line.
        if (AnalysisScriptLine())
        {
            return true;
        }

		return false;
	}

    /// <summary>
    /// scripts.binファイルの有無を確認
    /// </summary>
    /// <returns>true：scripts.binあり | false : scripts.binなし</returns>
    private bool CheckScriptBinFile()
    {
        // binファイルのパス
        string binPath = Application.streamingAssetsPath + "/scripts.bin";

		return System.IO.File.Exists(binPath);
	}

    /// <summary>
    /// バイナリファイルからスクリプトを取得
    /// </summary>
    /// <param name="fileName">総称ファイル名（指定ディレクトリからのパス）</param>
    private void GetScriptFile(string fileName)
    {
        // 引数の名前のデータがない場合終了
        PackInfo tempInfo = packInfoList.Find(x => x.fileName.Contains(fileName));
        // Find matches by substring, so the first packed entry whose name contains fileName is
        // used. With no match, the previously loaded lines and labels stay as they were.
        if (tempInfo == null)
        {
            return;
        }

        // scripts.binファイルから引数のスクリプトを解凍して取得
        string filepath = Application.streamingAssetsPath + "/scripts.bin";
        string resultStr;
        var dataEncrypt = new DataEncrypt();
        // index and size pick this script's bytes out of scripts.bin, and the text comes back as
        // one string that is then split on newlines.
        dataEncrypt.DecryptBinFile(filepath, tempInfo.index, tempInfo.size, out resultStr);

        // 行ごとに分割
        scriptLine = resultStr.Split(splitLinefeedn[0]);

        // 解析用に分割
        this.SplitScript();

        resultStr = null;
    }

    /// <summary>
    /// 指定されたスクリプトファイルに対して解析処理を行う
    /// </summary>
    /// <param name="scriptName">対象スクリプトファイル名</param>
    /// <param name="labelName">スクリプトラベル</param>
    private void ReadFile(string scriptName, string labelName)
    {
        // 解析対象となるスクリプトファイル名
        string nowScriptFileName = string.Empty;

        // Labels may be passed with their colon. Every colon is removed, so :start becomes start.
        if (labelName.Contains(":"))
        {
            labelName = labelName.Replace(":", string.Empty);
        }

        // An empty scriptName means the file is looked up from the label in the global label
        // table. ReturnMethodAnalysis instead passes a file name with an empty label.
        if (scriptName == string.Empty)
        {
            if (globalManager.GetAllGlobalLabel().ContainsKey(labelName))
            {
                nowScriptFileName = globalManager.GetAllGlobalLabel()[labelName];
            }
            else
            {
                return;
            }
        }
        else
        {
            nowScriptFileName = scriptName;
        }

        // nowFileName is the value a later \GOSUB pushes as the caller's file.
        nowFileName = nowScriptFileName;

        // scripts.binがあるか
        if (CheckScriptBinFile())
        {
            GetScriptFile(nowScriptFileName);
        }
        else
        {
            // Only the last path segment is used, so every plain script is read from the scripts
            // folder itself.
            string[] splitFilePath = nowScriptFileName.Split(splitSlash[0]);
            string getScriptFileName = splitFilePath[splitFilePath.Length - 1];
            FileInfo scriptFile = new FileInfo(Application.streamingAssetsPath + "/scripts/" + getScriptFileName);

            using (StreamReader sr = new StreamReader(scriptFile.OpenRead(), System.Text.Encoding.UTF8))
            {
                // ReadToEnd consumes the whole file, so the body runs once. An empty file skips
                // the body and leaves the previous lines in place.
                while (sr.Peek() > -1)
                {
                    string tempReadScript;

                    // ファイルの最後まで取得する
                    tempReadScript = sr.ReadToEnd();

                    scriptLine = tempReadScript.Split(splitLinefeedn[0]);

                    this.SplitScript();
                }
            }
        }

        // With a label, the walk starts at that label's line in the Label table just rebuilt for
        // this file; a label not in it throws KeyNotFoundException. With an empty label, the
        // caller sets nowActiveLine.
        if (labelName != string.Empty)
        {
            nowActiveLine = Label[labelName];
        }
    }

    /// <summary>
    /// スクリプト分割（スペース・改行・タブ空文で分割）
    /// </summary>
    private void SplitScript()
	{
        bool commentOutCheck = false;
		// Each source line adds one entry, empty when the walk does not need it. This keeps
		// indices in Label and on the \GOSUB stack pointing at the same lines as in the file.
		analysisScriptline.Clear();
        Label.Clear();

        for (int i = 0; i < scriptLine.Length; i++)
        {
            string text = scriptLine[i];
            if (text == string.Empty)
            {
                analysisScriptline.Add(string.Empty);
            }
            else if (text.StartsWith("\n"))
            {
                analysisScriptline.Add(string.Empty);
            }
            else if (text.StartsWith("\r"))
            {
                analysisScriptline.Add(string.Empty);
            }
            else if (text.StartsWith("//"))
            {
                analysisScriptline.Add(string.Empty);
            }
            else if (text.StartsWith("/*"))
            {
                commentOutCheck = true;
                analysisScriptline.Add(string.Empty);
            }
            else if (text.Contains("*/"))
            {
                commentOutCheck = false;
                analysisScriptline.Add(string.Empty);
            }
            else if (commentOutCheck)
            {
                analysisScriptline.Add(string.Empty);
            }
            else
            {
                string split = "(";

                // Tabs are removed only from lines that start with one, and then every tab in the
                // line goes, including tabs inside the text.
                if (text.StartsWith("\t"))
                {
                    text = text.Replace("\t", string.Empty);
                }
                // Carriage returns are removed, so a CRLF file split on \n gives the same lines as
                // an LF file.
                if (text.Contains(splitLinefeedr))
                {
                    text = text.Replace(splitLinefeedr, string.Empty);
                }

                // Only the part before the first ( decides what kind of line this is; the full
                // text is kept. For example, \GO("next") has \GO as splitText[0].
                string[] splitText = text.Split(split[0]);

                if (splitText[0].StartsWith(":"))
                {
                    // A line starting with a colon becomes a local label at source line i.
                    this.CreateLocalLabel(splitText[0], i);
                }
                else if (splitText[0].StartsWith("\\SCENE_START"))
                {
                    analysisScriptline.Add(text);
                }
                else if (splitText[0].StartsWith("\\JUMPGUILD"))
                {
                    analysisScriptline.Add(text);
                }
                else if (splitText[0].StartsWith("\\SETDUNGEON"))
                {
                    analysisScriptline.Add(text);
                }
                else if (splitText[0].StartsWith("\\GO"))
                {
                    analysisScriptline.Add(text);
                }
                else if (splitText[0].StartsWith("\\GOSUB"))
                {
                    analysisScriptline.Add(text);
                }
                else if (splitText[0].StartsWith("\\RETURN"))
                {
                    analysisScriptline.Add(text);
                }
                else if (splitText[0].StartsWith("$"))
                {
                    analysisScriptline.Add(text);
                }
                else if (splitText[0].StartsWith("if") || splitText[0].StartsWith("else if") || splitText[0].StartsWith("else"))
                {
                    analysisScriptline.Add(text);
                }
                else if (splitText[0].Contains("{"))
                {
                    analysisScriptline.Add(text);
                }
                else if (splitText[0].Contains("}"))
                {
                    analysisScriptline.Add(text);
                }
                else
                {
                    // Any other command is blanked, so the walk passes over it.
                    analysisScriptline.Add(string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// ローカルのラベル生成
    /// </summary>
    /// <param name="scriptLine"></param>
    /// <param name="num"></param>
    private void CreateLocalLabel(string scriptLine, int num)
    {
        // Colons and carriage returns are removed from the stored name, and its value is the
        // source line number from SplitScript. A name seen twice in one file makes Label.Add throw
        // ArgumentException.
        if (scriptLine.StartsWith(":"))
        {
            string labelName = scriptLine.Replace(":", string.Empty);
            labelName = labelName.Replace(splitLinefeedr, string.Empty);
            Label.Add(labelName, num);
            // The label line is kept as :name, so the list stays aligned with the source lines.
            analysisScriptline.Add(":" + labelName);
        }

        if (scriptLine.Contains("GOSUB"))
        {
            string labelName = scriptLine.Replace(":", string.Empty);
            labelName = labelName.Replace(splitLinefeedr, string.Empty);
            Label.Add(labelName, num);
            analysisScriptline.Add(":" + labelName);
        }
    }

    /// <summary>
    /// スクリプトを解析
    /// </summary>
    /// <returns>\SCENE_STARTに到達したか</returns>
    private bool AnalysisScriptLine()
    {
        bool scriptEnd = false;
        bool checkbreak = false;

        // An empty list means no file was loaded, so the walk does not start.
        if (analysisScriptline.Count == 0)
        {
            return false;
        }

        // The loop ends only when a \SCENE_START line is reached. Every other step moves to the
        // next line or to a jump target.
        while (true)
        {
            // Only lines that start with a tab lose their tabs here; SplitScript already removed
            // them in the same way.
            string nowViewLine = analysisScriptline[nowActiveLine];

            if (nowViewLine.StartsWith("\t"))
            {
                nowViewLine = nowViewLine.Replace("\t", string.Empty);
            }
            // \GO　制御文
            if (nowViewLine.StartsWith("\\GO") || nowViewLine.StartsWith("\\GOSUB"))
            {
                // The \GO test also matches \GOSUB lines, and GoMethodAnalysis tells the two
                // apart.
                GoMethodAnalysis(nowViewLine);
            }
            // \RETURN制御文
            else if (nowViewLine.StartsWith("\\RETURN"))
            {
                ReturnMethodAnalysis();
            }
            // ifや^,&&、||記号
            else if (nowViewLine.StartsWith("if") || nowViewLine.StartsWith("else if") || nowViewLine.StartsWith("else"))
            {
                IfStatementAnalysis(nowViewLine);
            }
            // 開始合図
            else if (nowViewLine.StartsWith("\\SCENE_START"))
            {
                scriptEnd = true;
                checkbreak = true;
            }
            else if (nowViewLine.StartsWith("$"))
            {
                VariableCalculationAnalysis(nowViewLine);
            }
            else if (ifFastenFlag && nowViewLine.Contains("}"))
            {
                // A closing brace counts only while a taken block is open. When the count reaches
                // zero, the flag is cleared.
                ifFastenCount--;
                if (ifFastenCount == 0)
                {
                    ifFastenFlag = false;
                }
            }

            if (checkbreak)
            {
                break;
            }

            // Jumps set nowActiveLine to the label line or call line, and this increment moves
            // past it, so the walk resumes on the following line.
            nowActiveLine++;
        }

        if(scriptEnd)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// GoMethod分類処理
    /// </summary>
    /// <param name="nowViewLine">今読み込んでいる行</param>
    private void GoMethodAnalysis(string nowViewLine)
    {
        string split = "(";
        string[] splitBracket = nowViewLine.Split(split[0]);
        // The label is the text after the first (, with ) and quotes removed. For example,
        // \GOSUB("sub") gives sub.
        string labelNemo = splitBracket[1].Replace(")", string.Empty);
        labelNemo = labelNemo.Replace("\"", string.Empty);

        // \GOSUB must be tested first, because a \GOSUB line also starts with \GO.
        if (nowViewLine.StartsWith(@"\GOSUB"))
        {
            // GOSUB元のファイル名をリストに格納
            returnScriptFileName.Add(nowFileName);
            // GOSUB元の行番号をリストに格納
            returnScriptLineNum.Add(nowActiveLine);

            // A global label loads its file and starts at the label there. Otherwise the label
            // must be local to the current file, or the Label lookup throws KeyNotFoundException.
            Dictionary<string, string> globalLabel = globalManager.GetAllGlobalLabel();
            if (globalLabel.ContainsKey(labelNemo))
            {
                string key = globalManager.GetAllGlobalLabel()[labelNemo];
                ReadFile(key, labelNemo);
            }
            else
            {
                nowActiveLine = Label[labelNemo];
            }
        }
        else if (nowViewLine.StartsWith(@"\GO"))
        {
            // \GO jumps the same way but pushes nothing, so a later \RETURN goes back to the most
            // recent \GOSUB.
            Dictionary<string, string> globalLabel = globalManager.GetAllGlobalLabel();
            if (globalLabel.ContainsKey(labelNemo))
            {
                string key = globalManager.GetAllGlobalLabel()[labelNemo];
                ReadFile(key, labelNemo);
            }
            else
            {
                nowActiveLine = Label[labelNemo];
            }
        }
    }

    /// <summary>
    /// ReturnMethod分類処理
    /// </summary>
    private void ReturnMethodAnalysis()
    {
        // Reads the top of both stacks. A \RETURN with no pending \GOSUB throws
        // ArgumentOutOfRangeException at index Count - 1.
        int returnLine = returnScriptLineNum[returnScriptLineNum.Count - 1];
        string returnFile = returnScriptFileName[returnScriptFileName.Count - 1];

        // 現在のファイルと呼び出し元のファイルが同じでないと、意味をなさない
        ReadFile(returnFile, string.Empty);
        // ReadFile has just reloaded the caller's file and rebuilt Label. The saved line is the
        // \GOSUB line itself, and the main loop's increment continues after it.
        nowActiveLine = returnLine;

        // Entries are popped only after use, so nested calls return in reverse order.
        returnScriptLineNum.RemoveAt(returnScriptLineNum.Count - 1);
        returnScriptFileName.RemoveAt(returnScriptFileName.Count - 1);
    }

    /// <summary>
    /// ifStatement分類処理
    /// </summary>
    /// <param name="nowViewLine">今読み込んでいる行</param>
    private void IfStatementAnalysis(string nowViewLine)
    {
        // 真と判定される変数を実行
        bool execution = true;
        if (nowViewLine.StartsWith("if") || nowViewLine.StartsWith("else if"))
        {
            if (nowViewLine.StartsWith("if"))
            {
                ifFlag = true;
            }
            if (nowViewLine.StartsWith("else if"))
            {
                elseIfFlag = true;
            }

            // Only the text before the first newline is read as the condition.
            string[] tempSplit = nowViewLine.Split(splitLinefeedn[0]);
            string tempConfirmation = tempSplit[0];
            // TrimStart with an empty array removes leading white space.
            tempConfirmation = tempConfirmation.TrimStart(new char[] { });

            string split = " ";
            // The condition is read by position after splitting on single spaces. For if $a == 1
            // {, [1] is $a, [2] is == and [3] is 1, and at least five parts are needed.
            string[] splitLine = tempConfirmation.Split(split[0]);

            if (nowViewLine.Contains("&&") || nowViewLine.Contains("||"))
            {
                string nowVariable = string.Empty;
                string symbol = string.Empty;
                string compValue = string.Empty;
                int trueCount = 0;

                // A compound test needs at least nine parts. For if $a == 1 && $b == 2 {, the
                // first comparison is at [1] to [3] and the second at [5] to [7]. The part at [4]
                // is not read; the line's text decides between && and ||.
                if (splitLine.Length >= 9)
                {
                    nowVariable = splitLine[1];
                    symbol = splitLine[2];
                    compValue = splitLine[3];

                    // For a $ operand the in-game value is compared first, and only on failure is
                    // the value in oneTimeVariableDic tried. Either one being true counts.
                    if (nowVariable.StartsWith("$"))
                    {
                        // 変数の値取得
                        string variableValue = globalManager.GetAllIngames()[nowVariable];
                                        
                        int nowVariableValue = int.Parse(variableValue);
                        int compareValue = int.Parse(compValue);

                        if(CheckComparisonValue(nowVariableValue, symbol, compareValue))
                        {
                            trueCount++;
                        }
                        else if(oneTimeVariableDic.ContainsKey(nowVariable))
                        {
                            // 変数の中で置き換えられている可能性のあるやつを
                            // 取得
                            variableValue = oneTimeVariableDic[nowVariable];

                            nowVariableValue = int.Parse(variableValue);
                            compareValue = int.Parse(compValue);

                            if (CheckComparisonValue(nowVariableValue, symbol, compareValue))
                            {
                                trueCount++;
                            }
                        }
                    }
                    else
                    {
                        // パラメータを変数に入れて処理
                        int compareValue = int.Parse(compValue);
                        int getParam = 0;
                        
                        // A non-$ operand is evaluated by ScriptGameOrder from the whole line when
                        // it recognises a game method, and is 0 otherwise. Both parts of a
                        // compound test pass the same whole line.
                        if (ScriptGameOrder.Instance.CheckGameMethod(nowViewLine))
                        {
                            getParam = ScriptGameOrder.Instance.ScriptGetMethodList(nowViewLine);
                        }
                        
                        if (CheckComparisonValue(getParam, symbol, compareValue))
                        {
                            trueCount++;
                        }
                    }
                    // The second comparison is checked exactly like the first.
                    nowVariable = splitLine[5];
                    symbol = splitLine[6];
                    compValue = splitLine[7];

                    if (nowVariable.StartsWith("$"))
                    {
                        // 変数の値取得
                        string variableValue = globalManager.GetAllIngames()[nowVariable];
                        int nowVariableValue = int.Parse(variableValue);
                        int compareValue = int.Parse(compValue);

                        if (CheckComparisonValue(nowVariableValue, symbol, compareValue))
                        {
                            trueCount++;
                        }
                        else if (oneTimeVariableDic.ContainsKey(nowVariable))
                        {
                            // 変数の中で置き換えられている可能性のあるやつを
                            // 取得
                            variableValue = oneTimeVariableDic[nowVariable];
                            
                            nowVariableValue = int.Parse(variableValue);
                            compareValue = int.Parse(compValue);

                            if (CheckComparisonValue(nowVariableValue, symbol, compareValue))
                            {
                                trueCount++;
                            }
                        }
                    }
                    else
                    {
                        // パラメータを変数に入れて処理
                        int compareValue = int.Parse(compValue);
                        int getParam = 0;
                        
                        if (ScriptGameOrder.Instance.CheckGameMethod(nowViewLine))
                        {
                            getParam = ScriptGameOrder.Instance.ScriptGetMethodList(nowViewLine);
                        }
                        
                        if (CheckComparisonValue(getParam, symbol, compareValue))
                        {
                            trueCount++;
                        }
                    }

                    // && needs both parts true, so trueCount must be 2; || needs at least one. A
                    // test that passes opens a block, and one that fails sets execution to false
                    // so the block is skipped.
                    if (nowViewLine.Contains("&&"))
                    {
                        if (trueCount == 2)
                        {
                            ifFastenCount++;
                            ifFastenFlag = true;
                        }
                        else
                        {
                            execution = false;
                        }
                    }
                    if (nowViewLine.Contains("||"))
                    {
                        if (trueCount >= 1)
                        {
                            ifFastenCount++;
                            ifFastenFlag = true;
                        }
                        else
                        {
                            execution = false;
                        }
                    }
                }
            }
            else if(splitLine.Length >= 5)
            {
                // A single comparison follows the same order: the in-game value, then the local
                // value, then ScriptGameOrder for a non-$ operand.
                string nowVariable = splitLine[1];
                string symbol = splitLine[2];
                string compValue = splitLine[3];

                if (nowVariable.StartsWith("$"))
                {
                    // 変数の値取得
                    string variableValue = globalManager.GetAllIngames()[nowVariable];
                    
                    int nowVariableValue = int.Parse(variableValue);
                    int compareValue = int.Parse(compValue);

                    if (CheckComparisonValue(nowVariableValue, symbol, compareValue))
                    {
                        ifFastenCount++;
                        ifFastenFlag = true;
                    }
                    else if(oneTimeVariableDic.ContainsKey(nowVariable))
                    {
                        // 変数の中で置き換えられている可能性のあるやつを
                        // 取得
                        variableValue = oneTimeVariableDic[nowVariable];
                        
                        nowVariableValue = int.Parse(variableValue);
                        compareValue = int.Parse(compValue);

                        if(CheckComparisonValue(nowVariableValue, symbol, compareValue)) 
                        {
                            ifFastenCount++;
                            ifFastenFlag = true;
                        }
                        else
                        {
                            execution = false;
                        }
                    }
                    else
                    {
                        // A failed in-game comparison with no local value skips the block.
                        execution = false;
                    }
                }
                else
                {
                    // パラメータを変数に入れて処理
                    int compareValue = int.Parse(compValue);
                    int getParam = 0;
                    
                    if (ScriptGameOrder.Instance.CheckGameMethod(nowViewLine))
                    {
                        getParam = ScriptGameOrder.Instance.ScriptGetMethodList(nowViewLine);
                    }
                    
                    if (CheckComparisonValue(getParam, symbol, compareValue))
                    {
                        ifFastenCount++;
                        ifFastenFlag = true;
                    }
                    else
                    {
                        execution = false;
                    }

                }
            }
        }
        else
        {
            // A bare else opens a block only when neither ifFlag nor elseIfFlag is set.
            if (!ifFlag && !elseIfFlag)
            {
                ifFastenCount++;
                ifFastenFlag = true;
            }
        }

        // Skips a false block. keepCount starts at -1, each later line containing { adds one, each
        // line containing } subtracts one, and the scan stops where keepCount first drops below
        // zero. For example, the lines {, x and } after the if give 0, 0 and -1, so nowActiveLine
        // lands on } and the main loop moves past it.
        if (!execution)
        {
            // カウントのブレ幅
            int keepCount = -1;
            for (int i = nowActiveLine + 1; i < analysisScriptline.Count ; i++)
            {
                var curText = analysisScriptline[i];

                if (curText.Contains("{"))
                {
                    keepCount = keepCount + 1;
                }
                if (curText.Contains("}"))
                {
                    keepCount = keepCount + -1;
                }

                if (keepCount < 0)
                {
                    nowActiveLine = i;
                    // The open-block count is lowered here in the same way as for a closing brace
                    // in the main loop.
                    ifFastenCount--;
                    if (ifFastenCount == 0)
                    {
                        ifFastenFlag = false;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 比較演算子を判定して比較値を真偽値で返す
    /// </summary>
    /// <param name="variableValue">変数の参照値</param>
    /// <param name="symbol">比較演算子</param>
    /// <param name="comparisonValue">比較値</param>
    /// <returns>真偽値</returns>
    private bool CheckComparisonValue(int variableValue, string symbol, int comparisonValue)
    {
        // Two-character operators are tested before > and <, because Contains(">") also matches
        // >=. An unknown operator gives false.
        if (symbol.Contains("=="))
        {
            if (variableValue == comparisonValue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (symbol.Contains("!="))
        {
            if (variableValue != comparisonValue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (symbol.Contains(">="))
        {
            if (variableValue >= comparisonValue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (symbol.Contains("<="))
        {
            if (variableValue <= comparisonValue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (symbol.Contains(">"))
        {
            if (variableValue > comparisonValue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (symbol.Contains("<"))
        {
            if (variableValue < comparisonValue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// 途中計算処理
    /// </summary>
    private void VariableCalculationAnalysis(string nowViewLine)
    {
        string[] splitLineRemove = nowViewLine.Split(splitLinefeedn[0]);
        string tempConfirmation = splitLineRemove[0];
        tempConfirmation = tempConfirmation.TrimStart(new char[] { });
        string split = " ";
        string[] splitLine = tempConfirmation.Split(split[0]);

        // Lines are read as $name, operator, value. Fewer than three parts, or any operator other
        // than = or +, change nothing.
        if(splitLine.Length >= 3)
        {
            // 変数名に対して値を格納する　変数名がすでに格納されている場合は
            // 値を上書きする。
            string nowVariable = splitLine[0];
            string nowVariableValue = splitLine[2];

            // = stores the value text as given and replaces any earlier value.
            if (splitLine[1] == "=")
            {
                if (!oneTimeVariableDic.ContainsKey(nowVariable))
                {
                    oneTimeVariableDic.Add(nowVariable, nowVariableValue);
                }
                else
                {
                    oneTimeVariableDic[nowVariable] = nowVariableValue;
                }
            }
            else if (splitLine[1] == "+")
            {
                // + on a name not yet stored starts from the in-game value when there is one, so
                // in-game 10 with $x + 3 stores 13. Without an in-game value, the added text
                // itself, 3, is stored.
                if (!oneTimeVariableDic.ContainsKey(nowVariable))
                {
                    // 途中でゲームで使用する変数があった場合、そこから値を取得して
                    // 増加処理をするので、ここでやっておく
                    if (globalManager.GetAllIngames().ContainsKey(nowVariable))
                    {
                        string tempValue = globalManager.GetAllIngames()[nowVariable];
                        int tempInt = int.Parse(tempValue);
                        int tempInt2 = int.Parse(nowVariableValue);

                        nowVariableValue = (tempInt + tempInt2).ToString();
                    }

                    oneTimeVariableDic.Add(nowVariable, nowVariableValue);
                }
                else
                {
                    // 途中で格納済みの値に加算する
                    int currentValue;
                    int addValue;
                    // If either value is not a whole number, the stored value is replaced by the
                    // raw added text instead of a sum.
                    if (int.TryParse(oneTimeVariableDic[nowVariable], out currentValue) && int.TryParse(nowVariableValue, out addValue))
                    {
                        nowVariableValue = (currentValue + addValue).ToString();
                    }

                    oneTimeVariableDic[nowVariable] = nowVariableValue;
                }
            }
        }

    }

    /// <summary>
    /// 変数の途中変化をゲーム内変数に持たせる
    /// </summary>
    private void SetVariableCalculation()
    {
        // Copies each local value back into the in-game table, but only for names that table
        // already has. Names created only by $ lines are left out.
        foreach(KeyValuePair<string,string> tempMan in oneTimeVariableDic)
        {
            if(globalManager.GetAllIngames().ContainsKey(tempMan.Key))
            {
                SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames()[tempMan.Key] = tempMan.Value;
            }
        }
    }
    
    // メソッドの途中計算を持たせる
    private void SetMethodCalculation()
    {
    }
}
