/*
 * Builds and shows a notice window only when the user config's report-message setting is on;
 * otherwise it returns null, so callers must check the result. When shown, it marks the status as
 * not a user action, creates the controller on the canvas, looks up the background, the dialog
 * message for the task name and the font setting, applies message and font color, then fades in.
 */
using CaltaDex.System;
using CaltaDex.UI;
using UnityEngine;

namespace CaltaDex.UI
{
    public class NoticeWindowCreater
    {
        public static NoticeWindowController Create(string taskname)
        {
            NoticeWindowController noticeWindowController = null;

            if (UserSaveData.UserConfig.System.isShowReportMsg)
            {
                StatusManager.isNotUserAction = true;

                noticeWindowController = UIManager.Create<NoticeWindowController>(GameManager.Instance.CanvasManager.GetCanvasObject(), "NoticeWindowController", string.Empty, false);

                UiDataSourse uiDataSourse = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("common_notice_bg");
                Dialog_msg status = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetDialogMsg(taskname);
                FontSetting fontSettings = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetFontSetting("common_notice_area_text");

                noticeWindowController.SetParam(status.message, "",
                    NoticeWindowController.PositionType.IconLeft, fontSettings.fontcolor);

                noticeWindowController.Show(NoticeWindowController.AnimationType.FadeInNormal, uiDataSourse.uigisinitialvalue, true, false);
            }

            return noticeWindowController;
        }
    }
}
