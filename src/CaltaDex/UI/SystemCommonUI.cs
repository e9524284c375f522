/*
 * Builds the title, back and exit buttons and the help window found under this object's child
 * hierarchy, and connects them to scene navigation and button sounds. Each Initialize overload
 * finds the child objects, styles each one from a database record keyed by scene name, then
 * attaches listeners. The same key strings are later passed to ButtonSelect and ButtonClick to
 * find each button's cursor and click sound. Initialize must run before the public properties are
 * read; until then they are null.
 */
using UnityEngine;
using UnityEngine.Events;
using CaltaDex.System;
using CaltaDex.AdvSystem;

namespace CaltaDex.UI
{
	/// <summary>
	/// システム共通ボタン配置クラス
	/// </summary>
	public class SystemCommonUI : MonoBehaviour
	{
		/// <summary>
		/// Assigned only by Initialize and cleared in OnDestroy, so these stay null until setup has
		/// run.
		/// </summary>
		public HelpWindowText HelpWindow { get; private set; }
		public ButtonController TitleButton { get; private set; }
		public ButtonController ExitButton { get; private set; }
		public ButtonController BackButton { get; private set; }

		/// <summary>
		/// Drops the component references when this object is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			this.HelpWindow = null;
			this.TitleButton = null;
			this.ExitButton = null;
			this.BackButton = null;
		}

		/// <summary>
		/// システムボタンセットアップ（Openingで使う用、ギャラリーがある場合は下の方使うこと）
		/// </summary>
		public void Initialize( string UIDirectoryName, string sceneName )
		{
			// The children "SystemButtonGrid", "TitleButton", "BackButton", "ExitButton" and
			// "HelpWindow" must exist by these exact names; a missing one leaves a null that fails
			// on the next member access.
			var buttonObj = transform.Find("SystemButtonGrid").transform;
			TitleButton = buttonObj.Find("TitleButton").GetComponent<ButtonController>();
			BackButton = buttonObj.Find("BackButton").GetComponent<ButtonController>();
			ExitButton = buttonObj.Find("ExitButton").GetComponent<ButtonController>();

			// Keys are sceneName plus a suffix, e.g. sceneName "Opening" gives
			// "Opening_btn_title"; the sound handlers below use the same keys, so the database
			// needs one record serving both purposes.
			DBUtility.GetInstance().UISetupFromDB(TitleButton, UIDirectoryName, sceneName + "_btn_title");
			DBUtility.GetInstance().UISetupFromDB(BackButton, UIDirectoryName, sceneName + "_btn_back");
			DBUtility.GetInstance().UISetupFromDB(ExitButton, UIDirectoryName, sceneName + "_btn_exit");

			// Each onUp gets two handlers, navigation here and a click sound further down, and
			// calling Initialize again adds another full set of listeners.
			TitleButton.onUp.AddListener(SystemUtility.GetInstance().TitleButton_Click);
			// Wrapped in a lambda because BackButton_Click takes a fade type, fixed here to black.
			BackButton.onUp.AddListener(() => { SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Black); });
			ExitButton.onUp.AddListener(SystemUtility.GetInstance().ExitButton_Click);

			// ボタンのセットアップ（SE含む）
			TitleButton.onEnter.AddListener(() => { ButtonSelect(sceneName + "_btn_title"); });
			BackButton.onEnter.AddListener(() => { ButtonSelect(sceneName + "_btn_back"); });
			ExitButton.onEnter.AddListener(() => { ButtonSelect(sceneName + "_btn_exit"); });
			TitleButton.onUp.AddListener(() => { ButtonClick(sceneName + "_btn_title"); });
			BackButton.onUp.AddListener(() => { ButtonClick(sceneName + "_btn_back"); });
			ExitButton.onUp.AddListener(() => { ButtonClick(sceneName + "_btn_exit"); });

			/** helpWindow のセットアップ*/
			this.HelpWindow = transform.Find("HelpWindow").GetComponent<HelpWindowText>();
			// The help text is cleared both before and after the database styling, so no text
			// shows until a button is hovered.
			this.HelpWindow.SetupComponent(string.Empty);
			DBUtility.GetInstance().UISetupFromDB(this.HelpWindow.GetComponentInChildren<ImageController>(), UIDirectoryName, sceneName + "_bg_help");
			DBUtility.GetInstance().UISetupFromDB(this.HelpWindow.helpWindowText, sceneName + "_area_helptext");
			this.HelpWindow.SetShowText(string.Empty);
			this.HelpWindow.ExitText = string.Empty;
			// Links each hover text to its button.
			this.HelpWindow.SetEnterShowText("タイトル画面に戻ります。", TitleButton);
			this.HelpWindow.SetEnterShowText("ゲームを終了します。", ExitButton);
			this.HelpWindow.SetEnterShowText("前の画面に戻ります。", BackButton);
		}

		/// <summary>
		/// システムボタンセットアップ（ギャラリー用）
		/// </summary>
		public void Initialize( string UIDirectoryName, string sceneName, string galleryName )
		{
			// Same flow as the other overload, except galleryName is inserted directly before the
			// suffix with no separator, e.g. "Gallery", "cg" gives "Gallery_btn_cgtitle". Back
			// also calls CGBackButton_Click instead of BackButton_Click.
			var buttonObj = transform.Find("SystemButtonGrid").transform;
			TitleButton = buttonObj.Find("TitleButton").GetComponent<ButtonController>();
			BackButton = buttonObj.Find("BackButton").GetComponent<ButtonController>();
			ExitButton = buttonObj.Find("ExitButton").GetComponent<ButtonController>();

			DBUtility.GetInstance().UISetupFromDB(TitleButton, UIDirectoryName, sceneName + "_btn_" + galleryName + "title");
			DBUtility.GetInstance().UISetupFromDB(BackButton, UIDirectoryName, sceneName + "_btn_" + galleryName + "back");
			DBUtility.GetInstance().UISetupFromDB(ExitButton, UIDirectoryName, sceneName + "_btn_" + galleryName + "exit");

			TitleButton.onUp.AddListener(SystemUtility.GetInstance().TitleButton_Click);
			BackButton.onUp.AddListener(() => { SystemUtility.GetInstance().CGBackButton_Click(SceneManager.FadeType.Black); });
			ExitButton.onUp.AddListener(SystemUtility.GetInstance().ExitButton_Click);

			// ボタンのセットアップ（SE含む）
			TitleButton.onEnter.AddListener(() => { ButtonSelect(sceneName + "_btn_" + galleryName + "title"); });
			BackButton.onEnter.AddListener(() => { ButtonSelect(sceneName + "_btn_" + galleryName + "back"); });
			ExitButton.onEnter.AddListener(() => { ButtonSelect(sceneName + "_btn_" + galleryName + "exit"); });
			TitleButton.onUp.AddListener(() => { ButtonClick(sceneName + "_btn_" + galleryName + "title"); });
			BackButton.onUp.AddListener(() => { ButtonClick(sceneName + "_btn_" + galleryName + "back"); });
			ExitButton.onUp.AddListener(() => { ButtonClick(sceneName + "_btn_" + galleryName + "exit"); });

			/** helpWindow のセットアップ*/
			this.HelpWindow = transform.Find("HelpWindow").GetComponent<HelpWindowText>();
			this.HelpWindow.SetupComponent(string.Empty);
			DBUtility.GetInstance().UISetupFromDB(this.HelpWindow.GetComponentInChildren<ImageController>(), UIDirectoryName, sceneName + "_bg_" + galleryName + "help");
			DBUtility.GetInstance().UISetupFromDB(this.HelpWindow.helpWindowText, sceneName + "_area_" + galleryName + "helptext");
			this.HelpWindow.SetShowText(string.Empty);
			this.HelpWindow.ExitText = string.Empty;
			this.HelpWindow.SetEnterShowText("タイトル画面に戻ります。", TitleButton);
			this.HelpWindow.SetEnterShowText("ゲームを終了します。", ExitButton);
			this.HelpWindow.SetEnterShowText("前の画面に戻ります。", BackButton);
		}

		/// <summary>
		/// Fetches the record for the key, loads its cursor sound into system sound slot 0, and
		/// plays that slot straight away.
		/// </summary>
		private void ButtonSelect(string buttonUigisStr)
		{
			var s_SelectUigis = buttonUigisStr;
			var s_SoundController = DataBaseHolder.Instance;
			var s_Uigis = s_SoundController.GetUigis(s_SelectUigis);
			// ボタンのサウンドセットアップ
			AudioManager.Instance.TestSysSeSetUp(s_Uigis.uigissndcursorfilename, 0);
			AudioManager.Instance.PlaySysSE(0);
		}

		/// <summary>
		/// Also loads slot 0, but with the record's click sound, so whichever sound was loaded last
		/// replaces the one before it.
		/// </summary>
		private void ButtonClick(string buttonUigisStr)
		{
			var s_ClickUigis = buttonUigisStr;
			var s_SoundController = DataBaseHolder.Instance;
			var s_Uigis = s_SoundController.GetUigis(s_ClickUigis);
			// ボタンのサウンドセットアップ
			AudioManager.Instance.TestSysSeSetUp(s_Uigis.uigissndclickfileName, 0);
			AudioManager.Instance.PlaySysSE(0);
		}
	}
}
