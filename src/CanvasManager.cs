/*
 * Wraps the scene's main canvas, found by the "MainCanvas" tag. The constructor sets its pivot to
 * top-left and its size to 1280×720 and keeps its CanvasScaler. The size and object getters look
 * the canvas up again on each call, so the stored reference follows whichever tagged canvas exists
 * at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasManager
{
	private Canvas canvas;

	private CanvasScaler canvasScaler;

	public CanvasManager()
	{
		SetCanvas();
	}

	public void SetCanvas()
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("MainCanvas");
		// Uses the first tagged object; if none exists, the empty array makes this index throw.
		canvas = array[0].GetComponent<Canvas>();
		((Component)canvas).GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
		// The canvas size is set after the pivot is moved to the top-left corner (0, 1).
		SetCanvasSize(new Vector2(1280f, 720f));
		canvasScaler = ((Component)canvas).gameObject.GetComponent<CanvasScaler>();
	}

	public Canvas GetCanvas()
	{
		return canvas;
	}

	public CanvasScaler GetCanvasScaler()
	{
		return canvasScaler;
	}

	public GameObject GetCanvasObject()
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("MainCanvas");
		canvas = array[0].GetComponent<Canvas>();
		if (canvas == null)
		{
			SetCanvas();
		}
		return ((Component)canvas).gameObject;
	}

	public Vector2 GetCanvasSize()
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("MainCanvas");
		canvas = array[0].GetComponent<Canvas>();
		return ((Component)canvas).GetComponent<RectTransform>().sizeDelta;
	}

	public void SetCanvasSize(Vector2 size)
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("MainCanvas");
		canvas = array[0].GetComponent<Canvas>();
		((Component)canvas).GetComponent<RectTransform>().sizeDelta = size;
	}
}
