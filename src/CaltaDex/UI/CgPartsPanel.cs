/*
 * Shows a panel of toggles for the CG parts saved for the character behind the current background
 * CG, with its images and toggles skinned from the UI database. OpenCgPartsButtonList takes the CG
 * at position "PosBg" and maps it through cgModeTable to a character value. It filters the user's
 * saved CG parts config to that character and shows each toggle, hooks it and sets it from the
 * matching entry. SetGameListButtonActive then makes those toggles interactive or hides them by
 * replayShowFlag. CloseCgPartsButtonList restores the message window flag, strips the toggle
 * listeners and hides the panel.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using CaltaDex.AdvSystem;
using CaltaDex.System;

namespace CaltaDex.UI
{
	public class CgPartsPanel : UIBaseObjectController
	{
		[SerializeField] private ImageController cgPartsBg = null;
		[SerializeField] private ButtonController backButton = null;
		[SerializeField] private ImageController helpBg = null;
		[SerializeField] private TextMeshProUGUI helpText = null;
		[SerializeField] private List<ImageController> imageList = null;
		[SerializeField] private List<ToggleButtonController> toggleList = null;
		private GameObject cgPartsPanelArea;
		private GraphicController graphicController;

		private const string LastDirectoryName = "setcg/";

		public void Initialize()
		{
			// Both backgrounds are read from the "setcg/" directory under their own object names;
			// the help text is looked up by its name alone.
			DBUtility.GetInstance().UISetupFromDB(cgPartsBg, LastDirectoryName, cgPartsBg.name);
			DBUtility.GetInstance().UISetupFromDB(helpBg, LastDirectoryName, helpBg.name);
			DBUtility.GetInstance().UISetupFromDB(helpText, helpText.name);

			foreach (ToggleButtonController toggle in toggleList)
			{
				UiDataSourse uigisData = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetUigis(toggle.name);
				// Each toggle is skinned from the database record keyed by its GameObject name, so
				// toggle names must match record keys.
				DBUtility.GetInstance().UISetupFromDB(toggle, LastDirectoryName, toggle.name);
			}
		}

		private void Update()
		{
		}

		private void ButtonOnEnter(string buttonUigisStr)
		{
			// uigis.binファイルからボタン情報を取得
			string button = buttonUigisStr;
			DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
			UiDataSourse object1 = database.GetUigis(button);

			// 効果音再生
			SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(object1.uigissndcursorfilename, 0);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
		}
		private void ButtonClick(string buttonUigisStr)
		{
			// uigis.binファイルからボタン情報を取得
			string button = buttonUigisStr;
			DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
			UiDataSourse object1 = database.GetUigis(button);

			// 効果音再生
			SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(object1.uigissndclickfileName, 0);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
		}
		
		public void OpenCgPartsButtonList()
		{
			// The graphic controller is fetched on the first open and reused after that.
			if (graphicController == null)
			{
				graphicController = GameManager.Instance.WrapperManager.GraphicWrapper.graphicController;
			}

			// -1 means no character was found; both values keep it when the background CG is not
			// in CgSetTable.
			int charaValue = -1;
			int viewValue = -1;
			List<CgCurrentValue> cgDataList
				= GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.CgCurrentValueList;
			// Requires a current-value entry at position "PosBg"; List.Find returns null when
			// there is none, and reading CgName would then throw.
			string cgName = cgDataList.Find(x => x.CgPosition == "PosBg").CgName;
			if(GameManager.Instance.RootPathManager.CgSetTable.ContainsKey(cgName))
			{
				// The key is checked against CgSetTable but read from cgModeTable, so a CG in the
				// first table must also be a key in the second.
				CgMode cgMode = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.cgModeTable[cgName];
				charaValue = cgMode.chara_value;
				viewValue = cgMode.view_value;
			}
			Dictionary<string, string> gameListColl = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
			List<UserConfigData.CgPartsConfig.CgPartsData> cgPartsListChara = UserSaveData.UserConfig.CgParts.CgParts.ToList().FindAll(x => x.charaId == charaValue);
			// listCount walks cgPartsListChara one entry per toggle, and it also advances for
			// entries with parts_id 0. With 3 entries and 5 toggles, toggles 0 to 2 take entries 0
			// to 2 and toggles 3 and 4 are hidden. A toggle whose entry has parts_id 0 is neither
			// shown nor hidden and keeps its earlier state.
			int listCount = 0;
			foreach (ToggleButtonController toggle in toggleList)
			{
				if (listCount < cgPartsListChara.Count)
				{
					UserConfigData.CgPartsConfig.CgPartsData cgPartsList = cgPartsListChara[listCount];
					if (cgPartsList.parts_id != 0)
					{
						toggle.SetActive(true);
						// The position in the full config array is needed because showFlag is read
						// from that array rather than from the filtered copy; IndexOf returns the
						// first equal entry.
						int index = UserSaveData.UserConfig.CgParts.CgParts.ToList().IndexOf(cgPartsList);

						// Listeners are added on every open after clearing any left from an earlier
						// open; CloseCgPartsButtonList also removes them all.
						toggle.onEnter.RemoveAllListeners();
						toggle.onClick.RemoveAllListeners();
						toggle.onEnter.AddListener(() => ButtonOnEnter(toggle.name));

						toggle.onClick.AddListener(() =>
						{
						});

						toggle.SetIsOn(UserSaveData.UserConfig.CgParts.CgParts[index].showFlag);
						listCount++;
					}
					else
					{
						listCount++;
					}
				}
				else
				{
					toggle.SetActive(false);
				}
			}
			// With no character matched, this returns before the game list pass and leaves
			// isShowMessageWindow as it was.
			if(charaValue == -1)
			{
				return;
			}

			SetGameListButtonActive(charaValue);
			StatusManager.isShowMessageWindow = false;
		}

		private void SetGameListButtonActive(int charaValue)
		{
			// Indexed by toggle position; toggles past the character's entry count are skipped.
			List<UserConfigData.CgPartsConfig.CgPartsData> cgPartsListChara = UserSaveData.UserConfig.CgParts.CgParts.ToList().FindAll(x => x.charaId == charaValue);
			// The loop is bounded by both counts, so toggle i always pairs with the character's
			// i-th entry; 5 toggles and 3 entries visit only i = 0 to 2.
			for (int i = 0; i < toggleList.Count && i < cgPartsListChara.Count; i++)
			{
				if (cgPartsListChara[i].replayShowFlag)
				{
					if(cgPartsListChara[i].parts_id != 0)
					{
						toggleList[i].SetInteractive(true);
					}
					else
					{
						toggleList[i].SetInteractive(false);
					}
				}
				else
				{
					// Entries without replayShowFlag hide their toggle whatever their parts_id.
					toggleList[i].SetActive(false);
				}
			}
		}

		private void CloseCgPartsButtonList()
		{
			// Reverses the flag cleared in OpenCgPartsButtonList so the message window shows
			// again.
			StatusManager.isShowMessageWindow = true;
			foreach (ToggleButtonController toggle in toggleList)
			{
				toggle.onEnter.RemoveAllListeners();
				toggle.onClick.RemoveAllListeners();
			}
			SetActive(false);
		}
	}
}
