/*
 * Shows a sample message with the user's saved text settings and plays it as a normal or an
 * auto-advance preview. Start only runs base setup. Initialize must be called before any other
 * method, because it finds the text, the frame and the MessageTextController and loads the sample
 * string. ShowPreview and ShowAutoPreview stop the running mode, set previewType and start
 * LoopCoroutine. LoopCoroutine waits half a second and then starts the matching mode on
 * messageText. isWait and messageText.isMessageShowing block a new start while a preview is
 * pending or still playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using CaltaDex.System;
using UnityEngine.UI;

using TMPro;

namespace CaltaDex.UI
{
    public class SampleTextWindow : UIBaseObjectController
    {
        GameManager gameManager = null;

        MessageTextController messageText = null;

        ImageController textFrame = null;
        bool isWait = false;

        int opacity;
        int showSpeed;
        int autoShowSpeed;

        Color textColor;

        public enum PreviewType
        {
            None,
            ShowNomal,
            ShowAuto
        }

        /// <summary>
        /// Written by the Show and Stop methods. LoopCoroutine reads it only after its delay, so
        /// the value at that moment decides what plays.
        /// </summary>
        public PreviewType previewType = PreviewType.None;

        public PreviewType GetPreviewType()
        {
            return previewType;
        }

        Coroutine showpreview;
        Coroutine autopreview;


        protected override void Start()
        {
            //初期化
            base.SetupComponent("sampletext");
        }

        public void Initialize()
        {
            gameManager = GameManager.Instance;

            TextMeshProUGUI text = transform.Find("SampleText").GetComponent<TextMeshProUGUI>();
            messageText = GetComponent<MessageTextController>();

            textFrame = transform.Find("TextFrame").GetComponent<ImageController>();
            // UISetupFromDB returns the controller, and the field is reassigned to that returned
            // value.
            textFrame = DBUtility.GetInstance().UISetupFromDB(textFrame, "config/", "config_bg_opacitysample");

            ImageController curtainImage = transform.Find("bg").GetComponent<ImageController>();
            curtainImage = DBUtility.GetInstance().UISetupFromDB(curtainImage, "config/", "config_text_image2");

            opacity = UserSaveData.UserConfig.Text.OpacityValue;
            showSpeed = UserSaveData.UserConfig.Text.MsgSpeedValue;
            autoShowSpeed = UserSaveData.UserConfig.Text.AutoSpeedValue;
            textColor = SystemUtility.GetInstance().GetColorData(UserSaveData.UserConfig.Text.FontColorValue);

            text.color = textColor;

            DBUtility.GetInstance().UISetupFromDB(text, "config_area_opacitysample");

            DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            // The sample string comes from the same record key that styles the text and that
            // ChangeTextColorDefault reads.
            string sampleText = dataBase.GetUigis("config_area_opacitysample").uigishelptext;
                
            messageText.InitializeSampleText(text, sampleText);
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void SetMessageWindowAlpha(int alpha)
        {
            // Treats alpha as a percentage over a white frame. For example, 75 gives an alpha of
            // 0.75.
            float valpha = (float)alpha * 0.01f;
            textFrame.ImageComponent.color = new Color(1f, 1f, 1f, valpha);
        }

        public void ChangeTextColor()
        {
            // Reads the saved colour each time it is called, so it reflects config changes made
            // after Initialize.
            textColor = SystemUtility.GetInstance().GetColorData(UserSaveData.UserConfig.Text.FontColorValue);
            messageText.SetTextColor(textColor);
        }

        public void ChangeTextColorDefault()
        {
            // Uses the font colour stored in the database record instead of the user's saved
            // colour.
            DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            FontSetting font = dataBase.GetFontSetting("config_area_opacitysample");
            messageText.SetTextColor(SystemUtility.GetInstance().GetColorData(font.fontcolor));
        }

        public void ShowPreview()
        {
            // Switching from auto mode first stops the auto message, so that isMessageShowing can
            // become false.
            if (previewType == PreviewType.ShowAuto)
            {
                messageText.StopShowMessage();
            }

            if ((messageText.isMessageShowing == false) && (isWait == false))
            {
                // Resets previewType to None and stops the normal message before the new mode is
                // set.
                StopShowPreview();

                previewType = PreviewType.ShowNomal;
                showpreview = StartCoroutine(LoopCoroutine());
            }
        }

        public void ShowAutoPreview()
        {
            // Mirrors ShowPreview: leaving normal mode first stops the normal message.
            if (previewType == PreviewType.ShowNomal)
            {
                messageText.StopShowMessage();
            }

            if ((messageText.isMessageShowing == false) && (isWait == false))
            {
                StopAutoPreview();

                previewType = PreviewType.ShowAuto;
                autopreview = StartCoroutine(LoopCoroutine());
            }
        }

        public void StopShowPreview()
        {
            // A LoopCoroutine still in its delay will then see None and exit without showing
            // anything.
            previewType = PreviewType.None;

            messageText.StopShowMessage();
        }

        public void StopAutoPreview()
        {
            previewType = PreviewType.None;

            messageText.StopAutoMessage();
        }

        IEnumerator LoopCoroutine()
        {
            // True for the whole half-second wait, so repeated calls cannot start a second
            // coroutine.
            isWait = true;

            yield return new WaitForSeconds(0.5f);

            isWait = false;

            switch (previewType)
            {
                case PreviewType.None:

                    yield break;

                case PreviewType.ShowNomal:

                    messageText.ShowSampleMessageText();

                    break;

                case PreviewType.ShowAuto:

                    messageText.AutoSampleStart();

                    break;
            }

            yield return null;
        }
    }
}
