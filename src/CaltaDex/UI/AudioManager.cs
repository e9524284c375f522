/*
 * Single front for all game audio. Init loads the shared mixer and creates one child controller
 * each for BGM, SE, voice, system SE, ambient SE and intro-loop BGM. The other methods forward to
 * those controllers. Most volume, mute, play and stop calls first check the target controller's
 * no-data flag and return silently while it is set. Setup methods and some others forward without
 * that check. Init has to run before anything else, because every controller field starts out
 * null. The getter region at the end exposes controller state such as play, pause, volume and fade
 * settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

using CaltaDex.System;
using CaltaDex;

using CALROVAN.Introloop;


namespace CaltaDex.UI
{
    // オーディオマネージャ
    public class AudioManager : SingletonMonoBehaviour<AudioManager>
    {
        /// <summary>
        /// Each controller sits on its own child GameObject created in Init, and all of these
        /// fields are null until then.
        /// </summary>
        AudioController controller;
        SoundEffectController seController;
        SystemSeController sysSeController;
        AmbientSeController ambSeController;
        VoiceController voiceController;
        IntroloopController introloopController;
        /// <summary>
        /// Shared mixer. Each controller is routed to a group found in it by name.
        /// </summary>
        public AudioMixer audioMixer;


        /// <summary>
        /// 全てのオーディオを初期化。
        /// </summary>
        public void Init()
        {
            // Loaded by path from a Resources folder. If the asset is missing, Resources.Load
            // returns null and the next line throws.
            audioMixer = Resources.Load<AudioMixer>("Audio/Mixer/AudioMixer");
            // Unscaled time keeps mixer transitions running even when Time.timeScale is set to 0.
            audioMixer.updateMode = AudioMixerUpdateMode.UnscaledTime;

            //BGMの初期化
            if (controller == null)
            {
		        // Each block runs only while its field is null, so calling Init again reloads the
		        // mixer but keeps the existing controllers.
		        controller = new GameObject("AudioController").AddComponent<AudioController>();
                controller.transform.SetParent(gameObject.transform);
		        // The string names the mixer group that the controller's source is routed to.
		        controller.Init(audioMixer,"BGM");
            }
            //SEの初期化
            if (seController == null)
            {
                seController = new GameObject("SoundEffectController").AddComponent<SoundEffectController>();
                seController.transform.SetParent(gameObject.transform);
                seController.Init(audioMixer,"SoundEffect");
                seController.SetSoundEffectController();
            }
            //Voiceの初期化
            if(voiceController == null)
            {
                voiceController = new GameObject("VoiceController").AddComponent<VoiceController>();
                voiceController.transform.SetParent(gameObject.transform);
                voiceController.Init(audioMixer, "Voice");
                voiceController.SetVoiceController();
            }
            //システムSEの初期化
            if (sysSeController == null)
            {
                sysSeController = new GameObject("SystemSeController").AddComponent<SystemSeController>();
                sysSeController.transform.SetParent(gameObject.transform);
                sysSeController.Init(audioMixer,"SystemSE");
                sysSeController.SetSysteSeController();
            }
            //アンビエントSEの初期化
            if(ambSeController == null)
            {
                ambSeController = new GameObject("AmbientSeController").AddComponent<AmbientSeController>();
                ambSeController.transform.SetParent(gameObject.transform);
                // The ambient controller gets only the mixer routing here. Its clip comes later
                // from one of its setup methods.
                ambSeController.Init(audioMixer, "AmbientSE");
            }
            //イントロループBGMの初期化
            if(introloopController == null)
            {
                // The intro-loop controller gets no Init call and no mixer group here. Its BGM is
                // chosen later through SetIntroloopTitileBGM.
                introloopController = new GameObject("IntroloopController").AddComponent<IntroloopController>();
                introloopController.transform.SetParent(gameObject.transform);
            }

            // Keeps this object and its child controllers across scene loads. Unity applies this
            // only when the object is at the scene root.
            DontDestroyOnLoad(gameObject);
        }

        #region audioManager一括

        /// <summary>
        /// With flag true, BGM stops through the forced path. With flag false, it goes through
        /// StopBGM with the stored fade time. SE is then reset through RefreshList, channel 0 of
        /// system SE and voice is stopped, and the channel-free voice is stopped. Ambient SE and
        /// intro-loop BGM are not touched.
        /// </summary>
        public void AllStopSound(bool flag = false)
        {
            if(flag == true)
            {
                ForcedStopBGM();
            }
            else
            {
                StopBGM();
            }

            RefleshSE();
            StopSysSE();
            StopVoice();
            StopVoice_NonChannel();
        }

        /// <summary>
        /// Same sequence as AllStopSound, but BGM is left playing.
        /// </summary>
        public void StopAllSESound()
        {
            RefleshSE();
            StopSysSE();
            StopVoice();
            StopVoice_NonChannel();
        }

        #endregion audioManager一括

        #region 共通

        public void TitleSetUp()
        {
            // Title and gallery setups forward to the BGM controller with no no-data check, so
            // they can run after a failed load.
            controller.TitleSoundSetUp();
        }

        public void MusicGallerySetUp()
        {
            controller.MusicGallerySoundSetUp();
        }

        public void MusicGalleryChangeSound(string nextName)
        {
            controller.MusicGalleryChangeSound(nextName);
        }

        public void AdventureSetUp(string _soundName,int _fadeTime,float _volumeValue, int _loopStartTime, bool _isLoop)
        {
            // All arguments pass through unchanged. This only prepares the BGM; playback needs a
            // separate PlayBGM or PlayLoopBGM call.
            controller.AdventureSoundSetUp(_soundName, _fadeTime, _volumeValue, _loopStartTime, _isLoop);
        }

        #endregion 共通

        #region BGM制御(AudioController)

        //本編に使用するBgmDataの設定
        public void SetBgmData_ForGame(string _bgmData, bool flag = false)
        {
            // Not gated by NonBGMDataFlag, so a new BGM can be set even while the previous one is
            // marked as missing.
            controller.SetBGMData(_bgmData,flag);
        }

        //BGMの再生中の音量を変更
        public void ChangeVolumeBGM(float changeVolume)
        {
            // While the BGM controller reports no data, this and the other BGM control calls below
            // return without doing anything.
            if (controller.NonBGMDataFlag == true)
            {
                return;
            }
            controller.ChangeVolumeBGM(changeVolume);
        }

        //BGMの再生中の音量をフェードさせて変更
        public void ChangeFadeVolumeBGM(int fadeTime, float changeVolume)
        {
            if (controller.NonBGMDataFlag == true)
            {
                return;
            }
            // The fade time and target volume are handed on together. A zero fade time is passed
            // as is, not replaced by the stored FadeTime.
            controller.ChangeFadeVolumeBGM(fadeTime, changeVolume);
        }

        //コンフィグ初期設定
        public void SetConfigVolumeBGM()
        {
            // Forwards without checking NonBGMDataFlag, unlike the volume and mute calls around
            // it.
            controller.SetConfigVolume();
        }

        //BGMのミュートの設定を変更
        public void ChangeMuteBGM(bool muteFlag)
        {
            if (controller.NonBGMDataFlag == true)
            {
                return;
            }
            controller.ChangeMuteBGM(muteFlag);
        }

        //BGMの再生
        public void PlayBGM()
        {
            if (controller.NonBGMDataFlag == true)
            {
                return;
            }
            // false selects the non-game path. PlayLoopBGM_ForGame passes true to the same kind of
            // call.
            controller.PlayBGM(false);
        }

        public void PauseBGM()
        {
            if (controller.NonBGMDataFlag == true)
            {
                return;
            }
            controller.PauseBGM();
        }

        public void UnPauseBGM()
        {
            if (controller.NonBGMDataFlag == true)
            {
                return;
            }
            controller.UnPauseBGM();
        }

        //BGMのストップ
        public void StopBGM(int fadeTime = 0)
        {
            if (controller.NonBGMDataFlag == true)
            {
                return;
            }

            // A value of 0 keeps the controller's current FadeTime. Any other value overwrites it
            // and stays for later stops. For example, StopBGM(300) followed by StopBGM() fades
            // both times with 300.
            if(fadeTime != 0)
            {
                controller.FadeTime = fadeTime;
            }

            controller.StopBGM(false);
        }

        //BGM強制停止
        public void ForcedStopBGM()
        {
            if (controller.NonBGMDataFlag == true)
            {
                return;
            }

            // Passes true to the same StopBGM that StopBGM passes false to. The fade time is not
            // changed here.
            controller.StopBGM(true);
        }

        //ループBGMの再生
        public void PlayLoopBGM()
        {
            if (controller.NonBGMDataFlag == true)
            {
                return;
            }
            controller.PlayLoopBGM(false);
        }

        public void PlayLoopBGM_ForGame()
        {
            if (controller.NonBGMDataFlag == true)
            {
                return;
            }

            // While the BGM controller marks a change in progress, the in-game loop request is
            // dropped, not queued.
            if(controller.changeBGMFlag == true)
            {
                return;
            }

            controller.PlayLoopBGM(true);
        }

        public string BgmTitle()
        {
            // Read directly from the controller, with no no-data check.
            return controller.bgmTitleName;
        }

        #endregion BGM制御(AudioController)

        #region SE制御(SoundEffectController)

        // チャンネル番号を指定し、再生するファイルのパスとファイル名を指定してseを流す
        public void SeSetUp (int selectChannel,string regFile)
	    {
            // SE setups are not gated by NonSEDataFlag, so a new file can be set even after a
            // failed one.
            seController.SetUp(selectChannel, regFile);
        }
        // 再生するファイルのパスとファイル名を指定してseを流す
        public void TestSeSetUp (string regFile)
		{
		    seController.TestSeSetUp(regFile);
	    }

        //SEのリクエストに入っているファイルの代入
	    public void AdventureSeSetUp(int selectChannel,string voiceName ,int volumeValue, int fadeTime ,
            int startTime , int loopFlag)
	    {
            // voiceName is the SE file name. loopFlag is passed on as an int.
            seController.AdventureSeSetUp(selectChannel, voiceName, volumeValue, fadeTime, startTime, loopFlag);
        }

        public void SeSetUp_ForGame(string regFile,int channel = 0)
        {
            // The channel defaults to 0, the same default the play and stop calls below use.
            seController.SeSetUp_ForGame(regFile,channel);
        }

        public void ChangeVolumeSE(float changeVolume, int channel = 0)
        {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            // Both overloads are skipped while NonSEDataFlag is set. This one passes the channel
            // second, and the other passes it first together with a fade time.
            seController.ChangeVolumeSe(changeVolume, channel);
        }

        public void ChangeVolumeSE(int channel, float changeVolume, int fadeTime)
        {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            seController.ChangeVolumeSe(channel, changeVolume, fadeTime);
        }

        public void ChangeMuteSE(bool muteFlag)
        {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            seController.ChangeMuteSe(muteFlag);
        }

        // チャンネル番号を指定し、チャンネルに格納されたseを再生する
        public void PlaySE(int channel = 0, bool removeFlag = true)
	    {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            // removeFlag is passed on unchanged and defaults to true.
            seController.PlaySE(channel, removeFlag);
	    }

        // チャンネル番号を指定し、チャンネルに格納されたseをループさせて再生する
        public void PlayLoopSE(int channel = 0, bool removeFlag = true)
	    {
            // Unlike PlaySE, this call and StopSE, PauseAllSE, UnPauseAllSE and RemoveAdvSEClip
            // forward without checking NonSEDataFlag.
            seController.PlayLoopSE(channel, removeFlag);
	    }

        // チャンネル番号を指定し、チャンネルに格納されたseを停止する
        public void StopSE(int channel = 0 ,int fadeTime = 0, bool removeFlag = true)
	    {
            seController.StopSE(channel,fadeTime,removeFlag);
	    }

        public void PauseAllSE()
        {
            seController.PauseAllSE();
        }

        public void UnPauseAllSE()
        {
            seController.UnPauseAllSE();
        }

        public void RefleshSE()
	    {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            // Also the SE step of AllStopSound and StopAllSESound, so those calls skip SE while
            // the flag is set.
            seController.RefreshList();
	    }

        public void SetMixerSE(string mixerName)
        {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            // The SE controller receives the mixer and the group name and does the lookup itself.
            seController.SetMixerGroup(audioMixer, mixerName);
        }

        public void SetMixerSE(AudioSource audioSource, string mixerName)
        {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            seController.SetMixerGroup(audioSource, audioMixer, mixerName);
        }

        public void SetMixerAllSE(string mixerName)
        {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            seController.SetAllChannelMixerGroup(audioMixer, mixerName);
        }

        public void SetNormalizeMixerSE(AudioSource audioSource, float volume)
        {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            //セットしているMixerのボリュームを設定
            AudioMixerGroup[] mixerGroup = audioMixer.FindMatchingGroups("Normalize");
            // Uses the first group matching Normalize. The mixer must contain one, or indexing [0]
            // throws.
            seController.SetMixerVolume(audioSource, volume, mixerGroup[0], "Normalize");
        }

        // SEクリップ削除
        public void RemoveAdvSEClip()
        {
            seController.RemoveAdvClip();
        }
        #endregion SE制御(SoundEffectController)

        #region システムSE制御(SystemSeController)
        //システムのSEのファイル名を記憶させて、再生できる用意をさせる
        public void TestSysSeSetUp(string regFile, int channel = 0)
	    {
            // System SE setups forward unchecked. The play, stop and volume calls that follow
            // check NonSysSeDataFlag.
            sysSeController.TestSystemSeSetUp(regFile, channel);
	    }

        //SEのリクエストに入っているファイルの代入
	    public void AdventureSysSeSetUp(int playChannel, string soundName, int repeatFlag, int volumeValue, int fadeTime, int startTime)
	    {
            sysSeController.AdventureSysSeSetUp(playChannel, soundName, repeatFlag, volumeValue, fadeTime, startTime);
	    }


        public void SysSeSetUp_ForGame(string _soundName, int channel = 0)
        {
            sysSeController.SysSeSetUp_ForGame(_soundName, channel);
        }

        //システムのSEの再生中の音量を変更
        public void ChangeVolumeSysSE(float changeVolume, int channel = 0)
        {
            if (sysSeController.NonSysSeDataFlag == true)
            {
                return;
            }
            // The arguments are swapped into the controller's (channel, volume) order.
            sysSeController.ChangeVolumeSysSE(channel, changeVolume);
        }

        //システムのSEのミュートの設定を変更
        public void ChangeMuteSysSE(bool muteFlag)
        {
            if (sysSeController.NonSysSeDataFlag == true)
            {
                return;
            }
            sysSeController.ChangeMuteSysSE(muteFlag);
        }

        //システムのSEの再生
	    public void PlaySysSE(int channel = 0)
	    {
            if (sysSeController.NonSysSeDataFlag == true)
            {
                return;
            }
            sysSeController.PlaySysSE(channel);
	    }

        //システムのSEのループ再生
	    public void PlayLoopSysSE(int channel = 0)
	    {
            if (sysSeController.NonSysSeDataFlag == true)
            {
                return;
            }
            sysSeController.PlayLoopSysSE(channel);
	    }

        //システムのSEの停止
        public void StopSysSE(int channel = 0)
	    {
            if (sysSeController.NonSysSeDataFlag == true)
            {
                return;
            }
            // Stops only the given channel, 0 by default. StopAllSysSe stops every channel.
            sysSeController.StopSysSE(channel);
	    }

        //システムのSEを全て止める
        public void StopAllSysSe()
        {
            if (sysSeController.NonSysSeDataFlag == true)
            {
                return;
            }
            sysSeController.StopAtOnceAllSysSe();
        }

        public void RefleshSysSe()
	    {
            if (sysSeController.NonSysSeDataFlag == true)
            {
                return;
            }
            sysSeController.RefreshList();
	    }

        public void SetMixerSysSE(string mixerName)
        {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            // The first group matching mixerName is handed to the system SE controller. If no
            // group matches, indexing [0] throws.
            AudioMixerGroup[] mixerGroup = audioMixer.FindMatchingGroups(mixerName);
            sysSeController.SetMixerGroup(mixerGroup[0]);
        }

        public void SetMixerAllSysSE(string mixerName)
        {
            if (seController.NonSEDataFlag == true)
            {
                return;
            }
            AudioMixerGroup[] mixerGroup = audioMixer.FindMatchingGroups(mixerName);
            // Same lookup as SetMixerSysSE, applied to every system SE channel.
            sysSeController.SetAllChannelMixerGroup(mixerGroup[0]);
        }
        #endregion システムSE制御(SystemSeController)

        #region アンビエントSE制御(AmbientSeController)
        //環境音のSEのファイル名を記憶させて、再生できる用意をさせる
        public void TestAmbientSeSetUp(string regFile)
	    {
            // Ambient setups forward unchecked. A failed file check inside them sets
            // NonAMBDataFlag, which gates the calls below.
            ambSeController.TestAmbientSeSetUp(regFile);
	    }

        //SEのリクエストに入っているファイルの代入
        public void AdventureAmbSeSetUp(string soundName, int volumeValue,
           int fadeTime, int startTime){
            
            ambSeController.AdventureAmbSeSetUp(soundName, volumeValue, fadeTime, startTime);
	    }

        public void AmbSeSetUp_ForGame(string soundName)
        {
            // The in-game setup takes its volume from the database entry through SetAmbData, not
            // from the caller.
            ambSeController.SetAmbData(soundName);
        }

        //環境音のSEの再生中の音量を変更
        public void ChangeVolumeAmbSE(float changeVolume)
        {
            if (ambSeController.NonAMBDataFlag == true)
            {
                return;
            }
            // The controller applies this raw percent without the master or ambient settings.
            ambSeController.ChangeVolumeAmbSE(changeVolume);
        }

        //環境音のSEのミュートの設定を変更
        public void ChangeMuteAmbSE(bool muteFlag)
        {
            if (ambSeController.NonAMBDataFlag == true)
            {
                return;
            }
            ambSeController.ChangeMuteAmbSE(muteFlag);
        }

        //環境音のSEの再生
	    public void PlayAmbSE()
	    {
            if (ambSeController.NonAMBDataFlag == true)
            {
                return;
            }
            // Starts playback with a fade-in, and the clip is released once the sound stops.
            ambSeController.PlayAmbientSE();
	    }

        //環境音のSEの停止
        public void StopAmbSE()
	    {
            if (ambSeController.NonAMBDataFlag == true)
            {
                return;
            }
            // Fades out and then releases the clip.
            ambSeController.StopAmbientSE();
	    }

        public void SetMixerGroupAmbSE(string mixerName)
        {
            AudioMixerGroup[] mixerGroup = audioMixer.FindMatchingGroups(mixerName);
            // Not gated by the ambient no-data flag. The first matching group is used, and the
            // call throws if none matches.
            ambSeController.SetMixerGroup(mixerGroup[0]);
        }

        #endregion アンビエントSE制御(AmbientSeController)


        #region Voice制御(VoiceController)

        public void TestVoiceSetUp(int voiceGroupValue)
        {
            // Voice setups forward without checking NonVoiceDataFlag.
            voiceController.TestSetUp(voiceGroupValue);
        }

        //ボイスの再生(ADV中)
        public void VoiceSetUp(int selectChannel, string voiceName,
            int volumeValue, int fadeTime , int startTime)
        {
            voiceController.AdventureSetUp(selectChannel, voiceName, volumeValue, fadeTime, startTime);
        }

        public void VoiceSetUp_NonChannel(string _charaVoiceName)
        {
            // The _NonChannel methods use the voice controller's channel-free calls: SetVoiceData,
            // PlayVoice() and StopVoice().
            voiceController.SetVoiceData(_charaVoiceName);
        }

        public void ChangeVolumeAdvVoice_NonChannel()
        {
            if (voiceController.NonVoiceDataFlag == true)
            {
                return;
            }
            voiceController.ChangeVolumeAdvVoice();
        }

        //ボイスの再生中の音量を変更
        public void ChangeVolumeVoice(float changeVolume,int channel = 0)
        {
            if (voiceController.NonVoiceDataFlag == true)
            {
                return;
            }
            // The arguments are swapped into the controller's (channel, volume) order.
            voiceController.ChangeVolumeVoice(channel, changeVolume);
        }

        //ボイスのミュートの設定を変更
        public void ChangeMuteVoice(bool muteFlag)
        {
            if (voiceController.NonVoiceDataFlag == true)
            {
                return;
            }
            voiceController.ChangeMuteVoice(muteFlag);
        }

        public void PlayVoice_NonChannel()
        {
            if (voiceController.NonVoiceDataFlag == true)
            {
                return;
            }
            voiceController.PlayVoice();
        }

        //ボイスの再生
        public void PlayVoice(int channel = 0)
        {
            if (voiceController.NonVoiceDataFlag == true)
            {
                return;
            }
            voiceController.PlayVoice(channel);
        }

        public void StopVoice_NonChannel()
        {
            if (voiceController.NonVoiceDataFlag == true)
            {
                return;
            }
            voiceController.StopVoice();
        }

        //ボイスの停止
        public void StopVoice(int channel = 0)
        {
            if (voiceController.NonVoiceDataFlag == true)
            {
                return;
            }
            voiceController.StopVoice(channel);
        }

        public bool ScriptVoiceMuteCheck(string _charaVoiceName)
        {
            // Not gated, unlike the other voice calls. It returns the voice controller's answer
            // for this name.
            return voiceController.ScriptVoiceMuteCheck(_charaVoiceName);
        }

        public void SetMixerVoice(string mixerName)
        {
            if (voiceController.NonVoiceDataFlag == true)
            {
                return;
            }
            voiceController.SetMixerGroup(audioMixer, mixerName);
        }

        public void SetMixerAllVoice(string mixerName)
        {
            if (voiceController.NonVoiceDataFlag == true)
            {
                return;
            }
            voiceController.SetAllChannelMixerGroup(audioMixer, mixerName);
        }

        #endregion Voice制御(VoiceController)


        #region イントロループBGM

        public void SetIntroloopTitileBGM()
        {
            // Selects and configures the title BGM on the intro-loop controller. IntroloopPlay
            // then starts it.
            introloopController.SetTitleBGM();
        }

        public void IntroloopPlay()
        {
            // Plays whichever IntroloopAudio the intro-loop controller selected last.
            introloopController.IntroloopPlay();
        }
        #endregion イントロループBGM

        #region Getter

        #region BGMController
        /// <summary>
        /// The getters and setters below read or write controller state directly, without any
        /// no-data check.
        /// </summary>
        public bool LoopFlag
        {
            get
            {
                return controller.LoopFlag;
            }
            set
            {
                controller.LoopFlag = value;
            }
        }

        public bool PlayFlag
        {
            get
            {
                return controller.PlayFlag;
            }
        }

        public bool EndFlag
        {
            get
            {
                return controller.endFlag;
            }
        }

        public bool ChangeTitleBGMFlag
        {
            get
            {
                return controller.changeTitleBGMFlag;
            }
            set
            {
                controller.changeTitleBGMFlag = value;
            }
        }

        public float IntroVolume
        {
            get
            {
                return controller.IntroVolume;
            }
        }

        public float LoopVolume
        {
            get
            {
                return controller.LoopVolume;
            }
        }

        public float VolumeValue
        {
            get
            {
                return controller.VolumeValue;
            }
        }

        public float BeforeVolume
        {
            get
            {
                return controller.beforeVolume;
            }
        }

        /// <summary>
        /// This is the same value StopBGM overwrites when it is given a non-zero fade time.
        /// </summary>
        public int FadeTimeBGM
        {
            get
            {
                return controller.FadeTime;
            }
            set
            {
                controller.FadeTime = value;
            }
        }

        public bool PauseFlagBGM
        {
            get
            {
                return controller.PauseFlag;
            }
        }

        /// <summary>
        /// True when either the intro part or the loop part of the BGM is paused. PauseFlagBGM
        /// reads the controller's own PauseFlag instead.
        /// </summary>
        public bool PauseFlag
        {
            get
            {
                if (controller.introPauseFlag == true || controller.loopPauseFlag == true)
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// The setter writes straight to the controller's AudiNowTime.
        /// </summary>
        public float AudioNowTime
        {
            get
            {
                return controller.AudiNowTime;
            }
            set
            {
                controller.AudiNowTime = value;
            }
        }

        public float AudioLength
        {
            get
            {
                return controller.AudioLength;
            }
        }

        public AudioClip IntroClip
        {
            get
            {
                return controller.IntroClip;
            }
        }

        public AudioClip LoopClip
        {
            get
            {
                return controller.LoopClip;
            }
        }

        public bool IntroIsPlayingBGM
        {
            get
            {
                return controller.IntroIsPlaying;
            }
        }

        public bool LoopIsPlayingBGM
        {
            get
            {
                return controller.LoopIsPlaying;
            }
        }

    #endregion BGMController

        #region SE

        /// <summary>
        /// Takes a channel, while SysSEPlayFlag reads a single flag from the system SE controller.
        /// </summary>
        public bool SePlayFlag(int channel = 0)
        {
            return seController.PlaySeFlag(channel);
        }

        public float BeforeSEVolume
        {
            get
            {
                return seController.beforeVolume;
            }
        }

        public int FadeTimeSE
        {
            get
            {
                return seController.FadeTime;
            }
            set
            {
                seController.FadeTime = value;
            }
        }

        /// <summary>
        /// Returns the SE controller's source for a channel. It can be passed back into SetMixerSE
        /// or SetNormalizeMixerSE.
        /// </summary>
        public AudioSource GetAudioSourceSE(int channel)
        {
            return seController.GetAudioSource(channel);
        }

        #endregion SE

        #region Sys_SE

        public float BeforeSysSEVolume
        {
            get
            {
                return sysSeController.beforeVolume;
            }
        }

        public bool SysSEPlayFlag
        {
            get
            {
                return sysSeController.PlayFlag;
            }
        }

        public bool SysSeChannelPlayFlag(int channel = 0)
        {
            return sysSeController.ChannelPlayFlag(channel);
        }
        #endregion Sys_SE

        #region Amb_SE
        /// <summary>
        /// The ambient controller's GameObject name, which SetAmbData renames to the sound name.
        /// </summary>
        public string SoundNameAmbSE
        {
            get
            {
                return ambSeController.SoundName;
            }
        }

        /// <summary>
        /// Volume value saved the last time the ambient SE was muted through ChangeMuteAmbSE.
        /// </summary>
        public float BeforeAmbSEVolume
        {
            get
            {
                return ambSeController.beforeVolume;
            }
        }

        /// <summary>
        /// SetAmbData reads this fade time, so set it before AmbSeSetUp_ForGame.
        /// </summary>
        public int FadeTimeAmbSE
        {
            get
            {
                return ambSeController.FadeTime;
            }
            set
            {
                ambSeController.FadeTime = value;
            }
        }

        public bool AmbSePlayFlag
        {
            get
            {
                return ambSeController.PlayAmbSeFlag;
            }
        }

        #endregion Amb_SE

        #region Voice

        public float BeforeVoiceVolume
        {
            get
            {
                return voiceController.beforeVolume;
            }
        }

        public bool PlayVoiceFlag
        {
            get
            {
                return voiceController.PlayFlag;
            }
        }

        public bool PlayNonChannelVoiceFlag
        {
            get
            {
                return voiceController.PlayFlag_NonChannel;
            }
        }

        public string VoiceMixerName
        {
            get
            {
                return voiceController.mixerName;
            }
        }

        public AudioSource GetAudioSourceVoice(int channel)
        {
            return voiceController.GetAudioSource(channel);
        }
        #endregion Voice


        #region イントロループ

        /// <summary>
        /// Reads or writes nonLooping on the currently selected IntroloopAudio, so a selection is
        /// needed first.
        /// </summary>
        public bool IntroloopNonLoopFlag
        {
            get
            {
                return introloopController.ChangeNonLoop;
            }
            set
            {
                introloopController.ChangeNonLoop = value;
            }
        }

        /// <summary>
        /// A plain flag stored on the intro-loop controller; nothing in that controller acts on it.
        /// </summary>
        public bool ChangeIntroloopBGMFlag
        {
            get
            {
                return introloopController.ChangeBGMFlag;
            }
            set
            {
                introloopController.ChangeBGMFlag = value;
            }
        }

        #endregion イントロループ

        #endregion Getter
    }
}
