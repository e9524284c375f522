/*
 * Owns the game's scene stack and a full-screen black fade panel, and sequences every scene change
 * around that panel. Setup builds the fade canvas and Init then finds it by path and resets state,
 * so Setup must run first. Transitions start with a Play(false) call whose callback swaps scenes,
 * then a Play(true) call ends in FadeFinish. One main scene plus at most one sub scene exist at a
 * time, and UpdateScene drives only one of them per call. The sceneCount and StatusManager flags
 * are shared with other code and decide whether right-click can return from a stacked scene.
 */
namespace CaltaDex.AdvSystem
{
	using global::CaltaDex.System;
	using global::CaltaDex.UI;
	using global::System;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;

	public class SceneManager : SingletonMonoBehaviour<SceneManager>
	{
		private bool isNowSceneNotNull;

		private bool isStartUp;

		public FadePanel fadePanel;

		private SceneManager.FadeType fadeType = SceneManager.FadeType.None;

		public SceneBase NowScene
		{
			get;
			private set;
		}

		public SceneBase SubScene
		{
			get;
			private set;
		}

		public SceneBase OldScene
		{
			get;
			private set;
		}

		public int sceneCount
		{
			get;
			private set;
		}

		public bool isSubScene
		{
			get;
			set;
		}

		public bool isOldScene
		{
			get;
			private set;
		}

		public bool isChangingScene
		{
			get;
			private set;
		}

		/// <summary>
		/// True while the panel animates and also whenever any alpha remains, so a panel held fully
		/// opaque still reports fading.
		/// </summary>
		public bool IsFading
		{
			get
			{
				return this.fadePanel.IsFading || this.fadePanel.Alpha > 0f;
			}
		}

		public SceneManager.TabType SceneType
		{
			get;
			set;
		}

		private string scenename = string.Empty;

		/// <summary>
		/// Builds the overlay canvas at sorting order 999 so the panel draws above other canvases,
		/// scaled from the main canvas's reference resolution.
		/// </summary>
		public void Setup()
		{
			base.gameObject.name = "SceneManager";
			GameObject gameObject = new GameObject("FadeCanvas");
			gameObject.transform.SetParent(base.transform);
			Canvas component = gameObject.AddComponent<Canvas>();
			component.renderMode = RenderMode.ScreenSpaceOverlay;
			component.sortingOrder = 999;
			Vector2 referenceResolution = GameManager.Instance.CanvasManager.GetCanvasScaler().referenceResolution;
			CanvasScaler canvasScaler = gameObject.AddComponent<CanvasScaler>();
			canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
			gameObject.AddComponent<GraphicRaycaster>();
			CanvasScaler component2 = gameObject.GetComponent<CanvasScaler>();
			component2.referenceResolution = new Vector2(referenceResolution.x, referenceResolution.y);
			Canvas component3 = gameObject.GetComponent<Canvas>();
			component3.additionalShaderChannels = AdditionalCanvasShaderChannels.Normal;
			component3.additionalShaderChannels = AdditionalCanvasShaderChannels.TexCoord1;
			gameObject.layer = 5;
			GameObject gameObject2 = new GameObject("FadePanel");
			gameObject2.transform.SetParent(gameObject.transform, false);
			gameObject2.AddComponent<Image>().color = Color.black;
			// The panel is pinned top-left and sized to the reference resolution, which the
			// ScaleWithScreenSize scaler then stretches to cover the screen.
			gameObject2.GetComponent<RectTransform>().sizeDelta = new Vector2(referenceResolution.x, referenceResolution.y);
			gameObject2.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 1f);
			gameObject2.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 1f);
			gameObject2.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
			this.fadePanel = gameObject2.AddComponent<FadePanel>();
			this.fadePanel.Alpha = 0f;
		}

		/// <summary>
		/// Resets state without destroying any scene, and fetches the panel by the exact child path
		/// Setup created, so renaming either object breaks this lookup.
		/// </summary>
		public void Init()
		{
			this.NowScene = null;
			this.SubScene = null;
			this.OldScene = null;
			this.isNowSceneNotNull = false;
			this.isStartUp = false;
			this.isSubScene = false;
			this.isChangingScene = false;
			this.SceneType = SceneManager.TabType.None;
			this.fadeType = SceneManager.FadeType.None;
			this.sceneCount = 1;
			StatusManager.isRightClickReturnScene = false;
			this.fadePanel = base.transform.Find("FadeCanvas/FadePanel").GetComponent<FadePanel>();
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			this.fadePanel.Alpha = 0f;
			this.fadePanel.SetActive(false);
		}

		/// <summary>
		/// Create must precede Initialize for every scene this class starts.
		/// </summary>
		public void Set(SceneBase firstScene)
		{
			this.NowScene = firstScene;
			this.NowScene.Create();
			this.NowScene.Initialize();
			this.isNowSceneNotNull = true;
		}

		/// <summary>
		/// Discards the current scene references without destroying them, then starts the given
		/// scene. The isChangingScene and isStartUp flags are left as they are.
		/// </summary>
		public void LoadResourceScene(SceneBase scene)
		{
			this.NowScene = null;
			this.SubScene = null;
			this.OldScene = null;
			this.isNowSceneNotNull = false;
			this.isSubScene = false;
			this.isOldScene = false;
			this.SceneType = SceneManager.TabType.None;
			this.fadeType = SceneManager.FadeType.None;
			this.sceneCount = 1;
			StatusManager.isStopSceneUpdate = false;
			this.NowScene = scene;
			this.NowScene.Create();
			this.NowScene.Initialize();
			this.fadePanel.Play(true, Sysconf.Instance.SCENECHANGE_FADETIME, true, null);
			this.OldScene = this.NowScene;
			this.isNowSceneNotNull = true;
		}

		/// <summary>
		/// Runs only once; later calls return early because isStartUp stays true.
		/// </summary>
		public void Initialize()
		{
			if (this.isStartUp)
			{
				return;
			}
			BootSceneController scene = new BootSceneController();
			this.Set(scene);
			this.fadePanel.Play(true, Sysconf.Instance.SCENECHANGE_FADETIME, true, null);
			this.isStartUp = true;
			this.OldScene = this.NowScene;
			this.isNowSceneNotNull = true;
			this.isOldScene = false;
		}

		/// <summary>
		/// While a sub scene is shown, it alone is updated and the main scene is frozen.
		/// </summary>
		public void UpdateScene()
		{
			if (StatusManager.isStopSceneUpdate)
			{
				return;
			}
			if (this.isSubScene)
			{
				this.SubScene.UpdateScene();
				return;
			}
			if (this.isNowSceneNotNull)
			{
				this.NowScene.UpdateScene();
			}
		}

		/// <summary>
		/// A second call during a transition is ignored until ChangeScene clears isChangingScene.
		/// Resetting sceneCount to 1 makes the closing FadeFinish turn right-click return off.
		/// </summary>
		public void SetScene(SceneBase nextScene, SceneManager.FadeType fadetype = SceneManager.FadeType.Black)
		{
			if (this.isChangingScene)
			{
				return;
			}
			this.isChangingScene = true;
			this.sceneCount = 1;
			// ChangeScene only swaps scenes when NowScene reports active, so it is forced active
			// here.
			this.NowScene.SetActive(true);
			if (fadetype == SceneManager.FadeType.None)
			{
				this.ChangeScene(nextScene, fadetype);
			}
			else if (fadetype == SceneManager.FadeType.Black)
			{
				this.fadePanel.Play(false, Sysconf.Instance.SCENECHANGE_FADETIME, true, delegate
				{
					this.ChangeScene(nextScene, fadetype);
				});
			}
			else if (fadetype == SceneManager.FadeType.Cross)
			{
				this.fadePanel.Play(false, Sysconf.Instance.SCENECHANGE_FADETIME, true, delegate
				{
					this.ChangeScene(nextScene, fadetype);
				});
			}
			this.fadeType = fadetype;
		}

		public void SetFade()
		{
			this.fadePanel.Play(false, Sysconf.Instance.SCENECHANGE_FADETIME, false, new Action(this.FadeFinish));
		}

		private void ChangeScene(SceneBase nextScene, SceneManager.FadeType fadetype)
		{
			StatusManager.isRightClickReturnScene = false;
			// After startup, the old scene's sprites and audio clips are released before it is
			// destroyed.
			if (this.isStartUp)
			{
				SingletonMonoBehaviour<ResourceManager>.Instance.SpriteRemoveMoreThan(0);
				GameManager.Instance.SoundResourceManager.DestroyAllAudioClip();
				this.OldScene = this.NowScene;
				this.isOldScene = true;
				if (this.NowScene.GetActive())
				{
					this.NowScene.Destroy();
					this.isNowSceneNotNull = false;
				}
			}
			if (this.NowScene.GetActive())
			{
				this.NowScene = nextScene;
				this.NowScene.Create();
				this.NowScene.Initialize();
				this.isNowSceneNotNull = true;
			}
			Resources.UnloadUnusedAssets();
			this.isChangingScene = false;
			// With a sub scene open, the sub scene is removed and its own fade ends the transition
			// instead of the branches below.
			if (this.isSubScene)
			{
				this.DeleteSubSceneActiveNewScene(nextScene, fadetype);
				return;
			}
			if (fadetype != SceneManager.FadeType.None)
			{
				this.fadePanel.Play(true, Sysconf.Instance.SCENECHANGE_FADETIME, false, new Action(this.FadeFinish));
				return;
			}
			this.FadeFinish();
		}

		public void DeleteSubSceneActiveNewScene(SceneBase nextScene, SceneManager.FadeType fadetype)
		{
			// Blocks user input until FadeFinish clears the flag at the end of the sub-scene
			// removal.
			StatusManager.isNotUserAction = true;
			this.SubSceneDelete_(null, fadetype);
		}

		/// <summary>
		/// Only faded additions raise sceneCount. For example, from 1 a faded add gives 2 and
		/// FadeFinish enables right-click return, while an unfaded add leaves it at 1 and return
		/// stays off.
		/// </summary>
		public void AddScene(SceneBase addScene, bool isFade = true, bool nowSceneActive = false)
		{
			if (isFade)
			{
				this.sceneCount++;
			}
			if (isFade)
			{
				this.fadePanel.Play(false, Sysconf.Instance.SCENECHANGE_FADETIME, true, delegate
				{
					this.AddScene_Create(addScene, isFade, nowSceneActive);
				});
				return;
			}
			this.AddScene_Create(addScene, isFade, nowSceneActive);
		}

		private void AddScene_Create(SceneBase addScene, bool isFade, bool nowSceneActive)
		{
			// When a sub scene is already stacked, it becomes the scene to return to; otherwise
			// the main scene does.
			if (this.sceneCount > 1 && this.isSubScene)
			{
				this.OldScene = this.SubScene;
				this.isOldScene = true;
			}
			else
			{
				this.OldScene = this.NowScene;
				this.isOldScene = true;
			}
			// Only one sub scene is kept, so any existing one is destroyed before the new one
			// replaces it.
			if (this.isSubScene)
			{
				this.SubScene.Destroy();
				this.isSubScene = false;
			}
			this.SubScene = addScene;
			this.isSubScene = true;
			this.SubScene.Create();
			this.SubScene.Initialize();
			if (nowSceneActive)
			{
				this.NowScene.SetActive(true);
			}
			if (isFade)
			{
				this.fadePanel.Play(true, Sysconf.Instance.SCENECHANGE_FADETIME, false, new Action(this.FadeFinish));
				return;
			}
			this.FadeFinish();
		}

		/// <summary>
		/// Any sceneCount above 1 means a stacked scene exists, which allows right-click to return.
		/// </summary>
		private void FadeFinish()
		{
			StatusManager.isNotUserAction = false;
			if (this.sceneCount > 1)
			{
				StatusManager.isRightClickReturnScene = true;
				return;
			}
			StatusManager.isRightClickReturnScene = false;
		}

		/// <summary>
		/// The callback runs after the sub scene is destroyed and before the closing fade, so it
		/// can rebuild the visible scene while the screen is covered.
		/// </summary>
		public void SubSceneDelete(UnityEngine.Events.UnityAction method, SceneManager.FadeType fadeType = SceneManager.FadeType.Cross)
		{
			this.sceneCount = 1;
			if (fadeType != SceneManager.FadeType.None)
			{
				this.fadePanel.Play(false, Sysconf.Instance.SCENECHANGE_FADETIME, true, delegate
				{
					this.SubSceneDelete_(method, fadeType);
				});
				return;
			}
			this.SubSceneDelete_(method, fadeType);
		}

		/// <summary>
		/// Resetting sceneCount again makes FadeFinish disable right-click return even when the sub
		/// scene was removed without a fade.
		/// </summary>
		private void SubSceneDelete_(UnityEngine.Events.UnityAction method, SceneManager.FadeType fadeType)
		{
			this.sceneCount = 1;
			if (this.isSubScene)
			{
				this.SubScene.Destroy();
				this.isSubScene = false;
			}
			if (method != null)
			{
				method();
			}
			if (fadeType != SceneManager.FadeType.None)
			{
				this.fadePanel.Play(true, Sysconf.Instance.SCENECHANGE_FADETIME, true, new Action(this.FadeFinish));
				return;
			}
			this.FadeFinish();
		}

		/// <summary>
		/// The name is stored because the Play callback receives no arguments.
		/// </summary>
		public void LoadScene(string sceneName)
		{
			this.scenename = sceneName;
			this.fadePanel.Play(false, Sysconf.Instance.SCENECHANGE_FADETIME, true, new Action(this.OnFadeOutFinish));
		}

		private void OnFadeOutFinish()
		{
			// The sub scene is destroyed, but the SubScene reference is kept.
			if (this.isSubScene)
			{
				this.SubScene.Destroy();
			}
			// NowScene is destroyed only when the active Unity scene has this exact name.
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TestMain")
			{
				this.NowScene.Destroy();
			}
			if (GameManager.Instance.DialogManager.IsCreateDialog())
			{
				GameManager.Instance.DialogManager.Destory();
			}
			this.sceneCount = 1;
			this.isOldScene = false;
			this.isNowSceneNotNull = false;
			StatusManager.isNotUserAction = false;
			StatusManager.isRightClickReturnScene = false;
			StatusManager.messageTextMode = StatusManager.MessageTextMode.Normal;
			this.isSubScene = false;
			// Sprites are cleared and unused assets unloaded before the new Unity scene loads, so
			// the load starts with those resources released.
			SingletonMonoBehaviour<ResourceManager>.Instance.AllSpriteRemove();
			GC.Collect();
			Resources.UnloadUnusedAssets();
			// The load is asynchronous and not awaited, so the closing fade below starts from full
			// alpha while loading is still in progress.
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(this.scenename);
			this.fadePanel.gameObject.SetActive(true);
			this.fadePanel.Alpha = 1f;
			this.fadePanel.Play(true, Sysconf.Instance.SCENECHANGE_FADETIME, true, null);
		}

		public SceneManager.TabType GetSceneType()
		{
			return this.SceneType;
		}

		public enum TabType
		{
			None,
			Save,
			Load,
			Visual,
			Event,
			Music,
			Backlog,
			Popupmenu
		}

		public enum FadeType
		{
			None,
			Black,
			Cross
		}
	}
}
