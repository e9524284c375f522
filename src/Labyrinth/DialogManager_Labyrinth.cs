using CaltaDex;
using CaltaDex.System;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.Events;

namespace Labyrinth
{
    /// <summary>
    /// The dungeon's dialogs and notices. They are the same windows as CaltaDex.UI.DialogManager
    /// builds, but the task name is looked up in the game text table (G_Text.define), and the
    /// dialog buttons run the actions handed in after closing the dialog.
    /// </summary>
    public class DialogManager_Labyrinth : UIBaseObjectController
    {
        static DialogManager_Labyrinth instance = null;

        private DialogObjectController dialog = null;
        private NoticeWindowController notice = null;

        /// <summary>
        /// Built from its "DialogObj" prefab on the main canvas on first use.
        /// </summary>
        public static DialogManager_Labyrinth Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = UIManager.Create<DialogManager_Labyrinth>(GameManager.Instance.CanvasManager.GetCanvasObject(), "DialogObj");
                }
                return instance;
            }
        }

        /// <summary>
        /// Yes/No dialog: Yes runs yesAction, No runs noAction.
        /// </summary>
        public DialogObjectController DialogCreate(string taskname, GameObject parent = null, ControlPanel panel = null, UnityAction yesAction = null, UnityAction noAction = null)
        {
            return Create(taskname, parent, panel, yesAction, noAction, "DialogYesNo");
        }

        /// <summary>
        /// Tells the player to pick the skill or item slot to overwrite. It has only an OK button,
        /// which runs okAction; the slot itself is then clicked on the screen.
        /// </summary>
        public DialogObjectController SkillSelectDialogCreate(string taskname, GameObject parent = null, ControlPanel panel = null, UnityAction okAction = null, UnityAction noAction = null)
        {
            return Create(taskname, parent, panel, okAction, noAction, "DialogOk");
        }

        public void ChangeDialogMessageText(string beforeText, string afterText)
        {
            dialog.ChangeMessageText(beforeText, afterText);
        }

        public NoticeWindowController NoticeCreate(string taskname, GameObject parent = null, string iconImage = "")
        {
            G_Text text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.define == taskname);

            return NoticeCreateNoTaskName(text.message, parent, iconImage);
        }

        /// <summary>
        /// Shows message as it is. As in CaltaDex.UI.DialogManager.NoticeCreate, nothing is created
        /// while a notice is showing or when notices are turned off in the config, unless isCompel
        /// is set. With click the notice waits for a click before it closes.
        /// </summary>
        public NoticeWindowController NoticeCreateNoTaskName(string message, GameObject parent = null, string iconImage = "", bool isCompel = false, bool click = false, UnityAction endAction = null)
        {
            if (notice != null)
            {
                return null;
            }

            LoadSprites loadSprites = new LoadSprites();
            loadSprites.DialogSprites();

            if (isCompel || UserSaveData.UserConfig.System.isShowReportMsg)
            {
                if (parent == null)
                {
                    parent = GameManager.Instance.CanvasManager.GetCanvasObject();
                }
                notice = UIManager.Create<NoticeWindowController>(parent, "NoticeWindowController", string.Empty, false);

                var uigisDialogData = DataBaseHolder.Instance.GetUigis("common_notice_bg");
                var fontSetting = DataBaseHolder.Instance.GetFontSetting("common_notice_area_text");

                int mypos = notice.transform.GetSiblingIndex();
                SystemUtility.GetInstance().ShowControlPanel(mypos - 1, GameObject.Find("Canvas/ControlPanel").GetComponent<ControlPanel>(), 0);

                notice.SetParam(message, iconImage, NoticeWindowController.PositionType.IconLeft, fontSetting.fontcolor);
                notice.SetEndEvent(endAction);
                notice.Show(NoticeWindowController.AnimationType.FadeInNormal, uigisDialogData.uigisinitialvalue, true, click);
            }
            return notice;
        }

        /// <summary>
        /// No notice exists when NoticeCreate made none, and then there is nothing to change.
        /// </summary>
        public void ChangeNoticeMessageText(string beforeText, string afterText)
        {
            if (notice != null)
            {
                notice.ChangeMessageText(beforeText, afterText);
            }
        }

        private DialogObjectController Create(string taskname, GameObject parent, ControlPanel panel, UnityAction yesAction, UnityAction noAction, string buttonType)
        {
            // A dialog that is already closing does not count, so a button's action can open the
            // next dialog.
            if (dialog != null && !dialog.isClosing)
            {
                return null;
            }

            G_Text text = DataBaseHolder_Game.Instance.GetG_Text().Find(x => x.define == taskname);
            if (text == null)
            {
                return null;
            }

            StatusManager.isNotUserAction = true;
            LoadSprites loadSprites = new LoadSprites();
            loadSprites.DialogSprites();

            if (parent == null)
            {
                parent = GameManager.Instance.CanvasManager.GetCanvasObject();
            }
            DialogObjectController target = UIManager.Create<DialogObjectController>(parent, taskname, string.Empty, false);
            dialog = target;
            SystemUtility.GetInstance().ResettingControlPanel(parent, true);

            target.SetPosition(target.background.GetPosition());
            target.Show(text.message, buttonType, null, null);
            target.background.SetPosition(new Vector3(0, 0, 0));
            if (UserSaveData.UserConfig.System.isCursorTracking)
            {
                GameManager.Instance.MouseCursorManager.SetMouseCursorPos(target.GetPosition().x, target.GetPosition().y);
            }
            // The control panel goes just below the dialog and dims what lies behind it.
            int mypos = target.transform.GetSiblingIndex();
            SystemUtility.GetInstance().ShowControlPanel(mypos - 1, panel, 0.6f);

            UnityAction close = () =>
            {
                target.Close();
                StatusManager.isNotUserAction = false;
            };
            target.GetYesButton().onClick.AddListener(close);
            target.GetOkButton().onClick.AddListener(close);
            target.GetNoButton().onClick.AddListener(close);
            if (yesAction != null)
            {
                target.GetYesButton().onClick.AddListener(yesAction);
                target.GetOkButton().onClick.AddListener(yesAction);
            }
            if (noAction != null)
            {
                target.GetNoButton().onClick.AddListener(noAction);
            }

            return target;
        }
    }
}
