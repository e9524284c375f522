/*
 * Wraps DOTween tweens behind a common base whose Action overloads log a message and return null,
 * so calling an overload the subclass doesn't override yields null. The fade, quake and move
 * subclasses override the overloads they support, call base.Init to set DOTween's options, then
 * build and return the tween. CompleteAction jumps straight to the end state by assigning alpha or
 * position.
 */
using UnityEngine;
using DG;
using DG.Tweening;

/// <summary>
/// DOTween用ベースクラス
/// </summary>
public abstract class DoTweenBase
{
    /// <summary>
    /// 初期化メソッド
    /// </summary>
    public virtual void Init()
    {
        // Calls DOTween.Init with recycling off, safe mode on and only errors logged; it runs
        // again before every tween the subclasses build.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
    }

    public virtual Tween Action()
    {
        Debug.Log("ActionNull!!");
        return null;
    }

    public virtual Tween Action(CanvasGroup canvasGroup, float alphaValue, float endTime)
    {
        Debug.Log("FadeActionNull!!");
        return null;
    }

    public virtual Tween Action(GameObject gameObject, Vector3 quakePos, float quakeTime,int vibratoValue)
    {
        Debug.LogError("QuakeActionNull!!");
        return null;
    }

    public virtual Tween Action(GameObject gameObject, Vector3 movePos, float moveTime)
    {
        Debug.LogError("MoveActionNull!!");
        return null;
    }

    public virtual Tween Action(GameObject gameObject,float standByTime ,Vector3 middlePos,float middleTime, Vector3 endPos, float endTime)
    {
        Debug.LogError("MoveActionNull!!");
        return null;
    }

    /// <summary>
    /// CanvasGroup系の制御が完了していた場合の強制完了させるのに使う
    /// </summary>
    public virtual void CompleteAction(CanvasGroup canvasGroup,float alphaValue)
    {
    }

    /// <summary>
    /// Vector3系の制御が完了していた場合の強制完了させるのに使う
    /// </summary>
    public virtual void CompleteAction(GameObject gameObject, Vector3 quakePos)
    {
    }

}

/// <summary>
/// DoTweenFade
/// </summary>
public class DoTweenFade : DoTweenBase
{
    public override Tween Action(CanvasGroup canvasGroup, float alphaValue,float endTime)
    {
        // DO TWeenの初期化を行う
        base.Init();

        // Tweens canvasGroup.alpha from its current value to alphaValue over endTime seconds, for
        // example from 0 to 1 in 0.5 s.
        var fade = DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, alphaValue, endTime);
        return fade;
    }

    public override void CompleteAction(CanvasGroup canvasGroup, float alphaValue)
    {
        canvasGroup.alpha = alphaValue;
    }
}

public class DoTweenQuake : DoTweenBase
{
    public override Tween Action(GameObject gameObject, Vector3 quakePos, float quakeTime, int vibratoValue)
    {
        // DO TWeenの初期化を行う
        base.Init();

        // Shakes with strength quakePos and vibratoValue vibrations, with randomness 90, no
        // snapping and fade-out on.
        var quake = gameObject.transform.DOShakePosition(quakeTime, quakePos, vibratoValue, 90, false, true);
        return quake;
    }

    public override void CompleteAction(GameObject gameObject, Vector3 initialPos)
    {
        gameObject.transform.position = initialPos; // ShakePositionをCompleteにしても、ゲームオブジェクトの位置がリセットされず、初期位置に戻らないのでこの処理を行う
    }
}

public class DoTweenMove : DoTweenBase
{
    public override Tween Action(GameObject gameObject, Vector3 movePos, float moveTime)
    {
        // DO TWeenの初期化を行う
        base.Init();

        var move = gameObject.transform.DOLocalMove(movePos, moveTime,false);
        return move;
    }

    public override Tween Action(GameObject gameObject, float standByTime, Vector3 middlePos, float middleTime, Vector3 endPos, float endTime)
    {
        // DO TWeenの初期化を行う
        base.Init();

        // 止まった状態を作るためにシーケンスを作る
        var move = DOTween.Sequence().Insert(0, gameObject.transform.DOLocalMove(middlePos, middleTime, false)).Insert(standByTime, gameObject.transform.DOLocalMove(endPos, endTime));


        // The sequence holds both legs, so it is the tween returned.
     
        return move;
    }

    public override void CompleteAction(GameObject gameObject, Vector3 movePos)
    {
        // Sets localPosition to match DOLocalMove, whereas the quake override sets world position.
        gameObject.transform.localPosition = movePos;
    }

}
