// Stand-in for the iTween asset: Hash, and FadeTo fading the material colour alpha of every Renderer
// in an object and its children to "alpha" over "time" seconds after "delay" seconds, with iTween's
// default easing (easeOutExpo). As in iTween, a UI object (Graphics, CanvasGroup; no Renderer) is
// left as it is. It runs on the DOTween stand-in's tweens.
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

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
        foreach (Renderer renderer in target.GetComponentsInChildren<Renderer>())
        {
            Material material = renderer.material;
            DOTween.To(() => material.color.a, a => material.color = new Color(material.color.r, material.color.g, material.color.b, a), alpha, time).SetDelay(delay).SetEase(Ease.OutExpo);
        }
    }
}
