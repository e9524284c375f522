using System.Collections.Generic;
using UnityEngine;

//Move文の情報保存クラス

public class MoveParamValue
{
    //スクリーンのタイプ
    private string screenType;

    //スプライトタイプ
    private string spType;

    //Xポジション
    private int xPos;

    //Yポジション
    private int yPos;

    //移動時にかかる時間
    private int moveTime;

    //イージングのタイプ
    private string easingType;


    //コンストラクタ
    //格納メソッド
    public MoveParamValue(string _screenType, string _spType, int _xPos, int _yPos, int _moveTime, string _easingType)
    {
        screenType = _screenType;
        spType = _spType;
        xPos = _xPos;
        yPos = _yPos;
        moveTime = _moveTime;
        easingType = _easingType;
    }


    //スクリーンタイプのプロパティ
    public string ScreenType
    {
        get { return screenType; }
        set { screenType = value; }
    }

    //スプライトタイプのプロパティ
    public string SpType
    {
        get { return spType; }
        set { spType = value; }

    }

    //Xポジションのプロパティ
    public int XPos
    {
        get { return xPos; }
        set { xPos = value; }
    }

    //Yポジションのプロパティ
    public int YPos
    {
        get { return yPos; }
        set { yPos = value; }
    }

    //移動にかかる時間のプロパティ
    public int MoveTime
    {
        get { return moveTime; }
        set { moveTime = value; }
    }

    //イージングタイプのプロパティ
    public string EasingType
    {
        get { return easingType; }
        set { easingType = value; }
    }
}



//moveの情報を格納
public class SetMoveParamValue
{
    //初期化メソッド
    public SetMoveParamValue()
    {
        // Starts empty so RegisterMoveValue can search at once.
        if (moveValueList == null)
        {
            moveValueList = new List<MoveParamValue>();
        }
    }



    //格納リスト
    private List<MoveParamValue> moveValueList;

    #region//プロパティ
    public List<MoveParamValue> MoveValueList
    {
        get { return moveValueList; }
        set { moveValueList = value; }
    }

    #endregion

    //情報登録
    public void RegisterMoveValue(string _screenType, string _spType, int _xPos, int _yPos, int _moveTime, string _easingType)
    {
        //ターゲットの情報と同じものがないかチェック
        MoveParamValue findSPType = moveValueList.Find(x => x.SpType == _spType);
        // The lookup and the replacement below match on sprite type alone, as ActPlay drives one
        // object per sprite type.
        MoveParamValue moveValue = new MoveParamValue(_screenType, _spType, _xPos, _yPos, _moveTime, _easingType);

        //一致するものがないならデータ登録
        if (findSPType == null)
        {
            // A sprite type not seen before is appended. There is at most one entry per sprite
            // type.
            moveValueList.Add(moveValue);
        }
        else
        {
            //キャラの移動ポジションが登録されたか
            for (int i = moveValueList.Count, j = 0; j < i; j++)
            {
                MoveParamValue info = moveValueList[j];
                //特定キャラの移動ポジションがあったなら更新
                if (info.SpType == _spType)
                {
                    // The entry is replaced with the new values rather than changed in place.
                    moveValueList[j] = moveValue;
                }
            }
        }
    }

    //リストの初期化
    public void RemoveMoveValue()
    {

        moveValueList.Clear();

    }
}
