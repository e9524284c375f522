using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CGのセットするクラス
/// </summary>
[System.Serializable]
public class CgCurrentValue
{
    /// <summary>
    /// 表示箇所の名前
    /// </summary>

    [SerializeField]
    private string cgPosition;

    /// <summary>
    /// CGのスプライト用の表示
    /// </summary>

    [SerializeField]
    private string cgPositionSp;

    /// <summary>
    /// CGの名前
    /// </summary>

    [SerializeField]
    private string cgName;

    /// <summary>
    /// CGの表情の名前
    /// </summary>

    [SerializeField]
    private string faceName;

    /// <summary>
    /// CGの表示の深さ
    /// </summary>

    [SerializeField]
    private int zAxis;

    /// <summary>
    /// CGの立ち絵の削除か
    /// </summary>
    [SerializeField]
    private bool isStandDelete;

    /// <summary>
    /// CGのフラグ管理
    /// </summary>

    [SerializeField]
    private int isDispFlag;

    /// <summary>
    /// CGのキャラクター名
    /// </summary>

    [SerializeField]
    private string charaName;

    /// <summary>
    /// CGの引数を渡すプロパティ
    /// </summary>
    private GraphicSetOptions graphicSetOptions;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="_screenType"></param>
    /// <param name="_spType"></param>
    /// <param name="_cgName"></param>
    /// <param name="_faceName"></param>
    /// <param name="_zAxis"></param>
    /// <param name="_isStandDelete"></param>
    /// <param name="_isDispFlag"></param>
    /// <param name="_charaName"></param>
    /// <param name="_options"></param>
    public CgCurrentValue(string _screenType, string _spType, string _cgName, string _faceName, int _zAxis, bool _isStandDelete, int _isDispFlag, string _charaName, object[] _options)
    {
        // The screen and sprite types are stored as position names; only the options array is
        // converted, into a GraphicSetOptions.
        cgPosition = _screenType;
        cgPositionSp = _spType;
        cgName = _cgName;
        faceName = _faceName;
        zAxis = _zAxis;
        isStandDelete = _isStandDelete;
        isDispFlag = _isDispFlag;
        charaName = _charaName;
        // A new options object is built for each instance, so changing it through the property
        // affects only this value.
        graphicSetOptions = new GraphicSetOptions(_options);
    }

    /// <summary>
    /// CG表示箇所プロパティ
    /// </summary>
    public string CgPosition
    {
        // These properties read and write the serialized fields directly, so values set in the
        // Inspector and in code are the same state.
        get { return cgPosition; }
        set { cgPosition = value; }
    }

    /// <summary>
    /// CGスプライト表示箇所プロパティ
    /// </summary>
    public string CgPositionSp
    {
        get { return cgPositionSp; }
        set { cgPositionSp = value; }
    }

    /// <summary>
    /// CG名前プロパティ
    /// </summary>
    public string CgName
    {
        get { return cgName; }
        set { cgName = value; }
    }

    /// <summary>
    /// CG認の表情の名前プロパティ
    /// </summary>
    public string FaceName
    {
        get { return faceName; }
        set { faceName = value; }
    }

    /// <summary>
    /// z軸の深さを保存するプロパティ
    /// </summary>
    public int ZAxis
    {
        get { return zAxis; }
        set { zAxis = value; }
    }

    /// <summary>
    /// 立ち絵を削除するかどうかのプロパティ
    /// </summary>
    public bool IsStandDelete
    {
        get { return isStandDelete; }
        set { isStandDelete = value; }
    }

    /// <summary>
    /// CGを表示するかどうかのプロパティ
    /// </summary>
    public int IsDispFlag
    {
        // An int rather than a bool, so it can hold more than two display states.
        get { return isDispFlag; }
        set { isDispFlag = value; }
    }

    /// <summary>
    /// CGのキャラクター名プロパティ
    /// </summary>
    public string CharaName
    {
        get { return charaName; }
        set { charaName = value; }
    }

    /// <summary>
    /// CGのオプションのプロパティ
    /// </summary>
    public GraphicSetOptions GraphicSetOptions
    {
        // graphicSetOptions is not serialized, so after Unity deserializes an instance without
        // calling this constructor, it stays null.
        get { return graphicSetOptions; }
        set { graphicSetOptions = value; }
    }
}
