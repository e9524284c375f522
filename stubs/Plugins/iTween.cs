// Stand-in for the iTween asset: Hash, and FadeTo fading a UI object's alpha (its CanvasGroup, else
// every Graphic in it and its children) to "alpha" over "time" seconds after "delay" seconds, with
// iTween's default easing (easeOutExpo). It runs on the DOTween stand-in's tweens.
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hashTable = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hashTable[args[i]] = args[i + 1];
        }
        return hashTable;
    }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        float alpha = Convert.ToSingle(args["alpha"]);
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        float delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        CanvasGroup group = target.GetComponent<CanvasGroup>();
        if (group != null)
        {
            group.DOFade(alpha, time).SetDelay(delay).SetEase(Ease.OutExpo);
            return;
        }
        foreach (Graphic graphic in target.GetComponentsInChildren<Graphic>())
        {
            graphic.DOFade(alpha, time).SetDelay(delay).SetEase(Ease.OutExpo);
        }
    }
}
