/*
 * Turns script sound commands for BGM, sound effects, system sounds, ambient loops and voices into
 * calls on the AudioManager singleton. Play methods first load parameters with a matching
 * AudioManager setup call and only then start playback, so the setup must stay ahead of the play
 * call. The wait methods read a channel's AudioSource and work out how long its clip still has to
 * run. They pass that time to the shared WaitWrapper, letting the script pause until the sound
 * ends or the wait is cancelled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CaltaDex.UI;
using CaltaDex.AdvSystem;

namespace CaltaDex.System
{
    /// <summary>
    /// サウンドデータを操作するクラス(BGM、SE、ボイス)
    /// </summary>
    public class SoundDataWrapper
    {
        public SoundDataWrapper()
        {
        }

        #region BGM関係

        /// <summary>
        /// BGM演奏
        /// </summary>
        public void PlayBgm(string soundName, int fadeTime, int volumeValue, int startTime, string regFileName, int regVolumeValue, bool loopFlag, int loopStartTime)
        {
            // Setup stores the name, fade, volume, loop start and loop flag before PlayLoopBGM
            // starts the track.
            AudioManager.Instance.AdventureSetUp(soundName, fadeTime, volumeValue, loopStartTime, loopFlag);
            AudioManager.Instance.PlayLoopBGM();
        }


        /// <summary>
        /// BGM停止
        /// </summary>
        public void StopBgm(int fadeTime = 0)
        {
            // fadeTime defaults to 0 when the script omits it.
            AudioManager.Instance.StopBGM(fadeTime);
        }

        /// <summary>
        /// BGM一時停止して再開。フェードタイム操作付き
        /// </summary>
        public void PauseBgm(bool isPause, int fadeTime)
        {
            // The fade time is stored first so it is in place when PauseBGM or UnPauseBGM runs.
            AudioManager.Instance.FadeTimeBGM = fadeTime;
            if (isPause)
            {
                AudioManager.Instance.PauseBGM();
            }
            else
            {
                AudioManager.Instance.UnPauseBGM();
            }
        }

        /// <summary>
        /// 音量操作
        /// </summary>
        public void SetVolumeBgm(int volumeValue, int fadeTime)
        {
            AudioManager.Instance.ChangeFadeVolumeBGM(fadeTime, volumeValue);
        }

        #endregion

        #region SE関係

        /// <summary>
        /// SE演奏
        /// </summary>
        public void PlaySe(int playChannel, string soundName, int repeatFlag, int volumeValue, int fadeTime, int startTime, string regFileName, int regVolumeValue)
        {
            //パラメータをセット
            AudioManager.Instance.AdventureSeSetUp(playChannel, regFileName, volumeValue, fadeTime, startTime, repeatFlag);

            //再生フラグによって演奏処理を変える
            if (repeatFlag == 1)
            {
                // repeatFlag 1 plays once through PlaySE. Any other value, such as 0 or 2, takes
                // the PlayLoopSE path.
                AudioManager.Instance.PlaySE(playChannel, false);
            }
            else
            {
                AudioManager.Instance.PlayLoopSE(playChannel, false);
            }
        }

        /// <summary>
        /// SE停止
        /// </summary>
        public void StopSe(int playChannel, int fadeTime = 0)
        {
            AudioManager.Instance.StopSE(playChannel, fadeTime, false);
        }

        /// <summary>
        /// 音量操作
        /// </summary>
        public void SetVolumeSe(int playChannel, int volumeValue, int fadeTime)
        {
            AudioManager.Instance.ChangeVolumeSE(playChannel, volumeValue, fadeTime);
        }

        /// <summary>
        /// SEが終了するのを待つ                #930
        /// </summary>
        public void SetWaitSe(int playChannel, WaitScriptController.CancelType cancelType = WaitScriptController.CancelType.AllTypeCancel)
        {
            //鳴っているSEの残り時間(ミリ秒)だけ待つ
            AudioSource audioSource = AudioManager.Instance.GetAudioSourceSE(playChannel);
            // Gives the remaining time in whole milliseconds, truncated. For example, a 3.5 s clip
            // at time 1.2 s gives (3.5 - 1.2) * 1000 = 2300, and a channel that is not playing
            // gives 0.
            int waitTime = audioSource.isPlaying ? (int)((audioSource.clip.length - audioSource.time) * 1000) : 0;
            // cancelType is passed unchanged to the shared wait.
            GameManager.Instance.WrapperManager.WaitWrapper.Wait(waitTime, cancelType);
        }

        /// <summary>
        /// SEエフェクト演奏
        /// </summary>
        public void SetEffectSe(string effectType)
        {
        }

        #endregion

        #region SYSTEM_SE関係

        /// <summary>
        /// With the defaults, a bare call plays once at volume 100 with no fade and no start
        /// offset. As with PlaySe, only repeatFlag 1 plays once and other values loop.
        /// </summary>
        public void PlaySysSe(int playChannel, string soundName, int repeatFlag = 1, int volumeValue = 100, int fadeTime = 0, int startTime = 0)
        {
            //パラメータをセット
            AudioManager.Instance.AdventureSysSeSetUp(playChannel, soundName, repeatFlag, volumeValue, fadeTime, startTime);

            //再生フラグによって演奏処理を変える
            if (repeatFlag == 1)
            {
                AudioManager.Instance.PlaySysSE(playChannel);
            }
            else
            {
                AudioManager.Instance.PlayLoopSysSE(playChannel);
            }
        }

        public void StopSysSe(int playChannel)
        {
            AudioManager.Instance.StopSysSE(playChannel);
        }

        #endregion

        #region 環境音関係(AMBSE)

        //環境音再生
        public void PlayAmbSe(string soundName, int volumeValue = 100, int fadeTime = 0, int startTime = 0)
        {
            DataBaseHolder db = DataBaseHolder.Instance;

            //SE_Dataを設定
            AudioManager.Instance.AdventureAmbSeSetUp(
                soundName, volumeValue, fadeTime, startTime);
            //環境音を再生
            AudioManager.Instance.PlayAmbSE();
        }

        //環境音停止
        public void StopAmbSe(int fadeTime = 0)
        {
            // As in PauseBgm, the fade time is stored on the manager before the stop call that
            // follows.
            AudioManager.Instance.FadeTimeAmbSE = fadeTime;
            AudioManager.Instance.StopAmbSE();
        }

        //ボリューム変更
        public void SetVolumeAmbSe(int volumeValue = 100, int fadeTime = 0)
        {
            AudioManager.Instance.ChangeVolumeAmbSE(volumeValue);
        }

        //特殊効果演奏
        public void SetEffectAmbSe(string effectType)
        {
        }

        //自動演奏フラグ変更
        public void SetAutoAmbSe(string playFlag)
        {
        }
        #endregion

        #region VOICE関係

        //ボイスを再生
        public void PlayVoice(int playChannel, string voiceName, int volumeValue = 100, int fadeTime = 0, int startTime = 0)
        {
            DataBaseHolder db = DataBaseHolder.Instance;

            //VOICE_Dataを設定
            AudioManager.Instance.VoiceSetUp(
                playChannel, voiceName, volumeValue, fadeTime, startTime);
            //VOICEを再生
            AudioManager.Instance.PlayVoice(playChannel);
        }

        //ボリューム変更
        public void SetVolumeVoice(int playChannel, int volumeValue, int fadeTime)
        {
            // Arguments go in the order volume, then channel, the reverse of this method's own
            // parameter order.
            AudioManager.Instance.ChangeVolumeVoice(volumeValue, playChannel);
        }

        /// <summary>
        /// ボイスが終わるのを待つ               #931
        /// </summary>
        public void WaitVoice(int playChannel, WaitScriptController.CancelType cancelType = WaitScriptController.CancelType.AllTypeCancel)
        {
            //鳴っているボイスの残り時間(ミリ秒)だけ待つ
            AudioSource audioSource = AudioManager.Instance.GetAudioSourceVoice(playChannel);
            // Uses the same remaining-time rule as SetWaitSe, applied to the voice channel. For
            // example, a 2 s voice at 0.5 s waits 1500 ms.
            int waitTime = audioSource.isPlaying ? (int)((audioSource.clip.length - audioSource.time) * 1000) : 0;
            GameManager.Instance.WrapperManager.WaitWrapper.Wait(waitTime, cancelType);
        }

        #endregion
    }
}
