using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// コルーチンを順番に実行するクラス
/// Each appended coroutine starts when the one before it has ended, all on the owner given to the
/// constructor; the completion action runs after the last one.
/// </summary>
public class CoroutineSequence
{
    private MonoBehaviour owner;

    private List<IEnumerator> enumeratorList = new List<IEnumerator>();

    private Action completedAction;

    public CoroutineSequence(MonoBehaviour owner)
    {
        this.owner = owner;
    }

    public void Append(IEnumerator enumerator)
    {
        enumeratorList.Add(enumerator);
    }

    public void OnCompleted(Action action)
    {
        completedAction = action;
    }

    public void Play()
    {
        owner.StartCoroutine(PlayCoroutine());
    }

    private IEnumerator PlayCoroutine()
    {
        foreach (IEnumerator enumerator in enumeratorList)
        {
            yield return owner.StartCoroutine(enumerator);
        }
        if (completedAction != null)
        {
            completedAction();
        }
    }
}
