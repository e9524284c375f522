/*
 * Runs the in-scene popup menu. Initialize lays out the menu from the UI database, binds its child
 * buttons by index to save, load, quick save, quick load, config, title, exit, back and help
 * actions with cursor and click sounds, then starts the opening animation and sizes a dimming
 * panel. Initialize must run before anything else, because it creates the button list that
 * OpenMenuEvent walks and that UpdateScene depends on indirectly. UpdateScene has to be called
 * each frame by an outside loop and closes the menu on a right-click. Close and OnDestroy reset
 * the shared StatusManager flags that other screens read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using CaltaDex.System;
using CaltaDex.AdvSystem;
using DG.Tweening;

namespace CaltaDex.UI
{
    public class PopupMenuController : UIBaseObjectController
    {
        private enum MenuType
        {
            Save,
            Load,
            QSave,
            QLoad,
            Config,
            Title,
            End,
            Back,
            Help
        }

        private enum MenuAnimation
        {
            ButtonComingDown,
            MenuComingFromSide
        }

        /// <summary>
        /// Selects which branch OpenMenuEvent runs; it starts as the side slide.
        /// </summary>
        private MenuAnimation menuAnimation = MenuAnimation.MenuComingFromSide;

        private ImageController blackpanel;

        /// <summary>
        /// Filled in Initialize in the order GetComponentsInChildren returns the buttons under
        /// "UI". Index i is therefore the i-th button in that hierarchy, so reordering the children
        /// changes which action each button gets. At least nine are required, because indices 0 to
        /// 8 are read.
        /// </summary>
        private List<ButtonController> menuButton;

        /// <summary>
        /// Upward offset each button gets before it slides down in the ButtonComingDown animation.
        /// </summary>
        private const float START_MOVINGPOS = 100f;

        /// <summary>
        /// Directory prefix passed with every UISetupFromDB key in this class.
        /// </summary>
        private const string LastDirectoryName = "popupmenu/";

        private static PopupMenuController instance = null;

        /// <summary>
        /// Lazily looks up the instance in the scene on first access when none has been assigned.
        /// </summary>
        public static PopupMenuController Instance
        {
            get
            {
                if (instance == null)
                {
                    // When the scene holds no instance this stays null, and the next access
                    // searches again.
                    instance = UnityEngine.Object.FindObjectOfType<PopupMenuController>();
                }
                return instance;
            }
        }

        public void Initialize()
        {
            // The "UI/bg" image is the reference for the menu's layout, its animation and the
            // dimming panel.
            ImageController component = FindChild(gameObject, "UI/bg").GetComponent<ImageController>();
            
            DBUtility.GetInstance().UISetupFromDB(component, LastDirectoryName, "adv_area_popupmenu");
            // The controller takes the background's database position and the background is reset
            // to (0,0), so the offset now sits on the parent object.
            this.SetPosition(new Vector3(component.GetPosition().x, component.GetPosition().y));
            component.SetPosition(new Vector3(0,0));
            
            menuButton = new List<ButtonController>();
            // Buttons in inactive children are not returned by the default overload, which would
            // shift every later index.
            ButtonController[] componentsInChildren = transform.Find("UI").GetComponentsInChildren<ButtonController>();
            int num = 0;
            ButtonController[] array = componentsInChildren;
            ButtonController[] array2 = array;
            foreach (ButtonController buttonController in array2)
            {
                
                if (num == 5 || num == 6)
                {
                    menuButton.Add(buttonController);
                    num++;
                }
                else
                {
                    menuButton.Add(buttonController);
                    num++;
                }
            }
            // For each button the action listener on onUp is added before the click-sound
            // listener, and Unity invokes them in that order.
            DBUtility.GetInstance().UISetupFromDB(menuButton[0], LastDirectoryName, "adv_btn_popupmenu_save");
            menuButton[0].onUp.AddListener(delegate
            {
                // Save and load raise these flags and hide the popup before opening their screen.
                StatusManager.isCanNotClick = true;
                StatusManager.isSceneGotoPopupMenu = true;
                this.SetActive(false);
                AdvSystemUtility.GetInstance().SaveButton_Click();
            });
            menuButton[0].onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_btn_popupmenu_save");
            });
            menuButton[0].onUp.AddListener(delegate
            {
                ButtonClick("adv_btn_popupmenu_save");
            });
            DBUtility.GetInstance().UISetupFromDB(menuButton[1], LastDirectoryName, "adv_btn_popupmenu_load");
            menuButton[1].onUp.AddListener(delegate
            {
                StatusManager.isCanNotClick = true;
                StatusManager.isSceneGotoPopupMenu = true;
                this.SetActive(false);
                AdvSystemUtility.GetInstance().LoadButton_Click();
            });
            menuButton[1].onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_btn_popupmenu_load");
            });
            menuButton[1].onUp.AddListener(delegate
            {
                ButtonClick("adv_btn_popupmenu_load");
            });
            DBUtility.GetInstance().UISetupFromDB(menuButton[2], LastDirectoryName, "adv_btn_popupmenu_qsave");
            // Quick save leaves the popup visible and the flags unchanged.
            menuButton[2].onUp.AddListener(delegate
            {
                AdvSystemUtility.GetInstance().QuickSaveButton_Click();
            });
            menuButton[2].onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_btn_popupmenu_qsave");
            });
            menuButton[2].onUp.AddListener(delegate
            {
                ButtonClick("adv_btn_popupmenu_qsave");
            });
            DBUtility.GetInstance().UISetupFromDB(menuButton[3], LastDirectoryName, "adv_btn_popupmenu_qload");
            menuButton[3].onUp.AddListener(delegate
            {
                // Before a quick load, any pending wait for user input, any open choice menu and
                // any open dialog are cleared.
                GameManager.Instance.WrapperManager.WaitWrapper.StopUserActionWait();
                GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
                if (!GameManager.Instance.WrapperManager.DialogWrapper.GetDialogClose())
                {
                    GameManager.Instance.WrapperManager.DialogWrapper.DialogClose();
                }
                AdvSystemUtility.GetInstance().QuickLoadButton_Click();
            });
            menuButton[3].onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_btn_popupmenu_qload");
            });
            menuButton[3].onUp.AddListener(delegate
            {
                ButtonClick("adv_btn_popupmenu_qload");
            });
            DBUtility.GetInstance().UISetupFromDB(menuButton[4], LastDirectoryName, "adv_btn_popupmenu_config");
            // A method group fixes its target when the delegate is created, so this listener stays
            // bound to the AdvSystemUtility instance that existed during Initialize.
            menuButton[4].onUp.AddListener(AdvSystemUtility.GetInstance().ConfigButton_Click);
            menuButton[4].onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_btn_popupmenu_config");
            });
            menuButton[4].onUp.AddListener(delegate
            {
                ButtonClick("adv_btn_popupmenu_config");
            });
            DBUtility.GetInstance().UISetupFromDB(menuButton[5], LastDirectoryName, "adv_btn_popupmenu_title");
            menuButton[5].onUp.AddListener(AdvSystemUtility.GetInstance().TitleButton_Click);
            menuButton[5].onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_btn_popupmenu_title");
            });
            menuButton[5].onUp.AddListener(delegate
            {
                ButtonClick("adv_btn_popupmenu_title");
            });
            DBUtility.GetInstance().UISetupFromDB(menuButton[6], LastDirectoryName, "adv_btn_popupmenu_exit");
            menuButton[6].onUp.AddListener(AdvSystemUtility.GetInstance().EndButton_Click);
            menuButton[6].onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_btn_popupmenu_exit");
            });
            menuButton[6].onUp.AddListener(delegate
            {
                ButtonClick("adv_btn_popupmenu_exit");
            });
            DBUtility.GetInstance().UISetupFromDB(menuButton[7], LastDirectoryName, "adv_btn_popupmenu_back");
            menuButton[7].onUp.AddListener(AdvSystemUtility.GetInstance().BackButton_Click);
            menuButton[7].onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_btn_popupmenu_back");
            });
            menuButton[7].onUp.AddListener(delegate
            {
                ButtonClick("adv_btn_popupmenu_back");
            });
            // Back also gets a third listener that removes the sub scene with no fade and an empty
            // completion callback.
            menuButton[7].onUp.AddListener(delegate
            {
                SingletonMonoBehaviour<SceneManager>.Instance.SubSceneDelete(delegate
                {
                }, SceneManager.FadeType.None);
            });
            DBUtility.GetInstance().UISetupFromDB(menuButton[8], LastDirectoryName, "adv_btn_popupmenu_help");
            // Help raises the same flags as save and load but does not hide the popup.
            menuButton[8].onUp.AddListener(delegate
            {
                StatusManager.isCanNotClick = true;
                StatusManager.isSceneGotoPopupMenu = true;
                AdvSystemUtility.GetInstance().HelpButton_Click();
            });
            menuButton[8].onEnter.AddListener(delegate
            {
                NormalButtonSelect("adv_btn_popupmenu_help");
            });
            menuButton[8].onUp.AddListener(delegate
            {
                ButtonClick("adv_btn_popupmenu_help");
            });
            // This has to come after the loop above, because the animation iterates menuButton.
            OpenMenuEvent(component);
            blackpanel = FindChild(gameObject, "blackpanel").GetComponent<ImageController>();
            // The panel is offset by the negative of the controller's position, which counters the
            // shift applied at the start.
            blackpanel.SetPosition(new Vector3(-GetPosition().x, -GetPosition().y));
            UiDataSourse uigis = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetUigis("adv_area_popupmenu");
            // The panel takes the same width and height as the menu area record.
            blackpanel.SetSize(uigis.uigisareawidth, uigis.uigisareaheight);
        }
        
         public void UpdateScene()
        {
            // Input is ignored while a fade is running.
            if (SingletonMonoBehaviour<SceneManager>.Instance.IsFading)
            {
                return;
            }
            if (Input.GetMouseButtonDown(1))
            {
                // A right-click acts only when no dialog is shown or the dialog was shown by a
                // script, and only while the popup is open. It then closes the popup, brings back
                // the message window and runs the system back action without a fade.
                if (!StatusManager.isShowDialog || StatusManager.isScriptShowDialog)
                {
                    if (StatusManager.isShowPopupmenu)
                    {
                        Close();
                        StatusManager.isShowMessageWindow = true;
                        SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.None);
                    }
                }
            }
        }

        /// <summary>
        /// Plays the cursor sound named in the button's database record when the pointer enters the
        /// button.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            string uigisStr = buttonUigisStr;
            DataBaseHolder instance = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uigis = instance.GetUigis(uigisStr);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis.uigissndcursorfilename);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
        }

        /// <summary>
        /// Plays the click sound named in the button's database record.
        /// </summary>
        private void ButtonClick(string buttonUigisStr)
        {
            string uigisStr = buttonUigisStr;
            DataBaseHolder instance = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uigis = instance.GetUigis(uigisStr);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis.uigissndclickfileName);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
        }

        /// <summary>
        /// Only clears the blocking and visibility flags. The GameObject stays alive, and the flags
        /// are also cleared when the object is destroyed.
        /// </summary>
        public void Close()
        {
            StatusManager.isCanNotClick = false;
            StatusManager.isNotUserAction = false;
            StatusManager.isShowPopupmenu = false;
        }

        /// <summary>
        /// Chooses the entrance effect for the menu from menuAnimation and needs the button list
        /// that Initialize fills.
        /// </summary>
        public void OpenMenuEvent(ImageController bg){
            switch(menuAnimation){
                case MenuAnimation.ButtonComingDown:
                    // The background's alpha is set to zero first so the tween can bring it back
                    // into view.
                    bg.ImageComponent.color = new Color(1f, 1f, 1f, 0f);
                    DoTweenOperator.Instance.SetFadeAlpha(bg.ImageComponent, 0.25f, 1f);
                    
                    foreach (ButtonController button in menuButton)
                    {
                        // Inactive buttons are skipped, so they get no fade and no offset.
                        if (!button.IsActive())
                        {
                            continue;
                        }

                        button.ButtonComponent.image.color = new Color(1f, 1f, 1f, 0f);
                        DoTweenOperator.Instance.SetFadeAlpha(button.ButtonComponent.image, 0.25f, 1f);

                        Vector3 position = button.GetPosition();
                        // For example, a button at y=40 is placed at y=140 and is then tweened
                        // with (0,-100) over 0.3 seconds using OutQuart. That -100 matches
                        // START_MOVINGPOS.
                        float posY = position.y + START_MOVINGPOS;
                        button.SetPosition(position.x, posY);
                        Vector3 pos = new Vector3(0f, -100f);
                        DoTweenOperator.Instance.Move(button, pos, 0.3f, "OutQuart");
                    }
                    break;
                case MenuAnimation.MenuComingFromSide:
                    foreach(ButtonController button in menuButton){
                        if(!button.IsActive()){
                            continue;
                        }
                        // Buttons are made non-interactive while the menu slides so they cannot be
                        // clicked in mid-motion. The completion callback turns them back on,
                        // skipping inactive buttons in both loops.
                        button.SetInteractive(false);
                    }
                    UIBaseObjectController menuArea = FindChild(gameObject, "UI").GetComponent<UIBaseObjectController>();
                    // For a background 400 wide, the menu area starts at x=400 and is tweened with
                    // (-400, y) over 0.4 seconds using OutQuint.
                    float movePosX = bg.GetSize().x;
                    
                    menuArea.SetPosition(movePosX, bg.GetPosition().y);
                    
                    Vector3 moveDest = new Vector3(-movePosX, bg.GetPosition().y);
                    DoTweenOperator.Instance.Move(menuArea, moveDest, 0.4f, "OutQuint", delegate(){
                        foreach(ButtonController button in menuButton){
                            if(!button.IsActive()){
                                continue;
                            }
                            button.SetInteractive(true);
                        }
                    });
                    break;
            }
            
            
        }

        protected override void OnDestroy()
        {
            // Destroying the menu clears the flags, destroys the object and then asks Unity to
            // unload assets that nothing references any more.
            Close();
            UnityEngine.Object.Destroy(gameObject);
            Resources.UnloadUnusedAssets();
        }
    }
}
