/*
 * Drives a music gallery panel. SetupComponent finds child controls by the names of the private
 * enums and skins them from DB entries under "extra/"; PanelEvent then wires their input handlers.
 * Each frame, Update copies the AudioManager playback position into the seek slider and refreshes
 * the time captions, while the slider handlers turn a slider fraction back into seconds and write
 * it to AudioNowTime. RepeatModeBranch maps repeatMode onto AudioManager.LoopFlag, or starts the
 * AllPlayMusic coroutine that raises onNext when a track ends. Volume and mute state live in
 * UserSaveData and are mirrored into the volume/mute button pair and the percentage text.
 */
using CaltaDex.AdvSystem;
using CaltaDex.System;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace CaltaDex.UI
{
	public class MusicPlayerController : UIBaseObjectController
	{
		/// <summary>
		/// Set from the repeat button's active index in UpdateRepeatMode; read by RepeatModeBranch
		/// and by MusicPlayAndPuse to decide whether reaching position zero shows the play icon.
		/// </summary>
		private RepeatType repeatMode;

		/// <summary>
		/// True while the seek slider is being dragged, so that MusicPlayAndPuse does not overwrite
		/// the user's slider position with the playback position.
		/// </summary>
		private bool dragFlag;

		/// <summary>
		/// Cleared by both PlayMusic overloads; while true, MusicPlayAndPuse leaves the seek slider
		/// alone and UpdateTimeText shows the full length on both sides of the slash.
		/// </summary>
		private bool finishFlag;

		/// <summary>
		/// Set every frame by MusicPlayAndPuse and cleared when the playback fraction reads exactly
		/// zero; AllPlayMusic advances to the next track only once it is false.
		/// </summary>
		private bool bgmFlag;

		private bool muteFlag;

		/// <summary>
		/// Set true by NormalButtonSelect on hover and set false by the exit listeners of the
		/// play/pause and repeat states.
		/// </summary>
		private bool exitFlag;

		/// <summary>
		/// Last non-zero BGM volume; seeded from the saved value in SetupComponent and updated when
		/// a volume drag ends, and used in place of a saved volume of zero.
		/// </summary>
		private int beforeVolume;

		[SerializeField]
		private const string LastDirectoryName = "extra/";

		private Coroutine currentCoroutine;

		private Coroutine finishCoroutine;

		/// <summary>
		/// Handle to the AllPlayMusic loop; RepeatModeBranch and StopMusic stop it and null it, so
		/// at most one such loop is tracked.
		/// </summary>
		private Coroutine playAllCoroutine;

		[SerializeField]
		private SystemCommonUI systemcommonui;

		/// <summary>
		/// Indexed by MultiObjectType: 0 is the repeat button and 1 the play/pause button.
		/// </summary>
		private List<MultiToggleButtonController> multiButtonList = new List<MultiToggleButtonController>();

		/// <summary>
		/// Filled from direct children in transform order; SetupComponent skins index 0 as rewind,
		/// 1 stop, 2 fast-forward, 3 volume and 4 mute, and later code uses 3 and 4 as the
		/// volume/mute pair.
		/// </summary>
		private List<ButtonController> panelButtonList = new List<ButtonController>();

		private List<ToggleButtonController> panelToggleList = new List<ToggleButtonController>();

		private List<SliderController> panelSliderList = new List<SliderController>();

		/// <summary>
		/// Direct-child texts in transform order, skinned as 0 title, 1 current time, 2 volume
		/// percentage and 3 total length.
		/// </summary>
		private List<TextMeshProUGUI> panelTextList = new List<TextMeshProUGUI>();

		public UnityEvent onPrev = new UnityEvent();

		/// <summary>
		/// Raised by the NextButton handler and by AllPlayMusic when a track ends under repeat-all.
		/// </summary>
		public UnityEvent onNext = new UnityEvent();

		/// <summary>
		/// Raised by Shuffle when the shuffle toggle turns on; onShuffleReset is raised when it
		/// turns off.
		/// </summary>
		public UnityEvent onShuffle = new UnityEvent();

		public UnityEvent onShuffleReset = new UnityEvent();

		public UnityEvent showDialog = new UnityEvent();

		/// <summary>
		/// The slider is synced before the caption refresh so that UpdateTimeText reads this
		/// frame's position through GetMusicTime.
		/// </summary>
		private void Update()
		{
			MusicPlayAndPuse();
			UpdateTimeText();
		}

		public void Initialize()
		{
		}

		public override void SetupComponent(string imageUIName)
		{
			base.SetupComponent(imageUIName);
			// The component count only sets how many enum names are looked up; each control is
			// found by the child named after the enum value at that index, so list order follows
			// the enum and not the hierarchy.
			MultiToggleButtonController[] componentsInChildren = base.gameObject.GetComponentsInChildren<MultiToggleButtonController>();
			for (int multiIndex = 0; multiIndex < componentsInChildren.Length; multiIndex++)
			{
				multiButtonList.Add(FindChild(base.gameObject, Enum.GetName(typeof(MultiObjectType), multiIndex)).GetComponent<MultiToggleButtonController>());
			}
			// The Count check keeps a repeat call from appending the same direct children twice.
			if (panelButtonList.Count == 0)
			{
				foreach (Transform item in base.transform)
				{
					ButtonController component = item.GetComponent<ButtonController>();
					if (!(component == null))
					{
						panelButtonList.Add(component);
					}
				}
			}
			ToggleButtonController[] componentsInChildren2 = base.gameObject.GetComponentsInChildren<ToggleButtonController>();
			for (int toggleIndex = 0; toggleIndex < componentsInChildren2.Length; toggleIndex++)
			{
				panelToggleList.Add(FindChild(base.gameObject, Enum.GetName(typeof(ToggleObjectType), toggleIndex)).GetComponent<ToggleButtonController>());
			}
			SliderController[] componentsInChildren3 = base.gameObject.GetComponentsInChildren<SliderController>();
			for (int sliderIndex = 0; sliderIndex < componentsInChildren3.Length; sliderIndex++)
			{
				panelSliderList.Add(FindChild(base.gameObject, Enum.GetName(typeof(SliderObjectType), sliderIndex)).GetComponent<SliderController>());
			}
			if (panelTextList.Count == 0)
			{
				foreach (Transform item2 in base.transform)
				{
					TextMeshProUGUI component2 = item2.gameObject.GetComponent<TextMeshProUGUI>();
					if (!(component2 == null))
					{
						panelTextList.Add(component2);
					}
				}
			}
			string[] playbackName = new string[2]
			{
				"gallery_btn_play",
				"gallery_btn_pause"
			};
			// The first two repeat states share a sprite and are told apart by the On reflection
			// sprite set on states 1 and 2 below.
			string[] repeatName = new string[3]
			{
				"gallery_btn_repeat",
				"gallery_btn_repeat",
				"gallery_btn_1repeat"
			};
			DBUtility.GetInstance().UISetupFromDB(multiButtonList[1], "extra/", playbackName);
			DBUtility.GetInstance().UISetupFromDB(multiButtonList[0], "extra/", repeatName);
			multiButtonList[0].SetReflectionSprite(1, UIImageState.On);
			multiButtonList[0].SetReflectionSprite(2, UIImageState.On);
			for (int j = 0; j < playbackName.Length; j++)
			{
				// Copying the loop variable gives each closure its own state index instead of the
				// final loop value.
				int i = j;
				multiButtonList[1].MultiToggleButtons[i].onEnter.AddListener(delegate
				{
					NormalButtonSelect(playbackName[i]);
				});
				multiButtonList[1].MultiToggleButtons[i].onExit.AddListener(delegate
				{
					exitFlag = false;
				});
			}
			for (int k = 0; k < repeatName.Length; k++)
			{
				int i = k;
				multiButtonList[0].MultiToggleButtons[i].onEnter.AddListener(delegate
				{
					NormalButtonSelect(repeatName[i]);
				});
				multiButtonList[0].MultiToggleButtons[i].onExit.AddListener(delegate
				{
					exitFlag = false;
				});
			}
			DBUtility.GetInstance().UISetupFromDB(panelButtonList[0], "extra/", "gallery_btn_rew");
			DBUtility.GetInstance().UISetupFromDB(panelButtonList[1], "extra/", "gallery_btn_stop");
			DBUtility.GetInstance().UISetupFromDB(panelButtonList[2], "extra/", "gallery_btn_ff");
			DBUtility.GetInstance().UISetupFromDB(panelButtonList[3], "extra/", "gallery_btn_volume");
			DBUtility.GetInstance().UISetupFromDB(panelButtonList[4], "extra/", "gallery_btn_volume_mute");
			panelButtonList[0].onEnter.AddListener(delegate
			{
				NormalButtonSelect("gallery_btn_rew");
			});
			panelButtonList[1].onEnter.AddListener(delegate
			{
				NormalButtonSelect("gallery_btn_stop");
			});
			panelButtonList[2].onEnter.AddListener(delegate
			{
				NormalButtonSelect("gallery_btn_ff");
			});
			panelButtonList[3].onEnter.AddListener(delegate
			{
				NormalButtonSelect("gallery_btn_volume");
			});
			panelButtonList[4].onEnter.AddListener(delegate
			{
				NormalButtonSelect("gallery_btn_mute");
			});
			DBUtility.GetInstance().UISetupFromDB(panelToggleList[0], "extra/", "gallery_btn_shuffle");
			panelToggleList[0].onEnter.AddListener(delegate
			{
				NormalButtonSelect("gallery_btn_shuffle");
			});
			DBUtility.GetInstance().UISetupFromDB(panelSliderList[0], "extra/", "gallery_music");
			DBUtility.GetInstance().UISetupFromDB(panelSliderList[1], "extra/", "gallery_volume");
			panelSliderList[0].onEnter.AddListener(delegate
			{
				NormalButtonSelect("gallery_music");
			});
			panelSliderList[1].onEnter.AddListener(delegate
			{
				NormalButtonSelect("gallery_volume");
			});
			DBUtility.GetInstance().UISetupFromDB(panelTextList[0], "gallery_area_musicname");
			DBUtility.GetInstance().UISetupFromDB(panelTextList[1], "gallery_area_musictime");
			DBUtility.GetInstance().UISetupFromDB(panelTextList[2], "gallery_area_musicvolume");
			DBUtility.GetInstance().UISetupFromDB(panelTextList[3], "gallery_area_musicmaxtime");
			AudioManager instance = SingletonMonoBehaviour<AudioManager>.Instance;
			// Numbers the title with the button_index of the BGM row flagged title_call == 1; for
			// example, index 3 gives "03." followed by the current BGM title.
			BgmMode bgmMode = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadBgmMode.ToList().Find((BgmMode x) => x.title_call == 1);
			SetTitleText(string.Format("{0:D2}.", bgmMode.button_index) + SingletonMonoBehaviour<AudioManager>.Instance.BgmTitle());
			for (int l = 0; l < panelToggleList.Count; l++)
			{
				panelToggleList[l].SetIsOn(false);
			}
			bool isMasterVol = UserSaveData.UserConfig.Sound.isMasterVol;
			beforeVolume = UserSaveData.UserConfig.Sound.BgmValue;
			// If master or BGM is off, or the volume is zero, the mute icon replaces the volume
			// icon and the play/pause button's change flag is set. Only the first two cases also
			// stop playback, so zero volume alone keeps the music running.
			if (!isMasterVol || !UserSaveData.UserConfig.Sound.isBgm || (float)beforeVolume == 0f)
			{
				panelButtonList[3].SetActive(false);
				panelButtonList[4].SetActive(true);
				multiButtonList[1].SetIsChange(true);
			}
			if (!isMasterVol || !UserSaveData.UserConfig.Sound.isBgm)
			{
				StopMusic();
			}
			UpdateVolumeText();
		}

		/// <summary>
		/// Hover handler that looks up the control's UI DB row by key and plays that row's cursor
		/// sound effect.
		/// </summary>
		private void NormalButtonSelect(string buttonUigisStr)
		{
			exitFlag = true;
			string uigisname2 = buttonUigisStr;
			DataBaseHolder instance = SingletonMonoBehaviour<DataBaseHolder>.Instance;
			UiDataSourse uigis2 = instance.GetUigis(uigisname2);
			SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis2.uigissndcursorfilename);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
		}

		/// <summary>
		/// Plays the click sound from the same UI DB row, following the pattern of
		/// NormalButtonSelect.
		/// </summary>
		private void ButtonClick(string buttonUigisStr)
		{
			string uigisname2 = buttonUigisStr;
			DataBaseHolder instance = SingletonMonoBehaviour<DataBaseHolder>.Instance;
			UiDataSourse uigis2 = instance.GetUigis(uigisname2);
			SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(uigis2.uigissndclickfileName);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE();
		}

		/// <summary>
		/// Bound to the play state of the play/pause button. With master or BGM muted, it goes
		/// through the mute release path, which ends by calling PlayMusic itself.
		/// </summary>
		public void CanPlayMusic()
		{
			if (!UserSaveData.UserConfig.Sound.isMasterVol || !UserSaveData.UserConfig.Sound.isBgm)
			{
				ShowMuteReleaseDialog();
			}
			else
			{
				PlayMusic();
			}
		}

		/// <summary>
		/// Resumes a paused BGM in place; otherwise it restarts the loop at the configured volume.
		/// Repeat handling is reapplied in either case, which restarts the all-play watcher when
		/// repeat-all is set.
		/// </summary>
		public void PlayMusic()
		{
			if (!UserSaveData.UserConfig.Sound.isMasterVol || !UserSaveData.UserConfig.Sound.isBgm)
			{
				ShowMuteReleaseDialog();
				return;
			}
			finishFlag = false;
			if (currentCoroutine != null)
			{
				StopCoroutine(currentCoroutine);
			}
			if (SingletonMonoBehaviour<AudioManager>.Instance.PauseFlagBGM)
			{
				SingletonMonoBehaviour<AudioManager>.Instance.UnPauseBGM();
			}
			else
			{
				SingletonMonoBehaviour<AudioManager>.Instance.SetConfigVolumeBGM();
				SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM();
			}
			RepeatModeBranch();
			// Switches to the pause icon only if AudioManager already reports that it is playing.
			ChangePlayingMusicIcon(true, false, true);
		}

		/// <summary>
		/// Switches the gallery track. With isImmediate false, only the title changes and the
		/// current audio goes on. This overload does not check the mute settings.
		/// </summary>
		public void PlayMusic(string musicName, string titleName, bool isImmediate = true)
		{
			finishFlag = false;
			if (currentCoroutine != null)
			{
				StopCoroutine(currentCoroutine);
			}
			SetTitleText(titleName);
			if (isImmediate)
			{
				// The icon is switched before the new track starts, so it changes only while
				// AudioManager still reports that it is not playing.
				ChangePlayingMusicIcon(false, false, true);
				SingletonMonoBehaviour<AudioManager>.Instance.MusicGalleryChangeSound(musicName);
				SingletonMonoBehaviour<AudioManager>.Instance.PlayLoopBGM();
				RepeatModeBranch();
			}
		}

		/// <summary>
		/// Stops the all-play watcher first so that the forced stop cannot let AllPlayMusic raise
		/// onNext. It then rewinds the seek slider and shows the play icon.
		/// </summary>
		public void StopMusic()
		{
			if (playAllCoroutine != null)
			{
				StopCoroutine(playAllCoroutine);
				playAllCoroutine = null;
			}
			SingletonMonoBehaviour<AudioManager>.Instance.ForcedStopBGM();
			panelSliderList[0].SliderComponent.value = 0f;
			ChangePlayingMusicIcon(false, true, false);
		}

		/// <summary>
		/// The icon update runs before PauseBGM and applies only while AudioManager's PlayFlag is
		/// true.
		/// </summary>
		public void PauseMusic()
		{
			ChangePlayingMusicIcon(true, true, false);
			SingletonMonoBehaviour<AudioManager>.Instance.PauseBGM();
		}

		/// <summary>
		/// Sets the play (0) and pause (1) states of the play/pause button, but only when PlayFlag
		/// equals isPlayingFlag; otherwise the call does nothing.
		/// </summary>
		public void ChangePlayingMusicIcon(bool isPlayingFlag, bool playActiveFlag, bool pauseActiveFlag)
		{
			MultiToggleButtonController multiToggleButtonController = multiButtonList[1];
			if (SingletonMonoBehaviour<AudioManager>.Instance.PlayFlag == isPlayingFlag)
			{
				multiToggleButtonController.SetActive(0, playActiveFlag);
				multiToggleButtonController.SetActive(1, pauseActiveFlag);
			}
		}

		/// <summary>
		/// Adds listeners without removing earlier ones, so it is meant to run once after
		/// SetupComponent; each further call makes every handler fire one more time.
		/// </summary>
		public void PanelEvent()
		{
			SetEventPanelButton();
			EventMultiRepeat();
			EventMultiPlayback();
			EventVolumeMute();
			EventMusicSlider();
			EventVolumeSlider();
			EventShuffle();
		}

		public void SetEventPanelButton()
		{
			for (int i = 0; i < panelButtonList.Count; i++)
			{
				int num = i;
				// The captured copy of the index keeps each listener bound to its own button. The
				// handler runs on release (onUp).
				panelButtonList[num].onUp.AddListener(delegate
				{
					OnButtonDownEvent(panelButtonList[num]);
				});
			}
		}

		public void OnButtonDownEvent(ButtonController buttonObj)
		{
			// Dispatch is by GameObject name, so renaming a child removes its action; any other
			// name only logs.
			switch (buttonObj.name)
			{
			case "PreviousButton":
				onPrev.Invoke();
				break;
			case "NextButton":
				onNext.Invoke();
				break;
			case "StopButton":
				StopMusic();
				break;
			case "VolumeButton":
				MuteVolumeIconChange();
				break;
			case "MuteButton":
				MuteVolumeIconChange();
				break;
			}
			Debug.Log(buttonObj.name + " onDown!");
		}

		public void EventMultiRepeat()
		{
			MultiToggleButtonController multiToggleButtonController = multiButtonList[0];
			multiToggleButtonController.onValueChanged.AddListener(UpdateRepeatMode);
		}

		/// <summary>
		/// The active index is cast straight to RepeatType, so the order of the repeat button's
		/// states must match that enum.
		/// </summary>
		public void UpdateRepeatMode()
		{
			int activeButtonIndex = multiButtonList[0].GetActiveButtonIndex();
			repeatMode = (RepeatType)activeButtonIndex;
			RepeatModeBranch();
		}

		public void EventMultiPlayback()
		{
			multiButtonList[1].MultiToggleButtons[0].onUp.AddListener(CanPlayMusic);
			multiButtonList[1].MultiToggleButtons[1].onUp.AddListener(PauseMusic);
			// Converts the seek slider once from whole-number mode to a 0..1 fraction, which every
			// later reader treats as position divided by AudioLength.
			if (panelSliderList[0].SliderComponent.wholeNumbers)
			{
				panelSliderList[0].SliderComponent.wholeNumbers = false;
				panelSliderList[0].SetMinMaxValue(0f, 1f);
				panelSliderList[0].SliderComponent.value = 0f;
			}
			ChangePlayingMusicIcon(true, false, true);
		}

		public void EventMusicSlider()
		{
			panelSliderList[0].EventHandler.onDown.AddListener(delegate
			{
				MusicDown();
			});
			panelSliderList[0].EventHandler.onDrag.AddListener(delegate
			{
				MusicDrag();
			});
			panelSliderList[0].EventHandler.onEndDrag.AddListener(MusicEndDrag);
		}

		/// <summary>
		/// With a 200 s clip and the slider at 0.25, GetMusicTime gives 50 and 50/200 writes 0.25
		/// back, so the slider stays where the user put it; with no clip it snaps to 0. The repeat
		/// logic is applied only when no watcher is running.
		/// </summary>
		public void MusicDrag()
		{
			dragFlag = true;
			if (playAllCoroutine == null)
			{
				RepeatModeBranch();
			}
			float value = GetMusicTime() / SingletonMonoBehaviour<AudioManager>.Instance.AudioLength;
			panelSliderList[0].SliderComponent.value = value;
		}

		/// <summary>
		/// The seek is applied only when the drag ends: the slider fraction times AudioLength
		/// becomes AudioNowTime.
		/// </summary>
		public void MusicEndDrag()
		{
			dragFlag = false;
			SingletonMonoBehaviour<AudioManager>.Instance.AudioNowTime = GetMusicTime();
		}

		/// <summary>
		/// A press on the track seeks at once, without waiting for a drag to end, and does nothing
		/// when no clip is loaded.
		/// </summary>
		public void MusicDown()
		{
			if (IsBgmClip())
			{
				if (playAllCoroutine == null)
				{
					RepeatModeBranch();
				}
				float value = GetMusicTime() / SingletonMonoBehaviour<AudioManager>.Instance.AudioLength;
				panelSliderList[0].SliderComponent.value = value;
				SingletonMonoBehaviour<AudioManager>.Instance.AudioNowTime = GetMusicTime();
			}
		}

		public void EventVolumeMute()
		{
		}

		public void MuteVolumeIconChange()
		{
			if (!panelButtonList[4].ButtonComponent.IsActive())
			{
				UserSaveData.UserConfig.Sound.isBgm = false;
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteBGM(true);
				panelButtonList[4].SetActive(true);
				panelButtonList[3].SetActive(false);
			}
			else
			{
				UserSaveData.UserConfig.Sound.isBgm = true;
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteBGM(false);
				panelButtonList[4].SetActive(false);
				panelButtonList[3].SetActive(true);
			}
			UpdateVolumeText();
		}

		/// <summary>
		/// Off zeroes the volume slider, whose change listener saves 0. On restores the saved
		/// volume, or beforeVolume if that is 0; for example, saved 0 and beforeVolume 60 writes 60
		/// back and moves the slider to 60.
		/// </summary>
		public void MuteToggleValueChanged(bool value)
		{
			if (!value)
			{
				panelSliderList[1].SliderComponent.value = 0f;
			}
			else if (value)
			{
				int num = UserSaveData.UserConfig.Sound.BgmValue;
				if (num == 0)
				{
					num = beforeVolume;
					UserSaveData.UserConfig.Sound.BgmValue = num;
				}
				panelSliderList[1].SliderComponent.value = num;
			}
			UpdateVolumeText();
		}

		/// <summary>
		/// The slider is set from the saved volume before the listener is added, so this first
		/// assignment does not run VolumeSliderChange.
		/// </summary>
		public void EventVolumeSlider()
		{
			panelSliderList[1].SliderComponent.value = UserSaveData.UserConfig.Sound.BgmValue;
			panelSliderList[1].SliderComponent.onValueChanged.AddListener(VolumeSliderChange);
			panelSliderList[1].EventHandler.onEndDrag.AddListener(OnVolumeEndDrag);
		}

		/// <summary>
		/// Saves the value truncated to int (59.9 saves as 59) and passes the float to the audio.
		/// Zero shows the mute icon without touching isBgm, while any non-zero value also lifts a
		/// BGM mute.
		/// </summary>
		public void VolumeSliderChange(float value)
		{
			UserSaveData.UserConfig.Sound.BgmValue = (int)value;
			SingletonMonoBehaviour<AudioManager>.Instance.ChangeVolumeBGM(value);
			if ((int)value == 0)
			{
				panelButtonList[4].SetActive(true);
				panelButtonList[3].SetActive(false);
			}
			else
			{
				panelButtonList[4].SetActive(false);
				panelButtonList[3].SetActive(true);
				if (!UserSaveData.UserConfig.Sound.isBgm)
				{
					UserSaveData.UserConfig.Sound.isBgm = true;
					SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteBGM(false);
					panelButtonList[4].SetActive(false);
					panelButtonList[3].SetActive(true);
				}
			}
			UpdateVolumeText();
		}

		/// <summary>
		/// Keeps the last non-zero drag result so that a later unmute can restore it.
		/// </summary>
		public void OnVolumeEndDrag()
		{
			int value = panelSliderList[1].GetValue();
			if (value != 0)
			{
				beforeVolume = value;
			}
		}

		public void EventShuffle()
		{
			panelToggleList[0].ToggleComponent.onValueChanged.AddListener(Shuffle);
		}

		public void Shuffle(bool value)
		{
			if (value)
			{
				onShuffle.Invoke();
			}
			else
			{
				onShuffleReset.Invoke();
			}
		}

		/// <summary>
		/// Mirrors playback into the seek slider each frame unless a drag is in progress; for
		/// example, 30 s into a 120 s clip writes 0.25. A fraction of exactly zero clears bgmFlag,
		/// which lets AllPlayMusic advance, and under repeat None it shows the play icon.
		/// </summary>
		public void MusicPlayAndPuse()
		{
			if (!dragFlag)
			{
				bgmFlag = true;
				if (!finishFlag)
				{
					float value = SingletonMonoBehaviour<AudioManager>.Instance.AudioNowTime / SingletonMonoBehaviour<AudioManager>.Instance.AudioLength;
					panelSliderList[0].SliderComponent.value = value;
					if (value == 0f)
					{
						bgmFlag = false;
						if (repeatMode == RepeatType.None)
						{
							ChangePlayingMusicIcon(false, true, false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the slider rather than the audio, so during a drag it returns the position being
		/// chosen; it returns 0 when neither a loop clip nor an intro clip is loaded.
		/// </summary>
		public float GetMusicTime()
		{
			float value = panelSliderList[0].SliderComponent.value;
			if (!IsBgmClip())
			{
				return 0f;
			}
			float audioLength = SingletonMonoBehaviour<AudioManager>.Instance.AudioLength;
			return audioLength * value;
		}

		public float GetMusicMaxTime()
		{
			if (!IsBgmClip())
			{
				return 0f;
			}
			float audioLength = SingletonMonoBehaviour<AudioManager>.Instance.AudioLength;
			return audioLength;
		}

		public void SetTitleText(string titleName)
		{
			panelTextList[0].text = titleName;
		}

		public void UpdateTimeText()
		{
			if (finishFlag)
			{
				panelTextList[1].text = $"{GetCurrentMusicTimeCaption()}/{GetCurrentMusicTimeCaption()}";
				return;
			}
			string currentPlayingTimeCaption = GetCurrentPlayingTimeCaption();
			panelTextList[1].text = $"{currentPlayingTimeCaption}";
			string currentMusicTimeCaption = GetCurrentMusicTimeCaption();
			panelTextList[3].text = $"{currentMusicTimeCaption}";
		}

		public string GetCurrentPlayingTimeCaption()
		{
			// Formats minutes:seconds with the seconds padded; for example, 125.7 s gives 125.7/60
			// → 2 and 125.7%60 → 5, so "2:05".
			return $"{(int)(GetMusicTime() / 60f)}:{(int)(GetMusicTime() % 60f):00}";
		}

		public string GetCurrentMusicTimeCaption()
		{
			return $"{(int)GetMusicMaxTime() / 60}:{(int)GetMusicMaxTime() % 60:00}";
		}

		/// <summary>
		/// Shows 0% whenever the mute button is active; otherwise it shows the saved volume,
		/// falling back to beforeVolume when that is 0 (saved 0 and beforeVolume 40 show "40%").
		/// </summary>
		public void UpdateVolumeText()
		{
			if (panelButtonList[4].ButtonComponent.IsActive())
			{
				panelTextList[2].text = "0%";
				return;
			}
			int num = UserSaveData.UserConfig.Sound.BgmValue;
			if (num == 0)
			{
				num = beforeVolume;
			}
			panelTextList[2].text = $"{num.ToString()}%";
		}

		/// <summary>
		/// Stops the previous watcher first, so repeated calls from play, seek and mode changes
		/// leave at most one running. None and All both turn looping off; All differs only by
		/// starting the watcher.
		/// </summary>
		public void RepeatModeBranch()
		{
			if (playAllCoroutine != null)
			{
				StopCoroutine(playAllCoroutine);
				playAllCoroutine = null;
			}
			switch (repeatMode)
			{
			case RepeatType.None:
				SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = false;
				break;
			case RepeatType.All:
				playAllCoroutine = StartCoroutine(AllPlayMusic());
				SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = false;
				break;
			case RepeatType.Single:
				SingletonMonoBehaviour<AudioManager>.Instance.LoopFlag = true;
				break;
			}
		}

		/// <summary>
		/// Waits until neither the intro part nor the loop part reports playing, then shows the
		/// play icon. While bgmFlag is still set it waits again; otherwise it raises onNext once
		/// and ends.
		/// </summary>
		public IEnumerator AllPlayMusic()
		{
			while (true)
			{
				yield return new WaitUntil(() => !SingletonMonoBehaviour<AudioManager>.Instance.IntroIsPlayingBGM && !SingletonMonoBehaviour<AudioManager>.Instance.LoopIsPlayingBGM);
				ChangePlayingMusicIcon(false, true, false);
				if (!bgmFlag)
				{
					onNext.Invoke();
					break;
				}
			}
			yield return null;
		}

		public void PanelObjectDebugLog()
		{
			Debug.Log(panelSliderList[0].name);
			Debug.Log(panelButtonList[1].name);
			Debug.Log(panelTextList[1].name);
		}

		public void MuteRelease()
		{
			Debug.Log("ミュート状態を解除しますか？");
		}

		public void SetFinishCoroutine()
		{
		}

		public void StopFinishCoroutine()
		{
		}

		/// <summary>
		/// With dialogs enabled, the release waits for the dialog's Yes button; otherwise it
		/// happens at once.
		/// </summary>
		public void ShowMuteReleaseDialog()
		{
			if (UserSaveData.UserConfig.System.isShowDialog)
			{
				GameManager.Instance.DialogManager.Create("MusicPlay_Click", null);
				GameManager.Instance.DialogManager.SetYesButtonEvent(delegate
				{
					MuteReleaseCoroutine();
				});
			}
			else
			{
				MuteReleaseCoroutine();
			}
		}

		/// <summary>
		/// Turns both master and BGM on, swaps to the volume icon and reapplies the saved volume
		/// before calling PlayMusic, whose mute check then passes.
		/// </summary>
		private void MuteReleaseCoroutine()
		{
			multiButtonList[1].SetIsChange(false);
			multiButtonList[1].ChangeToggleButton();
			panelButtonList[3].gameObject.SetActive(true);
			panelButtonList[4].gameObject.SetActive(false);
			UserSaveData.UserConfig.Sound.isBgm = true;
			UserSaveData.UserConfig.Sound.isMasterVol = true;
			SingletonMonoBehaviour<AudioManager>.Instance.ChangeMuteBGM(false);
			SingletonMonoBehaviour<AudioManager>.Instance.ChangeVolumeBGM(UserSaveData.UserConfig.Sound.BgmValue);
			PlayMusic();
		}

		/// <summary>
		/// True when either the loop clip or the intro clip is set.
		/// </summary>
		public bool IsBgmClip()
		{
			if (SingletonMonoBehaviour<AudioManager>.Instance.LoopClip == null && SingletonMonoBehaviour<AudioManager>.Instance.IntroClip == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// These values serve as both child names and list indices in SetupComponent.
		/// </summary>
		private enum MultiObjectType
		{
			RepeatMultiToggleObject = 0,
			PlayBackMultiToggleObject = 1
		}

		private enum SliderObjectType
		{
			MusicSliderObject = 0,
			VolumeSliderObject = 1
		}

		private enum ToggleObjectType
		{
			ShuffleToggle = 0
		}
	}
}
