/*
 * Fills one entry of the backlog list. SetupComponent finds the voice button, icon, text, name
 * plate, underline and jump button among this object's direct children, configures them from the
 * UI database and wires their sounds and actions. SetLogData then writes one BackLogData into
 * those parts, so it relies on the fields SetupComponent assigns and must run after it. The voice
 * button replays the entry's voice on voice channel 0.
 */
namespace CaltaDex.UI
{
    using CaltaDex.System;
    using TMPro;

    /// <summary>
    /// ログウィンドウの1項目
    /// </summary>
    public class LogPanelController : UIBaseObjectController
    {
        /// <summary>
        /// Pairs the voice button with the file it plays; SetLogData stores the file name and
        /// VoiceButton_Click reads it.
        /// </summary>
        public class VoiceButton
        {
            public string voiceFileName;
            public ButtonController buttonObject;
        }

        /// <summary>
        /// Pairs the icon image with the file name it shows.
        /// </summary>
        public class IconImage
        {
            public string iconFileName;
            public ImageController iconObject;
        }

        private TextMeshProUGUI logText;
        private TextMeshProUGUI namePlate;
        private IconImage iconImage;
        private VoiceButton voiceButton;
        private ButtonController sceneJumpButton;

        // ReSharper disable once InconsistentNaming
        private const string LastDirectoryName = "backlog/";

        public override void SetupComponent(string imagePath)
        {
            //アイコン生成
            this.voiceButton = new VoiceButton();
            // Every part is looked up by name with transform.Find, which searches only direct
            // children of this object.
            this.voiceButton.buttonObject = gameObject.transform.Find("VoiceButton").GetComponent<ButtonController>();
            DBUtility.GetInstance().UISetupFromDB(this.voiceButton.buttonObject, LastDirectoryName, "adv_backlog_volume");
            this.voiceButton.buttonObject.onUp.AddListener(this.VoiceButton_Click);
            this.voiceButton.buttonObject.onEnter.AddListener(delegate
                                                                  {
                                                                      this.NormalButtonSelect("adv_backlog_volume");
                                                                  });
            this.iconImage = new IconImage();
            this.iconImage.iconObject = gameObject.transform.Find("Icon").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(this.iconImage.iconObject, LastDirectoryName, "adv_area_backlog_thumnail");
            // テキストセッティング 上からメッセージビュー　ネームプレート
            this.logText = gameObject.transform.Find("Text").GetComponent<TextMeshProUGUI>();
            // Text components are set up from an entry key alone, without the directory argument
            // used for images and buttons.
            DBUtility.GetInstance().UISetupFromDB(this.logText, "adv_area_backlog_textview");
            this.namePlate = gameObject.transform.Find("NamePlate").GetComponent<TextMeshProUGUI>();
            DBUtility.GetInstance().UISetupFromDB(this.namePlate, "adv_area_backlog_name");
            // ジャンプボタン設定
            this.sceneJumpButton = gameObject.transform.Find("SceneJumpButton").GetComponent<ButtonController>();
            var logLine = gameObject.transform.Find("LogLine").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(logLine, LastDirectoryName, "adv_backlog_underbar");
            DBUtility.GetInstance().UISetupFromDB(this.sceneJumpButton, LastDirectoryName, "adv_backlog_jump");
            // The jump button has two onUp listeners, the jump handler and the click sound from
            // its entry.
            this.sceneJumpButton.onUp.AddListener(this.SceneJumpButton_Click);
            this.sceneJumpButton.onEnter.AddListener(delegate
                                                         {
                                                             this.NormalButtonSelect("adv_backlog_jump");
                                                         });
            this.sceneJumpButton.onUp.AddListener(delegate
                                                      {
                                                          this.ButtonClick("adv_backlog_jump");
                                                      });
        }

        public void SetLogData(BackLogData logData)
        {
            // ログ文章入れる
            this.logText.text = logData.SendMessage;
            this.namePlate.text = logData.CharaName;

            // テキストカラー設定
            if (string.IsNullOrEmpty(logData.TextColor))
            {
                var fsTextColor = SingletonMonoBehaviour<DataBaseHolder>.Instance
                    .GetFontSetting("adv_area_backlog_textview").fontcolor;
                this.logText.color = SystemUtility.GetInstance().GetColorData(fsTextColor);
            }
            else
            {
                this.namePlate.color = SystemUtility.GetInstance().GetColorData(logData.TextColor);
            }

            // ボイスデータ判定処理　ボイスで板判定して
            if (string.IsNullOrEmpty(logData.VoiceFile))
            {
                this.voiceButton.buttonObject.SetActive(false);
            }
            else
            {
                this.voiceButton.buttonObject.SetActive(true);
            }

            this.voiceButton.voiceFileName = logData.VoiceFile;

            //　アイコンに画像が入っているか
            if (string.IsNullOrEmpty(logData.BackLogImage))
            {
                this.iconImage.iconObject.SetActive(false);
            }
            else
            {
                this.iconImage.iconFileName = logData.BackLogImage;
                this.iconImage.iconObject.SetupComponent(LastDirectoryName + logData.BackLogImage);
                this.iconImage.iconObject.SetActive(true);
            }
        }

        private void NormalButtonSelect(string buttonUigisStr)
        {
            var str = buttonUigisStr;
            var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigis = dataBaseHolder.GetUigis(str);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        private void ButtonClick(string buttonUigisStr)
        {
            var str = buttonUigisStr;
            var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigis = dataBaseHolder.GetUigis(str);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Switches all voices to the "Voice" mixer when another name or none is set, stops the
        /// non-channel voice while PlayNonChannelVoiceFlag is set, then sets up and plays this
        /// entry's file on channel 0.
        /// </summary>
        private void VoiceButton_Click()
        {
            if (SingletonMonoBehaviour<AudioManager>.Instance.VoiceMixerName == string.Empty ||
                SingletonMonoBehaviour<AudioManager>.Instance.VoiceMixerName != "Voice")
            {
                SingletonMonoBehaviour<AudioManager>.Instance.SetMixerAllVoice("Voice");
            }
            if (SingletonMonoBehaviour<AudioManager>.Instance.PlayNonChannelVoiceFlag)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.StopVoice_NonChannel();
            }
            SingletonMonoBehaviour<AudioManager>.Instance.VoiceSetUp(0, voiceButton.voiceFileName, 100, 0, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlayVoice(0);
        }

        private void SceneJumpButton_Click()
        {
            if (UserSaveData.UserConfig.System.isShowDialog)
            {
            }
        }
    }
}
