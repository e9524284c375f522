using System;
using CaltaDex;
using CaltaDex.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DOTween演出の窓口クラス
/// Each kind of tween is made by its effect class in DoTween.cs; the easing is chosen by name.
/// </summary>
public class DoTweenOperator
{
    /// <summary>
    /// 表示エフェクトの種類
    /// </summary>
    public enum EffectType
    {
        NORMAL,
        BLEND,
        WIPE
    }

    /// <summary>
    /// BLEND・WIPEの既定のエフェクト時間(ミリ秒)。NORMALは0
    /// </summary>
    private const int DefaultEffectTime = 500;

    /// <summary>
    /// 揺れの振動数
    /// </summary>
    private const int QuakeVibrato = 10;

    private static DoTweenOperator instance;

    private DoTweenFade fade = new DoTweenFade();
    private DoTweenQuake quake = new DoTweenQuake();
    private DoTweenMove move = new DoTweenMove();
    private AlphaFader alphaFader = new AlphaFader();

    public static DoTweenOperator Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DoTweenOperator();
            }
            return instance;
        }
    }

    /// <summary>
    /// インスタンスを破棄する。次にInstanceを参照した時に作り直される
    /// </summary>
    public void ClearInstance()
    {
        instance = null;
    }

    /// <summary>
    /// エフェクト名をEffectTypeに変換する。該当しない名前はeffectTypeのまま返す
    /// </summary>
    public EffectType ConvertEffectType(string effectTypeName, EffectType effectType)
    {
        if (Enum.IsDefined(typeof(EffectType), effectTypeName))
        {
            return (EffectType)Enum.Parse(typeof(EffectType), effectTypeName);
        }
        return effectType;
    }

    /// <summary>
    /// エフェクトの既定時間(ミリ秒)を取得する
    /// </summary>
    public int GetDefaultEffectTime(string effectTypeName)
    {
        if (ConvertEffectType(effectTypeName, EffectType.NORMAL) == EffectType.NORMAL)
        {
            return 0;
        }
        return DefaultEffectTime;
    }

    /// <summary>
    /// CanvasGroupのフェードイン
    /// </summary>
    public Tween FadeIn(CanvasGroup canvasGroup, float time, string easingName, Action startAction, Action completeAction)
    {
        Tween tween = fade.Action(canvasGroup, 1f, time);
        SetTweenOptions(tween, easingName, startAction, completeAction);
        return tween;
    }

    /// <summary>
    /// CanvasGroupのフェードアウト
    /// </summary>
    public Tween FadeOut(CanvasGroup canvasGroup, float time, string easingName, Action completeAction)
    {
        Tween tween = fade.Action(canvasGroup, 0f, time);
        SetTweenOptions(tween, easingName, null, completeAction);
        return tween;
    }

    /// <summary>
    /// 画像のアルファを現在値からalphaValueまで変化させる
    /// </summary>
    public Tween SetFadeAlpha(Image image, float time, float alphaValue, Action startAction = null, Action completeAction = null, string easingName = "")
    {
        Tween tween = alphaFader.ToAlphaImage(image, alphaValue, time);
        SetTweenOptions(tween, easingName, startAction, completeAction);
        return tween;
    }

    /// <summary>
    /// 揺らす。終了時に揺れる前の位置へ戻す
    /// </summary>
    public Tween Quake(GameObject target, Vector3 quakeValue, float time, Action completeAction)
    {
        Vector3 initialPos = target.transform.position;
        Tween tween = quake.Action(target, quakeValue, time, QuakeVibrato);
        tween.OnComplete(() =>
        {
            quake.CompleteAction(target, initialPos);
            if (completeAction != null)
            {
                completeAction();
            }
        });
        return tween;
    }

    /// <summary>
    /// 現在の位置からmovePos分だけ移動させる
    /// </summary>
    public Tween Move(UIBaseObjectController target, Vector3 movePos, float time, string easingName, Action completeAction = null)
    {
        Tween tween = move.Action(target.gameObject, target.transform.localPosition + movePos, time);
        SetTweenOptions(tween, easingName, null, completeAction);
        return tween;
    }

    /// <summary>
    /// 動作中の演出を最終値まで進めて破棄する
    /// </summary>
    public void TweenKill(Tween tween)
    {
        // The fade tweens are null until their first fade, so there may be nothing to kill.
        if (tween == null)
        {
            return;
        }
        tween.Kill(true);
    }

    /// <summary>
    /// A DOTween ease name in any case ("LINEAR", "OutQuart") sets that ease; an empty or unknown name
    /// keeps DOTween's default ease.
    /// </summary>
    private void SetTweenOptions(Tween tween, string easingName, Action startAction, Action completeAction)
    {
        Ease ease;
        if (Enum.TryParse(easingName, true, out ease))
        {
            tween.SetEase(ease);
        }
        if (startAction != null)
        {
            tween.OnStart(() => startAction());
        }
        if (completeAction != null)
        {
            tween.OnComplete(() => completeAction());
        }
    }
}
