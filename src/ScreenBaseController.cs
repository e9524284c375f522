using System;
using CaltaDex.UI;
using UnityEngine;

/// <summary>
/// スクリーンベースのコントローラー
/// One scene's screens sit under it; the scene is faded in with its CanvasGroup or wiped in with its
/// UITransition. DrawPriority adds those components before this one.
/// </summary>
public class ScreenBaseController : MonoBehaviour
{
    public UITransition uiTransition;

    public CanvasGroup CanvasGroup { get; private set; }

    private void Awake()
    {
        CanvasGroup = GetComponent<CanvasGroup>();
        uiTransition = GetComponent<UITransition>();
    }

    /// <summary>
    /// 配下のグラフィックオブジェクトを全て破棄する
    /// </summary>
    public void AllDeleteGraphicController()
    {
        foreach (GraphicObjectController graphicObj in GetComponentsInChildren<GraphicObjectController>(true))
        {
            graphicObj.Destroy();
        }
    }

    /// <summary>
    /// textureNameのマスク画像でワイプする。終了時にactionを実行する
    /// </summary>
    public void SetOutTransition(string textureName, float time, Action action)
    {
        uiTransition.Setup();
        uiTransition.SetMaterial();
        uiTransition.SetMaskTexture(textureName);
        uiTransition.FadeOutUITransition(time, action);
    }
}
