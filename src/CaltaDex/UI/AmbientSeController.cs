/*
 * Plays one ambient sound through a single AudioSource that is routed to a mixer group. Init
 * creates the source. One of three setup methods then checks that the file exists, fetches the
 * clip from SoundResourceManager and sets the volume. PlayAmbientSE starts playback and
 * StopAmbientSE fades it out. The setup volumes are products of percent-style settings scaled by
 * 0.01, and the config mute flag forces the config part to zero. The clip is released through
 * SoundResourceManager either when playback stops on its own or after a fade-out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

using CaltaDex.System;
using CaltaDex;

namespace CaltaDex.UI
{
    public class AmbientSeController : BaseSoundPlayer
    {
        // サウンドのパス（相対パス）
        private const string AmbientSe_SoundPath = "/sound/amb/";

        // 再生用のオーディオソース
        private AudioSource soundSource;
        /// <summary>
        /// Assigned only in Init. SetMixerGroup reroutes the source without touching this field.
        /// </summary>
        private AudioMixerGroup mixerGroup;


        /// <summary>
        /// Handle of the pending RemoveClip wait. It is kept so that a replay or a stop can cancel
        /// it before another one starts.
        /// </summary>
        Coroutine removeCoroutine;

        /// <summary>
        /// Copy of volumeValue taken when ChangeMuteAmbSE mutes, and written back into volumeValue
        /// on unmute.
        /// </summary>
        public float beforeVolume { get; private set; }

        /// <summary>
        /// 環境音SE再生コントローラの基盤初期化
        /// </summary>
        public void Init(AudioMixer audioMixer, string mixerName)
        {

            // The first matching group is used for both the source and mixerGroup. The mixer must
            // contain a group matching mixerName, or indexing [0] throws.
            AudioMixerGroup[] findMixerClass = audioMixer.FindMatchingGroups(mixerName);
            // サウンドソースの追加
            soundSource = gameObject.AddComponent<AudioSource>();

            soundSource.outputAudioMixerGroup = findMixerClass[0];

            mixerGroup = findMixerClass[0];


        }
        // サウンドの再生準備
        // ファイル名を指定して環境音SEをセットする
        public void TestAmbientSeSetUp(string regFile)
        {
            //サウンドデータを取得
            SoundResourceManager loadSoundFile = GameManager.Instance.SoundResourceManager;

            // If the check fails, the source is stopped and the method returns before the clip,
            // volume or position are touched. CheckAMBData has already set NonDataFlag by then.
            if (true != CheckAMBData(regFile))
            {
                //初期化
                Stop(soundSource);
                return;
            }

            // ConfigMuteCheck must run before ConfigVolume, because ConfigVolume reads the
            // muteFlag it sets. For example, master 80 and ambient 50 give 0.8 × 0.5 = 0.4, or 0
            // when muted.
            AudioClip loadSound = loadSoundFile.GetAudioClip(regFile);

            //コンフィグのミュートの確認
            muteFlag = ConfigMuteCheck();

            //ボリュームはマスター音量×コンフィグ環境音音量
            float calcVolume = ConfigVolume();

            //ロードしたサウンドをAudioSourceにセット、音量調整
            soundSource.clip = loadSound;
            soundSource.volume = calcVolume;
            // Test playback starts from the beginning and loop is not set here, so the source
            // keeps whatever loop value it already had.
            soundSource.time = 0f;


            //サウンドソースのセット
            SetSoundSourceParam(regFile, 0, calcVolume, 0, false);


        }

        // サウンドの再生準備
        // ファイル名、音量、フェード時間、開始位置を指定して環境音SEをセットする
        public void AdventureAmbSeSetUp(string soundName, int _volumeValue,
           int fadeTime, int startTime)
        {
            //サウンドデータを取得
            SoundResourceManager loadSoundFile = GameManager.Instance.SoundResourceManager;

            if (true != CheckAMBData(soundName))
            {
                //初期化
                Stop(soundSource);
                return;
            }

            // The script volume scales the config volume. For example, _volumeValue 50 with master
            // 80 and ambient 50 gives 0.5 × 0.4 = 0.2.
            AudioClip loadSound = loadSoundFile.GetAudioClip(soundName);

            //コンフィグのミュートの確認
            muteFlag = ConfigMuteCheck();

            //ボリュームはスクリプト入力値＋マスターボリューム＋SEボリュームをかけた値
            float calcVolume = ((_volumeValue * 0.01f) * ConfigVolume());

            //ロードしたサウンドをAudioSourceにセット、音量調整
            soundSource.clip = loadSound;
            soundSource.volume = calcVolume;
            // AudioSource.time is in seconds, so startTime is taken as a whole number of seconds
            // into the clip.
            soundSource.time = startTime;
            soundSource.loop = true;

            SetSoundSourceParam(soundName, fadeTime, calcVolume, startTime, true);

        }

        public void SetAmbData(string soundName)
        {
            //サウンドデータを取得
            SoundResourceManager loadSoundFile = GameManager.Instance.SoundResourceManager;

            if (true != CheckAMBData(soundName))
            {
                //初期化
                Stop(soundSource);
                return;
            }

            AudioClip loadSound = loadSoundFile.GetAudioClip(soundName);

            DataBaseHolder dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            // The database entry's volume_value takes the place of the script volume used by
            // AdventureAmbSeSetUp. For example, 80 with a config volume of 0.4 gives 0.32.
            Ambientse ambSe = dataBase.GetAmbSe(soundName);

            //取得したサウンド情報からボリュームを取得
            float getVolumeValue = (float)(ambSe.volume_value * 0.01f);

            //コンフィグのミュートの確認
            muteFlag = ConfigMuteCheck();

            //ボリュームはデータベースの値＋マスターボリューム＋環境音ボリュームをかけた値
            float calcVolume = (getVolumeValue) * ConfigVolume();

            //ロードしたサウンドをAudioSourceにセット、音量調整
            soundSource.clip = loadSound;
            soundSource.volume = calcVolume;
            soundSource.time = 0f;
            // Setting a component's name renames its GameObject, and that name is what SoundName
            // returns later.
            soundSource.name = soundName;
            soundSource.loop = true;

            // Uses the current fadeTime field, which callers set beforehand through FadeTime. The
            // start position is fixed at 0.
            SetSoundSourceParam(soundName, fadeTime, calcVolume, 0, true);

        }

        //バックログの呼び出し用
        public void ChangeVolumeAmbSE(float changeVolume)
        {
            // With no clip loaded, both the source volume and the stored volumeValue stay
            // unchanged.
            if (soundSource.clip == null)
            {
                return;
            }
            // Converts the raw percent without the config factors: 60 becomes 0.6 whatever the
            // master or ambient settings are.
            float calcVolume = changeVolume * 0.01f;

            soundSource.volume = calcVolume;
            this.volumeValue = changeVolume;
        }

        //バックログの呼び出し用
        public void ChangeMuteAmbSE(bool _muteFlag)
        {
            // Mutes the source directly. The source volume is left alone; only volumeValue is
            // saved or restored below.
            soundSource.mute = _muteFlag;
            this.muteFlag = _muteFlag;

            if (_muteFlag == true)
            {
                beforeVolume = this.volumeValue;
            }
            else
            {
                this.volumeValue = beforeVolume;
            }
        }

        public void PlayAmbientSE()
        {
            // Starts playback and the fade-in, then replaces any pending RemoveClip wait so that
            // only one coroutine watches this source.
            Play(soundSource);
            FadeIn(soundSource);
            if (removeCoroutine != null)
            {
                StopCoroutine(removeCoroutine);
            }
            removeCoroutine = StartCoroutine(RemoveClip());
        }

        public void StopAmbientSE()
        {
            if (removeCoroutine != null)
            {
                StopCoroutine(removeCoroutine);
            }
            // After the wait is cancelled, the clip is released by the DestroyAudioClip callback
            // at the end of the fade-out, not by RemoveClip.
            FadeOut(DestroyAudioClip, soundSource, null);
        }

        void DestroyAudioClip()
        {
            SoundResourceManager loadSoundFile = GameManager.Instance.SoundResourceManager;
            // Releases the clip by the current soundName. RemoveClip, by contrast, captures the
            // name when it starts.
            loadSoundFile.DestroyAudioClip(soundName);
        }

        IEnumerator RemoveClip()
        {
            // Captured before waiting, so a later change to soundName does not change which clip
            // is released.
            string clipName = soundName;
            // Checked once per frame until the source is no longer playing, whether playback ended
            // or was stopped.
            yield return new WaitUntil(() => soundSource.isPlaying == false);
            SoundResourceManager loadSoundFile = GameManager.Instance.SoundResourceManager;
            loadSoundFile.DestroyAudioClip(clipName);

            yield return null;
        }

        public bool ConfigMuteCheck()
        {
            // If either the ambient switch or the master switch is off, the source is muted and
            // true is returned. With both on, the source is unmuted and false is returned.
            if (CaltaDex.System.UserSaveData.UserConfig.Sound.isAmbient == false)
            {
                soundSource.mute = true;
                return true;
            }
            else if (CaltaDex.System.UserSaveData.UserConfig.Sound.isMasterVol == false)
            {
                soundSource.mute = true;
                return true;
            }

            soundSource.mute = false;
            return false;
        }

        public int FadeTime
        {
            get
            {
                return fadeTime;
            }
            set
            {
                fadeTime = value;
            }
        }

        //当グループのMUTEと音量をチェックして返す
        float ConfigVolume()
        {
            int masterVolValue = CaltaDex.System.UserSaveData.UserConfig.Sound.MasterVolValue;
            int ambientVolValue = CaltaDex.System.UserSaveData.UserConfig.Sound.AmbientValue;

            // Both settings are percentages: master 100 and ambient 30 give 1.0 × 0.3 = 0.3.
            float playVol = (masterVolValue * 0.01f) * (ambientVolValue * 0.01f);

            // Relies on muteFlag having been set first by ConfigMuteCheck.
            if (muteFlag == true)
            {
                playVol = 0f;
            }

            return playVol;
        }

        public string SoundName
        {
            get
            {
                // Returns the GameObject's name, which in this class only SetAmbData changes.
                return soundSource.name;
            }
        }

        public void SetMixerGroup(AudioMixerGroup audioMixerGroup)
        {
            soundSource.outputAudioMixerGroup = audioMixerGroup;
        }

        public bool PlayAmbSeFlag
        {
            get
            {
                return soundSource.isPlaying;
            }
        }


        //データが存在するか確認
        private bool CheckAMBData(string fileName)
        {
            // A false result from SetAudioData for a file under the ambient path marks the
            // controller as having no data and shows a debug telop naming the file.
            if (false == SetAudioData(AmbientSe_SoundPath, fileName, string.Empty))
            {
                // AudioManager skips ambient volume, mute, play and stop calls while this flag is
                // true.
                this.NonDataFlag = true;
                string tempName = "AmbientSE：" + fileName + "がありませんでした";
                SingletonMonoBehaviour<DebugTelop>.Instance.SetDebugTelop(tempName);

                return false;
            }

            return true;
        }

        public bool NonAMBDataFlag
        {
            get
            {
                return NonDataFlag;
            }
        }
    }
}
