/*
 * A persistent on-screen overlay for short debug messages. Init must run first: it builds the
 * overlay's own canvas and scaler, a half-transparent white panel and black centered text, then
 * hides the object and keeps it across scene loads. SetDebugTelop fills in the text, shows the
 * overlay above its siblings and starts a coroutine that hides it after five seconds. Separately,
 * in debug mode, F11 writes the in-game and local variables, without the permanent ones, to
 * CheckDebugImage.txt.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex
{
	public class DebugTelop : SingletonMonoBehaviour<DebugTelop>
	{
		private TextMeshProUGUI debugText;

		private Coroutine debugCoroutine;

		public void Init()
		{
			Canvas canvas = ((Component)this).gameObject.AddComponent<Canvas>();
			canvas.renderMode = RenderMode.ScreenSpaceOverlay;
			// Sorting order 100 draws this overlay canvas above overlay canvases with a lower
			// order.
			canvas.sortingOrder = 100;
			CanvasScaler canvasScaler = ((Component)this).gameObject.AddComponent<CanvasScaler>();
			canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
			canvasScaler.referenceResolution = new Vector2(1280f, 720f);
			canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
			// A match value of 0 scales by width only; for example, a 1920-wide screen gives a
			// scale factor of 1920 / 1280 = 1.5.
			canvasScaler.matchWidthOrHeight = 0f;
			canvasScaler.referencePixelsPerUnit = 100f;
			// Positions are measured from the canvas center; at the 1280×720 reference size the
			// 500×100 panel at (-390, 310) spans x from -640 to -140 and y from 260 to 360,
			// covering the top-left corner.
			Image backgroundImage = new GameObject().AddComponent<Image>();
			((Component)backgroundImage).transform.SetParent(((Component)this).gameObject.transform);
			((Graphic)backgroundImage).color = new Color(1f, 1f, 1f, 0.5f);
			((Component)backgroundImage).transform.localPosition = new Vector2(-390f, 310f);
			((Component)backgroundImage).GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 100f);
			((Object)backgroundImage).name = "ImageBG";
			// The text object uses the same position and size as the panel, so the text is
			// centered inside it.
			debugText = new GameObject().AddComponent<TextMeshProUGUI>();
			((TMP_Text)debugText).transform.SetParent(((Component)this).gameObject.transform);
			((TMP_Text)debugText).transform.localPosition = new Vector2(-390f, 310f);
			((Component)debugText).GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 100f);
			((Graphic)debugText).color = new Color(0f, 0f, 0f);
			((TMP_Text)debugText).fontSize = 18f;
			((TMP_Text)debugText).alignment = TextAlignmentOptions.Center;
			((Object)debugText).name = "DebugText";
			((Component)this).gameObject.SetActive(false);
			// The overlay stays hidden until the first message and lives on across scene loads.
			Object.DontDestroyOnLoad((Object)((Component)this).gameObject);
		}

		private void Update()
		{
			if (StatusManager.gameMode == StatusManager.GameMode.Debug && Input.GetKeyDown(KeyCode.F11))
			{
				WriteTextVariable();
			}
		}

		private void WriteTextVariable()
		{
			if (StatusManager.gameMode == StatusManager.GameMode.Debug)
			{
				GlobalManager instance = SingletonMonoBehaviour<GlobalManager>.Instance;
				string text = Application.streamingAssetsPath + "/CheckDebugImage.txt";
				FileInfo fileInfo = new FileInfo(text);
				if (((FileSystemInfo)fileInfo).Exists)
				{
					global::System.IO.File.Delete(text);
				}
				FileStream fileStream = new FileStream(text, FileMode.Create, FileAccess.Write);
				StreamWriter streamWriter = new StreamWriter(fileStream);
				((TextWriter)streamWriter).WriteLine("*Ingame変数*");
				foreach (KeyValuePair<string, string> allIngame in instance.GetAllIngames())
				{
					((TextWriter)streamWriter).WriteLine("{0},{1}", allIngame.Key, allIngame.Value);
				}
				((TextWriter)streamWriter).WriteLine("*Local変数*");
				foreach (KeyValuePair<string, string> item in instance.GetAllLocalVariable())
				{
					((TextWriter)streamWriter).WriteLine("{0},{1}", item.Key, item.Value);
				}
				((TextWriter)streamWriter).Close();
				((Stream)fileStream).Close();
			}
		}

		/// <summary>
		/// debugText is created only in Init, so Init must have run before this is called.
		/// </summary>
		public void SetDebugTelop(string _debugText)
		{
			((Component)this).gameObject.SetActive(true);
			((Component)this).transform.SetAsLastSibling();
			((TMP_Text)debugText).text = _debugText;
			debugCoroutine = StartCoroutine(DeleteDebugTelop());
		}

		private IEnumerator DeleteDebugTelop()
		{
			// After five seconds the whole overlay is deactivated, whatever text it shows.
			yield return new WaitForSeconds(5f);
			((Component)this).gameObject.SetActive(false);
			yield return null;
		}
	}
}
