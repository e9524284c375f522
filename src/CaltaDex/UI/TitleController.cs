/*
 * Runs the title screen: Initialize collects eleven image controllers by child path and every
 * child ButtonController, then Setup and SetEventButton place and show each one from a UI data
 * record found by key, wire the release and hover events, and start or resume the title music.
 * UpdateScene keeps that music going and, in Debug game mode, turns certain keys into jumps to
 * debug, battle or map scenes with preset player state. A button release goes through ButtonClick
 * to SceneJumpCorotine, which plays the click sound and then starts a new game, continues from the
 * newest save file, or opens a sub-scene. The sceneChangeFlag field, set when leaving for another
 * scene, stops UpdateScene from restarting the title music. ClearGameList resets the shared game
 * state in GlobalManager and MapListManager before a new game, before a debug jump, and when no
 * save number can be read.
 */
using CaltaDex.AdvSystem;
using CaltaDex.System;
using Labyrinth;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    public class TitleController : UIBaseObjectController
    {
        /// <summary>
        /// Indexed by (int)ImageType. Initialize adds the entries in exactly the enum's order, so
        /// the indexes used in Setup only hit the right images while the two stay in step.
        /// </summary>
        private List<ImageController> titleImage;
        /// <summary>
        /// Filled from GetComponentsInChildren, so it follows the order of the children in the
        /// hierarchy. SetEventButton casts each index to ButtonType and also uses it in its key
        /// array, so the child order must match ButtonType, and at least nine buttons must exist.
        /// </summary>
        private ButtonController[] titleButton;
        private const string LastDirectryName = "title/";
        /// <summary>
        /// Set to true only by GameStart, NewGame and Extra in SceneJumpCorotine. While true,
        /// UpdateScene no longer restarts the title music after playback stops.
        /// </summary>
        private bool sceneChangeFlag;

        /// <summary>
        /// Each value is a position in titleButton and in the key array of SetEventButton.
        /// MaxButtonType equals the count of real buttons, nine.
        /// </summary>
        private enum ButtonType
        {
            NewGame,
            GameStart,
            Load,
            Extra,
            Config,
            Exit,
            Visual,
            Event,
            Music,
            MaxButtonType
        }

        /// <summary>
        /// Each value is a position in titleImage. MaxImageType equals the image count, eleven.
        /// </summary>
        private enum ImageType
        {
            BackGround,
            Logo,
            Ruler,
            title_main_image3,
            title_main_image4,
            title_main_image5,
            title_main_image6,
            title_main_image7,
            title_main_image8,
            title_main_image9,
            title_main_image10,
            MaxImageType
        }

        /// <summary>
        /// Clears and drops the references, destroys this controller's game object, and asks Unity
        /// to unload assets that are no longer referenced. This expects Initialize to have run,
        /// because titleImage is only created there.
        /// </summary>
        protected override void OnDestroy()
        {
            this.titleImage.Clear();
            this.titleImage = null;
            this.titleButton = null;
            UnityEngine.Object.Destroy(base.gameObject);
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Each call first clears leftover event-panel state and then keeps the title music alive.
        /// In Debug game mode it also checks the LeftShift, C and Z keys for debug jumps.
        /// </summary>
        public void UpdateScene()
        {
            // A value of -1 means no event panel is chosen. Any other value is reset to -1,
            // together with isSceneFromTitle.
            if (StatusManager.isSceneEventPanelNumber != -1)
            {
                StatusManager.isSceneFromTitle = false;
                StatusManager.isSceneEventPanelNumber = -1;
            }
            // For as long as ChangeTitleBGMFlag stays false, this branch stops, reloads and
            // replays the title music on every call.
            if (SingletonMonoBehaviour<AudioManager>.Instance.ChangeTitleBGMFlag == false)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0);
                SingletonMonoBehaviour<AudioManager>.Instance.TitleSetUp();
                SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM();
            }
            else if (SingletonMonoBehaviour<AudioManager>.Instance.PlayFlag == false)
            {
                // After a button has begun a scene change, the BGM it stopped is not started again
                // here.
                if (this.sceneChangeFlag == false)
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.TitleSetUp();
                    SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM();
                }
            }

            if (StatusManager.gameMode == StatusManager.GameMode.Debug)
            {
                // Stops the music and opens the debug screen through AddScene, while the C and Z
                // keys below use SetScene.
                if (Input.GetKeyDown(KeyCode.LeftShift))
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0);
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new DebugScreenSceneController(), true, false);
                }

                // Resets the game state, sets fixed player values, floor 2 and enemy 1, gives
                // items 1 to 6 and skills 91 and 61, and then fades to the battle scene.
                if (Input.GetKeyDown(KeyCode.C))
                {
                    this.ClearGameList();
                    Labyrinth.MapListManager.Instance.s_playerState.DebugPlayerState(123, 50, 10, 2, 16, 1, 5);
                    Labyrinth.MapListManager.Instance.s_date.SetNowFloorId(2);
                    Labyrinth.MapListManager.Instance.s_enemyData.SetBattleEnemyId(1);

                    // i runs from 0 to 5, so itemId runs from 1 to 6. itemId is declared inside
                    // the loop, so each lambda sees its own value. List.Find returns null when no
                    // item has that id.
                    for (int i = 0; i < 6; i++)
                    {
                        int itemId = i + 1;
                        var item_0 = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetItem().Find(x => x.id == itemId);
                        Labyrinth.MapListManager.Instance.SetHaveItem(item_0);
                    }

                    var skill_0 = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetSkill().Find(x => x.id == 91);
                    var skill_1 = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetSkill().Find(x => x.id == 61);
                    Labyrinth.MapListManager.Instance.SetSkill(skill_0);
                    Labyrinth.MapListManager.Instance.SetSkill(skill_1);
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new BattleSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                }

                // Resets the game state, sets other fixed player values, 3 AP per turn, floor 1
                // and difficulty 0, gives items 17, 2 and 4, skill 19 and 3 skill slots, and then
                // fades to the map scene.
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    this.ClearGameList();
                    Labyrinth.MapListManager.Instance.s_playerState.DebugPlayerState(123, 110, 10, 2, 16, 0, 6);
                    Labyrinth.MapListManager.Instance.s_playerState.SetearnperturnAp(3);
                    Labyrinth.MapListManager.Instance.s_date.SetNowFloorId(1);

                    var item_0 = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetItem().Find(x => x.id == 17);
                    var item_1 = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetItem().Find(x => x.id == 2);
                    var item_2 = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetItem().Find(x => x.id == 4);

                    var skill_0 = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetSkill().Find(x => x.id == 19);

                    Labyrinth.MapListManager.Instance.SetHaveItem(item_0);
                    Labyrinth.MapListManager.Instance.SetHaveItem(item_1);
                    Labyrinth.MapListManager.Instance.SetHaveItem(item_2);

                    Labyrinth.MapListManager.Instance.SetD_VariableValue();

                    Labyrinth.MapListManager.Instance.s_date.SetGameDiffculty(0);

                    Labyrinth.MapListManager.Instance.SetSkill(skill_0);
                    Labyrinth.MapListManager.Instance.s_playerState.SetMaxSkillSlot(3);
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new MapSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                }
            }
        }

        /// <summary>
        /// The order matters: images and buttons must be collected before Setup and SetEventButton
        /// index into them. After that, replay mode is switched off and the save file named by
        /// ReadSavePermansFile is read.
        /// </summary>
        public void Initialize()
        {
            GameManager.Instance.AdvSystemCore.SetMainCameraActive(true);
            this.titleImage = new List<ImageController>();
            // Each path must exist under ImageObject. GetComponent is called directly on the
            // result of Transform.Find, so a missing child throws a NullReferenceException.
            this.titleImage.Add(transform.Find("ImageObject/BackGround").GetComponent<ImageController>());
            this.titleImage.Add(transform.Find("ImageObject/Logo").GetComponent<ImageController>());
            this.titleImage.Add(transform.Find("ImageObject/Ruler").GetComponent<ImageController>());
            this.titleImage.Add(transform.Find("ImageObject/title_main_image3").GetComponent<ImageController>());
            this.titleImage.Add(transform.Find("ImageObject/title_main_image4").GetComponent<ImageController>());
            this.titleImage.Add(transform.Find("ImageObject/title_main_image5").GetComponent<ImageController>());
            this.titleImage.Add(transform.Find("ImageObject/title_main_image6").GetComponent<ImageController>());
            this.titleImage.Add(transform.Find("ImageObject/title_main_image7").GetComponent<ImageController>());
            this.titleImage.Add(transform.Find("ImageObject/title_main_image8").GetComponent<ImageController>());
            this.titleImage.Add(transform.Find("ImageObject/title_main_image9").GetComponent<ImageController>());
            this.titleImage.Add(transform.Find("ImageObject/title_main_image10").GetComponent<ImageController>());
            // Buttons are gathered only once, but titleImage is rebuilt as a new list on every
            // call.
            if (this.titleButton == null)
            {
                this.titleButton = gameObject.GetComponentsInChildren<ButtonController>();
            }
            this.Setup();
            this.SetEventButton();

            // Replay mode is turned off only when it is on.
            if (GameManager.Instance.WrapperManager.ReplayModeWrapper.GetReplayMode())
            {
                GameManager.Instance.WrapperManager.ReplayModeWrapper.SetReplayMode(false);
            }
            SingletonMonoBehaviour<GlobalManager>.Instance.ReadSavePermansFile();
        }

        /// <summary>
        /// For each of the eleven images, this loads the sprite under "title/" plus the record's
        /// module name, then sets position and visibility from the same record. BackGround uses key
        /// title_main_bg, Logo uses title_main_image1, Ruler uses title_main_image2, and the others
        /// use the key that matches their enum name. It then starts the music, marks
        /// isSceneFromTitle, and clears isSceneFromLoad.
        /// </summary>
        public void Setup()
        {
            DataBaseHolder dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            // The "title/" prefix is written out as a literal here with the same text as
            // LastDirectryName.
            this.titleImage[(int)ImageType.BackGround].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_bg").uigismodulename);
            this.titleImage[(int)ImageType.BackGround].SetPosition(dataBaseHolder.GetUigis("title_main_bg").uigisdispX, dataBaseHolder.GetUigis("title_main_bg").uigisdispY);
            this.titleImage[(int)ImageType.BackGround].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_bg").uigisvisible);
            this.titleImage[(int)ImageType.Logo].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_image1").uigismodulename);
            this.titleImage[(int)ImageType.Logo].SetPosition(dataBaseHolder.GetUigis("title_main_image1").uigisdispX, dataBaseHolder.GetUigis("title_main_image1").uigisdispY);
            this.titleImage[(int)ImageType.Logo].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_image1").uigisvisible);
            this.titleImage[(int)ImageType.Ruler].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_image2").uigismodulename);
            this.titleImage[(int)ImageType.Ruler].SetPosition(dataBaseHolder.GetUigis("title_main_image2").uigisdispX, dataBaseHolder.GetUigis("title_main_image2").uigisdispY);
            this.titleImage[(int)ImageType.Ruler].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_image2").uigisvisible);
            this.titleImage[(int)ImageType.title_main_image3].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_image3").uigismodulename);
            this.titleImage[(int)ImageType.title_main_image3].SetPosition(dataBaseHolder.GetUigis("title_main_image3").uigisdispX, dataBaseHolder.GetUigis("title_main_image3").uigisdispY);
            this.titleImage[(int)ImageType.title_main_image3].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_image3").uigisvisible);
            this.titleImage[(int)ImageType.title_main_image4].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_image4").uigismodulename);
            this.titleImage[(int)ImageType.title_main_image4].SetPosition(dataBaseHolder.GetUigis("title_main_image4").uigisdispX, dataBaseHolder.GetUigis("title_main_image4").uigisdispY);
            this.titleImage[(int)ImageType.title_main_image4].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_image4").uigisvisible);
            this.titleImage[(int)ImageType.title_main_image5].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_image5").uigismodulename);
            this.titleImage[(int)ImageType.title_main_image5].SetPosition(dataBaseHolder.GetUigis("title_main_image5").uigisdispX, dataBaseHolder.GetUigis("title_main_image5").uigisdispY);
            this.titleImage[(int)ImageType.title_main_image5].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_image5").uigisvisible);
            this.titleImage[(int)ImageType.title_main_image6].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_image6").uigismodulename);
            this.titleImage[(int)ImageType.title_main_image6].SetPosition(dataBaseHolder.GetUigis("title_main_image6").uigisdispX, dataBaseHolder.GetUigis("title_main_image6").uigisdispY);
            this.titleImage[(int)ImageType.title_main_image6].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_image6").uigisvisible);
            this.titleImage[(int)ImageType.title_main_image7].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_image7").uigismodulename);
            this.titleImage[(int)ImageType.title_main_image7].SetPosition(dataBaseHolder.GetUigis("title_main_image7").uigisdispX, dataBaseHolder.GetUigis("title_main_image7").uigisdispY);
            this.titleImage[(int)ImageType.title_main_image7].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_image7").uigisvisible);
            this.titleImage[(int)ImageType.title_main_image8].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_image8").uigismodulename);
            this.titleImage[(int)ImageType.title_main_image8].SetPosition(dataBaseHolder.GetUigis("title_main_image8").uigisdispX, dataBaseHolder.GetUigis("title_main_image8").uigisdispY);
            this.titleImage[(int)ImageType.title_main_image8].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_image8").uigisvisible);
            this.titleImage[(int)ImageType.title_main_image9].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_image9").uigismodulename);
            this.titleImage[(int)ImageType.title_main_image9].SetPosition(dataBaseHolder.GetUigis("title_main_image9").uigisdispX, dataBaseHolder.GetUigis("title_main_image9").uigisdispY);
            this.titleImage[(int)ImageType.title_main_image9].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_image9").uigisvisible);
            this.titleImage[(int)ImageType.title_main_image10].SetupComponent("title/" + dataBaseHolder.GetUigis("title_main_image10").uigismodulename);
            this.titleImage[(int)ImageType.title_main_image10].SetPosition(dataBaseHolder.GetUigis("title_main_image10").uigisdispX, dataBaseHolder.GetUigis("title_main_image10").uigisdispY);
            this.titleImage[(int)ImageType.title_main_image10].gameObject.SetActive(dataBaseHolder.GetUigis("title_main_image10").uigisvisible);
            SetupTitleBgm();
            StatusManager.isSceneFromTitle = true;

            // The load flag is cleared so it does not carry over into later scenes.
            if (StatusManager.isSceneFromLoad)
            {
                StatusManager.isSceneFromLoad = false;
            }
        }

        /// <summary>
        /// For each button, onUp calls ButtonClick and onEnter calls ButtonSelect, with the
        /// button's index and its key. Each button is then placed from its record.
        /// </summary>
        public void SetEventButton()
        {
            // The keys are in ButtonType order. Example: index 1 maps to ButtonType.GameStart and
            // key title_btn_restart, while index 0 maps to NewGame and title_btn_start.
            string[] buttonUigisStr = new string[] { "title_btn_start", "title_btn_restart", "title_btn_load", "title_btn_extra", "title_btn_config", "title_btn_exit", "title_btn_visual", "title_btn_event", "title_btn_music" };
            for (int i = 0; i < this.titleButton.Length; i++)
            {
                // The copy is needed because a for-loop variable is shared across iterations.
                // Without it, every delegate would read the final i, which equals Length, and
                // index past both arrays.
                int num = i;
                this.titleButton[num].onUp.AddListener(delegate
                {
                    ButtonClick((ButtonType)num, buttonUigisStr[num]);
                });
                this.titleButton[num].onEnter.AddListener(delegate
                {
                    ButtonSelect(buttonUigisStr[num]);
                });
            }
            DataBaseHolder dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            // These nine fixed calls throw IndexOutOfRangeException if there are fewer than nine
            // child buttons.
            this.SetupButtonImage(this.titleButton[0], dataBaseHolder.GetUigis(buttonUigisStr[0]));
            this.SetupButtonImage(this.titleButton[1], dataBaseHolder.GetUigis(buttonUigisStr[1]));
            this.SetupButtonImage(this.titleButton[2], dataBaseHolder.GetUigis(buttonUigisStr[2]));
            this.SetupButtonImage(this.titleButton[3], dataBaseHolder.GetUigis(buttonUigisStr[3]));
            this.SetupButtonImage(this.titleButton[4], dataBaseHolder.GetUigis(buttonUigisStr[4]));
            this.SetupButtonImage(this.titleButton[5], dataBaseHolder.GetUigis(buttonUigisStr[5]));
            this.SetupButtonImage(this.titleButton[6], dataBaseHolder.GetUigis(buttonUigisStr[6]));
            this.SetupButtonImage(this.titleButton[7], dataBaseHolder.GetUigis(buttonUigisStr[7]));
            this.SetupButtonImage(this.titleButton[8], dataBaseHolder.GetUigis(buttonUigisStr[8]));
            Debug.Log(this.titleButton[1].name);
        }

        /// <summary>
        /// The hover sound is the record's cursor sound, loaded into system SE slot 0 and played.
        /// PlaySe uses the same slot.
        /// </summary>
        private void ButtonSelect(string buttonUigisStr = "")
        {
            UiDataSourse uigis = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(buttonUigisStr);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// SceneJumpCorotine runs at once as a plain method call.
        /// </summary>
        private void ButtonClick(ButtonType type, string buttonUigisStr = "")
        {
            this.SceneJumpCorotine(type, buttonUigisStr);
        }

        /// <summary>
        /// Resets the global variables, date, player state and the skill, item and room-event
        /// lists. s_floorRoomList is cleared only when it is not null. Skill 1 is then added to the
        /// emptied skill list, and both slot limits are set to 3.
        /// </summary>
        public void ClearGameList()
        {
            SingletonMonoBehaviour<GlobalManager>.Instance.ClearAllVariable();
            Labyrinth.MapListManager.Instance.s_date.Init();
            Labyrinth.MapListManager.Instance.s_playerState.Init();
            Labyrinth.MapListManager.Instance.s_haveSkillList.Clear();
            Labyrinth.MapListManager.Instance.s_haveItemList.Clear();
            Labyrinth.MapListManager.Instance.s_roomEventList.Clear();
            if (Labyrinth.MapListManager.Instance.s_floorRoomList != null)
            {
                Labyrinth.MapListManager.Instance.s_floorRoomList.Clear();
            }
            Labyrinth.MapListManager.Instance.SetD_VariableValue();

            var skill = SingletonMonoBehaviour<DataBaseHolder_Game>.Instance.GetSkill().Find(x => x.id == 1);
            Labyrinth.MapListManager.Instance.SetSkill(skill);
            Labyrinth.MapListManager.Instance.s_playerState.SetMaxSkillSlot(3);
            Labyrinth.MapListManager.Instance.s_playerState.SetMaxItemSlot(3);
        }

        /// <summary>
        /// The click sound plays first for every button type. Only GameStart, NewGame and Extra set
        /// sceneChangeFlag, clear LoopFlag and stop the BGM. The other buttons keep the title music
        /// running while their scene opens. MaxButtonType has no case, so nothing happens for it.
        /// </summary>
        private void SceneJumpCorotine(ButtonType type, string buttonUigisStr)
        {
            UiDataSourse uigis = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis(buttonUigisStr);
            PlaySe(uigis);
            switch (type)
            {
                // Continues from the newest save file through LoadContinue.
                case ButtonType.GameStart:
                    this.sceneChangeFlag = true;
                    SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = false;
                    SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0);
                    StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
                    LoadContinue();
                    break;
                // Resets the game state, loads start.snr with no label and number -1, and then
                // fades to the adventure scene.
                case ButtonType.NewGame:
                    this.sceneChangeFlag = true;
                    SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = false;
                    SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0);
                    StatusManager.isShowMessageWindow = true;
                    StatusManager.isSceneFromTitle = true;
                    StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
                    ClearGameList();
                    GameManager.Instance.AdvSystemCore.LoadScenarioFile("start.snr", string.Empty, string.Empty, -1, false);
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new AdventureSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                    break;
                // Opens the save/load screen on its Load tab and keeps isSceneFromTitle true.
                case ButtonType.Load:
                    StatusManager.isSceneFromTitle = true;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SceneType = CaltaDex.AdvSystem.SceneManager.TabType.Load;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new SaveLoadSceneController(), true, false);
                    break;
                case ButtonType.Extra:
                    // The label is looked up in the global data. The file name part of the
                    // returned path is passed to the scenario loader, which starts at the label.
                    string label = "エクストラ";
                    string path_0 = string.Empty;
                    string path_1 = SingletonMonoBehaviour<GlobalManager>.Instance.returnGlobalLabel(label);
                    path_0 = global::System.IO.Path.GetFileName(path_1);
                    this.sceneChangeFlag = true;
                    SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = false;
                    SingletonMonoBehaviour<AudioManager>.Instance.StopBGM(0);
                    StatusManager.isShowMessageWindow = true;
                    StatusManager.isSceneFromTitle = true;
                    StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;
                    GameManager.Instance.AdvSystemCore.LoadScenarioFile(path_0, label, string.Empty, -1, false);
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new AdventureSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                    break;
                // Opens the config scene with isSceneFromTitle set to false.
                case ButtonType.Config:
                    StatusManager.isSceneFromTitle = false;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new ConfigSceneController(), true, false);
                    break;
                // Hands the exit check to SystemCore.
                case ButtonType.Exit:
                    GameManager.Instance.SystemCore.Check_Exit();
                    break;
                // Visual, Event and Music open the same gallery controller and differ only in the
                // TabType they set. Visual also resets cgGalleryState to Main.
                case ButtonType.Visual:
                    StatusManager.isSceneFromTitle = false;
                    StatusManager.cgGalleryState = StatusManager.CGGalleryState.Main;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SceneType = CaltaDex.AdvSystem.SceneManager.TabType.Visual;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new CGSceneMusicGallerySceneController(), true, false);
                    break;
                case ButtonType.Event:
                    StatusManager.isSceneFromTitle = false;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SceneType = CaltaDex.AdvSystem.SceneManager.TabType.Event;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new CGSceneMusicGallerySceneController(), true, false);
                    break;
                case ButtonType.Music:
                    StatusManager.isSceneFromTitle = false;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SceneType = CaltaDex.AdvSystem.SceneManager.TabType.Music;
                    SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.AddScene(new CGSceneMusicGallerySceneController(), true, false);
                    break;
            }
        }

        /// <summary>
        /// Searches SaveDataPath and its subfolders for .dat files and keeps the newest one whose
        /// name starts with "Save". It reads the three characters after "Save" as the slot number,
        /// decrypts that slot's PackSaveData, restores the variables, command list and map save
        /// list, and then picks a scene. Example: .../Save012.dat becomes Save012, then 012, then
        /// id 12, which is passed with type "Save" to RenameSaveFileName.
        /// </summary>
        private void LoadContinue()
        {
            // Both variables hold NormalSave, so SetSaveType always yields "Save" here.
            FilePanelController.FilePanelType internalType = FilePanelController.FilePanelType.NormalSave;
            FilePanelController.FilePanelType internalType_0 = FilePanelController.FilePanelType.NormalSave;

            string[] path = global::System.IO.Directory.GetFiles(SaveUtility.SaveDataPath, "*.dat", SearchOption.AllDirectories);
            int id = 0;
            string datePath = string.Empty;
            string dateFileName = string.Empty;
            string divisionChar = "/";
            string divisionChar_1 = "/";
            // Starting at MinValue lets the first matching file win. Because the comparison is
            // strictly greater, a tie keeps the file found earlier.
            DateTime maxDate = DateTime.MinValue;
            foreach (string item in path)
            {
                // The file name is taken by splitting on slash only.
                string[] pathCount_0 = item.Split(divisionChar_1[0]);
                string fileName = pathCount_0[pathCount_0.Length - 1];
                if (fileName.StartsWith("Save") == false)
                {
                    continue;
                }

                FileInfo fileInfo = new FileInfo(item);
                if (fileInfo.LastWriteTime > maxDate)
                {
                    maxDate = fileInfo.LastWriteTime;
                    datePath = item;
                }
            }
            // If no file matched, datePath stays empty. Split then gives one empty element, the
            // StartsWith check fails, TryParse fails, and control falls to the new-game branch
            // below.
            path = datePath.Split(divisionChar[0]);
            string fileName_0 = path[path.Length - 1].Replace(".dat", "");
            string[] pathCount_1 = fileName_0.Split(divisionChar_1[0]);
            if (pathCount_1[pathCount_1.Length - 1].StartsWith("Save"))
            {
                // Substring needs at least three characters after "Save" and takes exactly three.
                // Example: Save012 gives "012".
                fileName_0 = pathCount_1[pathCount_1.Length - 1].Substring("Save".Length, 3);
                internalType_0 = internalType;
            }

            string saveType = string.Empty;
            SetSaveType(internalType_0.ToString(), out saveType);
            // TryParse turns "012" into 12, dropping the leading zero.
            if (int.TryParse(fileName_0, out id))
            {
                PackSaveData packSaveData = null;
                string filePath = SaveUtility.RenameSaveFileName(saveType, id.ToString());
                DataEncrypt dataEncrypt = new DataEncrypt();
                // If reading or decrypting fails, no scene is set and the method simply returns.
                if (dataEncrypt.ReadAndDecript<PackSaveData>(filePath, out packSaveData))
                {
                    SingletonMonoBehaviour<GlobalManager>.Instance.ResetAllVariable(packSaveData.saveVariableData.saveIngames, packSaveData.saveVariableData.saveLocalVariable);
                    GameManager.Instance.AdvSystemCore.ResetCommndClassList(packSaveData);
                    MapListManager.Instance.SetSaveList(packSaveData.saveListManager.mapSaveList);

                    // For an adventure save, the scene is set first, and then the scenario is
                    // loaded by save type and slot number rather than by file name.
                    if (packSaveData.saveListManager.IsAdventure())
                    {
                        StatusManager.isSceneFromLoad = true;
                        StatusManager.isShowMessageWindow = true;
                        SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new AdventureSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                        GameManager.Instance.AdvSystemCore.LoadScenarioFile(string.Empty, string.Empty, saveType, id, false);
                        StatusManager.isSceneFromTitle = false;
                        StatusManager.isSceneFromGame = false;
                        StatusManager.isGameDisplay = false;
                    }
                    else
                    {
                        // For a save that is not an adventure save, isGameDisplay is set. A scene
                        // change happens only if IsMap is true.
                        StatusManager.isGameDisplay = true;
                        if (packSaveData.saveListManager.IsMap())
                        {
                            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new MapSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
                        }
                    }
                }
            }
            else
            {
                // With no readable slot number, this takes the same path as NewGame.
                ClearGameList();
                GameManager.Instance.AdvSystemCore.LoadScenarioFile("start.snr", string.Empty, string.Empty, -1, false);
                SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(new AdventureSceneController(), CaltaDex.AdvSystem.SceneManager.FadeType.Black);
            }
        }

        /// <summary>
        /// Maps a FilePanelType name to the file prefix that RenameSaveFileName expects. Example:
        /// QuickSave gives "QuickSave". Any unknown name falls back to "Save".
        /// </summary>
        private void SetSaveType(string saveType, out string type)
        {
            switch (saveType)
            {
                case "NormalSave":
                    type = "Save";
                    break;
                case "QuickSave":
                    type = "QuickSave";
                    break;
                case "AutoSave":
                    type = "AutoSave";
                    break;
                default:
                    type = "Save";
                    break;
            }
        }


        /// <summary>
        /// Uses the same load, position and visibility steps as Setup applies to images, but calls
        /// SetActive on the controller itself.
        /// </summary>
        public void SetupButtonImage(ButtonController bttonObj, UiDataSourse database)
        {
            bttonObj.SetupComponent("title/" + database.uigismodulename);
            bttonObj.SetPosition(database.uigisdispX, database.uigisdispY);
            bttonObj.SetActive(database.uigisvisible);
        }

        /// <summary>
        /// The click sound goes into system SE slot 0, which is shared with the hover sound in
        /// ButtonSelect, so the newer sound replaces the older one.
        /// </summary>
        public void PlaySe(UiDataSourse database)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(database.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// When ChangeTitleBGMFlag is set, this resumes paused music or starts it if nothing is
        /// playing, and puts LoopFlag back to true after the scene-leaving buttons cleared it.
        /// Otherwise it loads the title music and plays it.
        /// </summary>
        public void SetupTitleBgm()
        {
            if (SingletonMonoBehaviour<AudioManager>.Instance.ChangeTitleBGMFlag)
            {
                if (SingletonMonoBehaviour<AudioManager>.Instance.PauseFlagBGM)
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.UnPauseBGM();
                }
                else if (!SingletonMonoBehaviour<AudioManager>.Instance.PlayFlag)
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM();
                }
                SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = true;
            }
            else
            {
                SingletonMonoBehaviour<AudioManager>.Instance.TitleSetUp();
                SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM();
            }
        }
    }
}
