/*
 * Runs the CG viewer inside the gallery. Initialize builds one GalleryViewController per
 * character, fills in their thumbnails and the extra visual images from the database, and leaves
 * only the first one visible. UpdateScene reads the shared StatusManager.cgGalleryState. In Main
 * it handles a right-click that leaves replay mode. In Preview it starts LoadWait to show the
 * selected CG, and on a right-click or a failed load it brings the panel list back. The flags
 * isLoad, cgWatching and loadCompleate are shared by UpdateScene, LoadWait and
 * GalleryButton_Click. Clicking the shown image steps to the next released page of the same panel,
 * or closes the preview when there is none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CaltaDex.UI;
using TMPro;

namespace CaltaDex.UI
{
	public class CGGalleryController : GalleryBase
	{
		// UI用変数
		private ButtonController galleryButton;
		/// <summary>
		/// Full-screen image for the loaded CG. It is shown only in Preview and hidden again each
		/// time the panel list comes back.
		/// </summary>
		private ImageController cggallery;
		private SystemCommonUI systemCommonUI;

		// 定数
		private const string LastDirectoryName = "ev/";
		/// <summary>
		/// Prefix passed to SystemCommonUI and to the database setup of each VisualExtraImage
		/// child.
		/// </summary>
		private const string LastExtraDirectoryName = "extra/";
		private const string LastSetCgDirectoryName = "setcg/";

		/// <summary>
		/// Result of the last LoadSprites.CGGallery call made in LoadWait. UpdateScene checks it on
		/// every Preview frame and falls back to the panel list when it is false.
		/// </summary>
		private bool loadCompleate;
		/// <summary>
		/// Set on the first Main frame and by GalleryButton_Click when another page exists. A
		/// Preview frame that sees it true starts one load and then clears it, so each load starts
		/// only once.
		/// </summary>
		private bool isLoad;
		/// <summary>
		/// Set by GalleryButton_Click. While it is true, LoadWait skips reloading the file list,
		/// and LoadWait clears it after its wait.
		/// </summary>
		private bool cgWatching;
		private bool cgPartsPanelActive;

		/// <summary>
		/// 初期化
		/// </summary>
		public override void Initialize()
		{
			// Rebuilt on every Initialize; the index is the 1-based character number minus 1.
			GalleryViewList = new List<GalleryViewController>();

			cggallery = transform.Find("CGViewVisual/CGGallery").GetComponent<ImageController>();
			cggallery.SetupComponent(string.Empty);
			cggallery.gameObject.SetActive(false);

			galleryButton = transform.Find("CGViewVisual/GalleryButton").GetComponent<ButtonController>();
			// The button is sized to the image in LoadWait, so a click on the shown CG advances
			// its page.
			galleryButton.SetActive(false);
			galleryButton.onUp.AddListener(GalleryButton_Click);

			systemCommonUI = FindChild(gameObject, "SystemCommonUI").GetComponent<SystemCommonUI>();
			systemCommonUI.Initialize(LastExtraDirectoryName, "gallery", "visual");

			// Each view gets its 1-based character number, is shown and then deactivated; only the
			// first one is reactivated at the end.
			for (int index = 0; index < CGSceneMusicGalleryController.cgCharacterNum; index++)
			{
				string name = "CGViewController" + index.ToString();
				var view = UIManager.Create<GalleryViewController>(gameObject, name, string.Empty, false);
				view.Initialize(index + 1, 0);

				view.Show();
				view.gameObject.SetActive(false);
				GalleryViewList.Add(view);
				// This must follow the Add, because ChangeThumbnailSprite indexes
				// GalleryViewList[characterValue - 1]. For example, index 0 passes 1, which
				// reaches GalleryViewList[0].
				ChangeThumbnailSprite(index + 1);
			}

			Transform visualImages = FindChild(gameObject, "VisualExtraImage");
			for (int i = 0; i < visualImages.childCount; i++)
			{
				// Child i is matched to VisualImage(i+1) and its UI id with the same suffix; with
				// three children, VisualImage1 to VisualImage3 are set up.
				int extraValue = i + 1;
				string imageID = "VisualImage" + extraValue.ToString();
				string uiID = "gallery_image_visulal" + extraValue.ToString();

				var content = FindChild(visualImages.gameObject, imageID).GetComponent<ImageController>();
				CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(content, LastExtraDirectoryName, uiID);
			}

			// Needs at least one character view; with cgCharacterNum at 0 this index throws.
			GalleryViewList[0].gameObject.SetActive(true);
		}

		/// <summary>
		/// サムネイル画像を差し替える
		/// </summary>
		/// <param name="characterValue">キャラ番号.</param>
		public override void ChangeThumbnailSprite(int characterValue)
		{
			// characterValue is 1-based, so 0 and negative values are ignored.
			if (characterValue <= 0)
			{
				return;
			}

			// Maps the 1-based number to its list slot, e.g. 3 goes to GalleryViewList[2]. A value
			// above the list count throws.
			GalleryViewList[characterValue - 1].SetVisualPanelData(characterValue);
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void UpdateScene()
		{
			// States other than Main and Preview fall through without doing anything.
			switch (StatusManager.cgGalleryState)
			{
				// メインならギャラリーモードのシーンが変わるまで
				case StatusManager.CGGalleryState.Main:
					if (!isLoad)
					{
						var activeGalleryController = GalleryViewList[CurrentPage];
					}

					// 初期化直後は何も押していない状態なので、押せないようにする
					isLoad = true;

					// In replay mode a right-click clears replay mode and returns through
					// CGBackButton_Click with a black fade. Otherwise right-click return for the
					// scene is enabled.
					if (GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
					{
						if (Input.GetMouseButtonDown(1))
						{
							GameManager.Instance.WrapperManager.ReplayModeWrapper.SetReplayMode(false);
							SystemUtility.GetInstance().CGBackButton_Click(CaltaDex.AdvSystem.SceneManager.FadeType.Black);
						}
					}
					else
					{
						StatusManager.isRightClickReturnScene = true;
					}

					break;

				// ギャラリー画像を開いた状態
				case StatusManager.CGGalleryState.Preview:
					// Right-click scene return is turned off so that a right-click here only
					// closes the preview.
					StatusManager.isRightClickReturnScene = false;
					galleryButton.gameObject.SetActive(true);

					// 現在のギャラリー画像を取得
					var activeGallery = GalleryViewList[CurrentPage];

					// 現在の画像の情報をセーブ
					int viewPage = activeGallery.GetViewPage();
					int index = activeGallery.GetActivePanel();
					int activePanel = activeGallery.GetActivePanel();
					int galleryPage = activeGallery.ViewControllerList[viewPage].panelList[activePanel].CurrentGalleryPage;
					// Flat panel number across view pages. For example, with MaxPanel 6, viewPage
					// 2 and activePanel 1 the key is 13. Its string form keys
					// CgGalleryFileNameList.
					int key = activePanel + activeGallery.MaxPanel * viewPage;

					// cgファイルディレクトリを取得
					string filePath = LastDirectoryName + activeGallery.CgGalleryFileNameList[key.ToString()][galleryPage];

					// キー入力があったら
					if (Input.GetMouseButtonDown(1))
					{
						// Clearing isLoad stops a load from being started later in this same
						// frame.
						isLoad = false;

						var attachPanel = activeGallery.ViewControllerList[viewPage].panelList[index].GetComponent<GalleryPanelBase>();

						//とりあえずスプライトを消しておく
						LoadSprites sp = new LoadSprites();
						sp.RemoveCGGallery();
						StatusManager.cgGalleryState = StatusManager.CGGalleryState.Main;

						// パネル差し替え
						attachPanel.gameObject.SetActive(true);
						attachPanel.SetActive(false);
						attachPanel.ResetPanelPage();


						activeGallery.ViewControllerList[activeGallery.GetViewPage()].gameObject.SetActive(true);
						galleryButton.gameObject.SetActive(false);

						// UIの復帰
						activeGallery.gameObject.SetActive(true);
						cggallery.gameObject.SetActive(false);
					}

					// 画像表示
					if (isLoad)
					{
						// StartCoroutine runs LoadWait at once up to its first yield, so
						// loadCompleate already holds this load's result when it is checked below.
						StartCoroutine(LoadWait(activeGallery, activePanel, filePath, key));
					}

					// Cleared so later Preview frames do not start another load.
					isLoad = false;

					// On a failed load a debug telop is shown and the panel list is restored with
					// the same steps as a right-click close, except that no sprite is removed.
					if (!loadCompleate)
					{
						SingletonMonoBehaviour<DebugTelop>.Instance.SetDebugTelop("画像がありません");

						var attachPanel = activeGallery.ViewControllerList[viewPage].panelList[index].GetComponent<GalleryPanelBase>();
						StatusManager.cgGalleryState = StatusManager.CGGalleryState.Main;

						// パネル差し替え
						attachPanel.gameObject.SetActive(true);
						attachPanel.SetActive(false);
						attachPanel.ResetPanelPage();


						activeGallery.ViewControllerList[activeGallery.GetViewPage()].gameObject.SetActive(true);
						galleryButton.gameObject.SetActive(false);

						// UIの復帰
						activeGallery.gameObject.SetActive(true);
						cggallery.gameObject.SetActive(false);
					}
					break;
			}
		}
		/// <summary>
		/// Loads the whole file list for the panel's key unless a page step set cgWatching. It then
		/// waits one frame at a time until ResourceManager reports done, hides the panel list and
		/// shows filePath in cggallery.
		/// </summary>
		private IEnumerator LoadWait(GalleryViewController galleryView, int panelIndex, string filePath, int key)
		{
			//画像の読み込み
			var sp = new LoadSprites();

			if (!cgWatching)
			{
				loadCompleate = sp.CGGallery(galleryView.CgGalleryFileNameList[key.ToString()]);
			}

			while (!SingletonMonoBehaviour<ResourceManager>.Instance.isDone)
			{
				yield return new WaitForEndOfFrame();
			}

			int viewPage = galleryView.GetViewPage();
			int index = galleryView.GetActivePanel();
			int galleryPage = galleryView.ViewControllerList[viewPage].panelList[index].CurrentGalleryPage;
			string fileName = galleryView.CgGalleryFileNameList[key.ToString()][galleryPage];
			CgMode cgModeData = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.cgModeTable[fileName];
			int view_value = index + 1;

			// UIの操作
			galleryView.gameObject.SetActive(false);

			if (cgWatching)
			{
				// ここでcgWatchingを初期化する
				cgWatching = false;
			}

			cggallery.gameObject.SetActive(true);
			cggallery.ChangeSprite(filePath);
			// The click button gets the image's size so it covers the whole CG.
			galleryButton.GetComponent<RectTransform>().sizeDelta = cggallery.GetComponent<RectTransform>().sizeDelta;
		}

		/// <summary>
		/// ギャラリー画像をクリックすると画像を差し替えるメソッド
		/// このメソッドはビューパネル側に定義したかったが、cg画像などのロード処理があるため断念
		/// </summary>
		private void GalleryButton_Click()
		{
			// Set before branching, so the load for the next page skips reloading the file list.
			cgWatching = true;
			var viewController = GalleryViewList[CurrentPage];
			int viewPage = viewController.GetViewPage();
			int activePanel = viewController.GetActivePanel();
			var panelController = viewController.ViewControllerList[viewPage].panelList[activePanel].GetComponent<GalleryPanelBase>();

			// リリースしているギャラリー画像の枚数
			int maxReleasePage = panelController.ReleaseGallery;
			// Example: with ReleaseGallery 3 and CurrentGalleryPage 1 the count is 2, which is
			// below 3, so the panel advances. On page 2 the count is 3, so the preview closes.
			int currentPageCount = panelController.CurrentGalleryPage + 1;

			// 同じビューパネルにリリース分があったら
			if (currentPageCount < maxReleasePage)
			{
				// 画像ロード処理を行うようにする
				isLoad = true;
				panelController.AddPanelPage();
			}
			else
			{
				// No released page is left, so the preview closes the same way as a right-click in
				// UpdateScene.
				isLoad = false;
				cgWatching = false;

				var attachPanel = viewController.ViewControllerList[viewPage].panelList[activePanel].GetComponent<GalleryPanelBase>();

				// とりあえずスプライトを消しておく
				LoadSprites sp = new LoadSprites();
				sp.RemoveCGGallery();
				StatusManager.cgGalleryState = StatusManager.CGGalleryState.Main;

				// パネル差し替え
				attachPanel.gameObject.SetActive(true);
				attachPanel.SetActive(false);
				attachPanel.ResetPanelPage();

				viewController.ViewControllerList[viewController.GetViewPage()].gameObject.SetActive(true);
				galleryButton.gameObject.SetActive(false);

				// UIの復帰
				viewController.gameObject.SetActive(true);
				cggallery.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// アクティブ状態でないキャラで再生できないように無効にする
		/// </summary>
		/// <param name="charaValue">キャラ番号.</param>
		private void SetGameListButtonActive(int charaValue)
		{
		}

		/// <summary>
		/// 消去.
		/// </summary>
		public void Destroy()
		{
			// Only the galleryButton component is passed to Destroy; the views in GalleryViewList
			// are not touched here.
			GameObject.Destroy(galleryButton);
		}

		/// <summary>
		/// リリースされているギャラリー画像の枚数
		/// </summary>
		/// <returns></returns>
		public override int GetReleaseCount()
		{
			// The released count is the number of entries in GalleryVisualReadingList.
			int res = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading.GalleryVisualReadingList.Count;
			return res;
		}

		public override int GetTotalCount()
		{
			// The total is the length of the database's LoadCgMode array.
			int res = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadCgMode.Length;
			return res;
		}

		public override void ParameterReset(int selectCharaId)
		{
		}
	}
}
