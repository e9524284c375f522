/*
 * Lets code that is not a MonoBehaviour run coroutines on a hidden host object, created on first
 * use and kept across scene loads.
 */
using UnityEngine;

public class CoroutineHandler : MonoBehaviour
{
	protected static CoroutineHandler m_Instance = null;

	public static CoroutineHandler instance
	{
		get
		{
			// Unity's == treats a destroyed host as null, so a new one is created after the old
			// one is gone.
			if (m_Instance == null)
			{
				GameObject gameObject = new GameObject("CoroutineHandler");
				Object.DontDestroyOnLoad(gameObject);
				m_Instance = gameObject.AddComponent<CoroutineHandler>();
			}
			return m_Instance;
		}
	}

	public void OnDisable()
	{
		if (m_Instance == this)
		{
			// Disabling the registered host destroys its object, which ends any coroutines still
			// running on it.
			Object.Destroy(((Component)m_Instance).gameObject);
		}
	}

	public static Coroutine StartStaticCoroutine(global::System.Collections.IEnumerator coroutine)
	{
		return instance.StartCoroutine(coroutine);
	}

	public static void StopStaticCoroutine(Coroutine coroutine)
	{
		// Only this coroutine ends; the others on the host go on.
		instance.StopCoroutine(coroutine);
	}
}
