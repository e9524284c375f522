/*
 * Keeps a stack-like list of subroutine calls for the script reader. SetGoSub numbers each call by
 * nesting depth and appends a GoSubValue holding the jump label, the file and line to return to,
 * the next file and the current line. RemoveGoSub deletes an entry by index when a return is
 * handled.
 */
using System.Collections.Generic;
using UnityEngine;

//サブルーチンの情報を保持する
public class GoSubValue
{

    //ネストの数値
    private int nestNumber;

    //go先のラベル名
    private string goLabelName;

    //現在のアドレス
    private string nowFileName;

    //returnを行った時のリターン先
    private int returnLine;

    //次に行くアドレス
    private string nextFileName;

    //呼び出し後アドレス読み込み完了時に一致しているかの検証用
    private int nowCurrentLine;

    //格納メソッド
    public GoSubValue(int _nestNumber, string _goLabelName, string _nowFileName, int _returnLine, string _nextFileName, int _nowCurrentLine)
    {
        // Fields are written once here; the properties have private setters, so an entry does not
        // change after it is created.
        nestNumber = _nestNumber;
        goLabelName = _goLabelName;
        nowFileName = _nowFileName;
        returnLine = _returnLine;
        nextFileName = _nextFileName;
        nowCurrentLine = _nowCurrentLine;
    }

    public int NestNumber
    {
        get { return nestNumber; }
        private set { nestNumber = value; }
    }

    public string GoLabelName
    {
        get { return goLabelName; }
        private set { goLabelName = value; }
    }

    public string NowFileName
    {
        get { return nowFileName; }
        private set { nowFileName = value; }
    }

    public int ReturnLine
    {
        get { return returnLine; }
        private set { returnLine = value; }
    }

    public string NextFileName
    {
        get { return nextFileName; }
        private set { nextFileName = value; }
    }

    public int NowCurrentLine
    {
        get { return nowCurrentLine; }
        private set { nowCurrentLine = value; }
    }
}

//ゴーサブ文を格納する
public class SetGoSubValue
{
    //格納リスト
    private List<GoSubValue> goSubValueList;

    //格納変数
    private int nestNumber;

    //初期化メソッド
    public SetGoSubValue()
    {
        if (goSubValueList == null)
        {
            goSubValueList = new List<GoSubValue>();
        }
    }

    #region//プロパティ
    public List<GoSubValue> GoSubValueList
    {
        get { return goSubValueList; }
        private set { goSubValueList = value; }
    }
    #endregion

    //情報登録
    private void RegisterGoSubValue(int nestNumber, string goLabel, string returnURL, int returnNum, string nextURL, int currentLine)
    {
        // Arguments map by position: returnURL becomes NowFileName, returnNum ReturnLine, nextURL
        // NextFileName and currentLine NowCurrentLine.
        GoSubValue setData = new GoSubValue(nestNumber, goLabel, returnURL, returnNum, nextURL, currentLine);
        goSubValueList.Add(setData);
    }

    //ゴーサブコマンド読み込み
    public void SetGoSub(string goLabel, string returnURL, int returnNum, string nextURL, int currentLine)
    {
        if (goSubValueList.Count == 0)
        {
            // Depth restarts at 1 only when the list is empty.
            nestNumber = 1;
        }
        else
        {
            // Otherwise depth grows from the last number given, not from the list count;
            // RemoveGoSub does not lower it, so after calls numbered 1 and 2 and one removal, the
            // next call gets 3.
            nestNumber = nestNumber + 1;
        }

        RegisterGoSubValue(nestNumber, goLabel, returnURL, returnNum, nextURL, currentLine);
    }

    //リターンコマンド読み込み
    public void RemoveGoSub(int index)
    {
        //リターン文を処理した場合リストの情報を削除する
        goSubValueList.RemoveAt(index);
    }

}
