/*
 * Holds a thumbnail file name inside a ThumbFile object, which SetThumbFile creates with an empty
 * name at construction. SetThumbFileName writes into that object, so callers holding the ThumbFile
 * reference see the new name.
 */
using System;
using UnityEngine;

/// <summary>
/// サムネールファイル管理変数
/// </summary>
[System.Serializable]
public class ThumbFile
{
    /// <summary>
    /// サムネール
    /// </summary>
    private string thumbFileName;
    public ThumbFile(string _thumbFileName)
    {
        thumbFileName = _thumbFileName;
    }
    public string ThumbFileName
    {
        get
        {
            return thumbFileName;
        }

        set
        {
            thumbFileName = value;
        }
    }
}

/// <summary>
/// サムネールファイル操作クラス
/// </summary>
[System.Serializable]
public class SetThumbFile
{
    /// <summary>
    /// サムネール
    /// </summary>
    [SerializeField]
    private ThumbFile thumbFile;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SetThumbFile()
    {
        if (thumbFile == null)
        {
            thumbFile = new ThumbFile(string.Empty);
        }
    }

    /// <summary>
    /// サムネール情報
    /// </summary>
    public ThumbFile ThumbFile
    {
        get
        {
            return thumbFile;
        }
        set
        {
            thumbFile = value;
        }
    }

    /// <summary>
    /// ファイル名登録
    /// </summary>
    /// <param name="fileName"></param>
    public void SetThumbFileName(string fileName)
    {
        // Writes into the current ThumbFile in place, so it needs a non-null ThumbFile, which the
        // constructor provides.
        thumbFile.ThumbFileName = fileName;
    }
}
