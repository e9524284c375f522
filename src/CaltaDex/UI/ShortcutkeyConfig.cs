/*
 * One of the config pages. Initialize sets up the page's SystemCommonUI with an empty exit text
 * and loads ten shortcut images from database entries. Its ChangeParameter and ResetParameter
 * overrides are empty, so a reset from the config screen leaves this page unchanged. The two
 * private helpers play an entry's cursor or click sound on system SE slot 0 unless flag is true.
 */
namespace CaltaDex.UI
{
    using CaltaDex.AdvSystem;
    using CaltaDex.System;
    using UnityEngine;

    public class ShortcutkeyConfig : ConfigBase
    {
        // --------------------------
        // define
        // --------------------------
        private const int ShortcutimageMax = 10;

        // ----------------------------
        // method
        // ----------------------------
        /// <summary>
        /// 初期化
        /// </summary>
        public override void Initialize()
        {
            SystemCommonUI systemCommonUI = this.transform.Find("SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.Initialize(LastDirectryName, "config");
            systemCommonUI.HelpWindow.ExitText = string.Empty;

            // Images are numbered 1 to 10; for example, object 'shortcut_image3' is set up from
            // entry 'config_schotcut_image3'.
            for (int i = 1; i <= ShortcutimageMax; i++)
            {
                Transform image = this.transform.Find("shortcut_image" + i);
                ImageController imageController = image.GetComponent<ImageController>();
                DBUtility.GetInstance().UISetupFromDB(imageController, LastDirectryName, "config_schotcut_image" + i);
            }
        }

        private void NormalButtonSelect(string buttonUigisStr, bool flag = false)
        {
            if (flag)
            {
                return;
            }

            string name = buttonUigisStr;
            DataBaseHolder dataHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uiDataSourse = dataHolder.GetUigis(name);

            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uiDataSourse.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        private void ButtonClick(string buttonUigisStr, bool flag = false)
        {
            if (flag)
            {
                return;
            }

            string name = buttonUigisStr;
            DataBaseHolder dataHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse uiDataSourse = dataHolder.GetUigis(name);

            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uiDataSourse.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        /// <summary>
        /// Empty overrides; ConfigController's reset loop still activates this page and calls
        /// ResetParameter, which changes nothing.
        /// </summary>
        public override void ChangeParameter() { }
        public override void ResetParameter() { }
    }
}
