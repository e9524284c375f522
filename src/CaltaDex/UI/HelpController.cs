/*
 * Runs the help screen. Initialize prepares pack info, marks help as shown and pauses sound
 * effects. It then skins the background and the numbered HelpImageN images and gathers the
 * InfoImageN pages hidden under keys "help_info_imageN". Finally it wires the back button and the
 * radio buttons named in helpButton and shows the page for the radio group's active toggle.
 * Pressing a radio button hides the visible page, releases priority-30 sprites, then loads and
 * shows the page named by that button's uigishelptext. SetHelpImage loads the page sprite either
 * as a loose PNG from streaming assets or from the uigis.bin pack before skinning the image.
 * OnDestroy resets the status flags and resumes sound effects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CaltaDex.AdvSystem;
using CaltaDex.System;

namespace CaltaDex.UI
{
	public class HelpController : UIBaseObjectController
	{
		/// <summary>
		/// Entry i is the uigis key for ToggleButtonList[i] and also selects page i on release, so
		/// the radio group needs at least this many toggles.
		/// </summary>
		private string[] helpButton = new string[]
		{
			"help_btn_menu1",
			"help_btn_menu2",
			"help_btn_menu3",
			"help_btn_menu4",
			"help_btn_menu5",
			"help_btn_menu6",
			"help_btn_menu7",
			"help_btn_menu8",
			"help_btn_menu9",
			"help_btn_menu10",
			"help_btn_menu11",
			"help_btn_menu12",
			"help_btn_menu13",
			"help_btn_menu14",
			"help_btn_menu15",
			"help_btn_menu16",
			"help_btn_menu17",
			"help_btn_menu18",
			"help_btn_menu19",
			"help_btn_menu20",
		};
		private List<ImageController> imageList;
		private List<ImageController> infoImageList;
		private Dictionary<string, ImageController> infoImageDictionary;
		private RadioButtonController radioButton;

		private const string LastDirectoryName = "help/";
		private const string HelpPath = "/uigis/sys/help/";
		private ResourceManager mgr { get { return ResourceManager.Instance; } }

		protected override void Start()
		{
			//LoadSpriteがソースに埋め込まれているので、流用するために行う処理。
			LoadSprites loadSprites = new LoadSprites();
			// Loads the help scene sprites before Initialize skins anything from them.
			loadSprites.HelpSceneSprites();
		}

		public void Initialize()
		{
            mgr.SetupPackInfoData();

            StatusManager.isShowHelp = true;

			// シーン内UIObject一覧
			GameObject HelpSceneController = GameObject.Find("HelpSceneController");

			// Undone by UnPauseAllSE in OnDestroy.
			SingletonMonoBehaviour<AudioManager>.Instance.PauseAllSE();

			// BackGround
			Transform BackGround = HelpSceneController.transform.Find("ImageObject");
			imageList = new List<ImageController>();
			ImageController BackGroundController = BackGround.Find("BackGround").GetComponent<ImageController>();
			DBUtility.GetInstance().UISetupFromDB(BackGroundController, LastDirectoryName, "help_area_bg");
			// The count of ImageController children (BackGround included) only caps the loop;
			// collection stops at the first missing HelpImageN, so the numbering must run unbroken
			// from 1.
			ImageController[] imageObjects = BackGround.GetComponentsInChildren<ImageController>();
			for (int i = 0; i < imageObjects.Length; i++)
			{
				int index = i + 1;
				Transform objectChild = FindChild(BackGround.gameObject, "HelpImage" + index);
				if (objectChild == null)
				{
					break;
				}
				imageList.Add(objectChild.GetComponent<ImageController>());
			}
			for (int i = 0; i < imageList.Count; i++)
			{
				int index = i + 1;
				// Image i takes record "help_image" + (i + 1), so HelpImage1 pairs with
				// help_image1.
				DBUtility.GetInstance().UISetupFromDB(imageList[i], LastDirectoryName, "help_image" + index);
			}

			// Info BackGround
			Transform InfoBackGround = HelpSceneController.transform.Find("InfoImageObject");
			infoImageList = new List<ImageController>();
			infoImageDictionary = new Dictionary<string, ImageController>();
			ImageController[] infoBackGroundObjects = InfoBackGround.GetComponentsInChildren<ImageController>();
			for (int i = 0; i < infoBackGroundObjects.Length; i++)
			{
				int index = i + 1;
				Transform objectChild = FindChild(InfoBackGround.gameObject, "InfoImage" + index);
				if (objectChild == null)
				{
					break;
				}
				infoImageList.Add(objectChild.GetComponent<ImageController>());
			}
			for (int i = 0; i < infoImageList.Count; i++)
			{
				int index = i + 1;
				infoImageList[i].SetActive(false);
				// These keys are what ButtonClick looks up through uigishelptext; an uigishelptext
				// value outside them makes the dictionary throw.
				infoImageDictionary.Add("help_info_image" + index, infoImageList[i]);
			}

			// Button
			Transform buttonObject = HelpSceneController.transform.Find("ButtonObject");
			ButtonController back = buttonObject.Find("BackButton").GetComponent<ButtonController>();
			DBUtility.GetInstance().UISetupFromDB(back, LastDirectoryName, "help_btn_back");
			// A release runs its listeners in the order added: the click sound plays, then the
			// scene goes back with a black fade. ButtonClick returns after the sound because no
			// page number is passed.
			back.onEnter.AddListener(delegate (){ NormalButtonSelect("help_btn_back"); });
			back.onUp.AddListener(delegate () { ButtonClick("help_btn_back"); });
			back.onUp.AddListener(delegate ()
			{
				SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Black);
			});

			// When the game display is off, a release also re-shows the adventure message window
			// UI, if that scene object exists.
			if (StatusManager.isGameDisplay == false)
			{
				back.onUp.AddListener(delegate ()
				{
					GameObject AdventureSceneController = GameObject.Find("AdventureSceneController");
					if(AdventureSceneController == null)
					{
						return;
					}
					Transform messageWindow = AdventureSceneController.transform.Find("MessageWindowObject").Find("UIObject");
					messageWindow.gameObject.SetActive(true);
				});
			}

			radioButton = buttonObject.Find("SelectHelpButton").GetComponent<RadioButtonController>();
			DBUtility.GetInstance().UISetupFromDB(radioButton, LastDirectoryName, helpButton);
			radioButton.SetActive(true);
			for (int i = 0; i < helpButton.Length; i++)
			{
				// Inactive toggles get no listeners, so they neither sound nor switch pages.
				if (radioButton.ToggleButtonList[i].IsActive() == false)
				{
					continue;
				}
				string taskName = helpButton[i];
				// A copy is taken because the loop variable i is shared by every iteration; a
				// closure over i would see its final value.
				int num = i;
				radioButton.ToggleButtonList[i].onEnter.AddListener(delegate () { NormalButtonSelect(taskName); });
				radioButton.ToggleButtonList[i].onUp.AddListener(delegate () { ButtonClick(taskName, num); });
			}

			// The active toggle index selects the page directly, and its record is 1-based: active
			// toggle 0 shows InfoImage1 with "help_info_image1".
			int bg = radioButton.GetActiveToggleIndex();
			infoImageList[bg].SetActive(true);
			int index2 = bg + 1;
			DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
			UiDataSourse uigisData = database.GetUigis("help_info_image" + index2);
			SetHelpImage(infoImageList[bg], index2, uigisData);
		}

		/// <summary>
		/// 解体時処理
		/// </summary>
		protected override void OnDestroy()
		{
			// フラグを戻す
			StatusManager.isCanNotClick = false;
			StatusManager.isNotAdvSceneBack = false;

            // Restores the message window that the other panels hide.
            StatusManager.isShowMessageWindow = true;

            SingletonMonoBehaviour<AudioManager>.Instance.UnPauseAllSE();
            
		}

		public void UpdateScene()
		{
		}

		/// <summary>
		/// ボタンカーソル移動イベント実行処理
		/// </summary>
		private void NormalButtonSelect(string buttonUigisStr)
		{
			// uigis.binファイルからボタン情報を取得
			string button = buttonUigisStr;
			DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
			UiDataSourse object1 = database.GetUigis(button);

			// 効果音再生
			SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(object1.uigissndcursorfilename, 0);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);

		}
		/// <summary>
		/// nextNum -1 plays the click sound only. Otherwise the visible page is hidden, the page
		/// named by uigishelptext is shown and infoImageList[nextNum] is skinned. The two are the
		/// same only while button i names "help_info_image" + (i + 1). For example, nextNum 2 skins
		/// with num 3.
		/// </summary>
		public void ButtonClick(string buttonUigisStr, int nextNum = -1)
		{
			StatusManager.isShowHelp = false;
			// uigis.binファイルからボタン情報を取得
			string key = buttonUigisStr;
			DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
			UiDataSourse instance = database.GetUigis(key);

			// 効果音再生
			SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(instance.uigissndclickfileName, 0);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);

			if (nextNum == -1)
			{
				return;
			}
			for (int i = 0; i < infoImageList.Count; i++)
			{
				if (!infoImageList[i].IsActive())
				{
					continue;
				}
				infoImageList[i].SetActive(false);
				// Priority 30 is the one SetHelpImage loads with, so the outgoing page's sprite is
				// released before the next is loaded; only the first visible page is handled.
				mgr.SpriteRemoveSetPriority(30);
				break;
			}
			infoImageDictionary[instance.uigishelptext].SetActive(true);
			int index = nextNum + 1;
			UiDataSourse imageData = database.GetUigis(instance.uigishelptext);
			SetHelpImage(infoImageList[nextNum], index, imageData);
		}

		private void SetHelpImage(ImageController image, int num, UiDataSourse data)
		{
			string imgPath = string.Empty;
			//bin化ファイルがない場合はResourcesファイルを探しに行く。
			if (mgr.CheckUigisSpriteBinFile() != true)
			{
				imgPath = Application.streamingAssetsPath + HelpPath;
			}
			else
			{
				imgPath = HelpPath;
			}

			//bin化ファイルがない場合はResourcesファイルを探しに行く。
			if (mgr.CheckUigisSpriteBinFile() != true)
			{
				mgr.Load(imgPath + data.uigismodulename + ".png", 30);
			}
			else
			{
				string fileName = imgPath + data.uigismodulename + ".png";
				// Registers the pack's entries under HelpPath, then picks the first whose file
				// name contains the wanted PNG path; with no match spriteData is null and the next
				// line throws.
				mgr.SetupSpriteData("uigis.bin", HelpPath, fileName);
				SpriteData[] spriteDataArray = mgr.spriteDataDic[HelpPath];
				SpriteData spriteData = spriteDataArray.ToList().Find(x => x.fileName.Contains(fileName));
				mgr.LoadBinSprite(spriteData.fileName, spriteData.fileData, 30);
			}

			// After the sprite is loaded, skinning reads record "help_info_image" + num from the
			// "help/" directory.
			imgPath = LastDirectoryName;
			DBUtility.GetInstance().UISetupFromDB(image, imgPath, "help_info_image" + num);
		}
	}
}
