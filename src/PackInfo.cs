using UnityEngine;

/// <summary>
/// One entry of a packed file: name, size and its index in the pack list.
/// </summary>
public class PackInfo
{
    /// <summary>
    /// facPackFileのファイル名
    /// </summary>
    public string fileName;
    /// <summary>
    /// facPackFileのファイルサイズ
    /// </summary>
    public int size;
    /// <summary>
    /// facpackProFileの配列番号
    /// </summary>
    public int index;

    /// <summary>
    /// The constructor stores size and index as given, with no range check.
    /// </summary>
    public PackInfo(string _fileName, int _size, int _index)
    {
        fileName = _fileName;
        size = _size;
        index = _index;
    }
}
