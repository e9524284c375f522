/*
 * Drives one gallery nameplate, which is a TextMeshPro label on top of a ToggleButtonController.
 * Initialize takes the layout for both from the database through DBUtility. EventText makes the
 * button's release and select events call back into the assigned MusicGalleryController with a
 * track's names. The private sound helpers look up a UI row by key in DataBaseHolder and play its
 * cursor or click sound through the AudioManager's system sound slot 0.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;
using CaltaDex;
using CaltaDex.System;
using TMPro;

namespace CaltaDex.UI
{
    public class TextButtonController : UIBaseObjectController
    {
        [SerializeField]
        private TextMeshProUGUI text;
        [SerializeField]
        private ToggleButtonController button;

        private Text tex;
        protected Toggle toggle;

        private MusicGalleryController musicgallery;
        [SerializeField]
        public int IndexValue { get; set; }

        private List<UiMusicList> uiMusicList = new List<UiMusicList>();

        private const string LastExtraDirectoryName = "extra/";

        #region プロパティ

        /// <summary>
        /// 設定している、テキストコンポーネントを取得する
        /// </summary>
        public TextMeshProUGUI Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public MusicGalleryController MusicGalleryController
        {
            get
            {
                return musicgallery;
            }
            set
            {
                musicgallery = value;
            }
        }

        public void Initialize()
        {
            //DBから読み込んだ情報を元にボタンの大きさを設定
            DBUtility.GetInstance().UISetupFromDB(text, "gallery_area_nameplate");
            DBUtility.GetInstance().UISetupFromDB(button, LastExtraDirectoryName, "gallery_btn_nameplate");
        }
        /// <summary>
        /// ボタン押下時のイベントアタッチ
        /// </summary>
        public void EventText(string musicName, string titleName)
        {
            // The lambdas read musicgallery when they fire, not when they are attached, so the
            // gallery can be assigned after this call but must be set before the button is
            // released or selected. Calling this again adds a second pair of listeners.
            button.onUp.AddListener(() => { musicgallery.EventTextToggle(musicName, titleName); });
            button.onSelect.AddListener(() => { musicgallery.EventTextToggle(musicName, titleName); });
    }
    /// <summary>
    /// ボタンのテキスト変更
    /// </summary>
    /// <param name="titleName"></param>
    public void SetTitleText(string titleName)
        {
            text.text = titleName;
        }
        /// <summary>
        /// ON/OFFの設定
        /// </summary>
        /// <param name="value">有効にするか</param>
        public void SetIsOn(bool value)
        {

            // Setting isOn raises the Toggle's onValueChanged only when the value actually
            // changes, and that is when the button's image switch runs.
            button.ToggleComponent.isOn = value;
        }
        public ToggleButtonController toggleButton()
        {
            return button;
        }

        public void Interactive(bool value)
        {
            button.SetInteractive(value);
        }

        private void NormalButtonSelect(string buttonUigisStr, bool flag = false)
        {
            // A true flag suppresses the cursor sound.
            if (flag)
            {
                return;
            }
            string _uigis = buttonUigisStr;
            DataBaseHolder db = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse row = db.GetUigis(_uigis);
            // Loads the row's sound into slot 0 and plays slot 0 at once, so cursor and click
            // sounds share and replace the same slot.
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(row.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        private void ButtonClick(string buttonUigisStr)
        {
            string _uigis = buttonUigisStr;
            DataBaseHolder db = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse row = db.GetUigis(_uigis);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(row.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        #endregion
    }
}
