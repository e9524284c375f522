/*
 * Builds the scene gallery page. Initialize creates one GalleryViewController per character from
 * CGSceneMusicGalleryController.evCharacterNum, skins the event images from DB and reopens the
 * page stored in StatusManager.isSceneEventPanelNumber. UpdateScene manages the right-click return
 * flag, exits replay mode on right-click and, in the Preview state, has PanelButton_Click store
 * the current page and jump to the chosen view event.
 */
using CaltaDex.AdvSystem;
using CaltaDex.System;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.UI
{
	public class SceneGalleryController : GalleryBase
	{
		private SystemCommonUI systemCommonUI;

		private const int MaxPanel = 16;

		private const string LastExtraDirectoryName = "extra/";

		public override void Initialize()
		{
			GalleryViewList = new List<GalleryViewController>();
			systemCommonUI = FindChild(base.gameObject, "SystemCommonUI").GetComponent<SystemCommonUI>();
			systemCommonUI.Initialize("extra/", "gallery", "event");
			// Each view is created shown and then deactivated, so only the restored page below is
			// visible.
			for (int i = 0; i < CGSceneMusicGalleryController.evCharacterNum; i++)
			{
				string uIName = "CGViewController" + i.ToString();
				GalleryViewController galleryViewController = UIManager.Create<GalleryViewController>(base.gameObject, uIName);
				// Views are numbered from 1 while the list is zero-based, hence the +1 here and
				// the -1 in ChangeThumbnailSprite.
				galleryViewController.Initialize(i + 1, 1);
				galleryViewController.Show();
				galleryViewController.gameObject.SetActive(false);
				GalleryViewList.Add(galleryViewController);
			}
			Transform transform = FindChild(base.gameObject, "EventExtraImage");
			// Image children are looked up as EventImage1, EventImage2 and so on up to the child
			// count, each skinned from the gallery_image_event entry with the same number.
			for (int j = 0; j < transform.childCount; j++)
			{
				int num = j + 1;
				string name = "EventImage" + num;
				string uigisStr = "gallery_image_event" + num;
				ImageController component = FindChild(transform.gameObject, name).GetComponent<ImageController>();
				DBUtility.GetInstance().UISetupFromDB(component, "extra/", uigisStr);
			}
			// -1 means no page to restore; otherwise the saved zero-based page receives its panel
			// data (page + 1) and is shown.
			if (StatusManager.isSceneEventPanelNumber != -1)
			{
				int num2 = StatusManager.isSceneEventPanelNumber;
				ChangeThumbnailSprite(num2 + 1);
				GalleryViewList[num2].gameObject.SetActive(true);
			}
			else
			{
				ChangeThumbnailSprite(1);
				GalleryViewList[0].gameObject.SetActive(true);
			}
			// Page 0 stays active only when no other page was restored above.
			GalleryViewList[0].gameObject.SetActive(StatusManager.isSceneEventPanelNumber <= 0);
			StatusManager.isRightClickReturnScene = false;
		}

		/// <summary>
		/// Right-click return is allowed only when no fade is running. Replay mode turns it off
		/// again and uses right-click to leave replay with a cross fade.
		/// </summary>
		public void UpdateScene()
		{
			if (!SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.IsFading)
			{
				StatusManager.isRightClickReturnScene = true;
			}
			if (StatusManager.cgGalleryState == StatusManager.CGGalleryState.Preview)
			{
				PanelButton_Click();
			}
			if (GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
			{
				StatusManager.isRightClickReturnScene = false;
				if (Input.GetMouseButtonDown(1))
				{
					GameManager.Instance.WrapperManager.ReplayModeWrapper.SetReplayMode(false);
					SystemUtility.GetInstance().CGBackButton_Click(CaltaDex.AdvSystem.SceneManager.FadeType.Cross);
				}
			}
		}

		private void FalseShowFlag()
		{
			int num = UserSaveData.UserConfig.CgParts.CgParts.Length;
			for (int i = 0; i < num; i++)
			{
				UserSaveData.UserConfig.CgParts.CgParts[i].showFlag = false;
			}
		}

		/// <summary>
		/// Values of zero or less are ignored; for example, 3 loads event panel data into view
		/// index 2.
		/// </summary>
		public override void ChangeThumbnailSprite(int characterValue)
		{
			if (characterValue > 0)
			{
				GalleryViewList[characterValue - 1].SetEventPanelData(characterValue);
			}
		}

		public override int GetReleaseCount()
		{
			// The released count is the number of entries in GalleryEventReadingList; the total is
			// the length of the LoadRpMode table.
			int num = 0 + GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading.GalleryEventReadingList.Count;
			return num;
		}

		public override int GetTotalCount()
		{
			int num = 0 + SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadRpMode.Length;
			return num;
		}

		/// <summary>
		/// Splits the selected panel's thumbnail name on '/' and jumps with the part after the
		/// slash when there is one: "a/b" and "b" both jump with "b", and three or more parts do
		/// nothing. The page is saved so that Initialize can reopen it.
		/// </summary>
		private void PanelButton_Click()
		{
			GalleryViewController galleryViewController = GalleryViewList[CurrentPage];
			int viewPage = galleryViewController.GetViewPage();
			int activePanel = galleryViewController.GetActivePanel();
			GalleryPanelBase component = galleryViewController.ViewControllerList[viewPage].panelList[activePanel].GetComponent<GalleryPanelBase>();
			// The state leaves Preview before the jump, so UpdateScene does not run this again on
			// its next call.
			StatusManager.cgGalleryState = StatusManager.CGGalleryState.Main;
			string thumbnailImageName = component.GetThumbnailImageName();
			char[] separator = new char[1]
			{
				'/'
			};
			string[] array = thumbnailImageName.Split(separator);
			DataBaseHolder instance = SingletonMonoBehaviour<DataBaseHolder>.Instance;
			if (array.Length == 0)
			{
				Debug.LogError("シーンジャンプに失敗しました。");
			}
			else if (array.Length == 1)
			{
				StatusManager.isSceneFromTitle = true;
				StatusManager.isSceneEventPanelNumber = CurrentPage;
				instance.LoadDataBase.GetViewEvent(array[0]);
			}
			else if (array.Length == 2)
			{
				StatusManager.isSceneFromTitle = true;
				StatusManager.isSceneEventPanelNumber = CurrentPage;
				instance.LoadDataBase.GetViewEvent(array[1]);
			}
		}

		public override void ParameterReset(int selectCharaId)
		{
		}
	}
}
