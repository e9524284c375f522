/*
 * Drives startup and per-frame scene updates for the game scene. On the first Start it creates the
 * named holder objects if they are missing, initializes GameManager and reads system.ini from a
 * packed bin or a loose file. It then sets frame rate and quality, loads or creates the user save
 * data, applies the saved screen settings, prepares resources and the SceneManager, and clears
 * StatusManager.isFirstStart. Later Starts skip all that, reset the adventure system and resume a
 * scenario if the load screen left a selection. Update keeps the saved fullscreen flag in step
 * with the screen and calls SceneManager.UpdateScene when input is allowed or the game display is
 * active.
 */
using UnityEngine;
using CaltaDex.System;
using System;
using System.IO;
using System.Collections.Generic;
using CaltaDex.AdvSystem;
using System.Linq;
using DG.Tweening;
using CaltaDex.UI;

namespace CaltaDex
{
    public class GameViewController : MonoBehaviour
    {
	

        private bool onceFlag = false;

        /// <summary>
        /// セーブデータにあるUser情報(設定など)のファイルがあるか
        /// </summary>
        /// <returns>ファイルのあるなし</returns>
        private bool CheckBinFile()
        {
            // True when a system.bin sits in the streaming assets folder; SetIniFileData uses this
            // to choose between the packed ini and the loose system/system.ini, and again to
            // decide whether to delete the temporary copy.
            string binfile = Application.streamingAssetsPath + "/system.bin";
            FileInfo fi = new FileInfo(binfile);
            return fi.Exists;
        }

        /// <summary>
        /// Reads system.ini and applies two settings from its General section: debugmode sets
        /// StatusManager.gameMode, and Company and Product name the save folder under the local
        /// application data folder, which is created if missing. With system.bin present, the ini
        /// is pulled out of the pack, written to the temporary cache folder, opened, and deleted at
        /// the end.
        /// </summary>
        private void SetIniFileData()
        {
            
            iniFileLoader iniFile = new iniFileLoader();
            string buf = string.Empty;

            //まずpakInfoを読み込む
            List<PackInfo> packInfoList = new List<PackInfo>();
            string sysIdxPath = Application.streamingAssetsPath + "/system.idx";
            DataEncrypt system = new DataEncrypt();
            // packInfoList is filled from system.idx and is used only by the packed branch below,
            // to locate the offset and size of system.ini.
            if (File.Exists(sysIdxPath))
            {
                system.DecryptPackInfo(sysIdxPath,out packInfoList);
            }

            //次にiniの処理
            if (CheckBinFile())
            {
                string iniPath = string.Empty;
                byte[] iniBuff = null;
                string sysBinPath = Application.streamingAssetsPath + "/system.bin";

                //まずsystem.iniが入っているpackInfoを探す
                PackInfo pack = packInfoList.Find(x => x.fileName.Contains("system.ini"));
                system.DecryptBinFile(sysBinPath, pack.index, pack.size, out iniBuff);
                //system.iniのファイル名を取り出し、一時ファイルの場所に置く
                string separator = "/";
                string[] resolution = pack.fileName.Split(separator[0]);
                // Keeps the part after the last slash; for a fileName of system/system.ini, the
                // copy is written to temporaryCachePath/system.ini.
                iniPath = resolution[resolution.Length - 1];
                iniPath = Application.temporaryCachePath + "/" + iniPath;


                // Removes every zero byte anywhere in the buffer, not only at the end, before it
                // is written out.
                iniBuff = iniBuff.Where(x => x != 0).ToArray();
                FileStream fs = new FileStream(iniPath, FileMode.Create, FileAccess.Write);
                BinaryWriter bw = new BinaryWriter(fs);
                bw.Write(iniBuff);
                // The writer and stream are closed before iniFile.Open, so the bytes are flushed
                // to disk when the loader reads the file.
                bw.Close();
                fs.Close();
                iniFile.Open(iniPath);
                iniBuff=null;
            }
            else
            {
                iniFile.Open(Application.streamingAssetsPath + @"/system/" + @"system.ini");
            }
            //チェック用の値をstatic変数に設定する
            buf = iniFile.GetProfileValue("General", "debugmode");
            // A missing debugmode key means Master; a key that is present but contains no 1 leaves
            // gameMode as it was.
            if (buf == null)
            {
                StatusManager.gameMode = StatusManager.GameMode.Master;
            }
            else
            {
                switch (buf)
                {
                    // Only the exact value 1 creates the DebugTelop object, and only if none
                    // exists yet.
                    case "1":
                        StatusManager.gameMode = StatusManager.GameMode.Debug;
                        //デバッグモードで実行すればデバッグテロップを生成する。

                        // デバッグテロップクラスが存在しない場合
                        if (GameObject.Find("DebugTelop") == null)
                        {
                            DebugTelop dt = new GameObject("DebugTelop").AddComponent<DebugTelop>();
                            dt.Init();
                        }
                        break;
                }

                // Any value containing 1 also selects Debug, so 10 or 01 give Debug mode without
                // creating the telop.
                if (buf.Contains("1"))
                    StatusManager.gameMode = StatusManager.GameMode.Debug;
            }
            string folderPath;
            folderPath = global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.LocalApplicationData);
            // Slashes are used to join the path, so this layout matches SaveUtility.SaveDataPath.
            string Companypath = folderPath + "/" + iniFile.GetProfileValue("General", "Company");
            string Gamepath = Companypath + "/" + iniFile.GetProfileValue("General", "Product");
            if (global::System.IO.Directory.Exists(Gamepath))
            {
                
            }
            else if (global::System.IO.Directory.Exists(Companypath))
            {
                global::System.IO.Directory.CreateDirectory(Gamepath);
            }
            else
            {
                // Directory.CreateDirectory also creates missing parent folders, so the company
                // folder is made along with the product folder when neither exists.
                global::System.IO.Directory.CreateDirectory(Gamepath);
            }


            //仮のiniを破棄する
            if (CheckBinFile())
            {
                // The temporary copy is removed by the fixed name system.ini in the cache folder.
                File.Delete(Application.temporaryCachePath + "/system.ini");
            }
        }

        /// <summary>
        /// Makes UserSaveData ready. When the user save file is absent, it writes an empty pack and
        /// fills UserSaveData with defaults; otherwise it reads the file and takes each saved
        /// section, using a fresh default for any section that is null. GameManager.Instance must
        /// already be initialized, because loaded sections are also pushed into the CommandManager
        /// reached through WrapperManager.
        /// </summary>
        private void CheckAndCreateUserSaveData()
        {
            DataEncrypt dataEncrypt = new DataEncrypt();

            // ユーザーセーブデータのバイナリファイルが無い場合。
            if (File.Exists(SaveUtility.SaveDataPath + SaveUtility.UserSaveDataFileName) == false)
            {
                // パック作る
                PackUserSaveData packUserSaveData = new PackUserSaveData(null, null, null, null, null, null, 0);

                // 暗号化して、バイナリファイルとして出力する。
                dataEncrypt.Pack(SaveUtility.UserSaveDataFileName, packUserSaveData);

                // UserConfigDataを新規に作る
                UserConfigData userConfigData = new UserConfigData();
                // 初期設定を入れる。
                userConfigData.Initialize();

                // 再生済みの文章数のデータを入れる。
                SetReadingLines setReadingLines = new SetReadingLines();

                // セーブロードしたシーン名に格納する。
                SetSaveLoadValue setSaveLoadValue = new SetSaveLoadValue();

                // ギャラリービジュアルで再生したボイスを格納する。
                SetGalleryVisualReading setGalleryVisualReading = new SetGalleryVisualReading();

                // ギャラリーイベントで再生したボイスを格納する。
                SetGalleryEventReading setGalleryEventReading = new SetGalleryEventReading();

                // ギャラリーミュージックで再生したボイスを格納する。
                SetGalleryMusicReading setGalleryMusicReading = new SetGalleryMusicReading();
                
                // ユーザーセーブデータの更新。
                UserSaveData.SetParam(userConfigData, setReadingLines, setSaveLoadValue, setGalleryVisualReading, setGalleryEventReading, setGalleryMusicReading, 0);

                // A new save starts with Resolution index 0 and a 1920x1080 screen using the
                // default fullscreen flag; Start later reapplies both from UserSaveData.
                UserSaveData.UserConfig.System.Resolution = 0;
                Screen.SetResolution(1920, 1080, UserSaveData.UserConfig.System.isFullScreen);
            }
            else
            {
                // packUserSaveData is dereferenced right after the read, so this branch expects
                // ReadAndDecript to produce a pack.
                PackUserSaveData packUserSaveData = null;

                // ユーザーセーブデータのバイナリファイルがタブレットに存在しているとき。
                dataEncrypt.ReadAndDecript(SaveUtility.UserSaveDataFileName, out packUserSaveData);

                // UserConfigDataを新規に作る
                UserConfigData userConfigData = new UserConfigData();

                // packUserSaveDataに没配置データが入っていたら、初期値を入れる。
                if (packUserSaveData.userConfigData == null)
                {
                    userConfigData.Initialize();
                }
                else
                {
                    userConfigData = packUserSaveData.userConfigData;
                }

                // 再生済みの文章数のデータの初期化。
                SetReadingLines setReadingLines = new SetReadingLines();

                if (packUserSaveData.ReadingLines != null)
                {
                    // Reading counts are copied in through SetUserSaveData from ReadingCountFile,
                    // unlike the other sections, whose saved objects are used directly.
                    setReadingLines.SetUserSaveData(packUserSaveData.ReadingLines.ReadingCountFile);
                }

                // セーブロードしたシーン名のデータの初期化。
                SetSaveLoadValue setSaveLoadValue = new SetSaveLoadValue();

                if (packUserSaveData.SaveLoadValue != null)
                {
                    // A saved section is passed to UserSaveData and also handed to CommandManager;
                    // when the section is null, CommandManager is left untouched and only
                    // UserSaveData gets the fresh default.
                    setSaveLoadValue = packUserSaveData.SaveLoadValue;

                    // 実際に参照する値を格納
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad = setSaveLoadValue;
                }


                // GalleryVisualに再生したボイスのデータがなければ、初期化で作る
                SetGalleryVisualReading setGalleryVisualReading = new SetGalleryVisualReading();

                if (packUserSaveData.GalleryVisualReading != null)
                {
                    setGalleryVisualReading = packUserSaveData.GalleryVisualReading;

                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading = packUserSaveData.GalleryVisualReading;
                }

                // GalleryEventに再生したボイスのデータがなければ、初期化で作る
                SetGalleryEventReading setGalleryEventReading = new SetGalleryEventReading();

                if (packUserSaveData.GalleryEventReading != null)
                {
                    setGalleryEventReading = packUserSaveData.GalleryEventReading;

                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading = packUserSaveData.GalleryEventReading;
                }

                // Galleryに再生したボイスのデータがなければ、初期化で作る
                SetGalleryMusicReading setGalleryMusicReading = new SetGalleryMusicReading();

                if (packUserSaveData.GalleryMusicReading != null)
                {
                    setGalleryMusicReading = packUserSaveData.GalleryMusicReading;

                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading = packUserSaveData.GalleryMusicReading;
                }

                // The saved save/load page number goes both to StatusManager and to SetParam, so
                // the two start on the same page.
                StatusManager.isSaveLoadCurrentPageNum = packUserSaveData.saveloadCurrentPageNum;

                // ユーザーセーブデータの更新。
                UserSaveData.SetParam(userConfigData, setReadingLines, setSaveLoadValue, setGalleryVisualReading, setGalleryEventReading, setGalleryMusicReading, packUserSaveData.saveloadCurrentPageNum);
            }
        }

        /// <summary>
        /// コンポーネントが有効になった時に、最初に実行され、
        /// 一度のみ行われる
        /// </summary>
        private void Start()
        {
            // DOTween.Init runs on every Start, first or later.
            DG.Tweening.DOTween.Init();

            //この処理を作成された時しか行わないまとめて行う
            if (StatusManager.isFirstStart == true)
            {
                // DataBaseHolder クラスが存在しない場合
                if (GameObject.Find("DataBaseHolder") == null)
                {
                    // Even on the first start, objects with these names that already exist in the
                    // scene are reused instead of duplicated; the same check guards GlobalManager,
                    // AudioManager and ResourceManager below.
                    DataBaseHolder dataBaseHolder = new GameObject("DataBaseHolder").AddComponent<DataBaseHolder>();
                    dataBaseHolder.Init();
                }

                // DataBaseHolder_Game クラスが存在しない場合
                if (GameObject.Find("DataBaseHolder_Game") == null)
                {
                    DataBaseHolder_Game dataBaseHolder = new GameObject("DataBaseHolder_Game").AddComponent<DataBaseHolder_Game>();
                    dataBaseHolder.Init();
                }


                //グローバル管理クラスが存在しない場合、
                if (GameObject.Find("GlobalManager") == null)
                {
                    //グローバル管理クラスを生成する
                    GlobalManager gm = new GameObject("GlobalManager").AddComponent<GlobalManager>();
                }


                // オーディオマネージャーが存在しない場合
                if (GameObject.Find("AudioManager") == null)
                {
                    // オーディオマネージャーを生成し、初期処理(Init())を呼び出しておく
                    UI.AudioManager audioManager = new GameObject("AudioManager").AddComponent<UI.AudioManager>();
                    audioManager.Init();
                }

                // リソースマネージャーが存在しない場合
                if (GameObject.Find("ResourceManager") == null)
                {
                    // リソースマネージャーを生成し、初期処理(Init())を呼び出しておく
                    ResourceManager resourceManager = new GameObject("ResourceManager").AddComponent<ResourceManager>();
                    resourceManager.Init();
                }

                // ゲームマネージャーを生成する。
                GameManager.Instance.Init();

            }

            //最初の一回以降はシステム状況を設定する
            if (StatusManager.isFirstStart == false)
            {
                // This branch runs on every Start after the first; the first Start falls through
                // it because isFirstStart is cleared only near the end of the method.
                SingletonMonoBehaviour<ResourceManager>.Instance.SetupPackInfoData();
                GameManager.Instance.AdvSystemCore.Init();
                // シーン以下の項目を設定する。
                GameManager.Instance.AdvSystemCore.GetMainCamera();
                //システム動作をリセットして、アドベンチャーシーンから再開できるように状態を初期化しておく
                GameManager.Instance.AdvSystemCore.ResetAdvSystemCore();

                SystemUtility.GetInstance().ResettingControlPanel(GameManager.Instance.CanvasManager.GetCanvasObject(), true);

                // ロード画面からの設定がされていたら、アドベンチャーを再開する。
                if (StatusManager.loadFilePanelType != string.Empty && StatusManager.loadFilePanelId != -1)
                {
                    // Resuming needs both a non-empty panel type and an id other than -1; the
                    // adventure scene is loaded before the scenario file is read from that type
                    // and id.
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.LoadResourceScene(new AdventureSceneController());

                    string filePanelType = StatusManager.loadFilePanelType;
                    int filePanelId = StatusManager.loadFilePanelId;


                    // ロード画面に設定されている値で、シナリオファイルを読み込む。
                    GameManager.Instance.AdvSystemCore.LoadScenarioFile(string.Empty, string.Empty, filePanelType, filePanelId, false);
                    //ロード文字表示の処理
                    if (UI.AdventureController.GetMessageText() != null)
                    {
                        UI.AdventureController.GetMessageText().SetLoadMessageText();
                    }
                    // Both values go back to their unset markers, so the next Start does not
                    // resume the same slot again.
                    StatusManager.loadFilePanelType = string.Empty;
                    StatusManager.loadFilePanelId = -1;
                }
                
                // isSceneFromLoad is cleared on every later Start, whether or not a load was
                // resumed.
                StatusManager.isSceneFromLoad = false;
                return;
            }

			// Unity logging is turned off once, on the first Start, before the ini is read, and
			// nothing in this class turns it back on.
			Debug.unityLogger.logEnabled=false;
            //最初の一回のみ行いたい処理はここに記述
            //デバッグログの停止
            this.SetIniFileData();
            //フレームレートの管理
            //フレームレートをここで設定するので最初の一回のみにしないと行けない
            Application.targetFrameRate = 60;

            SetAdventureDatabase setAdventureDatabase = new SetAdventureDatabase();
            // The adventure database is set once, after the ini is read and before the user save
            // data is loaded.
            setAdventureDatabase.Set();

            //メモ　UnityちゃんtoonShader用の設定　暫定に暫定を重ねているのでそれに注意
            QualitySettings.pixelLightCount = 1;
            QualitySettings.masterTextureLimit = 0;
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
            QualitySettings.antiAliasing = 2;
            QualitySettings.softParticles = false;
            QualitySettings.realtimeReflectionProbes = false;
            QualitySettings.billboardsFaceCameraPosition = false;
            QualitySettings.resolutionScalingFixedDPIFactor = 1.0f;

            QualitySettings.shadows = ShadowQuality.All;
            QualitySettings.shadowResolution = ShadowResolution.High;
            QualitySettings.shadowProjection = ShadowProjection.StableFit;
            QualitySettings.shadowDistance = 30;
            QualitySettings.shadowmaskMode = ShadowmaskMode.Shadowmask;
            QualitySettings.shadowNearPlaneOffset = 3.0f;
            QualitySettings.shadowCascades = 0;
            

            QualitySettings.blendWeights = BlendWeights.TwoBones;
            // With vSyncCount at 0, Unity uses the targetFrameRate of 60 set above instead of
            // syncing to the display refresh.
            QualitySettings.vSyncCount = 0;
            QualitySettings.lodBias = 0.7f;
            QualitySettings.maximumLODLevel = 0;
            QualitySettings.particleRaycastBudget = 64;
            QualitySettings.asyncUploadTimeSlice = 2;
            QualitySettings.asyncUploadBufferSize = 4;


            // 「User情報(設定)」を読み込む。
            CheckAndCreateUserSaveData();

            // 初回起動終了
            StatusManager.isFirstStart = false;


            // 全画面表示を、ユーザーセーブデータを参照して設定する
            bool userSettingScreenMode = UserSaveData.UserConfig.System.isFullScreen;
            // Screen mode and resolution are taken from UserSaveData, so they must come after
            // CheckAndCreateUserSaveData has filled it.
            SystemUtility.GetInstance().ChangeScreenMode(userSettingScreenMode);

            int userSettingResolution = UserSaveData.UserConfig.System.Resolution;
            SystemUtility.GetInstance().ChangeResolutionSize(UserSaveData.UserConfig.System.Resolution);

			// ResourceManagerを初期化する。（オーディオマネージャーの前に行う）
            SingletonMonoBehaviour<ResourceManager>.Instance.SetupPackInfoData();
			// オーディオマネージャーを初期化をする。（アセットバンドル情報などを格納する）
			GameManager.Instance.SoundResourceManager.SetupPackInfoData();
            // ブートに必要なスプライトを先に取り込んでおく

            LoadSprites loadSprites = new LoadSprites();
            // Boot sprites are loaded after both pack info setups and before the SceneManager is
            // set up.
            loadSprites.BootSceneSprites();

            // SceneManager クラスが存在しない場合
            if (GameObject.Find("SceneManager") == null)
            {
                // SceneManager クラスを生成し、初期処理を呼び出しておく
                CaltaDex.AdvSystem.SceneManager sceneManager = new GameObject().AddComponent<CaltaDex.AdvSystem.SceneManager>();
                // Setup runs only for a newly created SceneManager, while Init and Initialize
                // below run through the singleton on every first Start.
                sceneManager.Setup();
            }
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.Init();
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.Initialize();
        }
		
        /// <summary>
        /// Update
        /// </summary>
        void Update()
        {
            //ユーザーのフルスクリーンのフラグと実際のフルスクリーンのフラグが異なる場合、ユーザーのフラグを調整する
            if (UserSaveData.UserConfig.System.isFullScreen != Screen.fullScreen)
            {
                // When Screen.fullScreen differs from the saved flag, the saved flag is
                // overwritten, so the actual screen state wins every frame.
                UserSaveData.UserConfig.System.isFullScreen = Screen.fullScreen;
            }


            // When isGameDisplay is set, the scene updates even if isNotUserAction is true.
            if (StatusManager.isGameDisplay == true)
            {
                // シーンの更新。（アドベンチャーシーンの場合、更新すると同時に、メインルーチンが起動する）
                SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.UpdateScene();
                return;
            }

            // ユーザーの入力許可が下りていない場合(「ハイク」を行っている時など)
            if (StatusManager.isNotUserAction == true)
            {
                // isNotUserAction is set by DialogManager.Create and cleared by its Destory, so
                // scene updates pause while such a dialog is open unless isGameDisplay is set.
                return;
            }

            // シーンの更新。（アドベンチャーシーンの場合、更新すると同時に、メインルーチンが起動する）
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.UpdateScene();
        }
    }
}
