/*
 * Sets up the left and right arrow buttons of a gallery and plays sounds when they are used.
 * SetupComponent finds the two child buttons and configures each one from its UI database record
 * under "extra/". It also registers a cursor sound and then a click sound on each button's
 * release. Other controllers add their own enter and release handlers through the SetArrow
 * methods, and read the buttons through the getters. SetupComponent must run before any other
 * member, because the button fields are assigned only there.
 */
using CaltaDex.System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    ///     GalleryButton矢印のコントロールクラス
    /// </summary>
    public class GalleryButtonArrowController : UIBaseObjectController
    {
        /// <summary>
        /// Both fields stay null until SetupComponent runs, and every public method dereferences
        /// them.
        /// </summary>
        private ButtonController gallery_btn_arrowright;
        private ButtonController gallery_btn_arrowleft;
        
        /// <summary>
        ///     セットアップ
        /// </summary>
        public override void SetupComponent(string imageUIName)
        {
            //ボタンコンポーネント取得
            gallery_btn_arrowleft = FindChild(gameObject, "gallery_btn_arrowleft").GetComponent<ButtonController>();
            gallery_btn_arrowright = FindChild(gameObject, "gallery_btn_arrowright").GetComponent<ButtonController>();

            //UIデータベースセットアップ
            DBUtility.GetInstance()
                .UISetupFromDB(gallery_btn_arrowleft, LastDirectoryName, "gallery_btn_arrowleft");
            DBUtility.GetInstance()
                .UISetupFromDB(gallery_btn_arrowright, LastDirectoryName, "gallery_btn_arrowright");

            // These handlers are added before any handler from SetArrowLeft_Click or
            // SetArrowRight_Click, so on each release the cursor sound and the click sound are
            // registered ahead of the caller's actions.
            gallery_btn_arrowleft.onUp.AddListener(() => NormalButtonSelect("gallery_btn_arrowleft"));
            gallery_btn_arrowleft.onUp.AddListener(() => ButtonClick("gallery_btn_arrowleft"));
            gallery_btn_arrowright.onUp.AddListener(() => NormalButtonSelect("gallery_btn_arrowright"));
            gallery_btn_arrowright.onUp.AddListener(() => ButtonClick("gallery_btn_arrowright"));
        }

        /// <summary>
        /// Looks up the uigis record by the button's name, loads that record's cursor sound file
        /// into system SE slot 0, and then plays slot 0.
        /// </summary>
        private void NormalButtonSelect(string buttonUigisStr)
        {
            var attr = buttonUigisStr;
            var database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigis = database.GetUigis(attr);

            SingletonMonoBehaviour<AudioManager>.Instance
                .TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Same steps as NormalButtonSelect, but it loads the record's click sound file into slot 0
        /// instead.
        /// </summary>
        private void ButtonClick(string buttonUigisStr)
        {
            var attr = buttonUigisStr;
            var database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var uigis = database.GetUigis(attr);
            SingletonMonoBehaviour<AudioManager>.Instance
                .TestSysSeSetUp(uigis.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        ///     左矢印ボタンの取得
        /// </summary>
        /// <returns></returns>
        public ButtonController GetArrowLeft()
        {
            return gallery_btn_arrowleft;
        }

        /// <summary>
        ///     右矢印ボタンの取得
        /// </summary>
        /// <returns></returns>
        public ButtonController GetArrowRight()
        {
            return gallery_btn_arrowright;
        }

        /// <summary>
        ///     左矢印ボタンカーソル時
        /// </summary>
        public void SetArrowLeft_OnCursor(UnityAction call)
        {
            // AddListener appends and does not replace, so calling this twice registers the
            // handler twice.
            gallery_btn_arrowleft.onEnter.AddListener(call);
        }

        /// <summary>
        ///     右矢印ボタンカーソル時
        /// </summary>
        public void SetArrowRight_OnCursor(UnityAction call)
        {
            gallery_btn_arrowright.onEnter.AddListener(call);
        }

        /// <summary>
        ///     左矢印ボタンクリック
        /// </summary>
        public void SetArrowLeft_Click(UnityAction call)
        {
            gallery_btn_arrowleft.onUp.AddListener(call);
        }

        /// <summary>
        ///     右矢印ボタンクリック
        /// </summary>
        public void SetArrowRight_Click(UnityAction call)
        {
            gallery_btn_arrowright.onUp.AddListener(call);
        }

        /// <summary>
        ///     最後のディレクトリ名
        /// </summary>
        private const string LastDirectoryName = "extra/";
    }
}
