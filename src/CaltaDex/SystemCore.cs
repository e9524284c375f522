/*
 * Unity component that handles going back to the title screen and quitting the application.
 * Title-back and exit either act at once or, when the user config asks for confirmation, create a
 * dialog through DialogManager and attach Yes/No listeners. When the platform raises a quit,
 * OnApplicationQuit closes non-script dialogs and starts a coroutine. The coroutine cancels the
 * quit and waits until no dialog blocks, then shows the exit confirmation. Only ExitSystem sets
 * the static isExit flag that lets the next quit skip this flow. User and config data are saved on
 * every quit callback except one that arrives during a scene fade.
 */
using System.Collections;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using CaltaDex.UI;
using UnityEngine;

namespace CaltaDex
{
    /// <summary>
    /// Order -100 makes Unity run this component's callbacks before components with the default
    /// order 0.
    /// </summary>
    [DefaultExecutionOrder(-100)]
    public class SystemCore : MonoBehaviour
    {
        /// <summary>
        /// Static, so it stays set for the rest of the process. Once true, OnApplicationQuit skips
        /// the dialog path and only saves.
        /// </summary>
        private static bool isExit = false;
        /// <summary>
        /// Set when an exit flow starts. Cleared by the dialog's No button, or by a right-click
        /// while a dialog shows, so a later quit can open a fresh dialog.
        /// </summary>
        private bool isOpen = false;
        
        /// <summary>
        /// With confirmation enabled, it only raises isTitleBackDialog and creates the title-back
        /// dialog. Otherwise it switches to the title scene with a black fade, tears down graphics
        /// and menus, closes an open dialog, removes the face panel and stops all sound.
        /// </summary>
        public void Check_TitleBack()
        {
            if (UserSaveData.UserConfig.System.isShowDialog)
            {
                StatusManager.isTitleBackDialog = true;
                GameManager.Instance.DialogManager.Create("TitleButton_Click", null, null);
            }
            else
            {
                SceneManager.Instance.SetScene(new TitleSceneController(), SceneManager.FadeType.Black);
                GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
                GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();

                if (!GameManager.Instance.WrapperManager.DialogWrapper.GetDialogClose())
                {
                    GameManager.Instance.WrapperManager.DialogWrapper.DialogClose();
                }

                // The message window can be absent, so it is checked before FacePanelRemove is
                // called.
                if (AdventureController.GetMessageWindow() != null)
                {
                    AdventureController.GetMessageWindow().FacePanelRemove();
                }
                SingletonMonoBehaviour<AudioManager>.Instance.AllStopSound(false);
            }
        }

        /// <summary>
        /// Every exit path deletes the extracted ogg files before ExitSystem. If the dialog cannot
        /// be created, the exit happens at once instead of waiting for a button.
        /// </summary>
        public void Check_Exit()
        {
            if (UserSaveData.UserConfig.System.isShowDialog)
            {
                DialogObjectController dialodObj = GameManager.Instance.DialogManager.Create("ExitButton_Click", GameObject.Find("FadeCanvas"), null);
                if (dialodObj)
                {
                    // Yes runs the same cleanup-then-quit as the no-dialog path. No only clears
                    // isOpen.
                    dialodObj.GetYesButton().onClick.AddListener( () =>
                    {
                        GameManager.Instance.SoundResourceManager.AllDeleteOggFile();
                        ExitSystem();
                    });

                    dialodObj.GetNoButton().onClick.AddListener(() =>
                    {
                        isOpen = false;
                    });
                }
                else
                { 
                    GameManager.Instance.SoundResourceManager.AllDeleteOggFile();
                    ExitSystem();
                }
            }
            else
            {
                GameManager.Instance.SoundResourceManager.AllDeleteOggFile();
                ExitSystem();
            }
        }

        /// <summary>
        /// Polls once per frame until DialogManager reports closed. It then switches to the title
        /// for "Title" or quits for "Exit". Any other name just ends the loop.
        /// </summary>
        IEnumerator Coroutine_TitleBack(string name)
        {
            while (true)
            {
                if (GameManager.Instance.DialogManager.IsClose())
                {
                    if (name == "Title")
                    {

                        SceneManager.Instance.SetScene(new TitleSceneController(), SceneManager.FadeType.Black);

                        if (AdventureController.GetMessageWindow() != null)
                        {
                            AdventureController.GetMessageWindow().FacePanelRemove();
                        }

                        SingletonMonoBehaviour<AudioManager>.Instance.AllStopSound(false);
                    }
                    else if (name == "Exit")
                    {
                        GameManager.Instance.SoundResourceManager.AllDeleteOggFile();
                        ExitSystem();
                    }

                    StopCoroutine("Coroutine_TitleBack");
                    break;
                }

                yield return null;
            }
        }

        /// <summary>
        /// Unity passes true on gaining focus, so isGameFocusFlag becomes true when focus is lost
        /// and false when it returns.
        /// </summary>
        private void OnApplicationFocus(bool pauseStatus)
        {
            if (!pauseStatus)
            {
                StatusManager.isGameFocusFlag = true;
            }
            else
            {
                StatusManager.isGameFocusFlag = false;
            }

        }

        /// <summary>
        /// Calls SkipAutoStop when a message window button exists, then creates the exit dialog
        /// without checking the config; OnApplicationQuit checks the config before this runs.
        /// </summary>
        private void ApplicationEndCheckDialog()
        {
            if(AdventureController.GetMessageWindowButton() != null)
            {
                AdventureController.GetMessageWindowButton().SkipAutoStop();
            }

            DialogObjectController dialodObj = GameManager.Instance.DialogManager.Create("ExitButton_Click", GameObject.Find("FadeCanvas"), null);
            if (dialodObj)
            {
                dialodObj.GetYesButton().onClick.AddListener(() =>
                {
                    GameManager.Instance.SoundResourceManager.AllDeleteOggFile();
                    ExitSystem();
                });

                dialodObj.GetNoButton().onClick.AddListener(() =>
                {
                    isOpen = false;
                });
            }
            else
            {
                GameManager.Instance.SoundResourceManager.AllDeleteOggFile();
                ExitSystem();
            }
        }

        /// <summary>
        /// Sets isExit before Application.Quit, so the OnApplicationQuit that follows skips the
        /// confirmation path and goes straight to saving.
        /// </summary>
        public static void ExitSystem()
        {
            isExit = true;
            Application.Quit();
        }

        public void EditorQuit()
        {
        }

        /// <summary>
        /// Cancels the pending quit, then waits frame by frame for two conditions before opening
        /// the exit confirmation. Either no dialog is showing or the showing one came from a
        /// script, and DialogManager is not creating a dialog.
        /// </summary>
        IEnumerator Coroutine_ApplicationQuit()
        {
            Application.CancelQuit();
            while (true)
            {
                if (!StatusManager.isShowDialog || StatusManager.isScriptShowDialog)
                {
                    if (!GameManager.Instance.DialogManager.IsCreateDialog())
                    {
                        ApplicationEndCheckDialog();
                        StopCoroutine("Coroutine_ApplicationQuit");
                        break;
                    }
                }

                yield return null;
            }
        }

        /// <summary>
        /// A right-click while a dialog shows clears isOpen, so the next quit request can start a
        /// new exit flow.
        /// </summary>
        private void Update()
        {
            if (Input.GetMouseButtonDown(1))
            {
                if (StatusManager.isShowDialog)
                {
                    isOpen = false;
                }
            }
        }

        private void OnApplicationQuit()
        {
            // During a scene fade the quit is cancelled outright and nothing is saved.
            if (SceneManager.Instance.IsFading)
            {
                Application.CancelQuit();
                return;
            }

            // When the quit was not confirmed through ExitSystem, it asks the user if the config
            // wants dialogs and otherwise cleans up and quits straight away.
            if (!isExit)
            {
                if (UserSaveData.UserConfig.System.isShowDialog)
                {
                    if (!GameManager.Instance.DialogManager.IsCreateDialog())
                    {
                        if (StatusManager.isShowDialog)
                        {
                            // Closes only dialogs under "Canvas" whose isScript is false; script
                            // dialogs stay open.
                            DialogObjectController[] dialodObjecr =
                                GameObject.Find("Canvas").GetComponentsInChildren<DialogObjectController>();

                            foreach (var item in dialodObjecr)
                            {
                                if (!item.isScript)
                                {
                                    item.Close();
                                }
                            }
                        }

                        StartCoroutine(Coroutine_ApplicationQuit());
                        isOpen = true;
                    }
                    else
                    {
                        // A dialog is mid-creation. If no exit flow is open, it is destroyed and
                        // the flow starts. If isOpen is already set, nothing happens, so repeated
                        // quit requests start only one flow.
                        if (!isOpen)
                        {
                            isOpen = true;
                            GameManager.Instance.DialogManager.Destory();
                            StartCoroutine(Coroutine_ApplicationQuit());
                        }
                    }
                }
                else
                {
                    GameManager.Instance.SoundResourceManager.AllDeleteOggFile();
                    ExitSystem();
                }
            }

            // Runs on every path except the fade cancel, including paths that only open a dialog,
            // so data is saved even if No is pressed later.
            SaveUtility.Save_UserSaveData();
            SaveUtility.Save_UserConfigData(UserSaveData.UserConfig);
        }
    }
}
