/*
 * Builds and drives the music gallery page. Initialize reads the music list and layout records
 * from DataBaseHolder and wires the music player panel. It then builds one text toggle per BGM
 * entry, collects achievement texts and sizes the grid; locked entries show "???" and cannot be
 * pressed. The player's next, previous and shuffle events route back here, and next and previous
 * walk the interactable toggles with wrap-around. Clicking a toggle stops the current BGM and
 * plays the chosen track. The steps in Initialize must stay in order, because later setup methods
 * read fields filled by earlier ones.
 */
using System.Collections.Generic;
using System.Linq;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CaltaDex.UI {
    public class MusicGalleryController : GalleryBase {
        /// <summary>
        /// The player panel is found in Initialize. SetupMusicView subscribes to its events, so
        /// this field must be set before that call.
        /// </summary>
        private MusicPlayerController musicPlayer;
        /// <summary>
        /// Radio group with one toggle per BGM entry. Each toggle's IndexValue is its zero-based
        /// position in uiMusicList.
        /// </summary>
        private RadioButtonController musicView;
        private ImageController galleryMusicImage;
        private UiGalleryCount uiGalleryCount;
        /// <summary>
        /// Stays null until SetupAchievement runs. Once it is non-null, later calls to
        /// SetupAchievement return early.
        /// </summary>
        private List<TextMeshProUGUI> AchievementTexts;
        /// <summary>
        /// Starts empty and is filled in Initialize. SetupMusicView indexes it with the same i it
        /// assigns to each toggle, so it needs at least as many entries as the BGM gallery count.
        /// </summary>
        private List<UiMusicList> uiMusicList = new List<UiMusicList>();
        private GridLayoutGroup gridLayout;
        /// <summary>
        /// Name-plate record: its width and height set the grid cell size, and its max and min
        /// values set the horizontal and vertical spacing.
        /// </summary>
        private UiDataSourse gridLayoutData;
        /// <summary>
        /// BGM panel record: its initial X and Y place MusicView, and its max value sets the grid
        /// constraint count.
        /// </summary>
        private UiDataSourse bgmPanelData;
        private FontSetting nameFontSettingData;
        private SystemCommonUI systemCommonUI;

        /// <summary>
        /// Folder prefix passed both to SystemCommonUI and to the database setup of each extra
        /// music image.
        /// </summary>
        private const string LastExtraDirectoryName = "extra/";

        public override void Initialize()
        {
            Start();
            DebugForSetupMusic();
            uiMusicList.AddRange(SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUiMusicArray());
            // Both layout records are fetched before SetupMusicView and SetupGridLayout, which
            // read them. Moving these lines later would leave the fields null in those methods.
            gridLayoutData = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("gallery_area_nameplate");
            bgmPanelData = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("gallery_area_bgmpanel");
            nameFontSettingData = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetFontSetting("gallery_area_nameplate");
            // The arguments turn off tween recycling by default, turn on safe mode, and log only
            // errors.
            DOTween.Init(false, true, LogBehaviour.ErrorsOnly); // 処理軽減
            // The player must be found before SetupMusicView, which adds listeners to its events.
            musicPlayer = FindChild(gameObject, "MusicPlayerPanel").GetComponent<MusicPlayerController>();
            musicPlayer.SetupComponent(string.Empty);
            musicPlayer.PanelEvent();
            SetupMusicView();
            SetupAchievement();
            SetupGridLayout();

            // システムコモンUIコンポーネント取得
            systemCommonUI = FindChild(gameObject, "SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.Initialize(LastExtraDirectoryName, "gallery", "music");
            Transform musicExtraImage = FindChild(gameObject, "MusicExtraImage");
            // One pass per child of MusicExtraImage, numbered from 1. With three children,
            // MusicImage1 to MusicImage3 are set up from gallery_music_image1 to
            // gallery_music_image3.
            for (int i = 0; i < musicExtraImage.childCount; i++)
            {
                int number = i + 1;
                string controllerName = $"MusicImage{number}";
                string systemDBName = $"gallery_music_image{number}";
                ImageController extraMusicImage = FindChild(musicExtraImage.gameObject, controllerName).GetComponent<ImageController>();
				DBUtility.GetInstance().UISetupFromDB(extraMusicImage, LastExtraDirectoryName, systemDBName);
            }
        }

        // アップデート
        public void UpdateScene() {
            // リプレイモードなら
            if (GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode()) {
                // 右クリックされたら
                if (Input.GetMouseButtonDown(1)) {
                    // リプレイモード外す
                    GameManager.Instance.WrapperManager.ReplayModeWrapper.SetReplayMode(false);

                    // ゲーム画面への遷移
                    SystemUtility.GetInstance().CGBackButton_Click(SceneManager.FadeType.Black);
                }
            }
        }

        /// <summary>
        /// Music entries have no character thumbnail, so this override does nothing.
        /// </summary>
        public override void ChangeThumbnailSprite(int characterValue){ }
        /// <summary>
        /// Scans the interactable toggles, in the order they are returned, for the first index
        /// above the active one. If the active index equals the last toggle's index, it wraps to
        /// the first toggle. With interactable indices 0, 2 and 5, an active 2 returns 5 and an
        /// active 5 returns 0. If nothing larger is found and no wrap applies, the active index
        /// comes back unchanged. An empty list makes Last() throw.
        /// </summary>
        public int GetNextActiveToggleIndex() {
            var result = musicView.GetActiveToggleComponent();
            var list = musicView.GetOnInteractableToggle();
            ToggleButtonController nextIndex = result;
            for (int i = 0; i < list.Length; i++) {
                if (result.IndexValue < list[i].IndexValue) {
                    nextIndex = list[i];
                    break;
                }
            }
            if (result.IndexValue == list.Last().IndexValue) {
                nextIndex = list.First();
            }

            return nextIndex.IndexValue;
        }
        /// <summary>
        /// The same lookup run on the list sorted by descending index. With 0, 2 and 5, an active 2
        /// returns 0, and an active 0 wraps to 5.
        /// </summary>
        public int GetPrevActiveToggleIndex() {
            var result = musicView.GetActiveToggleComponent();
            var list = musicView.GetOnInteractableToggle();
            list = list.OrderByDescending(x => x.IndexValue).ToArray();
            ToggleButtonController nextIndex = result;
            for (int i = 0; i < list.Length; i++) {
                if (result.IndexValue > list[i].IndexValue) {
                    nextIndex = list[i];
                    break;
                }
            }
            if (result.IndexValue == list.Last().IndexValue) {
                nextIndex = list.First();
            }
            return nextIndex.IndexValue;
        }
        /// <summary>
        /// Wired to the player's previous event. It moves UI selection to the toggle that has the
        /// computed index.
        /// </summary>
        public void PrevMusic() {
            int nextIndex = GetPrevActiveToggleIndex();
            musicView.GetToggleButton(nextIndex).ToggleComponent.Select();
        }

        public void NextMusic() {
            int nextIndex = GetNextActiveToggleIndex();
            musicView.GetToggleButton(nextIndex).ToggleComponent.Select();
        }

        /// <summary>
        /// Wired to the player's shuffle event. The reordering itself is done by the radio group.
        /// </summary>
        public void Shuffle() {
            musicView.ShuffleButtonList();
        }

        public void ResetShuffle() {
            musicView.ShuffleResetButtonList();
        }

        public void SetupMusicView() {
            // The BGM slot of the gallery count decides how many buttons are built, regardless of
            // uiMusicList's length.
            uiGalleryCount = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetGalleryCount();
            musicView = FindChild(gameObject, "MusicView").GetComponent<RadioButtonController>();
            musicView.SetPosition(new Vector3(bgmPanelData.uigisinitialX, bgmPanelData.uigisinitialY, 0));
            musicPlayer.onNext.AddListener(NextMusic);
            musicPlayer.onPrev.AddListener(PrevMusic);
            musicPlayer.onShuffle.AddListener(Shuffle);
            musicPlayer.onShuffleReset.AddListener(ResetShuffle);
            int count = uiGalleryCount.countAllValue[(int)GalleryMode.BGM];
            int number = 1;
            // number is i + 1 for the label and object name, while IndexValue stays zero-based.
            // For example, a third entry titled "Rain" becomes "03.Rain", with object BgmName3 and
            // toggle ToggleButton2.
            for (int i = 0; i < count; i++) {
                string text = $"{number:D2}." + uiMusicList[i].bgmTitle;
                // 取得済みではない場合はタイトルを???にする
                if(!uiMusicList[i].galleryReadingFlag) {
                    text = $"{number:D2}."+"???";
                }

                string objectName = $"BgmName{number}";
                var btn = UIManager.Create<TextButtonController>(musicView.gameObject, objectName, text);
                // The database setup returns the text object to use, so it replaces btn.Text
                // before Initialize runs.
                btn.Text = DBUtility.GetInstance().UISetupFromDB(btn.Text, "gallery_area_nameplate");
                btn.Initialize();
                btn.MusicGalleryController = gameObject.GetComponent<MusicGalleryController>();
                btn.SetTitleText(text);
                btn.toggleButton().IndexValue = i;
                btn.toggleButton().name = $"ToggleButton{i}";
                musicView.RegisterButtonToggleGroup(btn.toggleButton());
                // 取得していない場合は押せないようにしとく
                if (!uiMusicList[i].galleryReadingFlag)
                {
                    btn.Interactive(false);
                }
                else {
                    // Only unlocked entries are given a file name and title. Locked ones keep the
                    // "???" label and get no track.
                    string fileName = uiMusicList[i].bgmFileName;
                    string titleName = uiMusicList[i].bgmTitle;
                    btn.EventText(fileName, titleName);
                }
                // The first entry is switched on whether or not it is unlocked.
                if (number == 1) {
                    btn.SetIsOn(true);
                }
                number++;
            }
        }

        /// <summary>
        /// Toggle handler. A toggle that is not interactable plays nothing; otherwise the current
        /// BGM is force-stopped before the chosen track starts.
        /// </summary>
        public void EventTextToggle(string musicName,string titleName,TextToggleButtonController obj) {
            // 触れないならスルー
            if (!musicView.IsInteractable(obj)) {
                return;
            }
            // The player is looked up again on every click. Unity's implicit bool check skips
            // playback if the panel or its component is missing or destroyed.
            var musicPlayer = FindChild(gameObject, "MusicPlayerPanel").GetComponent<MusicPlayerController>();
            if (musicPlayer) {
                SingletonMonoBehaviour<AudioManager>.Instance.ForcedStopBGM();
                musicPlayer.PlayMusic(musicName, titleName,true);
            }
        }

        /// <summary>
        /// Same playback path without the interactable check.
        /// </summary>
        public void EventTextToggle(string musicName, string titleName) {
            var musicPlayer = FindChild(gameObject, "MusicPlayerPanel").GetComponent<MusicPlayerController>();
            if (musicPlayer) {
                SingletonMonoBehaviour<AudioManager>.Instance.ForcedStopBGM();
                musicPlayer.PlayMusic(musicName, titleName,true);
            }
        }

        public void SetupAchievement() {
            // Runs only once: a second call finds the list already built and leaves it unchanged.
            if (AchievementTexts!=null)
            {
                return;
            }
            AchievementTexts = new List<TextMeshProUGUI>();
            var achievement = transform;
            // Enumerating a Transform visits only its direct children. Children without a
            // TextMeshProUGUI are skipped.
            foreach (Transform rowText in achievement) {
                var text = rowText.gameObject.GetComponent<TextMeshProUGUI>();
                if (text == null)
                {
                    continue;
                }
                AchievementTexts.Add(text);
            }
        }

        public override int GetReleaseCount(){
            // Counts the entries in the command manager's music reading list. This is a different
            // source from the galleryReadingFlag values used to lock buttons.
            int mGalleryMusicReadingCount = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading.GalleryMusicReadingList.Count;
            return mGalleryMusicReadingCount;
        }

        public override int GetTotalCount() {
            // The total is the length of the BGM table in the loaded database.
            int totalCount = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadBgmMode.Length;
            return totalCount;
        }

        public void DebugForSetupMusic() {
        }

        /// <summary>サイズと幅の適応
        /// </summary>
        public void SetupGridLayout(){
            // Width 300 and height 40 give 300 by 40 cells. The constraint count acts as a fixed
            // column or row count only when the grid's constraint mode is not Flexible.
            gridLayout = FindChild(gameObject, "MusicView").GetComponent<GridLayoutGroup>();
            gridLayout.cellSize = new Vector2(gridLayoutData.uigisareawidth, gridLayoutData.uigisareaheight);
            gridLayout.spacing = new Vector2(gridLayoutData.uigismaxvalue, gridLayoutData.uigisminvalue);
            gridLayout.constraintCount = bgmPanelData.uigismaxvalue;

        }

        /// <summary>
        /// The music gallery keeps no per-character state, so nothing is reset.
        /// </summary>
        public override void ParameterReset(int selectCharaId) {}
    }
}
