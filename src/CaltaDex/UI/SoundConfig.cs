/*
 * Drives the sound settings screen. Initialize finds seven panels under ConfigScene/SoundConfig
 * (master, BGM, ambient, sound effect, system SE, voice and click-voice-stop), sets up their
 * labels, help text and hover and click sounds from database keys, then loads the saved settings
 * into the controls through ChangeParameter. Every frame, Update calls ChengeSliderValue, which
 * copies each slider into UserSaveData.UserConfig.Sound and sends master-scaled volumes to
 * AudioManager. The On/Off handlers set the channel flags, mute or unmute AudioManager channels
 * and enable the matching sample buttons, which play a random test clip. panelList, buttonList,
 * panelRadioList and panelSliderList are indexed by PanelName or SampleType, so Initialize must
 * run before Update or any handler touches them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using CaltaDex.System;
using CaltaDex.UI;
using DG.Tweening;
using TMPro;
using CaltaDex;
using CaltaDex.AdvSystem;


namespace CaltaDex.UI
{
	/// <summary>
	/// Overrides ConfigBase's Initialize, ChangeParameter and ResetParameter; the other members are
	/// private setup helpers and the public handlers that the radio and button listeners call.
	/// </summary>
	public class SoundConfig : ConfigBase
	{

		public UnityEvent onDown  = new UnityEvent();
		public UnityEvent onSelect  = new UnityEvent();
		public UnityEvent onEnter  = new UnityEvent();
		public UnityEvent onExit  = new UnityEvent();

		private enum SliderType
		{
			Master,
			BGM,
			Env,
			SE,
			SysSE,
			Voice,

			SliderTypeMax
		}

		/// <summary>
		/// The order of this enum matters: value i selects the child named "Item"+i in Initialize,
		/// and the same value indexes panelList, panelRadioList and, for the first six entries,
		/// panelSliderList. Max (7) is the panel loop bound.
		/// </summary>
		private enum PanelName
		{
			MasterVolume,
			BGM,
			Ambient,
			SoundEffect,
			SystemSE,
			Voice,
			ClickVoiceStop,

			Max,
		}

		/// <summary>
		/// Matches the order in which Initialize appends test buttons to buttonList. Only the
		/// Ambient, SoundEffect, SystemSE and Voice panels have one, so AmbSe=0, Se=1, SysSe=2 and
		/// Voice=3.
		/// </summary>
		private enum SampleType
		{
			AmbSe,
			Se,
			SysSe,
			Voice,

			SampleTypeMax
		}

		/// <summary>
		/// Holds one panel GameObject per PanelName, added in enum order; later code reaches
		/// children such as VolumeSlider, SliderText and SoundTestButton by name through it.
		/// </summary>
		private List<GameObject> panelList;

        /// <summary>
        /// Holds only the four sample test buttons, in SampleType order.
        /// </summary>
        private List<ButtonController> buttonList = new List<ButtonController>();
        /// <summary>
        /// Filled by GetComponentsInChildren in hierarchy order, including inactive objects; code
        /// indexes this list and panelRadioList by PanelName, so the scene order of these controls
        /// must follow the enum.
        /// </summary>
        private List<SliderController> panelSliderList = new List<SliderController>();
        private List<RadioButtonController> panelRadioList = new List<RadioButtonController>();

        //サウンドテストデータ
        private UiSoundTest[] seSoundTestData;
        /// <summary>
        /// These arrays are loaded near the end of Initialize from the sound test table; each
        /// PlaySample method picks a random entry from its array, so the array needs at least one
        /// element by the time its button is pressed.
        /// </summary>
        private UiSoundTest[] sysSeSoundTestData;
        private UiSoundTest[] ambSeSoundTestData;


        //初期化
		public override void Initialize ()
		{
			// GameObject.Find returns only active objects, so ConfigScene must be active when
			// Initialize runs; SoundConfig is the parent of every Item and SoundImage child used
			// below.
			GameObject ConfigObj = GameObject.Find ("ConfigScene");
			Transform sound = ConfigObj.transform.Find ("SoundConfig").gameObject.transform;

			//画面にあるPanelGroupを取得
			base.gameObject.GetComponentsInChildren (true, panelRadioList);
			// Passing true includes inactive children. Both lists are filled first because the
			// listener setup after the panel loop indexes them.
			base.gameObject.GetComponentsInChildren (true, panelSliderList);

			//ヘルプ
			SystemCommonUI ui = gameObject.transform.Find ("SystemCommonUI").GetComponent<SystemCommonUI> ();
			ui.Initialize (LastDirectryName, "config");
            ui.HelpWindow.ExitText = string.Empty;

			panelList = new List<GameObject> ();

			//Buttonセットアップ
			for (int i = 0; i < (int)PanelName.Max; i++) {
				// Every key starts empty, so each part below is set up only when the switch
				// assigns it a key. radioStr starts as a one-element array holding an empty
				// string, which lets radioStr[0] be tested without a length check.
				string[] radioStr = { string.Empty };
				string sliderType = string.Empty;
                string sampleImageStr = string.Empty;
                string bgFileName = string.Empty;

                // Every panel gets a radio pair and a background. MasterVolume and BGM also get a
                // slider but no test button, the four channel panels get every part, and
                // ClickVoiceStop gets only the radio pair and background.
                switch ((PanelName)i) {
				case PanelName.MasterVolume:
					radioStr = new string[] { "config_btn_mastervol_on", "config_btn_mastervol_off" };
					sliderType = "config_mastervol";
					bgFileName = "config_bg_mastervol";
					break;
				case PanelName.BGM:
					radioStr = new string[] { "config_btn_bgm_on", "config_btn_bgm_off" };
					sliderType = "config_bgm";
					bgFileName = "config_bg_bgm";
					break;
				case PanelName.Ambient:
					radioStr = new string[] { "config_btn_ambient_on", "config_btn_ambient_off" };
					sliderType = "config_ambient";
					bgFileName = "config_bg_ambient";
					// The test button key is the slider key plus "_test", e.g.
					// config_ambient_test; ButtonSeSetUp looks up the same key for the button's
					// hover sound.
					sampleImageStr = sliderType + "_test";
					break;
				case PanelName.SoundEffect:
					radioStr = new string[] { "config_btn_soundeffect_on", "config_btn_soundeffect_off" };
					sliderType = "config_soundeffect";
					bgFileName = "config_bg_soundeffect";
					sampleImageStr = sliderType + "_test";
					break;
				case PanelName.SystemSE:
					radioStr = new string[] { "config_btn_systemse_on", "config_btn_systemse_off" };
					sliderType = "config_systemse";
					bgFileName = "config_bg_systemse";
					sampleImageStr = sliderType + "_test";
					break;
				case PanelName.Voice:
					radioStr = new string[] { "config_btn_voicevol_on", "config_btn_voicevol_off" };
					sliderType = "config_voicevol";
					bgFileName = "config_bg_voicevol";
					sampleImageStr = sliderType + "_test";
					break;
				case PanelName.ClickVoiceStop:
					radioStr = new string[] { "config_btn_clickstop_on", "config_btn_clickstop_off" };
					bgFileName = "config_bg_clickstop";
					break;
				}

				// Panels are named Item0 to Item6 in PanelName order, e.g. i=2 (Ambient) finds
				// Item2.
				GameObject panel = sound.Find ("Item" + i).gameObject;

                //ラジオボタンのセットアップ
                if (radioStr[0] != string.Empty)
                {				
					RadioButtonController radio = panel.transform.Find ("ToggleButton").GetComponent<RadioButtonController> ();
					// The two keys set up the On and Off toggles; the help text is keyed by the
					// panel's background name, so every part of one panel shares a single help
					// entry.
					DBUtility.GetInstance ().UISetupFromDB (radio, LastDirectryName, radioStr);
					DBUtility.GetInstance ().SetHelpTextFromDB (ui.HelpWindow, radio, bgFileName);
				}

                //ボタンのセットアップ
                if (sampleImageStr != string.Empty)
                {
					ButtonController sampleBtn = panel.transform.Find ("SoundTestButton").GetComponent<ButtonController> ();
					// Adding the button here fixes buttonList order to Ambient, SoundEffect,
					// SystemSE and Voice, which the SampleType indices rely on.
					buttonList.Add (sampleBtn);
					DBUtility.GetInstance ().UISetupFromDB (sampleBtn, LastDirectryName, sliderType + "_test");
					DBUtility.GetInstance ().SetHelpTextFromDB (ui.HelpWindow, sampleBtn, bgFileName);
				}

                //SliderとSliderTextのセットアップ
                if (sliderType != string.Empty)
                {
					SliderController slider = panel.transform.Find ("VolumeSlider").GetComponent<SliderController> ();
					TextMeshProUGUI sliderText = panel.transform.Find ("SliderText").GetComponent<TextMeshProUGUI> ();
					TextMeshProUGUI parUnitText = panel.transform.Find ("%").GetComponent<TextMeshProUGUI> ();

					// The number text and the percent label are passed with the slider so the same
					// key configures all three.
					DBUtility.GetInstance ().UISetupFromDB (slider, LastDirectryName, sliderType, sliderText, parUnitText);
					UiDataSourse dataSourse = DataBaseHolder.Instance.GetUigis (sliderType + "_arow");
					DBUtility.GetInstance ().SetHelpTextFromDB (ui.HelpWindow, slider, bgFileName);
				}

                //背景Imageのセットアップ
                if (bgFileName != string.Empty)
                {
					ImageController bgImage = panel.transform.Find ("bg").GetComponent<ImageController> ();
					DBUtility.GetInstance ().UISetupFromDB (bgImage, LastDirectryName, bgFileName);
					// AddCollider puts a ButtonController on the panel with the bg image's size
					// and anchored position, and the next line binds the panel's help text to it,
					// so the whole background area carries the help entry.
					ButtonController bg = AdvSystemUtility.GetInstance ().AddCollider (panel,
						bgImage.GetComponent <RectTransform> ().sizeDelta,
						bgImage.GetComponent <RectTransform> ().anchoredPosition3D);
					DBUtility.GetInstance ().SetHelpTextFromDB (ui.HelpWindow, bg, bgFileName);
				}

				

				panelList.Add (panel);
			}



			// Sets up ten images, SoundImage1 to SoundImage10; the loop runs from 1 to 10 to match
			// those names and the keys config_sound_image1 to config_sound_image10.
			for (int i = 1; i < 11; i++) {
				ImageController SoundImage = sound.Find ("SoundImage" + i).GetComponent<ImageController> ();
				DBUtility.GetInstance ().UISetupFromDB (SoundImage, LastDirectryName, "config_sound_image" + i);
			}

            //各ボタンにイベントを追加
            if (buttonList[(int)SampleType.AmbSe].IsActive())
            {
				// A listener is attached only if IsActive() returns true at this point. Each
				// handler gets its own SampleType value, which it uses to check that button's
				// interactable state before playing.
				buttonList[(int)SampleType.AmbSe].onUp.AddListener (() => {
					PlaySampleAmbSe ((int)SampleType.AmbSe);
				});
			}
			if (buttonList[(int)SampleType.Se].IsActive()) {
				buttonList[(int)SampleType.Se].onUp.AddListener (() => {
					PlaySampleSe ((int)SampleType.Se);
				});
			}
			if (buttonList[(int)SampleType.SysSe].IsActive()) {
				buttonList[(int)SampleType.SysSe].onUp.AddListener (() => {
					PlaySampleSysSe ((int)SampleType.SysSe);
				});
			}
			if (buttonList[(int)SampleType.Voice].IsActive()) {
				buttonList[(int)SampleType.Voice].onUp.AddListener (() => {
					PlaySampleVoice ((int)SampleType.Voice);
				});
			}
			//ラジオボタンにイベントを追加
            panelRadioList[(int)PanelName.MasterVolume].SetAddListener (MasterVolume_Click);
			// Each radio group gets its channel's handler. The handlers decide from
			// GetActiveToggleIndex rather than from the bool they receive; only
			// ClickVoiceStop_Click also looks at the bool.
			panelRadioList[(int)PanelName.BGM].SetAddListener (BGM_Click);
			panelRadioList[(int)PanelName.Ambient].SetAddListener (Ambient_Click);
			panelRadioList[(int)PanelName.SoundEffect].SetAddListener (SoundEffect_Click);
			panelRadioList[(int)PanelName.SystemSE].SetAddListener (SystemSoundEffect_Click);
			panelRadioList[(int)PanelName.Voice].SetAddListener (Voice_Click);
			panelRadioList[(int)PanelName.ClickVoiceStop].SetAddListener (ClickVoiceStop_Click);

			// Runs after every listener is attached and loads the saved slider values and On/Off
			// states into the controls.
			ChangeParameter ();

			// The test clips are fetched from the SE, system SE and ambient tables; the sample
			// handlers attached above read these arrays only when a button is pressed.
			seSoundTestData = DataBaseHolder.Instance.GetSoundTest (SoundTableType.SE, 1);
			sysSeSoundTestData = DataBaseHolder.Instance.GetSoundTest (SoundTableType.SystemSE, 1);
			ambSeSoundTestData = DataBaseHolder.Instance.GetSoundTest (SoundTableType.AmbientSE, 1);

			//コンフィグシーン用SE設置
			ButtonSeSetUp ();
		}

		//コンフィグシーン用SE設置
		private void ButtonSeSetUp()
        {
            // Hover keys for the four sample buttons in SampleType order; entry k belongs to
            // buttonList[k].
            string[] buttonOnCursorUigisStr = new string[]
            {
				"config_ambient_test",
				"config_soundeffect_test",
				"config_systemse_test",
				"config_voicevol_test"
			};
			// Slider keys for the first six panels in PanelName order. Each key supplies both the
			// hover sound of the slider and the click sound of its up and down arrows.
			string[] sliderOnCursorUigisStr = new string[]
			{
				"config_mastervol_controlbar",
				"config_bgm_controlbar",
				"config_ambient_controlbar",
				"config_soundeffect_controlbar",
				"config_systemse_controlbar",
				"config_voicevol_controlbar",
			};

			// On/Off key pairs, indexed by RadioButtonController.RadioToggle, that supply each
			// toggle's hover and click sounds.
			string[] masterVolBtn = { "config_btn_mastervol_on", "config_btn_mastervol_off" };
			string[] bgmBtn = { "config_btn_bgm_on", "config_btn_bgm_off" };
			string[] ambientBtn = { "config_btn_ambient_on", "config_btn_ambient_off" };
			string[] sysSeBtn = { "config_btn_systemse_on", "config_btn_systemse_off" };
			string[] soundEffectBtn = { "config_btn_soundeffect_on", "config_btn_soundeffect_off" };
			string[] voiceBtn = { "config_btn_voicevol_on", "config_btn_voicevol_off" };
			string[] clickVoiceBtn = { "config_btn_clickstop_on", "config_btn_clickstop_off" };

            //サンプルボタン
            buttonList[0].onEnter.AddListener(() =>
            {
                // Hovering sample button 0 plays the cursor sound of config_ambient_test;
                // NormalButtonSelect stays silent if the button is not interactable.
                NormalButtonSelect(buttonOnCursorUigisStr[0],0);
            });
            buttonList[1].onEnter.AddListener(() =>
            {
                NormalButtonSelect(buttonOnCursorUigisStr[1],1);
            });
            buttonList[2].onEnter.AddListener(() =>
            {
                NormalButtonSelect(buttonOnCursorUigisStr[2],2);
            });
            buttonList[3].onEnter.AddListener(() =>
            {
                NormalButtonSelect(buttonOnCursorUigisStr[3],3);
            });
            //スライダーエンターした
            panelSliderList[0].onEnter.AddListener(() =>
            {
                // Slider hovers pass no radio indices, so ButtonSelect skips its toggle check and
                // plays the sound every time.
                ButtonSelect(sliderOnCursorUigisStr[0]);
            });
            panelSliderList[1].onEnter.AddListener(() =>
            {
                ButtonSelect(sliderOnCursorUigisStr[1]);
            });
            panelSliderList[2].onEnter.AddListener(() =>
            {
                ButtonSelect(sliderOnCursorUigisStr[2]);
            });
            panelSliderList[3].onEnter.AddListener(() =>
            {
                ButtonSelect(sliderOnCursorUigisStr[3]);
            });
            panelSliderList[4].onEnter.AddListener(() =>
            {
                ButtonSelect(sliderOnCursorUigisStr[4]);
            });
            panelSliderList[5].onEnter.AddListener(() =>
            {
                ButtonSelect(sliderOnCursorUigisStr[5]);
            });
            //スライダーUP_ボタンし処理
            panelSliderList[0].GetUpButton().onDown.AddListener(() =>
            {
                // The arrow sounds fire on press (onDown), not on release, and use the click sound
                // column rather than the cursor one.
                ButtonClick(sliderOnCursorUigisStr[0]);
            });
            panelSliderList[1].GetUpButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[1]);
            });
            panelSliderList[2].GetUpButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[2]);
            });
            panelSliderList[3].GetUpButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[3]);
            });
            panelSliderList[4].GetUpButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[4]);
            });
            panelSliderList[5].GetUpButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[5]);
            });
            //スライダーDOWN_ボタンし処理
            panelSliderList[0].GetDownButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[0]);
            });
            panelSliderList[1].GetDownButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[1]);
            });
            panelSliderList[2].GetDownButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[2]);
            });
            panelSliderList[3].GetDownButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[3]);
            });
            panelSliderList[4].GetDownButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[4]);
            });
            panelSliderList[5].GetDownButton().onDown.AddListener(() =>
            {
                ButtonClick(sliderOnCursorUigisStr[5]);
            });
            //ラジオボタン
            for (int i = 0; i < panelRadioList.Count; i++)
            {
                // Each iteration matches one PanelName. The hover listener (onEnter) calls
                // ButtonSelect and the release listener (onUp) calls ButtonClick, and both receive
                // the panel and toggle indices so they stay silent on a toggle that is already on.
                if (i == (int)PanelName.MasterVolume)
                {
                    //On
                    string path = masterVolBtn[(int)RadioButtonController.RadioToggle.On];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.MasterVolume, (int)RadioButtonController.RadioToggle.On);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.MasterVolume, (int)RadioButtonController.RadioToggle.On);
                    });
                    //Off
                    path = masterVolBtn[(int)RadioButtonController.RadioToggle.Off];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.MasterVolume, (int)RadioButtonController.RadioToggle.Off);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.MasterVolume, (int)RadioButtonController.RadioToggle.Off);
                    });
                }
                if (i == (int)PanelName.BGM)
                {
                    //On
                    string path = bgmBtn[(int)RadioButtonController.RadioToggle.On];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.BGM, (int)RadioButtonController.RadioToggle.On);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.BGM, (int)RadioButtonController.RadioToggle.On);
                    });
                    //Off
                    path = bgmBtn[(int)RadioButtonController.RadioToggle.Off];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.BGM, (int)RadioButtonController.RadioToggle.Off);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.BGM, (int)RadioButtonController.RadioToggle.Off);
                    });
                }
                if (i == (int)PanelName.Ambient)
                {
                    //On
                    string path = ambientBtn[(int)RadioButtonController.RadioToggle.On];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.Ambient, (int)RadioButtonController.RadioToggle.On);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.Ambient, (int)RadioButtonController.RadioToggle.On);
                    });
                    //Off
                    path = ambientBtn[(int)RadioButtonController.RadioToggle.Off];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.Ambient, (int)RadioButtonController.RadioToggle.Off);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.Ambient, (int)RadioButtonController.RadioToggle.Off);
                    });
                }
                if (i == (int)PanelName.SystemSE)
                {
                    //On
                    string path = soundEffectBtn[(int)RadioButtonController.RadioToggle.On];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.SystemSE, (int)RadioButtonController.RadioToggle.On);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.SystemSE, (int)RadioButtonController.RadioToggle.On);
                    });
                    //Off
                    path = soundEffectBtn[(int)RadioButtonController.RadioToggle.Off];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.SystemSE, (int)RadioButtonController.RadioToggle.Off);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.SystemSE, (int)RadioButtonController.RadioToggle.Off);
                    });
                }
                if (i == (int)PanelName.SoundEffect)
                {
                    //On
                    string path = sysSeBtn[(int)RadioButtonController.RadioToggle.On];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.SoundEffect, (int)RadioButtonController.RadioToggle.On);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.SoundEffect, (int)RadioButtonController.RadioToggle.On);
                    });
                    //Off
                    path = sysSeBtn[(int)RadioButtonController.RadioToggle.Off];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.SoundEffect, (int)RadioButtonController.RadioToggle.Off);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.SoundEffect, (int)RadioButtonController.RadioToggle.Off);
                    });
                }
                if (i == (int)PanelName.Voice)
                {
                    //On
                    string path = voiceBtn[(int)RadioButtonController.RadioToggle.On];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.Voice, (int)RadioButtonController.RadioToggle.On);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.Voice, (int)RadioButtonController.RadioToggle.On);
                    });
                    //Off
                    path = voiceBtn[(int)RadioButtonController.RadioToggle.Off];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.Voice, (int)RadioButtonController.RadioToggle.Off);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.Voice, (int)RadioButtonController.RadioToggle.Off);
                    });
                }
                if (i == (int)PanelName.ClickVoiceStop)
                {
                    //On
                    string path = clickVoiceBtn[(int)RadioButtonController.RadioToggle.On];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.ClickVoiceStop, (int)RadioButtonController.RadioToggle.On);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.On].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.ClickVoiceStop, (int)RadioButtonController.RadioToggle.On);
                    });
                    //Off
                    path = clickVoiceBtn[(int)RadioButtonController.RadioToggle.Off];
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onEnter.AddListener(() =>
                    {
                        ButtonSelect(path, (int)PanelName.ClickVoiceStop, (int)RadioButtonController.RadioToggle.Off);
                    });
                    panelRadioList[i].ToggleButtonList[(int)RadioButtonController.RadioToggle.Off].onUp.AddListener(() =>
                    {
                        ButtonClick(path, (int)PanelName.ClickVoiceStop, (int)RadioButtonController.RadioToggle.Off);
                    });
                }
            }
		}



        //各ボタン（ノーマルボタンのみ使用）
        private void NormalButtonSelect(string buttonUigisStr,int num)
        {

            // A disabled sample button (its channel or master is off) makes no hover sound.
            // Otherwise the key's UI data row supplies uigissndcursorfilename, which is loaded
            // into the system SE player and played.
            if (!buttonList[num].ButtonComponent.IsInteractable())
            {
                return;
            }

			string str = buttonUigisStr;
			var db = DataBaseHolder.Instance;
			var dataSourse = db.GetUigis (str);
			AudioManager.Instance.TestSysSeSetUp (dataSourse.uigissndcursorfilename);
			AudioManager.Instance.PlaySysSE ();
		}
		//オンオフボタンとスライダー用へーこラー
		private void ButtonSelect(string buttonUigisStr, int radioNum = -1, int toggleNum = -1)
        {
            //クリック処理
            if (radioNum != -1 && toggleNum != -1)
            {
                // Hovering the toggle that is already on gives no sound. Sliders pass the -1
                // defaults, and the check runs only when both indices are set.
                if (panelRadioList[radioNum].ToggleButtonList[toggleNum].ToggleComponent.isOn)
                {
                    return;
                }
            }
			
            string str = buttonUigisStr;
			var db = DataBaseHolder.Instance;
			var dataSourse = db.GetUigis (str);
			// Hover uses the cursor sound column of the UI data row; ButtonClick follows the same
			// path with uigissndclickfileName.
			AudioManager.Instance.TestSysSeSetUp (dataSourse.uigissndcursorfilename);
			AudioManager.Instance.PlaySysSE ();
		}



        /// <summary>
        /// Plays the click sound for a slider arrow or a toggle key. As in ButtonSelect, a toggle
        /// that is already on returns early, and the sound goes through TestSysSeSetUp and
        /// PlaySysSE.
        /// </summary>
        private void ButtonClick(string buttonUigisStr, int radioNum = -1, int toggleNum = -1)
        {
			//クリック処理
			if (radioNum != -1 && toggleNum != -1) {
				if (panelRadioList [radioNum].ToggleButtonList [toggleNum].ToggleComponent.isOn) {
					return;
				}
			}

			string str = buttonUigisStr;
			var db = DataBaseHolder.Instance;
			var dataSourse = db.GetUigis (str);
			AudioManager.Instance.TestSysSeSetUp (dataSourse.uigissndclickfileName);
			AudioManager.Instance.PlaySysSE ();

		}

		/// <summary>
		/// Copies the saved settings into the controls. Each slider gets its stored value through
		/// SetValue, and each radio group has its On or Off toggle turned on according to the
		/// stored flag. The audio levels follow once ChengeSliderValue reads the sliders.
		/// </summary>
		public override void ChangeParameter ()
		{
			((SliderController)panelList [(int)PanelName.MasterVolume].transform.Find ("VolumeSlider").GetComponent<SliderController> ())
					.SetValue (UserSaveData.UserConfig.Sound.MasterVolValue);

            if (UserSaveData.UserConfig.Sound.isMasterVol)
            {
				panelRadioList [(int)PanelName.MasterVolume].GetToggleButton((int)RadioButtonController.RadioToggle.On).ToggleComponent.isOn = true;
			}
            else
            {
				panelRadioList [(int)PanelName.MasterVolume].GetToggleButton((int)RadioButtonController.RadioToggle.Off).ToggleComponent.isOn = true;
			}

			((SliderController)panelList [(int)PanelName.BGM].transform.Find ("VolumeSlider").GetComponent<SliderController> ())
					.SetValue (UserSaveData.UserConfig.Sound.BgmValue);

			if (UserSaveData.UserConfig.Sound.isBgm) {
				panelRadioList [(int)PanelName.BGM].GetToggleButton((int)RadioButtonController.RadioToggle.On).ToggleComponent.isOn = true;
			} else {
				panelRadioList [(int)PanelName.BGM].GetToggleButton((int)RadioButtonController.RadioToggle.Off).ToggleComponent.isOn = true;
			}

			((SliderController)panelList [(int)PanelName.Ambient].transform.Find ("VolumeSlider").GetComponent<SliderController> ())
					.SetValue (UserSaveData.UserConfig.Sound.AmbientValue);

			if (UserSaveData.UserConfig.Sound.isAmbient) {
				panelRadioList [(int)PanelName.Ambient].GetToggleButton((int)RadioButtonController.RadioToggle.On).ToggleComponent.isOn = true;
			} else {
				panelRadioList [(int)PanelName.Ambient].GetToggleButton((int)RadioButtonController.RadioToggle.Off).ToggleComponent.isOn = true;
			}

			((SliderController)panelList [(int)PanelName.SoundEffect].transform.Find ("VolumeSlider").GetComponent<SliderController> ())
					.SetValue (UserSaveData.UserConfig.Sound.SoundEffectValue);

			if (UserSaveData.UserConfig.Sound.isSystemSe) {
				panelRadioList [(int)PanelName.SystemSE].GetToggleButton((int)RadioButtonController.RadioToggle.On).ToggleComponent.isOn = true;
			} else {
				panelRadioList [(int)PanelName.SystemSE].GetToggleButton((int)RadioButtonController.RadioToggle.Off).ToggleComponent.isOn = true;
			}

			((SliderController)panelList [(int)PanelName.SystemSE].transform.Find ("VolumeSlider").GetComponent<SliderController> ())
					.SetValue (UserSaveData.UserConfig.Sound.SystemSeValue);

			if (UserSaveData.UserConfig.Sound.isSoundEffect) {
				panelRadioList [(int)PanelName.SoundEffect].GetToggleButton((int)RadioButtonController.RadioToggle.On).ToggleComponent.isOn = true;
			} else {
				panelRadioList [(int)PanelName.SoundEffect].GetToggleButton((int)RadioButtonController.RadioToggle.Off).ToggleComponent.isOn = true;
			}

			((SliderController)panelList [(int)PanelName.Voice].transform.Find ("VolumeSlider").GetComponent<SliderController> ())
					.SetValue (UserSaveData.UserConfig.Sound.VoiceVolValue);

			if (UserSaveData.UserConfig.Sound.isVoiceVol) {
				panelRadioList [(int)PanelName.Voice].GetToggleButton((int)RadioButtonController.RadioToggle.On).ToggleComponent.isOn = true;
			} else {
				panelRadioList [(int)PanelName.Voice].GetToggleButton((int)RadioButtonController.RadioToggle.Off).ToggleComponent.isOn = true;
			}

			// ClickVoiceStop has no slider, so only its toggle is restored.
			if (UserSaveData.UserConfig.Sound.isClickStop) {
				panelRadioList [(int)PanelName.ClickVoiceStop].GetToggleButton((int)RadioButtonController.RadioToggle.On).ToggleComponent.isOn = true;
			} else {
				panelRadioList [(int)PanelName.ClickVoiceStop].GetToggleButton((int)RadioButtonController.RadioToggle.Off).ToggleComponent.isOn = true;
			}
		}

		/// <summary>
		/// Restores defaults from the ini settings table, where each key gives a flag and a value
		/// string. int.Parse throws on a string that is not an integer, and ClickStop has only a
		/// flag.
		/// </summary>
		public override void ResetParameter ()
		{
			LoadDatabase loadDatabase = DataBaseHolder.Instance.LoadDataBase;

			UserSaveData.UserConfig.Sound.isMasterVol = loadDatabase.GetIniSetting ("vol_master").inisetflag;
			UserSaveData.UserConfig.Sound.isBgm = loadDatabase.GetIniSetting ("vol_bgm").inisetflag;
			UserSaveData.UserConfig.Sound.isAmbient = loadDatabase.GetIniSetting ("vol_ambient").inisetflag;
			UserSaveData.UserConfig.Sound.isSoundEffect = loadDatabase.GetIniSetting ("vol_soundeffect").inisetflag;
			UserSaveData.UserConfig.Sound.isSystemSe = loadDatabase.GetIniSetting ("vol_syseffect").inisetflag;
			UserSaveData.UserConfig.Sound.isVoiceVol = loadDatabase.GetIniSetting ("vol_voice").inisetflag;
			UserSaveData.UserConfig.Sound.isClickStop = loadDatabase.GetIniSetting ("vol_clickstop").inisetflag;

			UserSaveData.UserConfig.Sound.MasterVolValue = int.Parse (loadDatabase.GetIniSetting ("vol_master").inisetvalue);
			UserSaveData.UserConfig.Sound.BgmValue = int.Parse (loadDatabase.GetIniSetting ("vol_bgm").inisetvalue);
			UserSaveData.UserConfig.Sound.AmbientValue = int.Parse (loadDatabase.GetIniSetting ("vol_ambient").inisetvalue);
			UserSaveData.UserConfig.Sound.SoundEffectValue = int.Parse (loadDatabase.GetIniSetting ("vol_soundeffect").inisetvalue);
			UserSaveData.UserConfig.Sound.SystemSeValue = int.Parse (loadDatabase.GetIniSetting ("vol_syseffect").inisetvalue);
			UserSaveData.UserConfig.Sound.VoiceVolValue = int.Parse (loadDatabase.GetIniSetting ("vol_voice").inisetvalue);

			// ChangeParameter shows the defaults in the controls, and ChengeSliderValue then reads
			// them back and sends the volumes to AudioManager at once instead of waiting for the
			// next Update.
			ChangeParameter ();
			ChengeSliderValue ();
		}

		/// <summary>
		/// Runs every frame, so slider moves reach UserSaveData, the AudioManager volumes and the
		/// number labels without any slider change event; it needs panelList from Initialize.
		/// </summary>
		void Update ()
		{
			ChengeSliderValue ();
		}

		private void MasterVolumeOff ()
		{
			for (int i = 0; i < panelList.Count; i++) {
				if (i == (int)PanelName.MasterVolume) {
					continue;
				}
				panelList [i].transform.Find ("SoundTestButton").GetComponent<Button> ().interactable = false;

			}
		}


		/// <summary>
		/// Reads every volume slider and stores its value in UserSaveData. For each channel it then
		/// sends master times channel divided by 100 to AudioManager, but only when both master and
		/// that channel are switched on; a switched-off channel still has its value saved but gets
		/// no volume change.
		/// </summary>
		private void ChengeSliderValue ()
		{
			SliderController masterSlider = panelList [(int)PanelName.MasterVolume].transform.Find ("VolumeSlider").GetComponent<SliderController> ();
			int masterValue = masterSlider.GetValue ();
			UserSaveData.UserConfig.Sound.MasterVolValue = masterValue;
			bool isMasterVol = UserSaveData.UserConfig.Sound.isMasterVol;

			SliderController bgmSlider = panelList [(int)PanelName.BGM].transform.Find ("VolumeSlider").GetComponent<SliderController> ();
			int bgmValue = (int)bgmSlider.GetValue ();
			UserSaveData.UserConfig.Sound.BgmValue = bgmValue;

			// The multiply and divide are done in int before conversion to float, so the fraction
			// is dropped: master 80 and BGM 75 give 6000 / 100 = 60, and 75 and 33 give 2475 / 100
			// = 24.
			float sendValue = (masterValue * bgmValue) / 100;
			if (isMasterVol && UserSaveData.UserConfig.Sound.isBgm) {
				AudioManager.Instance.ChangeVolumeBGM (sendValue);
			}

			SliderController ambientSlider = panelList [(int)PanelName.Ambient].transform.Find ("VolumeSlider").GetComponent<SliderController> ();
			int ambientValue = (int)ambientSlider.GetValue ();
			UserSaveData.UserConfig.Sound.AmbientValue = ambientValue;
			float sendValue2 = (masterValue * ambientValue) / 100;
			if (isMasterVol && UserSaveData.UserConfig.Sound.isAmbient) {
				AudioManager.Instance.ChangeVolumeAmbSE (sendValue2);
			}

			SliderController soundSlider = panelList [(int)PanelName.SoundEffect].transform.Find ("VolumeSlider").GetComponent<SliderController> ();
			int soundValue = (int)soundSlider.GetValue ();
			UserSaveData.UserConfig.Sound.SoundEffectValue = soundValue;
			float sendValue3 = (masterValue * soundValue) / 100;
			if (isMasterVol && UserSaveData.UserConfig.Sound.isSoundEffect) {
				AudioManager.Instance.ChangeVolumeSE (sendValue3);
			}

			SliderController sysSlider = panelList [(int)PanelName.SystemSE].transform.Find ("VolumeSlider").GetComponent<SliderController> ();
			int sysValue = (int)sysSlider.GetValue ();
			UserSaveData.UserConfig.Sound.SystemSeValue = sysValue;
			float sendValue4 = (masterValue * sysValue) / 100;
			if (isMasterVol && UserSaveData.UserConfig.Sound.isSystemSe) {
				AudioManager.Instance.ChangeVolumeSysSE (sendValue4);
			}

			SliderController voiceSlider = panelList [(int)PanelName.Voice].transform.Find ("VolumeSlider").GetComponent<SliderController> ();
			int voiceValue = (int)voiceSlider.GetValue ();
			UserSaveData.UserConfig.Sound.VoiceVolValue = voiceValue;
			float sendValue5 = (masterValue * voiceValue) / 100;
			if (isMasterVol && UserSaveData.UserConfig.Sound.isVoiceVol) {
				AudioManager.Instance.ChangeVolumeVoice (sendValue5);
			}


			// Refreshes the number text of every panel that has a SliderText child and skips
			// panels without one. The shown number comes from panelSliderList at the same index,
			// as the float slider value converted to text.
			for (int num = 0; num < panelList.Count; num++) {
				Transform st = panelList [num].transform.Find ("SliderText");
				if (st) {
					string str = GetSliderValue (num).ToString ();
					panelList [num].transform.Find ("SliderText").GetComponent<TextMeshProUGUI> ().text = str;
				}
			}
		}


        /// <summary>
        /// Returns the value of the first Slider under panelSliderList[index], or -1 when index is
        /// past the end of the list; index must not be negative.
        /// </summary>
        public float GetSliderValue(int index)
		{
			float ret = -1;
			if (panelSliderList.Count > index) {
				Slider slider = panelSliderList [index].GetComponentInChildren<Slider> ();
				ret = slider.value;
			}
			return ret;
		}

		/// <summary>
		/// Finds the panel's ToggleButton child by name and returns the index of its active toggle.
		/// </summary>
		private int GetActivePanelButtonIndex (PanelName name)
		{
			int ret = panelList [(int)name].transform.Find ("ToggleButton").GetComponent<RadioButtonController> ().GetActiveToggleIndex ();
			return ret;
		}

		/// <summary>
		/// Reads the Slider component on the panel's VolumeSlider child directly, without going
		/// through SliderController.
		/// </summary>
		private float GetPanelSliderValue (PanelName name)
		{
			return panelList [(int)name].transform.Find ("VolumeSlider").GetComponent<Slider> ().value;
		}


		#region クリックイベント
        //オンオフスイッチ読み取り処理
		public void MasterVolume_Click (bool value)
		{
			// Uses the group's active toggle, not the value argument. After isMasterVol is set,
			// SetAllSampleButtonInteractable recomputes every sample button and all five channel
			// mutes, so a master change reaches each channel at once.
			switch (panelRadioList[(int)PanelName.MasterVolume].GetActiveToggleIndex ()) {
			case (int)RadioButtonController.RadioToggle.On:
				UserSaveData.UserConfig.Sound.isMasterVol = true;
				SetAllSampleButtonInteractable (true);
				break;
			case (int)RadioButtonController.RadioToggle.Off:
				UserSaveData.UserConfig.Sound.isMasterVol = false;
				SetAllSampleButtonInteractable (false);
				break;
			}

		}

		public void BGM_Click (bool value)
		{
			// Turning BGM on unmutes it only when master is also on, so BGM stays silent while
			// master is off; turning BGM off always mutes it. BGM has no sample button.
			switch (panelRadioList[(int)PanelName.BGM].GetActiveToggleIndex ()) {
			case (int)RadioButtonController.RadioToggle.On:
				UserSaveData.UserConfig.Sound.isBgm = true;
				if (UserSaveData.UserConfig.Sound.isMasterVol) {
					AudioManager.Instance.ChangeMuteBGM (false);
				}
				break;
			case (int)RadioButtonController.RadioToggle.Off:
				UserSaveData.UserConfig.Sound.isBgm = false;
				AudioManager.Instance.ChangeMuteBGM (true);
				break;
			}
		}

		public void Ambient_Click (bool value)
		{
			// Follows the BGM pattern and also drives the ambient sample button: the button is
			// enabled only when master is on, and it is always disabled when ambient is turned
			// off.
			switch (panelRadioList[(int)PanelName.Ambient].GetActiveToggleIndex ()) {
			case (int)RadioButtonController.RadioToggle.On:
				UserSaveData.UserConfig.Sound.isAmbient = true;
				if (UserSaveData.UserConfig.Sound.isMasterVol) {
                    buttonList[(int)SampleType.AmbSe].ButtonComponent.interactable = true;
					AudioManager.Instance.ChangeMuteAmbSE (false);
				}
				break;
			case (int)RadioButtonController.RadioToggle.Off:
				UserSaveData.UserConfig.Sound.isAmbient = false;
				buttonList[(int)SampleType.AmbSe].ButtonComponent.interactable = false;
				AudioManager.Instance.ChangeMuteAmbSE (true);
				break;
			}
		}

		/// <summary>
		/// Updates the test button and the SE mute, in the same way as the other channels.
		/// </summary>
		public void SoundEffect_Click (bool value)
		{
			// SampleType.Se selects the second sample button, which Initialize added for the
			// SoundEffect panel.
			switch (panelRadioList[(int)PanelName.SoundEffect].GetActiveToggleIndex ()) {
			case (int)RadioButtonController.RadioToggle.On:
				UserSaveData.UserConfig.Sound.isSoundEffect = true;
				if (UserSaveData.UserConfig.Sound.isMasterVol) {
                    buttonList[(int)SampleType.Se].ButtonComponent.interactable = true;
					AudioManager.Instance.ChangeMuteSE (false);
                }
				break;
			case (int)RadioButtonController.RadioToggle.Off:
				UserSaveData.UserConfig.Sound.isSoundEffect = false;
				buttonList[(int)SampleType.Se].ButtonComponent.interactable = false;
				AudioManager.Instance.ChangeMuteSE (true);
				break;
			}
		}

		public void SystemSoundEffect_Click (bool value)
		{
			// Unmuting the system SE channel also needs master on, and the SysSe sample button
			// follows the same rule.
			switch (panelRadioList[(int)PanelName.SystemSE].GetActiveToggleIndex ()) {
			case (int)RadioButtonController.RadioToggle.On://On
				UserSaveData.UserConfig.Sound.isSystemSe = true;
				if (UserSaveData.UserConfig.Sound.isMasterVol) {
					buttonList[(int)SampleType.SysSe].ButtonComponent.interactable = true;
					AudioManager.Instance.ChangeMuteSysSE (false);
				}
				break;
			case (int)RadioButtonController.RadioToggle.Off://Off
				UserSaveData.UserConfig.Sound.isSystemSe = false;
				buttonList[(int)SampleType.SysSe].ButtonComponent.interactable = false;
				AudioManager.Instance.ChangeMuteSysSE (true);
				break;
			}
			bool offFlag = !UserSaveData.UserConfig.Sound.isSystemSe;
		}

		public void Voice_Click (bool value)
		{
			// When voice is turned on while master is off, the voice mute and the Voice sample
			// button are left as they were.
			switch (panelRadioList[(int)PanelName.Voice].GetActiveToggleIndex ()) {
			case (int)RadioButtonController.RadioToggle.On:
				UserSaveData.UserConfig.Sound.isVoiceVol = true;
				if (UserSaveData.UserConfig.Sound.isMasterVol) {
					buttonList[(int)SampleType.Voice].ButtonComponent.interactable = true;
					AudioManager.Instance.ChangeMuteVoice (false);
				}
				break;
			case (int)RadioButtonController.RadioToggle.Off:
				UserSaveData.UserConfig.Sound.isVoiceVol = false;
				buttonList[(int)SampleType.Voice].ButtonComponent.interactable = false;
				AudioManager.Instance.ChangeMuteVoice (true);
				break;
			}
			bool offFlag = !UserSaveData.UserConfig.Sound.isVoiceVol;
		}

		public void ClickVoiceStop_Click (bool value)
		{
			//ハンドラー起動時には何もしない
			if (value == false) {
				return;
			}

			// The active toggle index decides the flag. Only the saved setting changes; nothing is
			// sent to AudioManager.
			switch (panelRadioList[(int)PanelName.ClickVoiceStop].GetActiveToggleIndex ()) {
			case (int)RadioButtonController.RadioToggle.On:
				UserSaveData.UserConfig.Sound.isClickStop = true;
				break;
			case (int)RadioButtonController.RadioToggle.Off:
				UserSaveData.UserConfig.Sound.isClickStop = false;
				break;
			}

		}

        //サンプル音を一時オフにするメソッド
		public void SetAllSampleButtonInteractable (bool isInteractable)
		{
			// A button whose own channel is off is left untouched, so turning master on never
			// enables it. With master on and isAmbient false, buttonList[0] is skipped and buttons
			// 1 to 3 become interactable.
			bool isStaySwitchOff = false;
			for (int i = 0; i < buttonList.Count; i++) {
				isStaySwitchOff = false;
				if (i == (int)SampleType.AmbSe && !UserSaveData.UserConfig.Sound.isAmbient) {
					isStaySwitchOff = true;
				}
				if (i == (int)SampleType.Se && !UserSaveData.UserConfig.Sound.isSoundEffect) {
					isStaySwitchOff = true;
				}
				if (i == (int)SampleType.SysSe && !UserSaveData.UserConfig.Sound.isSystemSe) {
					isStaySwitchOff = true;
				}
				if (i == (int)SampleType.Voice && !UserSaveData.UserConfig.Sound.isVoiceVol) {
					isStaySwitchOff = true;
				}
				if (!isStaySwitchOff) {
                    buttonList[i].ButtonComponent.interactable = isInteractable;
                }
			}

			// Each channel's mute is then rebuilt from master AND its own flag; for example,
			// master on with BGM off keeps BGM muted.
			if (UserSaveData.UserConfig.Sound.isMasterVol && UserSaveData.UserConfig.Sound.isBgm) {
				AudioManager.Instance.ChangeMuteBGM (false);
			} else {
				AudioManager.Instance.ChangeMuteBGM (true);
			}
			if (UserSaveData.UserConfig.Sound.isMasterVol && UserSaveData.UserConfig.Sound.isSoundEffect) {
				AudioManager.Instance.ChangeMuteSE (false);
			} else {
				AudioManager.Instance.ChangeMuteSE (true);
			}
			if (UserSaveData.UserConfig.Sound.isMasterVol && UserSaveData.UserConfig.Sound.isSystemSe) {
				AudioManager.Instance.ChangeMuteSysSE (false);
			} else {
				AudioManager.Instance.ChangeMuteSysSE (true);
			}
			if (UserSaveData.UserConfig.Sound.isMasterVol && UserSaveData.UserConfig.Sound.isAmbient) {
				AudioManager.Instance.ChangeMuteAmbSE (false);
			} else {
				AudioManager.Instance.ChangeMuteAmbSE (true);
			}
			if (UserSaveData.UserConfig.Sound.isMasterVol && UserSaveData.UserConfig.Sound.isVoiceVol) {
				AudioManager.Instance.ChangeMuteVoice (false);
			} else {
				AudioManager.Instance.ChangeMuteVoice (true);
			}
		}

		public void PlaySampleSe (int num)
		{
            //ボタンが有効であるかどうかを確認
            if (!buttonList[num].ButtonComponent.IsInteractable()) {
				return;
			}


			// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
			// Length - 1; the array must not be empty.
			int random_index = UnityEngine.Random.Range (0, seSoundTestData.Length);
			UiSoundTest uiSoundTest = seSoundTestData [random_index];

			AudioManager.Instance.TestSeSetUp (uiSoundTest.fileName);
			// Plays on SE source 0. If VoiceMixerName is anything other than "SoundEffect", that
			// source is then routed to the SoundEffect mixer.
			AudioManager.Instance.PlaySE (0, true);
			if (string.IsNullOrEmpty (AudioManager.Instance.VoiceMixerName) || AudioManager.Instance.VoiceMixerName != "SoundEffect") {
				var audioSource = AudioManager.Instance.GetAudioSourceSE (0);
				AudioManager.Instance.SetMixerSE (audioSource, "SoundEffect");
			}
		}

		public void PlaySampleSysSe (int num)
		{
			//ボタンが有効であるかどうかを確認
            if (!buttonList[num].ButtonComponent.IsInteractable()) {
				return;
			}

			int random_index = UnityEngine.Random.Range (0, sysSeSoundTestData.Length);
			UiSoundTest uiSoundTest = sysSeSoundTestData [random_index];

			// System SE samples use the same TestSysSeSetUp and PlaySysSE path as the UI hover and
			// click sounds.
			AudioManager.Instance.TestSysSeSetUp (uiSoundTest.fileName);
			AudioManager.Instance.PlaySysSE ();
		}

		public void PlaySampleAmbSe (int num)
		{
			//ボタンが有効であるかどうかを確認
            if (!buttonList[num].ButtonComponent.IsInteractable()) {
				return;
			}

			int random_index = UnityEngine.Random.Range (0, ambSeSoundTestData.Length);
			UiSoundTest uiSoundTest = ambSeSoundTestData [random_index];

			// The ambient clip is set up through TestAmbientSeSetUp and played with PlayAmbSE.
			AudioManager.Instance.TestAmbientSeSetUp (uiSoundTest.fileName);
			AudioManager.Instance.PlayAmbSE ();
		}

		public void PlaySampleVoice (int num)
		{
			//ボタンが有効であるかどうかを確認
            if (!buttonList[num].ButtonComponent.IsInteractable()) {
				return;
			}

			// Collects the CharID of each character voice entry whose GetIsMuteFlag() returns
			// true; entries that return false are skipped.
			var v = VolumeController.Instance.CharVoiceVolumeManager.CharVoiceVolumeList;

			List<int> enableId = new List<int> ();

			for (int i = 0; i < v.Count; i++) {
				if (!v [i].GetIsMuteFlag ()) {
					continue;
				}
				enableId.Add (v [i].CharID);
			}


			// Routes all voices to the Voice mixer unless VoiceMixerName is already "Voice".
			if (string.IsNullOrEmpty (AudioManager.Instance.VoiceMixerName) || AudioManager.Instance.VoiceMixerName != "Voice") {
				AudioManager.Instance.SetMixerAllVoice ("Voice");
			}

			// Picks one of the collected IDs at random; at least one entry must have passed the
			// filter, because the list is indexed at 0 even when it is empty.
			int charId = enableId [UnityEngine.Random.Range (0, enableId.Count)];

			AudioManager.Instance.TestVoiceSetUp (charId);
			// The chosen character is set up with TestVoiceSetUp and played on voice slot 0.
			AudioManager.Instance.PlayVoice (0);
		}
		#endregion
	}
}
