using System;
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 描画優先度(画面の階層)管理クラス
/// Two screen bases sit under the graphic controller, each holding the PosBg, PosSp and PosText
/// screens in that drawing order. The last base is the scene on show; the first is where the next
/// scene is built, and ChangeScreenBaseObject brings it to the front.
/// </summary>
public class DrawPriority
{
    /// <summary>
    /// 画面の種類。PosAllはスクリーンベースそのもの
    /// </summary>
    public enum ScreenType
    {
        PosAll,
        PosBg,
        PosSp,
        PosText
    }

    /// <summary>
    /// 画像の配置枠。SpNonは背景、SpAからSpEは立ち絵
    /// </summary>
    public enum SpType
    {
        SpNon,
        SpA,
        SpB,
        SpC,
        SpD,
        SpE,
        SpAll,
        SpBase,
        SpTrans
    }

    /// <summary>
    /// 画面オブジェクト
    /// </summary>
    public class ScreenObject
    {
        public GameObject Object;
    }

    private const int ScreenBaseCount = 2;

    private static DrawPriority instance = new DrawPriority();

    private List<ScreenBaseController> screenBaseList = new List<ScreenBaseController>();

    private List<ScreenObject> screenObjectList = new List<ScreenObject>();

    public static DrawPriority Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// 表示中のスクリーンベースの画面。ScreenTypeの順に並ぶ
    /// </summary>
    public List<ScreenObject> ScreenObjectList
    {
        get { return screenObjectList; }
    }

    /// <summary>
    /// スクリーンベースを生成する
    /// </summary>
    public void Initialize(GameObject parent)
    {
        ClearScreenList();
        for (int i = 0; i < ScreenBaseCount; i++)
        {
            screenBaseList.Add(CreateScreenBase(parent.transform));
        }
        SetScreenObjectList();
    }

    /// <summary>
    /// スクリーンの登録を解除する
    /// </summary>
    public void ClearScreenList()
    {
        screenBaseList.Clear();
        screenObjectList.Clear();
    }

    /// <summary>
    /// 次の場面を作るスクリーンベース。場面切替後は前の場面
    /// </summary>
    public ScreenBaseController GetFristScreenBase()
    {
        return screenBaseList.FirstOrDefault();
    }

    /// <summary>
    /// 表示中のスクリーンベース
    /// </summary>
    public ScreenBaseController GetLastScreenBase()
    {
        return screenBaseList.LastOrDefault();
    }

    public ScreenObject GetTargetScreen(ScreenType screenType)
    {
        return screenObjectList[(int)screenType];
    }

    /// <summary>
    /// 次の場面を作ったスクリーンベースを最前面にして、表示中のスクリーンベースにする
    /// </summary>
    public void ChangeScreenBaseObject()
    {
        ScreenBaseController nextScreenBase = GetFristScreenBase();
        screenBaseList.Remove(nextScreenBase);
        screenBaseList.Add(nextScreenBase);
        nextScreenBase.transform.SetAsLastSibling();
        SetScreenObjectList();
    }

    /// <summary>
    /// 画面に親子付けする。isFristなら次の場面を作るスクリーンベース、違えば表示中のスクリーンベース
    /// </summary>
    public void SetParent(bool isFrist, ScreenType screenType, Transform target)
    {
        ScreenBaseController screenBase = isFrist ? GetFristScreenBase() : GetLastScreenBase();
        target.SetParent(GetScreen(screenBase, screenType), false);
    }

    /// <summary>
    /// 親の画面からの位置を設定する
    /// </summary>
    public void SetPositon(int xPos, int yPos, Transform target)
    {
        target.localPosition = new Vector3(xPos, yPos);
    }

    /// <summary>
    /// 表示していないスクリーンベースの立ち絵画面に移す
    /// </summary>
    public void SetDammyScreenParent(GraphicObjectController graphicObject)
    {
        SetParent(true, ScreenType.PosSp, graphicObject.transform);
    }

    private void SetScreenObjectList()
    {
        screenObjectList.Clear();
        foreach (ScreenType screenType in Enum.GetValues(typeof(ScreenType)))
        {
            ScreenObject screenObject = new ScreenObject();
            screenObject.Object = GetScreen(GetLastScreenBase(), screenType).gameObject;
            screenObjectList.Add(screenObject);
        }
    }

    private Transform GetScreen(ScreenBaseController screenBase, ScreenType screenType)
    {
        if (screenType == ScreenType.PosAll)
        {
            return screenBase.transform;
        }
        return screenBase.transform.Find(screenType.ToString());
    }

    /// <summary>
    /// The base carries the CanvasGroup for fades and the RawImage, Mask and UITransition for wipes;
    /// it and its screens are the size of the canvas reference resolution.
    /// </summary>
    private ScreenBaseController CreateScreenBase(Transform parent)
    {
        Vector2 size = GameManager.Instance.CanvasManager.GetCanvasScaler().referenceResolution;
        GameObject screenBase = new GameObject("ScreenBase", typeof(RectTransform));
        screenBase.transform.SetParent(parent, false);
        screenBase.GetComponent<RectTransform>().sizeDelta = size;
        screenBase.AddComponent<CanvasGroup>();
        screenBase.AddComponent<RawImage>();
        screenBase.AddComponent<Mask>().showMaskGraphic = false;
        screenBase.AddComponent<UITransition>();
        foreach (ScreenType screenType in new ScreenType[] { ScreenType.PosBg, ScreenType.PosSp, ScreenType.PosText })
        {
            GameObject screen = new GameObject(screenType.ToString(), typeof(RectTransform));
            screen.transform.SetParent(screenBase.transform, false);
            screen.GetComponent<RectTransform>().sizeDelta = size;
        }
        return screenBase.AddComponent<ScreenBaseController>();
    }
}
