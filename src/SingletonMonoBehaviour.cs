/*
 * Gives each MonoBehaviour subclass T a static Instance, found lazily in the scene with
 * FindObjectOfType and then cached; if none exists it logs an error and returns null. Awake logs
 * an error when the awakening component is not the one Instance resolves to.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    protected SingletonMonoBehaviour() {}

    public static T Instance
    {
        get
        {
            // Unity's null check is also true for a destroyed object, so a destroyed instance
            // makes the next access search the scene again.
            if (instance == null)
            {
                System.Type type = typeof(T);

                instance = (T)FindObjectOfType(type);
                if (instance == null)
                {
                    Debug.LogError(type + " をアタッチしてるGameObjectは存在しません");
                }
            }

            return instance;
        }
    }

    protected virtual void Awake()
    {
        // 他のGameObjectにアタッチされているか調べる
        if (this != Instance)
        {
            Debug.LogError(typeof(T) + " は既に他のGameObjectにアタッチされています" + " アタッチされているGameObjectは " + Instance.gameObject.name + " です.");
        }
    }
}
