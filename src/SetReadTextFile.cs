/*
 * Gives each script text file a number in the order it was first read, for save and load.
 * SetReadText hands out 1, 2, 3 and so on to new file names and registers them through
 * RegisterReadTextFile, which keeps one ReadTextFile per name. A file read again is not
 * renumbered.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

//呼び出したテキストの名前に順位を割り振る（ＩＤ管理）※セーブロード用
public class ReadTextFile
{
    //読み込んだテキストの順位
    private int readingNo;

    //読んだ文章の名前
    private string readingFile;

    #region プロパティ

    public int ReadingNo
    {
        get { return readingNo; }
        set { readingNo = value; }
    }

    public string ReadingFile
    {
        get { return readingFile; }
        set { readingFile = value; }
    }
    #endregion

    //格納メソッド
    public ReadTextFile(int _readingNo, string _readingFile)
    {
        readingNo = _readingNo;
        readingFile = _readingFile;
    }
}

//読み込んだテキストの名前にＩＤを振るクラス
public class SetReadTextFile
{
    //格納リスト
    private List<ReadTextFile> readTextFileList;

    #region プロパティ
    //格納リストのプロパティ
    public List<ReadTextFile> ReadTextFileList
    {
        get { return readTextFileList; }
        set { readTextFileList = value; }
    }
    #endregion

    //格納用
    private int readingNo;
    private string readingFile;
    private int startReadingNo;
    private int readCount;

    //初期化メソッド
    public SetReadTextFile()
    {
        if (readTextFileList == null)
        {
            readTextFileList = new List<ReadTextFile>();
        }

    }

    //情報登録
    public void RegisterReadTextFile(int _readingNo, string _readingFile)
    {
        //ターゲットの情報と同じものがないかチェック　
        ReadTextFile findRead = readTextFileList.Find(x => x.ReadingFile == _readingFile);

        //使うものリスト
        ReadTextFile readSetData = new ReadTextFile(_readingNo, _readingFile);

        //一致するものがないならデータ登録
        if (findRead == null)
        {
            // A name already in the list is not added again, so the first number given to a file
            // stays.
            readTextFileList.Add(readSetData);
        }
    }

    //セットメソッド
    public void SetReadText(string _readingFile, int _startReadingNo)
    {
        //ターゲットの情報と同じものがないかチェック　
        ReadTextFile findRead = readTextFileList.Find(x => x.ReadingFile == _readingFile);

        //リストの中が空っぽなら最初の情報は0にする
        if (readTextFileList.Any() == false)
        {
            // An empty list, at start or after the property setter replaced it, restarts numbering
            // so the next new file gets 1.
            readCount = 0;
        }

        //ターゲットが見つかったなら
        if (findRead != null)
        {
            //その分の情報を入れる
            readCount = readingNo;

            //見つからなかったら文章量を増やして、保持、登録する
        }
        else
        {
            //何回読んだかの情報で新しく情報出力
            readCount = readCount + 1;

            // Example: reading a, b, then a again and then c gives a=1, b=2 and c=3; the repeat of
            // a sets readCount to the last number given, 2, so c still gets 3.
            readingNo = readCount;
            readingFile = _readingFile;
            startReadingNo = _startReadingNo;

            RegisterReadTextFile(readingNo, readingFile);
        }
    }
}
