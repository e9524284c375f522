/*
 * Plays system sound effects through a pool of AudioSource channels on one GameObject, plus a
 * single primary soundSource. Init must run first so that SetSysteSeController can route each of
 * its 20 channel sources to the chosen mixer group. Each setup method resolves a channel, loads
 * the clip through SetAudioData under a key, and sets the clip, volume and mute on that channel. A
 * later PlaySysSE or PlayLoopSysSE call plays it and starts a coroutine. When playback ends, the
 * coroutine releases the key in SoundResourceManager and, for one-shots, destroys the clip so
 * VacantChannel sees the channel as free. The playChannel field links a setup call to a later play
 * call that passes channel 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using CaltaDex.System;
using UserSaveData = CaltaDex.System.UserSaveData;

namespace CaltaDex.UI
{
    /// <summary>
    /// SystemSE
    /// </summary>
    public class SystemSeController : BaseSoundPlayer
    {
        /// <summary>SystemSE パス</summary>
        const string SystemSe_SoundPath = "/sound/sysse/";

        /// <summary>
        /// Channelリスト
        /// </summary>
        List<AudioSource> SysSeChannelList = null;

        /// <summary>SE用AudioSource</summary>
        private AudioSource soundSource = null;

        /// <summary>MixerGroup</summary>
        private AudioMixerGroup mixerGroup = null;

        /// <summary>前回のvolume</summary>
        public float beforeVolume { get; private set; }

        /// <summary>最大Channel</summary>
        const int SysSE_MaxChannel = 20;

        /// <summary>再生中CH ハンドル保存1.Channel</summary>
        int playChannel = 0;

        /// <summary>コルーチン用</summary>
        Coroutine coroutine = null;

        /// <summary>
        /// AudioMixerGroup初期化
        /// </summary>
        /// <param name="audioMixer"></param>
        /// <param name="mixerName"></param>
        public void Init(AudioMixer audioMixer, string mixerName)
        {
            //AudioMixerGroup
            var audioMixerGroup = audioMixer.FindMatchingGroups(mixerName);
            // FindMatchingGroups can return several groups, and only the first is used; if no
            // group matches, the empty array makes the [0] index throw.
            soundSource = gameObject.AddComponent<AudioSource>();
            soundSource.outputAudioMixerGroup = audioMixerGroup[0];
            // The group is stored so SetSysteSeController can give it to every channel, which is
            // why Init has to be called before that method.
            mixerGroup = audioMixerGroup[0];
        }

        /// <summary>
        /// Channelリスト初期化
        /// </summary>
        public void SetSysteSeController()
        {
            // Makes repeated calls harmless: the pool is built once and later calls keep the
            // existing sources.
            if (this.SysSeChannelList == null)
            {
                this.SysSeChannelList = new List<AudioSource>();
                for (int i = 0; i < SysSE_MaxChannel; i++)
                {
                    AudioSource audioSource = gameObject.AddComponent<AudioSource>();
                    audioSource.outputAudioMixerGroup = mixerGroup;
                    this.SysSeChannelList.Add(audioSource);
                }
            }
        }

        /// <summary>
        /// システムSEテストセッターアップ
        /// </summary>
        /// <param name="regFile">ファイル名</param>
        /// <param name="selectChannel">選択チャンネル</param>
        public void TestSystemSeSetUp(string regFile, int selectChannel)
        {
            // Zero means "any free channel"; any other value is used directly as a list index, so
            // it has to fall in 0 to 19.
            if (selectChannel == 0)
            {
                playChannel = VacantChannel();
            }
            else
            {
                this.playChannel = selectChannel;
            }

            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            //指定データがあるかチェック
            if (!CheckSysSeData(regFile, regFile + playChannel))
            {
                // Missing data stops the primary soundSource, while the chosen channel keeps
                // whatever clip it already held.
                Stop(soundSource);
                return;
            }

            //File用意が出来たらClip呼び出し
            AudioClip soundClip = soundResourceManager.GetAudioClip(regFile + playChannel);

            //clipNullチェック
            if (soundClip == null)
            {
                // Only the primary source is cleared here, and the channel is not assigned.
                this.soundSource.clip = null;
                return;
            }

            //SoundBaseデータ取得
            DataBaseHolder dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;

            //効果音データ追加処理
            System_SE system_SE = dataBaseHolder.GetSysSe(regFile);

            // Defaults to full scale, so a sound with no database row is scaled only by the user
            // settings.
            float dbVolume = 1;

            //データセット
            if (system_SE != null)
            {
                // Database volumes are percentages; for example, volume_value 80 gives 0.8.
                dbVolume = system_SE.volume_value / 100f;
            }

            //mute判定
            muteFlag = ConfigMuteCheck();

            //音量設定
            float soundVolume = ConfigVolume() * dbVolume;

            // muteFlag is set before ConfigVolume because ConfigVolume returns 0 when muted.
            // Example: master 50 and system SE 80 give 0.4, and 0.4 × 0.8 = 0.32 on the channel.
            SysSeChannelList[playChannel].clip = soundClip;
            SysSeChannelList[playChannel].volume = soundVolume;
            SysSeChannelList[playChannel].time = 0;
            SysSeChannelList[playChannel].mute = this.muteFlag;
            // Renaming the clip to its load key (for example "click" + 3 gives "click3") lets
            // RemoveClip and the stop methods release it later via DestroyAudioClip(clip.name).
            SysSeChannelList[playChannel].clip.name = regFile + playChannel;

            SetSoundSourceParam(regFile, 0, soundVolume);
        }

        /// <summary>
        /// アドベンチャー用システムセッターアップ
        /// </summary>
        /// <param name="_playChannel">選択チャンネル</param>
        /// <param name="_soundName">再生ファイル名</param>
        /// <param name="repeatFlag">0:なし 1:あり</param>
        /// <param name="_volumeValue">SoundSourceに対して設定</param>
        /// <param name="_fadeTime">フェードタイム (100で1秒)</param>
        /// <param name="startTime">再生開始秒数</param>
        public void AdventureSysSeSetUp(int _playChannel, string _soundName, int repeatFlag, int _volumeValue, int _fadeTime, int startTime)
        {
            // Same channel rule as the test setup: 0 searches for a free channel, and any other
            // value is an index.
            if (_playChannel == 0)
            {
                //空いているチャンネルを探す
                playChannel = VacantChannel();
            }
            else
            {
                //選択Channelを代入
                playChannel = _playChannel;
            }

            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            //指定データがあるかチェック
            if (!CheckSysSeData(_soundName, _soundName + playChannel))
            {
                Stop(soundSource);
                return;
            }

            //File用意が出来たらClip呼び出し
            var soundClip = soundResourceManager.GetAudioClip(_soundName + playChannel);

            //clipNullチェック
            if (soundClip == null)
            {
                this.soundSource.clip = null;
                return;
            }

            //SoundBaseデータ取得
            DataBaseHolder dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;

            //効果音データ追加処理
            System_SE _system = dataBaseHolder.GetSysSe(_soundName);

            //データベース側の値設定
            float dbVolume = _system.volume_value / 100f;

            //mute判定
            muteFlag = ConfigMuteCheck();

            //音量設定
            float soundVolume = (_volumeValue / 100f) * ConfigVolume() * dbVolume;

            //再生する音源をSourceに渡す
            SysSeChannelList[playChannel].clip = soundClip;
            // A third factor applies here. For example, _volumeValue 50, config 0.4 and database
            // 0.8 give 0.5 × 0.4 × 0.8 = 0.16.
            SysSeChannelList[playChannel].volume = soundVolume;
            SysSeChannelList[playChannel].time = 0;

            //リピート設定
            bool loopFlag = false;

            // Any repeatFlag other than 1 leaves looping off.
            if (repeatFlag == 1)
            {
                loopFlag = true;
            }
            else if (repeatFlag == 0)
            {
                loopFlag = false;
            }

            // The channel loops natively, and the same flag is also passed to SetSoundSourceParam
            // along with the fade time.
            SysSeChannelList[playChannel].loop = loopFlag;

            SetSoundSourceParam(_soundName, _fadeTime, soundVolume, 0, loopFlag);
        }

        /// <summary>
        /// ゲームシーン用システム音声再生
        /// </summary>
        /// <param name="_soundName">ファイル名</param>
        /// <param name="channel">チャンネル</param>
        public void SysSeSetUp_ForGame(string _soundName, int channel = 0)
        {
            // Unlike the other setups, the sound is looked up by its name through GetSysSEDB, and
            // the row's file_name supplies the file to load.
            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            DataBaseHolder dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;

            //システムSE
            System_SE _system = dataBaseHolder.GetSysSEDB(_soundName);

            // With no database row, NonDataFlag is raised without a telop, and nothing is loaded
            // or changed.
            if (_system == null)
            {
                // データがない旨の文章、

                NonDataFlag = true;
                return;
            }

            string regFile = _system.file_name;

            //指定データがあるかチェック
            if (!CheckSysSeData(regFile, _soundName))
            {
                Stop(soundSource);
                return;
            }

            //File用意が出来たらClip呼び出し
            var soundClip = soundResourceManager.GetAudioClip(_soundName);

            //データベース側の値設定
            float dbVolume = _system.volume_value / 100f;

            
            //mute判定
            muteFlag = ConfigMuteCheck();

            //音量設定
            float soundVolume = ConfigVolume() * dbVolume;

            // No vacant-channel search happens here: the default channel 0 is overwritten unless
            // the caller passes another one.
            playChannel = channel;

            //再生する音源をSourceに渡す
            SysSeChannelList[playChannel].clip = soundClip;
            SysSeChannelList[playChannel].volume = soundVolume;
            SysSeChannelList[playChannel].time = 0;
            SysSeChannelList[playChannel].clip.name = _soundName;
            // This reads the class-level loopFlag, not a local variable, so the channel loops
            // according to whatever that field last held.
            SysSeChannelList[playChannel].loop = loopFlag;

            SetSoundSourceParam(_soundName, 0, soundVolume);
        }

        #region Volume設定

        /// <summary>
        /// SE音声プレビュー用の音声バーを変化させる、
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="changeVolume"></param>
        public void ChangeVolumeSysSE(int channel, float changeVolume)
        {
            // Both the check and the update target playChannel, which is the channel chosen by the
            // most recent setup.
            if ((SysSeChannelList[playChannel] == null))
            {
                return;
            }

            //SoundSourceに対して設定
            float changeVolumeValue = changeVolume / 100;
            SysSeChannelList[playChannel].volume = changeVolumeValue;

            // volumeValue keeps the 0–100 value, while the source gets the 0–1 value. For example,
            // 70 becomes 0.7.
            volumeValue = changeVolume;
        }
        
        #endregion

        #region Mute設定

        /// <summary>
        /// mute切替
        /// </summary>
        /// <param name="_muteFlag"></param>
        public void ChangeMuteSysSE(bool _muteFlag)
        {
            //mute切替
            soundSource.mute = _muteFlag;
            // The channel pool may not exist yet if SetSysteSeController has not run, so only the
            // primary source is muted in that case.
            if (SysSeChannelList != null)
            {
                foreach (AudioSource source in SysSeChannelList)
                {
                    source.mute = _muteFlag;
                }
            }
            muteFlag = _muteFlag;

            if (_muteFlag)
            {
                // Muting saves the current volume and unmuting restores it; unmuting without an
                // earlier mute restores beforeVolume's initial value.
                beforeVolume = this.volumeValue;
            }
            else
            {
                volumeValue = beforeVolume;
            }
        }

        #endregion

        #region SE再生

        /// <summary>
        /// システムSE再生
        /// </summary>
        /// <param name="channel"></param>
        public void PlaySysSE(int channel)
        {
            // Channel 0 means "the channel from the last setup call"; any other value plays that
            // index directly.
            if (channel == 0)
            {
                SysSeChannelList[playChannel].PlayOneShot(SysSeChannelList[playChannel].clip);
                FadeIn(SysSeChannelList[playChannel]);
                // PlayOneShot leaves the source's clip in place, so RemoveClip waits for the sound
                // to end before releasing it and freeing the channel.
                StartCoroutine(RemoveClip(playChannel));
            }
            else
            {
                SysSeChannelList[channel].PlayOneShot(SysSeChannelList[channel].clip);
                FadeIn(SysSeChannelList[channel]);
                StartCoroutine(RemoveClip(channel));
            }
        }

        /// <summary>
        /// ループ再生、ループ解除するまで再生しつづける
        /// </summary>
        /// <param name="channel"></param>
        public void PlayLoopSysSE(int channel)
        {
            if (channel == 0)
            {
                // Play, rather than PlayOneShot, is used so that isPlaying and the restart loop in
                // LoopSysSE track this clip.
                SysSeChannelList[playChannel].Play();
                FadeIn(SysSeChannelList[playChannel]);

                coroutine = StartCoroutine(LoopSysSE(playChannel));
            }
            else
            {
                SysSeChannelList[channel].Play();
                FadeIn(SysSeChannelList[channel]);

                coroutine = StartCoroutine(LoopSysSE(channel));
            }
        }

        /// <summary>
        /// ループ
        /// </summary>
        public IEnumerator LoopSysSE(int channel)
        {
            while (true)
            {
                // WaitUntil re-checks every frame, so the loop resumes on the first frame after
                // the channel stops.
                yield return new WaitUntil(() => !SysSeChannelList[channel].isPlaying);

                // ループの解除
                if (!loopFlag)
                { break; }

                // Rewinds and restarts while loopFlag holds; clearing loopFlag ends the loop the
                // next time the clip finishes.
                SysSeChannelList[channel].time = 0;
                SysSeChannelList[channel].Play();
            }

            //音声クリアの処理
            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;
            // Once looping ends, the clip's key is released; unlike RemoveClip, the clip object
            // itself is not destroyed.
            soundResourceManager.DestroyAudioClip(SysSeChannelList[channel].clip.name);

            yield return null;
        }
        #endregion

        #region SE停止

        /// <summary>
        /// システムSE停止
        /// </summary>
        /// <param name="channel"></param>
        public void StopSysSE(int channel)
        {
            // Makes stopping safe before the channel pool exists.
            if ((SysSeChannelList == null))
            {
                return;
            }

            if (channel == 0)
            {
                for (int i = 0; i < SysSeChannelList.Count; i++)
                {
                    // C# for-loops share one loop variable across iterations, so each fade-out
                    // callback needs its own copy to stop its own channel.
                    int index = i;
                    if (SysSeChannelList[i] != null && SysSeChannelList[i].isPlaying)
                    {
                        // Only channels that are playing fade out; a silent channel keeps its
                        // clip.
                        FadeOut(SysSeChannelList[i], () => SysSeChannelList[index].Stop());
                    }
                }
            }
            else
            {
                if (SysSeChannelList[channel].isPlaying)
                {
                    FadeOut(SysSeChannelList[channel], () => SysSeChannelList[channel].Stop());
                }
            }
        }

        /// <summary>
        /// Allストップ
        /// </summary>
        public void StopAtOnceAllSysSe()
        {
            // Stops at once, without a fade, and releases and destroys every loaded clip whether
            // or not it is playing.
            for (int i = 0; i < SysSeChannelList.Count; i++)
            {
                if (SysSeChannelList[i] != null)
                {
                    if ((SysSeChannelList[i] != null) &&
                        (SysSeChannelList[i].clip != null))
                    {
                        if (SysSeChannelList[i].isPlaying)
                        {
                            SysSeChannelList[i].Stop();
                        }
                        //音声クリアの処理
                        SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;
                        soundResourceManager.DestroyAudioClip(SysSeChannelList[i].clip.name);

                        // A destroyed Unity object compares equal to null, so VacantChannel will
                        // then report this channel as free.
                        Destroy(SysSeChannelList[i].clip);
                    }
                }
            }
        }

        /// <summary>
        /// 再生し終わったクリップを消すための処理
        /// </summary>
        /// <returns></returns>
        IEnumerator RemoveClip(int channel)
        {
            // Waits until the channel goes silent; a second play on the same channel will delay
            // this cleanup.
            yield return new WaitUntil(() => !SysSeChannelList[channel].isPlaying);

            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            if (SysSeChannelList[channel].clip != null)
            {
                soundResourceManager.DestroyAudioClip(SysSeChannelList[channel].clip.name);
                // The clip is released from the resource manager and destroyed, so the channel
                // counts as vacant afterwards.
                Destroy(SysSeChannelList[channel].clip);
            }
            yield return null;
        }

        #endregion

        /// <summary>
        /// Source内のClipを破棄
        /// </summary>
        public void RefreshList()
        {
            // Releases and destroys the clip on every channel without stopping playback first.
            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            for (int i = 0; i < SysSeChannelList.Count; i++)
            {
                if (SysSeChannelList[i] == null)
                { continue; }

                if (SysSeChannelList[i].clip != null)
                {
                    soundResourceManager.DestroyAudioClip(SysSeChannelList[i].clip.name);
                }

                Destroy(SysSeChannelList[i].clip);
            }
        }

        #region MixerGroup設定

        /// <summary>
        /// AudioMixerGroup設定
        /// </summary>
        /// <param name="audioMixerGroup"></param>
        public void SetMixerGroup(AudioMixerGroup audioMixerGroup)
        {
            // Routes only the primary source; the channels keep the group they already have.
            soundSource.outputAudioMixerGroup = audioMixerGroup;
        }

        /// <summary>
        /// 全チャンネルのAudioMixerGroupを変更
        /// </summary>
        /// <param name="audioMixerGroup"></param>
        public void SetAllChannelMixerGroup(AudioMixerGroup audioMixerGroup)
        {
            // Reroutes every channel but not the primary source, and it needs the pool to exist.
            foreach (AudioSource source in SysSeChannelList)
            {
                source.outputAudioMixerGroup = audioMixerGroup;
            }
        }
        #endregion

        /// <summary>
        /// 空いているチャンネル
        /// </summary>
        /// <returns></returns>
        private int VacantChannel()
        {
            // Returns the index of the first channel with no clip. For example, with clips on 0–2
            // and none on 3, it returns 3. If every channel is busy it returns 0, so channel 0 is
            // reused.
            int count = 0;

            for (int i = 0; i < SysSE_MaxChannel; i++)
            {
                if (SysSeChannelList[i].clip == null)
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
        public bool ConfigMuteCheck()
        {
            //システムSEがOFFのとき、mute = true
            if (!UserSaveData.UserConfig.Sound.isSystemSe)
            {
                // The system SE switch is checked before the master switch; either being off mutes
                // both the primary source and the result.
                soundSource.mute = true;
                return true;
            }

            //マスタがOFFのとき mute = true
            if (!UserSaveData.UserConfig.Sound.isMasterVol)
            {
                soundSource.mute = true;
                return true;
            }

            // When neither switch is off, the primary source is unmuted as a side effect of the
            // check.
            soundSource.mute = false;
            return false;
        }

        /// <summary>
        /// Volume 設定
        /// </summary>
        private float ConfigVolume()
        {
            //マスタVolume
            int masterVolume = UserSaveData.UserConfig.Sound.MasterVolValue;
            //ウィンドウSEVolume
            int windowVolume = UserSaveData.UserConfig.Sound.SystemSeValue;
            //システムSEVolume
            float soundVolume = (masterVolume / 100f)
                                * (windowVolume / 100f);

            // A muted state overrides the product. For example, master 100 and system SE 60 give
            // 0.6 unless muted, which gives 0.
            if (muteFlag)
            {
                soundVolume = 0;
            }

            return soundVolume;
        }

        /// <summary>
        /// SEが再生中かどうかを調べる
        /// </summary>
        /// <returns></returns>
        public bool PlayFlag
        {
            get
            {
                // Reports only the primary source; the channel pool is checked with
                // ChannelPlayFlag.
                return soundSource.isPlaying;
            }
        }

        /// <summary>
        /// 選択したチャンネルが再生中かどうかを調べる
        /// </summary>
        /// <returns></returns>
        public bool ChannelPlayFlag(int channel = 0)
        {
            // The channel is an index with no bounds check, so it must fall in 0 to 19.
            return SysSeChannelList[channel].isPlaying;
        }
        
        #region SysSeDataCheck

        /// <summary>
        /// SysSEデータチェック
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="keyName"></param>
        /// <returns></returns>
        bool CheckSysSeData(string fileName, string keyName)
        {
            // Loads the file from the system SE folder under keyName; the result tells whether the
            // data exists.
            bool dataFlag = SetAudioData(SystemSe_SoundPath, fileName, keyName);

            if (!dataFlag)
            {
                //データ無し報告
                NonDataFlag = true;

                // Telopを流す。
                string telopText = "SystemSE：" + fileName + "がありませんでした";
                // On failure, a debug telop naming the missing file is shown on top of raising
                // NonDataFlag.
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
        /// SystemSEデータがない時にメッセージを表示する
        /// </summary>
        public bool NonSysSeDataFlag
        {
            get
            {
                // Reflects only the most recent load attempt, because every data check overwrites
                // the flag.
                return NonDataFlag;
            }
        }

        #endregion
    }
}
