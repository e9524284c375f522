/*
 * Keeps, for each text file slot, which lines were read. ReadingLines stores pairs in two parallel
 * lists, a line number and a read value at the same index. SetReadingLines holds an array of
 * these, sized by FormReadingCountFile or taken from save data by SetUserSaveData, and fills its
 * slots lazily in RegisterReadingLine.
 */
using System.Collections.Generic;
using UnityEngine;

//テキストを何行読んだかの値保持クラス
public class ReadingLines
{
    //読んだ文章の行の数
    private List<int> readingNo;

    //既読かどうか
    private List<int> isReading;

    //初期化メソッド
    public ReadingLines()
    {
        if (readingNo == null)
        {
            readingNo = new List<int>();
        }

        if (isReading == null)
        {
            isReading = new List<int>();
        }
    }

    #region//プロパティ --

    public List<int> ReadingNo
    {
        get { return readingNo; }
        private set { readingNo = value; }
    }

    public List<int> IsReading
    {
        get { return isReading; }
        private set { isReading = value; }
    }
    #endregion

    //データの登録
    public void SetReadingLines(int _readingNo, int _isReading)
    {
        // Both lists grow together, so index i in one always pairs with index i in the other.
        readingNo.Add(_readingNo);
        isReading.Add(_isReading);

    }
}

//テキストをデータとして管理、情報を格納するクラス
public class SetReadingLines 
{
    //保持用情報
    ReadingLines[] readingCountFile;


    public SetReadingLines()
    {

    }


    #region プロパティ

    //読んだ行数を保持する配列
    public ReadingLines[] ReadingCountFile
    {
        get
        {
            return readingCountFile;
        }

        private set
        {
            readingCountFile = value;
        }
    }
    #endregion


    /// <summary>
    /// ユーザーセーブデータ読み込みメソッド
    /// </summary>
    /// <param name="_readingCountFile"></param>
    public void SetUserSaveData(ReadingLines[] _readingCountFile)
    {
        readingCountFile = _readingCountFile;
    }

    /// <summary>
    /// テキストファイルの形成
    /// </summary>
    /// <param name="formNum"></param>
    /// <param name="upData"></param>
    public void FormReadingCountFile(int formNum, bool upData = false)
    {
        if (readingCountFile == null)
        {
            // An existing array, such as one from SetUserSaveData, is kept and formNum is ignored
            // unless upData is true.
            readingCountFile = new ReadingLines[formNum];
        }

        //アップデートが発動した時に初期化
        if (upData == true)
        {
            // upData replaces the array even if one exists, dropping every stored line; with
            // formNum 5 the result is five empty slots.
            readingCountFile = new ReadingLines[formNum];
        }
    }

    /// <summary>
    /// どこまでtextを既読したか読み込んだ行数の値を取りに来る
    /// </summary>
    /// <param name="num"></param>
    /// <param name="_readingNo"></param>
    /// <param name="_isReading"></param>
    public void RegisterReadingLine(int num, int _readingNo, int _isReading)
    {
        // The array must already exist and num must lie in 0..formNum-1; an empty slot gets its
        // ReadingLines on first use.
        if (readingCountFile[num] == null)
        {
            readingCountFile[num] = new ReadingLines();
        }

        readingCountFile[num].SetReadingLines(_readingNo, _isReading);

    }







}
