/*
 * Plays character voices through two paths: a single primary soundSource used by SetVoiceData and
 * PlayVoice(), and a pool of 8 channel sources used by the setup methods and PlayVoice(int). Both
 * paths find the speaker by looking for a character identity string inside the voice name. That
 * match gives a per-character settings index and a root folder, and the final volume is the
 * character volume × master × voice volume, or 0 when a mute check fails. After playback, a
 * coroutine held in removeCoroutine releases the clip's key in SoundResourceManager, and the stop
 * methods cancel that coroutine. Init must come before SetVoiceController so that the channels
 * share the mixer group.
 */
using System.Collections;
using CaltaDex.System;
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;
using UserSaveData = CaltaDex.System.UserSaveData;

namespace CaltaDex.UI
{
    public class VoiceController : BaseSoundPlayer
    {
        /// <summary>
        /// Channelリスト
        /// </summary>
        List<AudioSource> VoiceChannelList = null;

        /// <summary>
        /// ボイス再生用のAudioSource
        /// </summary>
        private AudioSource soundSource = null;
        /// <summary>AudioMixer用</summary>
        private  AudioMixerGroup mixerGroup = null;

        /// <summary>最大Channel数</summary>
        const int VOICE_MaxChannel = 8;

        /// <summary>再生しているかのフラグ</summary>
        bool isPlaying = false;
        /// <summary>前回のvolume</summary>
        public float beforeVolume { get; private set; }

        /// <summary>
        /// 初期Channel
        /// </summary>
        int playChannel = 0;

        /// <summary>
        /// Holds the character index from the last SetVoiceData call so that ChangeVolumeAdvVoice
        /// can reapply that character's volume.
        /// </summary>
        int charaValueNum = 0;

        /// <summary>
        /// 再生が終わったらクリップを必要なくなるため破棄するためのコルーチン
        /// </summary>
        Coroutine removeCoroutine = null;

        /// <summary>
        /// エフェクター名
        /// </summary>
        public string mixerName { get; private set; }

        /// <summary>
        /// 再生しているかのフラグ
        /// </summary>
        public bool PlayFlag
        {
            // Recomputes the state by scanning every channel, and overwrites the shared isPlaying
            // field as it does so. The primary source is not part of this scan.
            get
            {
                isPlaying = false;

                for (int i = 0; i < VoiceChannelList.Count; i++)
                {
                    if (VoiceChannelList[i].isPlaying)
                    {
                        isPlaying = true;
                        break;
                    }
                }

                return isPlaying;
            }
            // The setter is empty, so assigning PlayFlag has no effect.
            private set
            {
            }
        }

        /// <summary>
        /// 再生しているかのフラグ PlayFlag_NonChannel
        /// </summary>
        public bool PlayFlag_NonChannel
        {
            get
            {
                isPlaying = false;

                // Checks only the primary source, so channel playback does not count here.
                if (soundSource.isPlaying)
                {
                    isPlaying = true;
                }
                return isPlaying;
            }
        }

        /// <summary>
        /// ChannelのAudioSource
        /// </summary>
        public AudioSource GetAudioSource(int _channel)
        {
            // No bounds check is done, so the index must fall in 0 to 7.
            return VoiceChannelList[_channel];
        }

        #region AudioMixerGroup

        /// <summary>
        /// AudioMixerGroup初期化
        /// </summary>
        /// <param name="audioMixer"></param>
        /// <param name="_mixerName"></param>
        public void Init(AudioMixer audioMixer, string _mixerName)
        {
            // mixerName records the group name so later calls can tell which effect is active;
            // SetMixerGroup updates it.
            mixerName = _mixerName;
            //AudioMixerGroup
            var audioMixerGroup = audioMixer.FindMatchingGroups(_mixerName);
            //SoundSourceの作成
            soundSource = gameObject.AddComponent<AudioSource>();
            // Uses the first matching group; an empty match array makes the [0] index throw.
            soundSource.outputAudioMixerGroup = audioMixerGroup[0];
            mixerGroup = audioMixerGroup[0];
        }

        /// <summary>
        /// Channelリスト初期化
        /// </summary>
        public void SetVoiceController()
        {
            // Builds the 8-channel pool only once. It must follow Init, or the channels get a null
            // mixer group.
            if (this.VoiceChannelList == null)
            {
                this.VoiceChannelList = new List<AudioSource>();
                for (int i = 0; i < VOICE_MaxChannel; i++)
                {
                    AudioSource audioSource = gameObject.AddComponent<AudioSource>();
                    audioSource.outputAudioMixerGroup = mixerGroup;
                    this.VoiceChannelList.Add(audioSource);
                }
            }
        }

        #endregion

        /// <summary>
        /// システム音声セッターアップ、
        /// </summary>
        /// <param name="selectChannel"></param>
        /// <param name="charaPath"></param>
        /// <param name="regFile"></param>
        public void SetUp(int selectChannel, string charaPath, string regFile)
        {
            // SetUp loads the clip before choosing a channel, and it sets no mute or config-based
            // volume.
            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            //指定データがあるかチェック
            if (!CheckVoiceData(charaPath, regFile))
            {
                Stop(soundSource);
                return;
            }

            //File用意が出来たらClip呼び出し
            AudioClip soundClip = soundResourceManager.GetAudioClip( regFile);

            // Channels here are 1-based: VacantChannel returns 1 to 8, and an explicit
            // selectChannel is treated the same way.
            if (selectChannel == 0)
            {
                playChannel = VacantChannel();
            }
            else
            {
                playChannel = selectChannel;
            }

            // Converts to a list index. For example, channel 3 becomes index 2.
            int channnelNum = playChannel - 1;

            //再生する音源をSourceに渡す
            soundSource.clip = soundClip;
            // The list slot is replaced by the primary source itself, so the clip and settings
            // below are applied to soundSource through that slot.
            this.VoiceChannelList[channnelNum] = soundSource;
            this.VoiceChannelList[channnelNum].volume = 100;
            this.VoiceChannelList[channnelNum].time = 0;
            // The clip is named after its load key so the cleanup code can release it with
            // DestroyAudioClip(clip.name).
            this.VoiceChannelList[channnelNum].clip.name = regFile;


            SetSoundSourceParam(regFile, 0, 100);
        }

        /// <summary>
        /// 音声テスト
        /// </summary>
        public void TestSetUp(int voiceGroupValue)
        {
            // voiceGroupValue is 1-based; numGroup indexes the user's per-character voice
            // settings.
            int numGroup = voiceGroupValue -1;
            muteFlag = ConfigMuteCheck(numGroup);

            // The mute check runs before any data is fetched, so a muted group loads nothing.
            if (muteFlag)
            {
                return;
            }
            //指定データ取得
            UiVoiceTest[] uiVoiceTest = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetVoiceTest(voiceGroupValue);
            //ランダム取得
            int randomNum = Random.Range(0, uiVoiceTest.Length);
            // Random.Range with integers excludes the upper bound, so with 4 entries the index
            // falls in 0 to 3.
            string fileName = uiVoiceTest[randomNum].testFileName;
            string filePath = "/" + uiVoiceTest[randomNum].testFileRootPath;

            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            //指定データがあるかチェック
            if (!CheckVoiceData(filePath, fileName))
            {
                Stop(soundSource);
                return;
            }

            //File用意が出来たらClip呼び出し
            AudioClip soundClip = soundResourceManager.GetAudioClip(fileName);

            //VolumeValue設定
            int dbVolume = UserSaveData.UserConfig.Voice.VoiceChara[numGroup].VoiceVolumeValue;

            // Example: a character volume of 80 and a ConfigVolume of 0.5 give 0.8 × 0.5 = 0.4.
            float soundVolume = (dbVolume / 100f) * ConfigVolume();

            //再生する音源をSourceに渡す
            // The test voice plays on channel 0, so clip, volume and time are all set there.
            playChannel = 0;
            VoiceChannelList[0].clip = soundClip;
            VoiceChannelList[0].volume = soundVolume;
            VoiceChannelList[0].time = 0;

            SetSoundSourceParam(fileName, 0, soundVolume);
        }

        /// <summary>
        /// アドベンチャー用の音声セッターアップ
        /// </summary>
        /// <param name="selectChannel"></param>
        /// <param name="voiceName"></param>
        /// <param name="_volumeValue"></param>
        /// <param name="_fadeTime"></param>
        /// <param name="startTime"></param>
        public void AdventureSetUp(int selectChannel, string voiceName, int _volumeValue, int _fadeTime, int startTime)
        {
            // Resolves the speaker and folder from the database before loading, then picks a
            // channel and scales the volume by the caller's percentage.
            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            //スプレットデータ取得
            LoadDatabase loadDatabase = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase;

            int numChara = 0;
            int numroot = 0;

            //マッチングしたフォルダを取得する
            for (int i = 0; i < loadDatabase.LoadAvgchar.Length; i++)
            {
                // The empty check comes first because string.Contains returns true for an empty
                // argument, which would make an empty identity match every voice name.
                if (loadDatabase.LoadAvgchar[i].identity_value != string.Empty)
                {   
                    if (voiceName.Contains(loadDatabase.LoadAvgchar[i].identity_value))
                    {
                        // The group number is 1-based and the path is a rootpath id; with no
                        // match, both indexes stay 0.
                        numChara = loadDatabase.LoadAvgchar[i].group_value - 1;
                        // FindIndex returns -1 when no rootpath id equals voice_path, and indexing
                        // LoadRootpath with -1 would then throw.
                        numroot = global::System.Array.FindIndex(loadDatabase.LoadRootpath, x => x.id == loadDatabase.LoadAvgchar[i].voice_path);
                        break;
                    }
                }
            }

            // The root path gets a leading slash, and CheckVoiceData adds the trailing one.
            string charaPath = "/" + loadDatabase.LoadRootpath[numroot].root_path;

            //指定データがあるかチェック
            if (!CheckVoiceData(charaPath, voiceName))
            {
                Stop(soundSource);
                return;
            }

            //File用意が出来たらClip呼び出し
            AudioClip soundClip = soundResourceManager.GetAudioClip(voiceName);

            // Here playChannel is used as a list index without subtracting 1, unlike SetUp.
            if (selectChannel == 0)
            {
                //空いているチャンネルを探す
                playChannel = VacantChannel();
            }
            else
            {
                //選択Channelを代入
                playChannel = selectChannel;
            }

            //mute判定
            muteFlag = ConfigMuteCheck(numChara);

            //VolumeValue設定
            float dbVolume = UserSaveData.UserConfig.Voice.VoiceChara[numChara].VoiceVolumeValue;

            // Example: a character volume of 100, _volumeValue 50 and a config of 0.8 give 1 × 0.5
            // × 0.8 = 0.4.
            float soundVolume = ((dbVolume / 100f) * (_volumeValue / 100f)) * ConfigVolume();

            //再生する音源をSourceに渡す
            VoiceChannelList[playChannel].clip = soundClip;
            // Renaming the clip to the voice name lets RemoveClip and StopVoice release it by that
            // key.
            VoiceChannelList[playChannel].clip.name = voiceName;
            VoiceChannelList[playChannel].volume = soundVolume;
            // Playback starts at startTime seconds rather than at the beginning.
            VoiceChannelList[playChannel].time = startTime;

            // The caller's fade time is passed through, unlike SetVoiceData, which always passes
            // 0.
            SetSoundSourceParam(voiceName, _fadeTime, soundVolume);
        }

        /// <summary>
        /// その他のシーンで音声を流すとき用、チャンネルはMaxのみしか使わない
        /// </summary>
        /// <param name="_charaVoiceName"></param>
        public void SetVoiceData(string _charaVoiceName)
        {
            // SetVoiceData only ever uses the primary soundSource and never touches the channel
            // pool.
            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;
            
            //スプレットデータ取得
            LoadDatabase loadDatabase = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase;

            int numChara = 0;
            int numroot = 0;

            //マッチングしたフォルダを取得する
            for (int i = 0; i < loadDatabase.LoadAvgchar.Length; i++)
            {
                // Both conditions must hold, so an empty identity never counts as a match.
                if (_charaVoiceName.Contains(loadDatabase.LoadAvgchar[i].identity_value)
                    && loadDatabase.LoadAvgchar[i].identity_value != string.Empty)
                {
                    numChara = loadDatabase.LoadAvgchar[i].group_value - 1;
                    numroot = global::System.Array.FindIndex(loadDatabase.LoadRootpath, x => x.id == loadDatabase.LoadAvgchar[i].voice_path);
                    break;
                }
            }

            string charaPath = "/" + loadDatabase.LoadRootpath[numroot].root_path;

            // A pending cleanup from the previous voice is cancelled, and its clip key is released
            // now, because that coroutine will no longer do it.
            if (removeCoroutine != null)
            {
                StopCoroutine(removeCoroutine);
                soundResourceManager = GameManager.Instance.SoundResourceManager;
                if (soundSource.clip != null)
                {
                    soundResourceManager.DestroyAudioClip(soundSource.clip.name);
                }
            }

            //指定データがあるかチェック
            if (!CheckVoiceData(charaPath, _charaVoiceName))
            {
                Stop(soundSource);
                return;
            }

            //File用意が出来たらClip呼び出し
            AudioClip soundClip = soundResourceManager.GetAudioClip(_charaVoiceName);

            //mute判定
            muteFlag = ConfigMuteCheck(numChara);

            //VolumeValue設定
            float dbVolume = UserSaveData.UserConfig.Voice.VoiceChara[numChara].VoiceVolumeValue;

            //変更Volume 
            float soundVolume = (dbVolume / 100f) * ConfigVolume();

            // Remembered so that later volume changes can look up this character's setting again.
            charaValueNum = numChara;
            //再生する音源をSourceに渡す
            soundSource.clip = soundClip;
            // The load key becomes the clip name, which IsPlayingChange and StopVoice use for
            // release.
            soundSource.clip.name = _charaVoiceName;
            soundSource.volume= soundVolume;
            soundSource.time = 0;

            // Always uses no fade.
            SetSoundSourceParam(_charaVoiceName, 0, soundVolume);
        }
        
        /// <summary>
        /// 音声再生
        /// </summary>
        public void PlayVoice()
        {
            // Only one removal coroutine is tracked; starting a new one replaces the reference to
            // any earlier one.
            isPlaying = true;
            soundSource.Play();

            // IsPlayingChange clears isPlaying and releases the clip once the primary source falls
            // silent.
            removeCoroutine = StartCoroutine(IsPlayingChange());
        }

        /// <summary>
        /// 音声再生  Channel指定has
        /// </summary>
        /// <param name="channel"></param>
        public void PlayVoice(int channel)
        {
            // Plays and fades in the channel from the most recent setup call.
            VoiceChannelList[playChannel].Play();
            isPlaying = true;
            FadeIn(VoiceChannelList[playChannel]);

            // Cleanup is tied to that same channel.
            removeCoroutine = StartCoroutine(RemoveClip(playChannel));
        }

        /// <summary>
        /// 再生中かどうかを切り替える
        /// </summary>
        /// <returns></returns>
        IEnumerator IsPlayingChange()
        {
            // WaitUntil polls once per frame.
            yield return new WaitUntil(() => !soundSource.isPlaying);
            isPlaying = false;
            
            //音声クリアの処理
            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;
            if (soundSource.clip != null)
            {
                soundResourceManager.DestroyAudioClip(soundSource.clip.name);
            }

            // Clearing the reference tells StopVoice and SetVoiceData that there is no pending
            // cleanup.
            removeCoroutine = null;

            yield return null;
        }

        /// <summary>
        /// 再生終了したらそのバイナリファイルを破棄
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        IEnumerator RemoveClip(int channel)
        {
            // Waits until this channel stops, then clears the shared isPlaying field, whatever the
            // other channels are doing.
            yield return new WaitUntil(() => !VoiceChannelList[channel].isPlaying);
            isPlaying = false;

            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            if (VoiceChannelList[channel].clip != null)
            {
                // Only the resource key is released; the clip stays assigned to the channel.
                soundResourceManager.DestroyAudioClip(VoiceChannelList[channel].clip.name);
            }
            removeCoroutine = null;
            yield return null;
        }

        /// <summary>
        /// 音声停止
        /// </summary>
        public void StopVoice()
        {
            // The cleanup coroutine is cancelled first so it cannot release the clip a second time
            // after this method has done so.
            if (this.removeCoroutine != null)
            {
                StopCoroutine(removeCoroutine);
            }

            this.isPlaying = false;

            //Nullの時自分で破棄したため何もしない
            if (soundSource.clip == null)
            {
                // A null clip means nothing is loaded, so there is nothing to stop or release.
                return;
            }

            //音声クリアの処理
            soundSource.Stop();

            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;
            if (soundSource.clip != null)
            {
                soundResourceManager.DestroyAudioClip(soundSource.clip.name);
            }

            // Marks that no cleanup is pending anymore.
            removeCoroutine = null;
        }

        /// <summary>
        /// 音声停止
        /// </summary>
        public void StopVoice(int channel)
        {
            // The single tracked coroutine is cancelled whichever channel is stopped.
            if (this.removeCoroutine != null)
            {
                StopCoroutine(removeCoroutine);
            }

            this.isPlaying = false;

            // Channel 0 stops every channel that holds a clip, and each clip's key is released.
            if (channel == 0)
            {
                if (this.VoiceChannelList != null)
                {
                    for (int i = 0; i < VoiceChannelList.Count; i++)
                    {
                        // Channels without a clip are skipped, because there is no name to
                        // release.
                        if (VoiceChannelList[i].clip == null)
                        { continue; }

                        if (VoiceChannelList[i].isPlaying)
                        {
                            VoiceChannelList[i].Stop();
                        }

                        //音声クリアの処理
                        SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;
                        soundResourceManager.DestroyAudioClip(VoiceChannelList[i].clip.name);
                        removeCoroutine = null;
                    }
                }
            }
            else
            {
                //Nullの時自分で破棄したため何もしない
                if (VoiceChannelList[channel].clip == null)
                { return; }

                // Any other value is used directly as a list index.
                if (VoiceChannelList[channel].isPlaying)
                {
                    VoiceChannelList[channel].Stop();
                }

                //音声クリアの処理
                SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;
                // The key is released, but the clip stays on the channel, so a later release call
                // for the same name can follow.
                soundResourceManager.DestroyAudioClip(VoiceChannelList[channel].clip.name);
                removeCoroutine = null;
            }
        }

        /// <summary>
        /// ADV中のVoiceのボリューム変更
        /// </summary>
        public void ChangeVolumeAdvVoice()
        {
            // Changes only a voice that is playing on the primary source; channel playback is not
            // adjusted.
            if (soundSource.isPlaying == false)
            {
                return;
            }

            // 再生中だったら。 Volumeのみ変更。

            //調整volume
            float dbVolume = UserSaveData.UserConfig.Voice.VoiceChara[charaValueNum].VoiceVolumeValue;
            // volumeValue stores the config factor, for example 0.5, and the source gets that
            // factor times the character volume, for example 0.5 × 0.8 = 0.4.
            volumeValue = ConfigVolume();
            //ボイスボリューム変更
            soundSource.volume = volumeValue * (dbVolume / 100);
        }

        #region Volume設定

        /// <summary>
        /// ボイス音声プレビュー用の音声バーを変化させる、
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="changeVolume"></param>
        public void ChangeVolumeVoice(int channel, float changeVolume)
        {
            // The index is not range-checked; this guard only protects against a missing source.
            if ((VoiceChannelList[channel] == null))
            {
                return;
            }

            //SoundSourceに対して設定
            float changeVolumeValue = changeVolume / 100;
            // The input is 0–100. For example, 40 sets the source to 0.4, while volumeValue keeps
            // 40.
            VoiceChannelList[channel].volume = changeVolumeValue;

            volumeValue = changeVolume;
        }

        #endregion

        #region Mute設定

        /// <summary>
        /// mute切替
        /// </summary>
        /// <param name="_muteFlag"></param>
        public void ChangeMuteVoice(bool _muteFlag)
        {
            //mute切替
            soundSource.mute = _muteFlag;
            // Only the primary source is muted here; the channels keep their own mute state.
            muteFlag = _muteFlag;

            if (_muteFlag)
            {
                // Muting saves the volume and unmuting restores it; unmuting without an earlier
                // mute restores beforeVolume's initial value.
                beforeVolume = this.volumeValue;
            }
            else
            {
                volumeValue = beforeVolume;
            }
        }

        #endregion

        #region 便利メソッド
        /// <summary>
        /// 空いているチャンネル
        /// </summary>
        /// <returns></returns>
        private int VacantChannel()
        {
            //初期チャンネル番号
            int count = 1;

            // Looks for the first null slot and returns a 1-based channel number. For example, if
            // slot 2 is the first null one, it returns 3. It returns 0 when every slot is filled.
            for (int i = 0; i < VOICE_MaxChannel; i++)
            {
                if (VoiceChannelList[i] == null)
                {
                    return count;
                }
                count++;
            }
            //チャンネルが見つからなかった時
            return 0;
        }

        /// <summary>
        /// mute判定
        /// </summary>
        /// <returns></returns>
        public bool ConfigMuteCheck(int num)
        {
            // The global voice switch is checked first, then the master switch, then the
            // per-character switch; the first one that is off mutes the primary source.
            if (!UserSaveData.UserConfig.Sound.isVoiceVol)
            {
                soundSource.mute = true;
                return true;
            }

            //マスタがOFFのとき mute = true
            if (!UserSaveData.UserConfig.Sound.isMasterVol)
            {
                soundSource.mute = true;
                return true;
            }

            //ボイス設定がOFFのとき mute = true
            if(UserSaveData.UserConfig.Voice.VoiceChara.Length > num)
            if (!UserSaveData.UserConfig.Voice.VoiceChara[num].isVoiceOn)
            {
                soundSource.mute = true;
                return true;
            }

            // Unmutes the primary source as a side effect when every check passes.
            soundSource.mute = false;
            return false;
        }

        /// <summary>
        /// スクリプト用のmuteチェック
        /// </summary>
        public bool ScriptVoiceMuteCheck(string _charaVoiceName)
        {
            // Makes the same three mute decisions as ConfigMuteCheck, but without touching any
            // AudioSource, so scripts can ask before playing.
            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            //スプレットデータ取得
            LoadDatabase loadDatabase = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase;

            int numChara = 0;

            //マッチングしたフォルダを取得する
            for (int i = 0; i < loadDatabase.LoadAvgchar.Length; i++)
            {
                // If no identity matches, character index 0 is used for the per-character check.
                if (_charaVoiceName.Contains(loadDatabase.LoadAvgchar[i].identity_value)
                    && loadDatabase.LoadAvgchar[i].identity_value != string.Empty)
                {
                    numChara = loadDatabase.LoadAvgchar[i].group_value - 1;
                    break;
                }
            }

            //mute判定
            if (!UserSaveData.UserConfig.Sound.isVoiceVol)
            {
                return true;
            }

            //マスタがOFFのとき mute = true
            if (!UserSaveData.UserConfig.Sound.isMasterVol)
            {
                return true;
            }

            //ボイス設定がOFFのとき mute = true
            if (UserSaveData.UserConfig.Voice.VoiceChara.Length > numChara)
                if (!UserSaveData.UserConfig.Voice.VoiceChara[numChara].isVoiceOn)
                {
                    return true;
                }

            return false;
        }

        #endregion

        #region AudioMixerGroup設定

        /// <summary>
        /// SoundSourceグループ変更
        /// </summary>
        /// <param name="audioMixer"></param>
        /// <param name="effectName"></param>
        public void SetMixerGroup(AudioMixer audioMixer, string effectName)
        {
            mixerName = effectName;

            Effector effector = null;
            AudioMixerGroup[] audioMixerGroup = null;

            // "Voice" selects the group of that name directly; any other name is looked up as an
            // Effector, whose file_name names the mixer group.
            if (effectName != "Voice")
            {
                // データベースからエフェクター読み込み
                effector = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetEffector(effectName);
                audioMixerGroup = audioMixer.FindMatchingGroups(effector.file_name);
            }
            else
            {
                audioMixerGroup = audioMixer.FindMatchingGroups(effectName);
            }
            
            mixerName = effectName;

            // Routes only the primary source; SetAllChannelMixerGroup also moves the channels.
            soundSource.outputAudioMixerGroup = audioMixerGroup[0];
        }

        /// <summary>
        /// 全チャンネルのAudioMixerGroupを変更
        /// </summary>
        /// <param name="audioMixer"></param>
        /// <param name="effectName"></param>
        public void SetAllChannelMixerGroup(AudioMixer audioMixer, string effectName)
        {
            mixerName = effectName;

            Effector effector = null;
            AudioMixerGroup[] audioMixerGroup = null;

            if (effectName != "Voice")
            {

                effector = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetEffector(effectName);
                audioMixerGroup = audioMixer.FindMatchingGroups(effector.file_name);
            }
            else
            {
                audioMixerGroup = audioMixer.FindMatchingGroups(effectName);
            }
            // The primary source and all 8 channels move to the first matching group, so the pool
            // must already exist.
            soundSource.outputAudioMixerGroup = audioMixerGroup[0];
            foreach (AudioSource source in VoiceChannelList)
            {
                source.outputAudioMixerGroup = audioMixerGroup[0];
            }
        }
        #endregion

        #region Volume計算
        /// <summary>
        /// Volume計算
        /// </summary>
        private float ConfigVolume()
        {
            //マスタVolume
            int masterVolume = UserSaveData.UserConfig.Sound.MasterVolValue;
            //ボイスVolume
            int soundVoiceVol = UserSaveData.UserConfig.Sound.VoiceVolValue;

            //最終的な調整ボリューム
            float volume = (masterVolume / 100f) * (soundVoiceVol / 100f);

            // A muted state forces 0. Otherwise, for example, master 80 and voice 50 give 0.8 ×
            // 0.5 = 0.4.
            if (muteFlag)
            {
                volume = 0;
            }

            return volume;
        }
        #endregion

        /// <summary>
        /// チャンネル指定に合ったチャンネルか。
        /// </summary>
        /// <param name="selectChannel"></param>
        /// <returns></returns>
        private bool IsChannel(int selectChannel)
        {
            // Accepts the 1-based channel numbers 1 to 8; 0 and 9 both return false.
            if (selectChannel > 0
                && selectChannel <= VOICE_MaxChannel)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// データが入っているかどうかのチェック
        /// </summary>
        /// <param name="charaPath"></param>
        /// <param name="fileName"></param>
        bool CheckVoiceData(string charaPath, string fileName)
        {
            // A slash is appended so the path is a folder, and fileName is looked up inside it.
            bool dataFlag = SetAudioData(charaPath + "/", fileName, string.Empty);

            if (!dataFlag)
            {
                //データ無し報告
                NonDataFlag = true;

                // Telopを流す。
                string telopText = "VOICE：" + fileName + "がありませんでした";
                // Shows a debug telop naming the missing file, in addition to raising NonDataFlag.
                DebugTelop debugTelop = SingletonMonoBehaviour<DebugTelop>.Instance;
                debugTelop.SetDebugTelop(telopText);

                return false;
            }
            else
            {
                NonDataFlag = false;
                return true;
            }
        }

        /// <summary>
        /// ボイスデータがない時にメッセージを表示する
        /// </summary>
        public bool NonVoiceDataFlag
        {
            get
            {
                // Reflects only the latest data check, because each call to CheckVoiceData
                // overwrites the flag.
                return NonDataFlag;
            }
        }
    }
}
