/*
 * Shared handlers for the adventure screen's menu: save, load, quick save and quick load, config,
 * title, exit, help, voice replay, backlog and the pop-up menu. Most handlers set flags on
 * StatusManager and give the SceneManager singleton a new scene controller, either added on top or
 * set in place, with the close methods setting OldScene back. Save and load capture a screenshot
 * before the save/load scene opens. Quick load picks the newest quick save file and tears down
 * sound, waits, menus, graphics and any open dialog. It then restores variables and command state
 * and reopens either the adventure or the map scene.
 */
using System.Collections;
using System.Collections.Generic;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.AdvSystem
{
	public class AdvSystemUtility
	{
		/// <summary>
		/// Built once when the class is first used; GetInstance hands back this same object on
		/// every call.
		/// </summary>
		private static AdvSystemUtility utilityInstance = new AdvSystemUtility();

		public static AdvSystemUtility GetInstance()
		{
			return utilityInstance;
		}

		public void SaveButton_Click()
		{
			// SceneType is already Save when Wait captures the screen and adds the save/load
			// scene, just as LoadButton_Click sets Load first.
			SingletonMonoBehaviour<SceneManager>.Instance.SceneType = SceneManager.TabType.Save;
			Wait();
		}

		private void Wait()
		{
			// The screenshot is taken before the save/load scene is added on top, so it shows the
			// game screen rather than the menu.
			System.ScreenshotCapture.Instance.Capture();
			SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new SaveLoadSceneController());
		}

		public void LoadButton_Click()
		{
			SingletonMonoBehaviour<SceneManager>.Instance.SceneType = SceneManager.TabType.Load;
			System.ScreenshotCapture.Instance.Capture();
			SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new SaveLoadSceneController());
		}

		public void QuickSaveButton_Click()
		{
			System.ScreenshotCapture.Instance.Capture();
			// The screen is captured at once, while the save itself runs in WaitQuickSave after a
			// 0.1 s delay.
			CoroutineHandler.StartStaticCoroutine(WaitQuickSave());
		}

		private IEnumerator WaitQuickSave()
		{
			yield return new WaitForSeconds(0.1000000014901161f);
			// With the confirm dialog enabled, saving happens only if the player presses yes;
			// otherwise it happens straight away.
			if (System.UserSaveData.UserConfig.System.isShowDialog)
			{
				GameManager.Instance.DialogManager.Create("SaveButton_Click");
				GameManager.Instance.DialogManager.SetYesButtonEvent(delegate
				{
					System.SaveUtility.QuickSave();
				});
				// When the game display is off, extra yes and no handlers re-activate the message
				// window's UIObject under AdventureSceneController, so it reappears whichever
				// button is pressed.
				if (!StatusManager.isGameDisplay)
				{
					GameManager.Instance.DialogManager.SetYesButtonEvent(delegate
					{
						GameObject gameObject = GameObject.Find("AdventureSceneController");
						Transform transform = gameObject.transform.Find("MessageWindowObject").Find("UIObject");
						((Component)transform).gameObject.SetActive(true);
					});
					GameManager.Instance.DialogManager.SetNoButtonEvent(delegate
					{
						GameObject gameObject = GameObject.Find("AdventureSceneController");
						Transform transform = gameObject.transform.Find("MessageWindowObject").Find("UIObject");
						((Component)transform).gameObject.SetActive(true);
					});
				}
			}
			else
			{
				System.SaveUtility.QuickSave();
				if (!StatusManager.isGameDisplay)
				{
					GameObject gameObject = GameObject.Find("AdventureSceneController");
					Transform transform = gameObject.transform.Find("MessageWindowObject").Find("UIObject");
					((Component)transform).gameObject.SetActive(true);
				}
			}
			// In the dialog branch this flag is cleared as soon as the dialog is created, not
			// after the player answers it.
			StatusManager.isQuickSaveDelay = false;
			yield return null;
		}

		public void QuickLoadButton_Click()
		{
			StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
			FilePanelController.FilePanelType result = FilePanelController.FilePanelType.QuickSave;
			// Lists only top-level files in the save folder whose names start with "QuickSave" and
			// end in .dat.
			string[] files = global::System.IO.Directory.GetFiles(System.SaveUtility.SaveDataPath, result.ToString() + "*.dat", global::System.IO.SearchOption.TopDirectoryOnly);
			int result2 = 0;
			string text = string.Empty;
			string text2 = "/";
			// Starting from DateTime.MinValue means any file's write time beats it, so the loop
			// keeps the most recently written file; on a tie the file listed first stays.
			global::System.DateTime dateTime = global::System.DateTime.MinValue;
			string[] array = files;
			foreach (string path in array)
			{
				global::System.IO.FileInfo fileInfo = new global::System.IO.FileInfo(path);
				if (global::System.DateTime.Compare(((global::System.IO.FileSystemInfo)fileInfo).LastWriteTime, dateTime) > 0)
				{
					dateTime = ((global::System.IO.FileSystemInfo)fileInfo).LastWriteTime;
					text = path;
				}
			}
			// With no quick save files the path stays empty and the method does nothing at all.
			if (!(text == string.Empty))
			{
				// The last segment after '/' is the file name; for example "…/QuickSave012.dat"
				// becomes "QuickSave012", and Substring(9, 3) then gives "012".
				files = text.Split(text2[0]);
				string text3 = files[files.Length - 1].Replace(".dat", string.Empty);
				// The three characters right after the prefix must exist, otherwise Substring
				// throws.
				text3 = text3.Substring(result.ToString().Length, 3);
				// Sound, waits, menus, graphics and an open dialog are torn down before the slot
				// number is parsed, so this happens even when parsing or reading fails.
				SingletonMonoBehaviour<AudioManager>.Instance.AllStopSound();
				GameManager.Instance.WrapperManager.WaitWrapper.StopUserActionWait();
				GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
				GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
				if (!GameManager.Instance.WrapperManager.DialogWrapper.GetDialogClose())
				{
					GameManager.Instance.WrapperManager.DialogWrapper.DialogClose();
				}
				// "012" parses to 12, and that number names the file to read and is later passed
				// to LoadScenarioFile.
				if (int.TryParse(text3, out result2))
				{
					PackSaveData readData = null;
					string fileName = System.SaveUtility.RenameSaveFileName("QuickSave", result2.ToString());
					DataEncrypt dataEncrypt = new DataEncrypt();
					// Nothing is restored unless reading and decrypting succeeds.
					if (dataEncrypt.ReadAndDecript(fileName, out readData))
					{
						// Variables, the command list and the map save list are restored before
						// the scene is chosen, so the new scene starts from the loaded state.
						SingletonMonoBehaviour<GlobalManager>.Instance.ResetAllVariable(readData.saveVariableData.saveIngames, readData.saveVariableData.saveLocalVariable);
						GameManager.Instance.AdvSystemCore.ResetCommndClassList(readData);
						global::Labyrinth.MapListManager.Instance.SetSaveList(readData.saveListManager.mapSaveList);
						// Adventure saves set the load flags, switch to the adventure scene and
						// load the scenario for the slot; isGameDisplay is cleared only after
						// that.
						if (readData.saveListManager.IsAdventure())
						{
							StatusManager.isSceneFromLoad = true;
							StatusManager.isSceneFromQuickLoad = true;
							StatusManager.isShowMessageWindow = true;
							SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController());
							GameManager.Instance.AdvSystemCore.LoadScenarioFile(string.Empty, string.Empty, "QuickSave", result2);
							StatusManager.isSceneFromTitle = false;
							StatusManager.isSceneFromGame = false;
							StatusManager.isGameDisplay = false;
						}
						else
						{
							// Every non-adventure save sets isGameDisplay, but the scene changes
							// only if the save is a map save; otherwise the current scene stays.
							StatusManager.isGameDisplay = true;
							if (readData.saveListManager.IsMap())
							{
								StatusManager.isShowMessageWindow = true;
								StatusManager.isSceneFromQuickLoad = true;
								SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new global::Labyrinth.MapSceneController());
								StatusManager.isSceneFromLoad = true;
							}
						}
					}
				}
			}
		}

		public void ConfigButton_Click()
		{
			// The message window is hidden before the config scene is added on top.
			StatusManager.isShowMessageWindow = false;
			SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new ConfigSceneController());
		}

		public void TitleButton_Click()
		{
			SystemUtility.GetInstance().TitleButton_Click();
		}

		public void EndButton_Click()
		{
			SystemUtility.GetInstance().ExitButton_Click();
		}

		public void BackButton_Click()
		{
			// The pop-up menu's back button: the window and pop-up flags are reset as a right click does.
			ClosePopupmenu();
		}

		public void HelpButton_Click()
		{
			CoroutineHandler.StartStaticCoroutine(WaitHelp());
		}

		/// <summary>
		/// Goes back to OldScene with the default fade, while CloseBacklog uses FadeType.None.
		/// </summary>
		public void CloseHelp()
		{
			SingletonMonoBehaviour<SceneManager>.Instance.SetScene(SingletonMonoBehaviour<SceneManager>.Instance.OldScene);
		}

		private IEnumerator WaitHelp()
		{
			// Help opens 0.1 s after the click, hiding the message window first.
			yield return new WaitForSeconds(0.1000000014901161f);
			StatusManager.isShowMessageWindow = false;
			SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new HelpSceneController());
		}

		public void PlayVoiceButton_Click()
		{
			List<BackLogData> backLogData = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.BackLogData.GetBackLogData();
			// Replays the voice of the newest backlog entry; an empty backlog makes this index
			// throw.
			string voiceFile = backLogData[backLogData.Count - 1].VoiceFile;
			if (voiceFile != string.Empty)
			{
				VoiceEffectValue voiceEffectValue = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.VoiceEffectValue.VoiceEffectValue;
				// The voice mixer changes only when the effect type names a real effect (not
				// empty, null or "NONE") and differs from the current mixer, so repeated replays
				// keep the same mixer.
				if (voiceEffectValue.EffectType != string.Empty && voiceEffectValue.EffectType != "NONE" && voiceEffectValue.EffectType != null && SingletonMonoBehaviour<AudioManager>.Instance.VoiceMixerName != voiceEffectValue.EffectType)
				{
					SingletonMonoBehaviour<AudioManager>.Instance.SetMixerAllVoice(voiceEffectValue.EffectType);
				}
				SingletonMonoBehaviour<AudioManager>.Instance.VoiceSetUp_NonChannel(voiceFile);
				SingletonMonoBehaviour<AudioManager>.Instance.PlayVoice_NonChannel();
			}
		}

		public void LogButton_Click()
		{
			CreateBacklog();
		}

		public void CreateBacklog()
		{
			SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new BacklogSceneController(), false);
		}

		public void CloseBacklog()
		{
			SingletonMonoBehaviour<SceneManager>.Instance.SetScene(SingletonMonoBehaviour<SceneManager>.Instance.OldScene, SceneManager.FadeType.None);
		}

		public void CreatePopupmenu(Vector2 pos)
		{
			// While isNotUserAction is set, the pop-up does not open and no flags change.
			if (!StatusManager.isNotUserAction)
			{
				SingletonMonoBehaviour<SceneManager>.Instance.AddScene(new PopupmenuSceneController(), false);
				StatusManager.isShowMessageWindow = false;
				StatusManager.isShowPopupmenu = true;
			}
		}

		public void ClosePopupmenu(bool value = false, bool flag = false)
		{
			// Only a true value goes back to OldScene, with no fade; the message-window and pop-up
			// flags are reset either way.
			if (value)
			{
				SingletonMonoBehaviour<SceneManager>.Instance.SetScene(SingletonMonoBehaviour<SceneManager>.Instance.OldScene, SceneManager.FadeType.None);
			}
			StatusManager.isShowMessageWindow = true;
			StatusManager.isShowPopupmenu = false;
		}

		public ButtonController AddCollider(GameObject parent, Vector2 sizeDelta, Vector2 position)
		{
			// Builds an invisible clickable area: the button image gets alpha 0 and the button is
			// moved to sibling index 1 among the parent's children.
			ButtonController buttonController = UIManager.Create<ButtonController>(parent, "Collider");
			((Graphic)((Component)buttonController).GetComponentInChildren<Image>()).color = new Color(1f, 1f, 1f, 0f);
			((Component)buttonController).GetComponent<RectTransform>().sizeDelta = sizeDelta;
			((Component)buttonController).transform.SetSiblingIndex(1);
			((Component)buttonController).GetComponent<RectTransform>().anchorMax = new Vector2(0f, 1f);
			((Component)buttonController).GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1f);
			((Component)buttonController).GetComponent<RectTransform>().anchoredPosition3D = (Vector3)position;
			// The anchor is at the parent's top-left corner, so position is measured from there:
			// positive x moves right and negative y moves down.
			return buttonController;
		}
	}
}
