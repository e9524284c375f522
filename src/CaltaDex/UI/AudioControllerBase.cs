/*
 * Abstract MonoBehaviour that holds one sound's public playback settings for derived controllers.
 * Initialize resets every setting to empty, zero, false or Off. Setup, which each subclass
 * supplies, creates the AudioSource. Because Initialize sets soundSource to null, it has to run
 * before Setup. The accessors from SetIsMute onward need a source, so they also require Setup to
 * have run.
 */
using UnityEngine;

namespace CaltaDex.UI
{
    public abstract class AudioControllerBase : MonoBehaviour
    {
        //サウンドのファイル名
        public string soundName;
        public string soundClipName;

        //リピートサウンドの際に回した音が重複した場合バグるので、AudioSource自体を代入して止めてやる
        public AudioSource soundSource;

        // 一時停止フラグ
        public bool isPauseFlag;

        // パーセント扱いにならどうか
        public bool isPercenFlag;

        // サウンドの音量調整の値保持 10％なら100が入ってくる
        public int volumeValue;

        // リピートフラグ ----> 再生回数
        public int repeatFlag;
        public int fadeTime;

        // どのタイミングでサウンドを再生するのか
        public AutoPlayFlag autoPlay;

        // サウンドを再度取得するときにファイル名を記憶させておく変数 --->SE
        public string regFileName;

        // サウンドの音量を記憶させておく変数 --->SE
        public int regVolumeValue;

        //サウンドの開始位置
        public int loopStartTime;

        //サウンドのループフラグ
        public bool isLoopFlag;

        //ウェイトタイム
        public int waitTime;

        //リピート回数
        public int repeatCount;

        public enum AutoPlayFlag
        {
            Off,
            On,
        }

        /// <summary>
        /// Implementations create and assign soundSource. Call this after Initialize.
        /// </summary>
        public abstract void Setup();

        //　＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        //　*@brief :   各情報の情報をすべて空にする
        //＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        public virtual void Initialize()
        {
            soundName = string.Empty;
            soundClipName = string.Empty;
            // Only the reference is cleared; any AudioSource component already added stays on the
            // GameObject.
            soundSource = null;
            isPauseFlag = false;
            isPercenFlag = false;
            volumeValue = 0;
            repeatFlag = 0;
            fadeTime = 0;

            // Off is the play timing after every reset.
            autoPlay = AutoPlayFlag.Off;
            regFileName = string.Empty;
            regVolumeValue = 0;
            loopStartTime = 0;
            isLoopFlag = false;
            waitTime = 0;
            repeatCount = 0;

            Debug.Log("SoundBaseInit!");
        }


        // ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        //　*@brief :    記憶しておくファイル名を記録
        //　*@param :    記憶させしたい名前
        // ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        public void SetRegFileName(string regSoundName)
        {
            regFileName = regSoundName;
        }


        // ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        //　*@brief :    音量を記憶しておくファイル名を記録
        //　*@param :   記憶させしたい音量
        // ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
        public void SetRegVolumeValue(int regVolumeValue)
        {
            this.regVolumeValue = regVolumeValue;
        }

        public void SetLoopStartTime(int loopStartTime)
        {
            this.loopStartTime = loopStartTime;
        }

        public void SetIsLoopFlag(bool isLoopFlag)
        {
            this.isLoopFlag = isLoopFlag;
        }

        public void SetVolumeValue(int volumeValue)
        {
            this.volumeValue = volumeValue;
        }

        public void SetFadeTime(int fadeTime)
        {
            this.fadeTime = fadeTime;
        }

        public void SetIsMute(bool value)
        {
            // Throws if Setup has not run, or if a later Initialize cleared soundSource.
            soundSource.mute = value;
        }

        public float GetSoundPlayTime()
        {
            // Current playback position of the source, in seconds.
            return soundSource.time;
        }

        public float GetSoundLength()
        {
            // Also needs a clip assigned to the source. The length is in seconds.
            return soundSource.clip.length;
        }

        public bool IsMute()
        {
            return soundSource.mute;
        }

        public bool IsPlaying()
        {
            return soundSource.isPlaying;
        }

        //リピートカウントの値を設定
        public void SetRepeatCount(int repeatValue)
        {
            // Only stores the count; nothing in this class reads it.
            repeatCount = repeatValue;
        }
    }
}
