/*
 * A modal dialog with ok, yes and no buttons whose images and sounds come from the UI database.
 * SetupComponent wires the buttons and hides the dialog collapsed to zero height. Show sets the
 * text, grows the dialog, picks the visible buttons by type and lets them be clicked only after
 * the grow animation. Close shrinks it and, after the same delay, marks it closed and destroys the
 * object. While it is open it keeps StatusManager flags set and clears them on destruction;
 * callers read the outcome through GetDialogResult and GetTargetLabel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.Events;
using CaltaDex.System;

namespace CaltaDex.UI
{
	/// <summary>
	/// ダイアログUI
	/// </summary>
	public class DialogObjectController : UIBaseObjectController
	{
		/// <summary>
		/// ダイアログボタン種別
		/// </summary>
		public enum ButtonType
		{
			DialogOk = 0,
			DialogOkCan = 1,
			DialogYesNo = 2,
		}
    
		ButtonController yesButton;
		ButtonController noButton;
		ButtonController okButton;
		TextMeshProUGUI windowText;
		/// <summary>
		/// Stays -1 until a button is released; yes and ok store 1, no stores 0.
		/// </summary>
		int lastPushButton = -1;

		public ImageController background { get; private set; }
	
		/// <summary>
		/// Becomes true only after the shrink delay in Close has passed.
		/// </summary>
		public bool isClose { get; private set; }
		/// <summary>
		/// Set at the start of Close and blocks repeated calls.
		/// </summary>
		public bool isClosing { get; private set; }
		/// <summary>
		/// When true at destruction, Destroy runs the action given to SetDialogYesEndEvent.
		/// </summary>
		public bool yesFlag { get; set; }

		public bool noFlag { get; set; }
		/// <summary>
		/// When true, right-click does not close the dialog.
		/// </summary>
		public bool isScript { get; set; }

		private UnityAction yesEndAction;

		/// <summary>
		/// Set by the listeners added in Show to that call's okTarget or noTarget when a button is
		/// released.
		/// </summary>
		private string targetLabel = string.Empty;
		private string LastDirectoryName = "common/";

		private void Update()
		{
			// Right-click closes only while isShowDialog is set and the dialog is not
			// script-driven. Until isClose becomes true, isShowDialog is set again every frame.
			if (Input.GetMouseButtonDown(1) && StatusManager.isShowDialog && !isScript)
			{
				Close();
			}
			if (!isClose)
			{
				StatusManager.isShowDialog = true;
			}
		}

		/// <summary>
		/// OnDestroyイベント.
		/// </summary>
		protected override void OnDestroy()
		{
			StatusManager.isWaiting = false;
			StatusManager.isShowDialog = false;
			StatusManager.isNotUserAction = false;
			// If the object is destroyed before the close delay finished, the control panel is
			// closed at once with zero duration.
			if (!isClose)
			{
				SystemUtility.GetInstance().CloseControlPanel(0.0f);
			}
		}

		/// <summary>
		/// コンポーネント設定
		/// </summary>
		public override void SetupComponent(string imageUIName)
		{
			base.SetupComponent(imageUIName);
			background = transform.Find("BackGround").GetComponent<ImageController>();
			CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(background, LastDirectoryName, "common_dialog_bg");

			windowText = transform.Find("Text").GetComponent<TextMeshProUGUI>();
			CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(windowText, "common_dialog_area_text");

			yesButton = FindChild(gameObject, "YesButton").GetComponent<ButtonController>();
			noButton = FindChild(gameObject, "NoButton").GetComponent<ButtonController>();
			okButton = FindChild(gameObject, "OkButton").GetComponent<ButtonController>();
			CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(yesButton, LastDirectoryName, "common_btn_yes");
			CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(noButton, LastDirectoryName, "common_btn_no");
			CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(okButton, LastDirectoryName, "common_btn_ok");

			// ボタンにクリックイベント追加
			yesButton.onUp.AddListener(() => { lastPushButton = 1; });
			yesButton.onEnter.AddListener(() => { NormalButtonSelect("common_btn_yes"); });
			// Added after the lastPushButton listener, so the result is stored before ButtonClick
			// sets isWaiting and plays the click sound.
			yesButton.onUp.AddListener(() => { ButtonClick("common_btn_yes"); });

			// ボタンにクリックイベント追加
			noButton.onUp.AddListener(() => { lastPushButton = 0; });
			noButton.onEnter.AddListener(() => { NormalButtonSelect("common_btn_no"); });
			noButton.onUp.AddListener(() => { ButtonClick("common_btn_no"); });

			// ボタンにクリックイベント追加
			okButton.onUp.AddListener(() => { lastPushButton = 1; });
			okButton.onEnter.AddListener(() => { NormalButtonSelect("common_btn_ok"); });
			okButton.onUp.AddListener(() => { ButtonClick("common_btn_ok"); });

			gameObject.SetActive(false);

			// Starts with a Y scale of 0, so Show's DOScaleY to 1 plays as an opening animation.
			gameObject.GetComponent<RectTransform>().transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
			StatusManager.isShowDialog = true;
		}

        
		/// <summary>
		/// SE再生
		/// </summary>
		private void NormalButtonSelect(string buttonUigisStr)
		{
			string buttonUigisarg = buttonUigisStr;
			var db = SingletonMonoBehaviour<DataBaseHolder>.Instance;
			UiDataSourse ds = db.GetUigis(buttonUigisarg);
			// Loads the cursor sound named in the button's database entry, then plays it with
			// SoundDefaultValueState.Normal.
			SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(ds.uigissndcursorfilename, SoundDefaultValueState.Normal);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(SoundDefaultValueState.Normal);
		}

		/// <summary>
		/// ボタンクリック
		/// </summary>
		private void ButtonClick(string buttonUigisStr)
		{
			// Set on every click; Destroy and OnDestroy clear it again.
			StatusManager.isWaiting = true;

			string buttonUigisarg = buttonUigisStr;
			var db = SingletonMonoBehaviour<DataBaseHolder>.Instance;
			UiDataSourse ds = db.GetUigis(buttonUigisarg);
			SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(ds.uigissndclickfileName, SoundDefaultValueState.Normal);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(SoundDefaultValueState.Normal);
		}

		/// <summary>
		/// プロンプト表示
		/// </summary>
		/// <param name="text">表示テキスト</param>
		public void Show(string text = "", string type = "DialogOK", string okTarget = null, string noTarget = null)
		{
			// Scene updates stay paused until Destroy clears isStopSceneUpdate.
			StatusManager.isStopSceneUpdate = true;
			isClose = false;
			isClosing = false;
			// Raycasts are turned off so no button can be pressed during the opening animation;
			// the cases below turn them back on after DIALOG_ANIMATION_SPEED.
			yesButton.GetComponent<Image>().raycastTarget = false;
			noButton.GetComponent<Image>().raycastTarget = false;
			okButton.GetComponent<Image>().raycastTarget = false;
			// These listeners capture this call's targets and write targetLabel when a button is
			// released.
			okButton.onUp.AddListener(() => { targetLabel = okTarget; });
			yesButton.onUp.AddListener(() => { targetLabel = okTarget; });
			noButton.onUp.AddListener(() => { targetLabel = noTarget; });


			gameObject.SetActive(true);
			gameObject.GetComponent<RectTransform>().DOScaleY(1.0f, Sysconf.Instance.DIALOG_ANIMATION_SPEED);
			windowText.text = text;

			// The match is case-sensitive, so the default "DialogOK" has its own label. For an
			// unknown type the button visibility is left as SetupComponent set it, and no button
			// is made clickable.
			switch (type)
			{
				case "DialogOK":
				case "DialogOk":
					DOVirtual.DelayedCall(Sysconf.Instance.DIALOG_ANIMATION_SPEED, () => { okButton.GetComponent<Image>().raycastTarget = true; });
					okButton.SetActive(true);
					yesButton.SetActive(false);
					noButton.SetActive(false);
					break;

				// Yes/no and ok/cancel use the same two buttons.
				case "DialogYesNo":
				case "DialogOkCan":
					DOVirtual.DelayedCall(Sysconf.Instance.DIALOG_ANIMATION_SPEED, () => { yesButton.GetComponent<Image>().raycastTarget = true; });
					DOVirtual.DelayedCall(Sysconf.Instance.DIALOG_ANIMATION_SPEED, () => { noButton.GetComponent<Image>().raycastTarget = true; });
					okButton.SetActive(false);
					yesButton.SetActive(true);
					noButton.SetActive(true);
					break;

				// No buttons are shown, so the dialog closes only by right-click (when not
				// script-driven) or by a call to Close.
				case "No":
					okButton.SetActive(false);
					yesButton.SetActive(false);
					noButton.SetActive(false);
					break;

			}
		}

		/// <summary>
		/// 閉じる
		/// </summary>
		public void Close()
		{
			if (isClosing)
			{
				return;
			}

			isClosing = true;
			yesButton.GetComponent<Image>().raycastTarget = false;
			noButton.GetComponent<Image>().raycastTarget = false;
			okButton.GetComponent<Image>().raycastTarget = false;
			gameObject.GetComponent<RectTransform>().pivot.Set(0.5f, 0.5f);

			// The control panel closes over the same duration as the shrink animation.
			SystemUtility.GetInstance().CloseControlPanel(Sysconf.Instance.DIALOG_ANIMATION_SPEED);

			gameObject.GetComponent<RectTransform>().DOScaleY(0.0f, Sysconf.Instance.DIALOG_ANIMATION_SPEED);

			// Both calls wait the same animation time, so isClose is set and the object destroyed
			// once the shrink ends.
			DOVirtual.DelayedCall(Sysconf.Instance.DIALOG_ANIMATION_SPEED, () => { isClose = true; });
			DOVirtual.DelayedCall(Sysconf.Instance.DIALOG_ANIMATION_SPEED, () => Destroy());
		}

		public void ChangeMessageText(string beforeText, string afterText)
		{
			string res = windowText.text;
			// Replace swaps every occurrence of beforeText. An empty beforeText makes
			// String.Replace throw.
			res = res.Replace(beforeText, afterText);

			windowText.text = res;
		}
		public ButtonController GetYesButton()
		{
			return yesButton;
		}
		public ButtonController GetNoButton()
		{
			return noButton;
		}
		public ButtonController GetOkButton()
		{
			return okButton;
		}

		public void SetDialogYesEndEvent(UnityAction method)
		{
			yesEndAction = method;
		}

		public string GetTargetLabel()
		{
			return targetLabel;
		}

		public int GetDialogResult()
		{
			// Returns -1 if no button has been released yet.
			return lastPushButton;
		}

		// プライベート
		private void Destroy()
		{
			// Runs after the close delay. It clears the waiting and scene-stop flags and calls
			// yesEndAction only when yesFlag is set. Destroying the object then triggers
			// OnDestroy.
			StatusManager.isWaiting = false;
			StatusManager.isStopSceneUpdate = false;
			if (yesFlag)
			{
				if (yesEndAction != null)
				{
					yesEndAction();
				}
			}
			// ダイアログをObjectもろとも削除
			GameObject.Destroy(this.gameObject);
		}
	}
}
