/*
 * Routes script graphic commands to one GraphicController placed on the game canvas. Every command
 * first calls Initialize, which finds the canvas and creates and sets up the controller only when
 * none exists, so commands work whether or not anything was shown before. Destroy clears
 * DrawPriority's screen list and disposes of the controller. The next command then builds a new
 * controller, while canvasObj is kept.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CaltaDex.UI;

/// <summary>
/// グラフィック専用のラッパー
/// </summary>
public class GraphicWrapper
{
    /// <summary>
    /// CG制御をまとめているクラス
    /// </summary>
    public GraphicController graphicController = null;

    /// <summary>
    /// CGを表示する背景
    /// </summary>
    public GameObject canvasObj;

    public GraphicWrapper()
    {
    }

    #region 貼り付けメソッド(サービス)     #873

    public void Initialize()
    {
        if (canvasObj == null)
        {
            canvasObj = CaltaDex.GameManager.Instance.CanvasManager.GetCanvasObject();
        }

        //CG制御クラスの生成(未作成なら作成/演出時は作成される為省略)
        //表示しない場合、命令を受けるまで作成されないのでnullの場合は作る
        if (graphicController == null)
        {
            // Maps to the GraphicController prefab, with GraphicController as both the object name
            // and the image name. Setup runs once for each controller created here.
            graphicController = UIManager.Create<GraphicController>(canvasObj, "GraphicController", "GraphicController");
            graphicController.Setup();
        }
    }

    public void Destroy()
    {
        DrawPriority drawPriority = DrawPriority.Instance;
        // The screen list is cleared even when no controller exists.
        drawPriority.ClearScreenList();

        if (graphicController != null)
        {
            //CG制御クラスの破棄
            graphicController.DestroyGraphicController();
            // Clearing the field is what lets the next Initialize build a fresh controller.
            graphicController = null;
        }
    }

    public void SetPosition(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int xPos, int yPos)
    {
        Initialize();
    }

    #endregion

    #region パーツ単位コマンド系

    //ディスプレイ演出
    public void SetDisplay(string effectType = "", int effectTime = 0, string easeingType = "")
    {
        Initialize();
        // Empty strings and 0 are passed through unchanged when the script gives no effect.
        graphicController.SetDisplay(effectType, effectTime, easeingType);
    }

    //CG表示パーツ単位
    public void SetCgParts(GraphicObjectController graphicObjectController, string fileName, Vector3 pos)
    {
        // Like the other commands, this calls Initialize so the controller exists before use.
        Initialize();
        graphicController.SetCgParts(graphicObjectController, fileName, pos);
    }

    //背景消去
    public void SetClear(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int fadeTime, bool isWait)
    {
        Initialize();
        graphicController.SetClear(targetScreen, spType, fadeTime, isWait);
    }

    //画面振動
    public void SetQuake(DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType,
        int rollingValue, int pitchingValue, int quakeTime, bool isWait)
    {
        Initialize();
        graphicController.SetQuake(targetScreen, spType, rollingValue, pitchingValue, quakeTime, isWait);
    }

    //画面フィルタ
    public void SetFilter(DrawPriority.ScreenType targerScreen, DrawPriority.SpType spType,string filterName = "None",
		string colorName = "", int alphaValue = 100)
    {
        Initialize();
        graphicController.SetFilter(targerScreen, spType, filterName, colorName, alphaValue);
    }

    //同調処理
    public void SetSyncro(TargetProcess target, bool isCancel)
    {
        Initialize();
        graphicController.SetSyncro(target, isCancel);
    }

    //グラフィック移動
    public void SetMove(
        DrawPriority.ScreenType targetScreen, DrawPriority.SpType spType, int xPos = 0, int yPos = 0,
        int moveTime = 100, string easingType = "LINEAR")
    {
        Initialize();
        // With the defaults, the move goes to (0, 0) with moveTime 100 and LINEAR easing.
        graphicController.SetMove(targetScreen, spType, xPos, yPos, moveTime, easingType);
    }
    #endregion
}
