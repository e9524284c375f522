/*
 * Plays background music as an intro clip on one AudioSource and a loop clip on a second one,
 * starting the loop with PlayScheduled at the moment the intro ends so the two join without a gap.
 * Each setup method resets the playback flags, looks up the track in DataBaseHolder and scales its
 * volume by the user config. It then takes a single-clip path when no "_loop" file exists, or a
 * two-clip path otherwise. A Play method then starts sound and the LoopBGM coroutine, which raises
 * endFlag once playback finishes. Position, pause and resume treat both clips as one timeline,
 * with loop times offset by the intro length. Init must run first.
 */
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using CaltaDex.System;
using UnityEngine.Audio;
using System.Linq;

namespace CaltaDex.UI
{
    /// <summary>
    /// loopFlag, pauseFlag, volumeValue, fadeTime, muteFlag, NonDataFlag, soundName and
    /// fadeOutTween are not declared here, so they come from BaseSoundPlayer and are shared with
    /// its helpers such as FadeIn, FadeOut and SetSoundSourceParam.
    /// </summary>
    public class AudioController : BaseSoundPlayer
    {
        /// <summary>
        /// Plays the intro part, or the whole track when there is no loop file. Most time
        /// arithmetic below uses this clip's length as the point where the loop part begins.
        /// </summary>
        private AudioSource soundSource;
        /// <summary>
        /// Plays the "_loop" part after the intro. Its clip is null for tracks without a loop file,
        /// and most members check that before touching it.
        /// </summary>
        private AudioSource loopSource;

        private const string BGM_SoundPath = "/sound/bgm/";

        /// <summary>
        /// True for the two-clip layout. Every single-clip path sets it false, which makes LoopBGM
        /// replay the intro itself instead of handing over to the loop source.
        /// </summary>
        private bool loopPlayFlag;
        /// <summary>
        /// In TitleSoundSetUp this first holds the file name used to find the audio files, then is
        /// replaced by the display title once loading is done.
        /// </summary>
        public string bgmTitleName { get; private set; }

        /// <summary>
        /// Copy of volumeValue taken when muting, written back when unmuting.
        /// </summary>
        public float beforeVolume { get; private set; }

        /// <summary>
        /// Cleared when LoopBGM starts. Set by LoopBGM or MidstreamLoopBGM once the last source has
        /// stopped and both have been rewound.
        /// </summary>
        public bool endFlag { get; private set; }

        /// <summary>
        /// Records that the intro was the source paused. The AudiNowTime setter swaps this with
        /// loopPauseFlag when a paused position is moved across the intro length.
        /// </summary>
        public bool introPauseFlag { get; private set; }

        public bool loopPauseFlag { get; private set; }

        public bool introPlaying { get; private set; }

        public bool loopPlaying { get; private set; }

        public bool loopNowPlayFlag { get; private set; }

        /// <summary>
        /// Set by the setup methods, which lets a caller tell which kind of setup ran last.
        /// </summary>
        public bool changeTitleBGMFlag { get; set; }

        /// <summary>
        /// In SetBGMData this stays true only when the same track is already playing and the
        /// request is ignored; every other branch there clears it.
        /// </summary>
        public bool changeBGMFlag { get; set; }

        /// <summary>
        /// Combined-timeline position captured by PauseBGM. AudiNowTime returns it while paused,
        /// and UnPauseBGM resets it to 0 after resuming.
        /// </summary>
        private float pauseTime;

        /// <summary>
        /// Holds the running LoopBGM or MidstreamLoopBGM. PlayLoopBGM, StopBGM and the AudiNowTime
        /// setter stop it before starting another, so two watchers do not race on the flags.
        /// </summary>
        private Coroutine coroutine;

        public void Init(AudioMixer audioMixer, string mixerName)
        {
            // Both sources live on this GameObject and are created here, so every other member
            // needs Init to have run first. playOnAwake is off so nothing sounds until a Play
            // method is called.
            soundSource = this.gameObject.AddComponent<AudioSource>();
            soundSource.playOnAwake = false;

            loopSource = this.gameObject.AddComponent<AudioSource>();
            loopSource.playOnAwake = false;
            // FindMatchingGroups matches by path, so it can return several groups. Both sources
            // are routed to the first one returned, which throws if the array is empty.
            AudioMixerGroup[] audioMixerGroups = audioMixer.FindMatchingGroups(mixerName);
            var mixerGroup = audioMixerGroups.ToList().Find(x => x.name == mixerName);
            soundSource.outputAudioMixerGroup = audioMixerGroups[0];
            loopSource.outputAudioMixerGroup = audioMixerGroups[0];
        }

        public void TitleSoundSetUp()
        {
            // Every setup resets the same flags first, so state from the previous track does not
            // leak into LoopBGM or the pause logic.
            introPlaying = true;
            loopPlaying = true;

            loopPlayFlag = true;
            NonDataFlag = false;

            changeTitleBGMFlag = true;
            changeBGMFlag = false;
            var dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var bgm = dataBase.GetTitleBgm();

            var music = dataBase.GetBgmMode(bgm.bgmfilename);
            // Marks the title track as heard and, a few lines below, registers it with the gallery
            // reading command, so playing it at the title counts as unlocking it.
            dataBase.SetBgmRedingFlag(bgm.bgmfilename, true);

            bgmTitleName = music.bgmFileName;

            // ConfigMuteCheck also sets the mute state of both sources, not just this flag.
            muteFlag = ConfigMuteCheck();
            // Final level is master × BGM config × per-track value. Example: master 80, BGM 50,
            // track 100 gives 0.8 × 0.5 × 1.0 = 0.4.
            float volume = ConfigVolume() * (music.bgmVolumeValue / 100f);

            WrapperManager wrapper = GameManager.Instance.WrapperManager;

            wrapper.SetCommandWrapper.CommandManager.GalleryMusicReading.SetReadingId(music.bgmName);

            // DOTween's Complete jumps the tween to its end at once, so a running fade-out
            // finishes before new clips are assigned instead of fading them.
            if (fadeOutTween != null)
            {
                fadeOutTween.Complete();
                fadeOutTween = null;
            }

            // Whether a "_loop" file exists decides the layout. The true branch below is the
            // single-clip path.
            if (!SetAudioData(BGM_SoundPath, bgmTitleName + "_loop"))
            {
                // Passing false checks only the main file, since this path needs no loop file.
                if (!CheckBGMData(bgmTitleName, false))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }

                var soundResourceManager = GameManager.Instance.SoundResourceManager;

                // The previous track's loop clip is released and cleared. A null loop clip makes
                // LoopBGM, AudiNowTime and AudioLength treat the track as single-clip.
                if (loopSource != null && loopSource.clip != null)
                {
                    soundResourceManager.DestroyAudioClip(loopSource.clip.name);

                    loopSource.clip = null;
                }

                SetClip(soundSource, GameManager.Instance.SoundResourceManager.GetAudioClip(music.bgmName));

                soundSource.volume = volume;
                soundSource.time = 0;
                // Clips are renamed to the data name. ChangeVolumeBGM and SetConfigVolume look the
                // track up by clip.name, and Action and DestroyAudioClip release clips by that
                // name.
                soundSource.clip.name = music.bgmFileName;

                loopPlayFlag = false;

                // Replaced only after the file-based work above, because that work needs the file
                // name.
                bgmTitleName = music.bgmTitle;

                // Fade value 0 and the last argument true are passed for the title, where the
                // other setups pass their own values.
                SetSoundSourceParam(music.bgmName, 0, volume, 0, true);

                return;
            }
            else
            {
                if (!CheckBGMData(bgmTitleName))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }
                // Two-clip path: the intro is loaded from the bare name and the loop from name +
                // "_loop".
                SetClip(soundSource, loopSource, GameManager.Instance.SoundResourceManager.GetAudioClip(music.bgmName), GameManager.Instance.SoundResourceManager.GetAudioClip(music.bgmName + "_loop"));

                if (soundSource != null && loopSource != null)
                {
                    soundSource.volume = volume;
                    loopSource.volume = volume;

                    soundSource.time = 0;
                    loopSource.time = 0;

                    soundSource.clip.name = music.bgmFileName;
                    loopSource.clip.name = music.bgmFileName + "_loop";

                    // The title's loop part repeats by itself. The other setups leave this to
                    // LoopFlag or PlayLoopBGM, which copy loopFlag onto it.
                    loopSource.loop = true;
                }
                // The loop position comes from the title BGM record and is converted by Calculator
                // before being handed on.
                var loopPosition = Calculator.GetCalcMillisecond(bgm.bgmloopposition);
                bgmTitleName = music.bgmTitle;
                SetSoundSourceParam(music.bgmName, 0, volume, loopPosition, true);
            }
        }

        public void MusicGallerySoundSetUp()
        {
            // Turning off the loop source's repetition and loopFlag makes a gallery track play
            // through once. In single-clip mode LoopBGM then exits after one pass instead of
            // restarting the intro.
            if (loopSource.clip != null)
            {
                loopSource.loop = false;
            }

            loopFlag = false;
        }

        public void MusicGalleryChangeSound(string nextName)
        {
            // Unlike the title and adventure setups, this neither completes a running fade-out nor
            // marks the track as heard.
            introPlaying = true;
            loopPlaying = true;

            loopPlayFlag = true;
            NonDataFlag = false;

            changeTitleBGMFlag = false;
            changeBGMFlag = false;

            var dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var music = dataBase.GetBgmMode(nextName);

            var soundResourceManager = GameManager.Instance.SoundResourceManager;

            muteFlag = ConfigMuteCheck();
            float volume = ConfigVolume() * (music.bgmVolumeValue / 100f);

            // The same two-layout choice as TitleSoundSetUp, keyed on nextName. Here the database
            // record's bgmHalfwayLoop decides the last argument.
            if (!SetAudioData(BGM_SoundPath, nextName + "_loop"))
            {
                if (!CheckBGMData(nextName, false))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }

                if (loopSource != null && loopSource.clip != null)
                {
                    soundResourceManager.DestroyAudioClip(loopSource.clip.name);

                    loopSource.clip = null;
                }

                SetClip(soundSource, soundResourceManager.GetAudioClip(nextName));

                soundSource.volume = volume;
                soundSource.time = 0;
                soundSource.clip.name = nextName;

                loopPlayFlag = false;

                if (loopSource.clip != null)
                {
                    Stop(loopSource);
                    soundResourceManager.DestroyAudioClip(loopSource.clip.name);

                    loopSource.clip = null;
                }

                SetSoundSourceParam(music.bgmName, 0, volume, 0, music.bgmHalfwayLoop);

                return;
            }
            else
            {
                if (!CheckBGMData(nextName))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }
                SetClip(soundSource, loopSource, soundResourceManager.GetAudioClip(nextName), soundResourceManager.GetAudioClip(nextName + "_loop"));

                // The sources start silent, and the target volume goes only to
                // SetSoundSourceParam. Here the audible level is left to the helpers that later
                // play or fade in.
                soundSource.volume = 0;
                loopSource.volume = 0;

                soundSource.time = 0;
                loopSource.time = 0;

                soundSource.clip.name = nextName;
                loopSource.clip.name = nextName + "_loop";

                // The intro must not repeat itself, or the loop scheduled at its end would never
                // be reached.
                soundSource.loop = false;

                var loopPosition = Calculator.GetCalcMillisecond(music.bgmLoopPosition);
                SetSoundSourceParam(nextName, 0, volume, loopPosition, music.bgmHalfwayLoop);
            }
        }

        /// <summary>
        /// アドベンチャーのBGM設定
        /// </summary>
        /// <param name="_soundName">サウンドデータの名前</param>
        /// <param name="_fadeTime">フェード時間</param>
        /// <param name="_volumeValue">アドベンチャーで設定されているボリューム</param>
        /// <param name="_loopStartTime">ループ開始時間</param>
        /// <param name="_isLoop">ループするか</param>


        public void AdventureSoundSetUp(string _soundName, int _fadeTime, float _volumeValue, int _loopStartTime, bool _isLoop)
        {
            // Same flag reset as the other setups. loopFlag is also forced on so adventure music
            // repeats until stopped.
            introPlaying = true;
            loopPlaying = true;

            loopPlayFlag = true;
            NonDataFlag = false;

            changeTitleBGMFlag = false;
            changeBGMFlag = false;

            loopFlag = true;

            var dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var music = dataBase.GetBgmMode(_soundName);
            var soundResourceManager = GameManager.Instance.SoundResourceManager;

            // Marks the track as heard, as the title setup does.
            SingletonMonoBehaviour<DataBaseHolder>.Instance.SetBgmRedingFlag(_soundName, true);

            muteFlag = ConfigMuteCheck();

            // The scene's own volume is one more factor. Example: scene 50, master 80, BGM 50,
            // track 100 gives 0.5 × 0.8 × 0.5 × 1.0 = 0.2.
            float volume = (_volumeValue / 100f) * ConfigVolume() * (music.bgmVolumeValue / 100f);

            if (fadeOutTween != null)
            {
                fadeOutTween.Complete();
                fadeOutTween = null;
            }

            if (!SetAudioData(BGM_SoundPath, _soundName + "_loop"))
            {
                if (!CheckBGMData(_soundName, false))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }

                if (loopSource != null && loopSource.clip != null)
                {
                    soundResourceManager.DestroyAudioClip(loopSource.clip.name);

                    loopSource.clip = null;
                }

                SetClip(soundSource, soundResourceManager.GetAudioClip(_soundName));

                soundSource.volume = volume;
                soundSource.time = 0;
                soundSource.clip.name = _soundName;

                loopPlayFlag = false;

                if (loopSource.isPlaying == true)
                {
                    Stop(loopSource);
                    soundResourceManager.DestroyAudioClip(loopSource.clip.name);

                    loopSource.clip = null;
                }

                // The single-clip path passes a fixed fade value of 3000 and the database's
                // bgmHalfwayLoop. The two-clip path below uses the caller's _fadeTime,
                // _loopStartTime and _isLoop.
                SetSoundSourceParam(music.bgmName, 3000, volume, 0, music.bgmHalfwayLoop);

                return;
            }
            else
            {
                if (!CheckBGMData(_soundName))
                {
                    // Unlike the other setups, a missing file here returns without stopping either
                    // source, so whatever was playing keeps playing.
                    return;
                }
                SetClip(soundSource, loopSource, soundResourceManager.GetAudioClip(_soundName), soundResourceManager.GetAudioClip(_soundName + "_loop"));

                soundSource.volume = 0;
                loopSource.volume = 0;

                soundSource.time = 0;
                loopSource.time = 0;

                soundSource.clip.name = _soundName;
                loopSource.clip.name = _soundName + "_loop";

                soundSource.loop = false;

                SetSoundSourceParam(_soundName, _fadeTime, volume, _loopStartTime, _isLoop);
            }
        }

        /// <summary>
        /// 音楽セットアップ
        /// </summary>
        /// <param name="_bgmData">音楽データ1</param>

        public void SetBGMData(string _bgmData, bool flag = false)
        {
            introPlaying = true;
            loopPlaying = true;

            loopPlayFlag = true;
            NonDataFlag = false;

            changeTitleBGMFlag = false;
            changeBGMFlag = true;

            // Trace for a repeat request: soundName equals _bgmData and a source is playing.
            // Without flag, the method returns with changeBGMFlag still true and the current
            // playback untouched. With flag, both sources are stopped and the track reloads from
            // the start. Any other case clears changeBGMFlag and loads normally.
            if (soundName == _bgmData)
            {
                if (soundSource.isPlaying || loopSource.isPlaying)
                {
                    if (flag)
                    {
                        changeBGMFlag = false;
                        soundSource.Stop();
                        loopSource.Stop();
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    changeBGMFlag = false;
                }
            }
            else
            {
                changeBGMFlag = false;
            }

            // Completes the pending fade-out so it cannot act on the sources after the new clips
            // are set.
            fadeOutTween.Complete();

            var dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var music = dataBase.GetBgmMode(_bgmData);

            var soundResourceManager = GameManager.Instance.SoundResourceManager;

            muteFlag = ConfigMuteCheck();
            // Same volume formula as the title setup, without a scene factor.
            float volume = ConfigVolume() * (music.bgmVolumeValue / 100f);

            if (!SetAudioData(BGM_SoundPath, _bgmData + "_loop"))
            {
                if (!CheckBGMData(_bgmData, false))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }

                if (loopSource != null && loopSource.clip != null)
                {
                    soundResourceManager.DestroyAudioClip(loopSource.clip.name);

                    loopSource.clip = null;
                }

                SetClip(soundSource, soundResourceManager.GetAudioClip(_bgmData));

                soundSource.volume = volume;
                soundSource.time = 0;
                soundSource.clip.name = _bgmData;

                loopPlayFlag = false;

                if (loopSource.isPlaying == true)
                {
                    Stop(loopSource);
                    soundResourceManager.DestroyAudioClip(loopSource.clip.name);
                }

                // The single-clip path does not mark the track as heard or register it with the
                // gallery; only the two-clip path below does.
                SetSoundSourceParam(music.bgmName, 500, volume, 0, music.bgmHalfwayLoop);

                return;
            }
            else
            {
                if (!CheckBGMData(_bgmData))
                {
                    Stop(soundSource);
                    Stop(loopSource);
                    return;
                }

                // Marked as heard only after both files are confirmed, so a missing track is not
                // recorded.
                dataBase.SetBgmRedingFlag(_bgmData, true);

                WrapperManager wrapper = GameManager.Instance.WrapperManager;
                wrapper.SetCommandWrapper.CommandManager.GalleryMusicReading.SetReadingId(_bgmData);

                SetClip(soundSource, loopSource, soundResourceManager.GetAudioClip(_bgmData), soundResourceManager.GetAudioClip(_bgmData + "_loop"));

                soundSource.volume = volume;
                loopSource.volume = volume;

                soundSource.time = 0;
                loopSource.time = 0;

                soundSource.clip.name = _bgmData;
                loopSource.clip.name = _bgmData + "_loop";

                soundSource.loop = false;

                var loopPosition = Calculator.GetCalcMillisecond(music.bgmLoopPosition);
                // Both general-purpose paths pass a fade value of 500.
                SetSoundSourceParam(music.bgmName, 500, volume, loopPosition, music.bgmHalfwayLoop);
            }
        }

        /// <summary>
        /// Config変更
        /// </summary>

        public void ChangeVolumeBGM(float changeVolume)
        {
            // Nothing is loaded, so there is no record to read the per-track value from.
            if(soundSource.clip == null)
            {
                return;
            }

            var dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            // The lookup works because every setup renames the intro clip to the track's data
            // name.
            var music = dataBase.GetBgmMode(soundSource.clip.name);

            float volumeValue = music.bgmVolumeValue / 100f;

            // Applied immediately, without a fade, and mirrored into volumeValue so later fades
            // aim at the same level.
            soundSource.volume = ConfigVolume() * volumeValue;
            if (loopSource.clip != null)
            {
                loopSource.volume = ConfigVolume() * volumeValue;
            }
            this.volumeValue = ConfigVolume() * volumeValue;
        }

        public void ChangeFadeVolumeBGM(int _fadeTime, float changeVolume)
        {
            if (soundSource.clip == null)
            {
                return;
            }
            // Stores the fade length for FadeIn. The target then scales by the requested
            // percentage: changeVolume 50 with config 0.4 and track 100 gives 0.4 × 0.5 × 1.0 =
            // 0.2.
            this.fadeTime = _fadeTime;
            var dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            var music = dataBase.GetBgmMode(soundSource.clip.name);
            float volumeValue = music.bgmVolumeValue / 100f;
            float volRes = changeVolume / 100f;

            this.volumeValue = ConfigVolume() * volRes * volumeValue;

            FadeIn(soundSource, loopSource);
        }

        public void SetConfigVolume()
        {
            if (soundSource != null && soundSource.clip != null)
            {
                // Silences the sources but stores the config-based level in volumeValue, leaving
                // the audible level to a later fade.
                soundSource.volume = 0;

                var dataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                var music = dataBase.GetBgmMode(soundSource.clip.name);

                float volumeValue = music.bgmVolumeValue / 100f;

                this.volumeValue = ConfigVolume() * volumeValue;
            }
            if (loopSource != null && loopSource.clip != null)
            {
                loopSource.volume = 0;
            }
        }

        public void ChangeMuteBGM(bool _muteFlag)
        {
            // The sources are muted directly. volumeValue is saved on mute and restored from
            // beforeVolume on unmute, so a config change while muted does not carry over.
            soundSource.mute = _muteFlag;
            loopSource.mute = _muteFlag;
            this.muteFlag = _muteFlag;
            if (_muteFlag)
            {
                beforeVolume = volumeValue;
            }
            else
            {
                volumeValue = beforeVolume;
            }
        }

        /// <summary>
        /// BGM再生
        /// </summary>

        public void PlayBGM(bool flag = false)
        {
            // Starts only the intro source. The loop clip is not scheduled here, and repetition of
            // the loop source is switched off before the watcher coroutine starts.
            if (!soundSource.isPlaying)
            {
                Play(soundSource);
            }
            // Pass true to skip FadeIn when the volume has already been set.
            if (!flag)
            {
                FadeIn(soundSource, loopSource);
            }

            loopSource.loop = false;
            coroutine = StartCoroutine(LoopBGM());
        }

        /// <summary>
        /// BGM停止
        /// </summary>

        public void PauseBGM()
        {
            // Must be read before pauseFlag is set. Once the flag is set, AudiNowTime returns
            // pauseTime itself instead of the real position.
            pauseTime = AudiNowTime;

            if (soundSource.isPlaying)
            {
                Pause(soundSource);

                // Sets the scheduled end of the loop source to now, so the loop start queued for
                // the intro's end does not fire while the intro is paused.
                loopSource.SetScheduledEndTime(AudioSettings.dspTime);

                introPauseFlag = true;
            }
            else if (loopSource.isPlaying)
            {
                Pause(loopSource);
                loopPauseFlag = true;
            }
            // LoopBGM's wait conditions check this flag, so a pause is not mistaken for the end of
            // the track.
            pauseFlag = true;
        }


        /// <summary>
        /// BGM停止解除
        /// </summary>

        public void UnPauseBGM()
        {
            UnPause(soundSource);
            UnPause(loopSource);


            // Resuming inside the intro restarts it at the saved position and re-queues the loop.
            // Example: intro 30 s paused at 12 s, so the loop is scheduled 30 − 12 = 18 s from
            // now.
            if (pauseTime <= soundSource.clip.length)
            {
                soundSource.Play();
                soundSource.time = pauseTime;

                if (loopSource != null && loopSource.clip != null)
                {
                    loopSource.Stop();
                    loopSource.time = 0;
                    var sc = AudioSettings.dspTime + soundSource.clip.length - soundSource.time;
                    loopSource.PlayScheduled(sc);
                }
            }
            else
            {
                soundSource.Stop();

                // Past the intro the loop part resumes alone. Example: intro 30 s, loop 60 s,
                // paused at 40 s; the loop time becomes 40 − 30 = 10. Positions beyond 90 s leave
                // the loop time unchanged.
                var chimeridassoundLength = loopSource.clip.length + soundSource.clip.length;

                // The coroutine runs up to its first yield right away, so loopSource.Play()
                // happens before the time is set on the next lines.
                coroutine = StartCoroutine(MidstreamLoopBGM());
                if (pauseTime <= chimeridassoundLength)
                {
                    loopSource.time = pauseTime - soundSource.clip.length;
                }
            }

            // All pause state is cleared, so AudiNowTime reads the sources again.
            pauseTime = 0;
            introPauseFlag = false;
            loopPauseFlag = false;
            pauseFlag = false;
        }

        /// <summary>
        /// BGM止める
        /// </summary>
        /// <param name="flag">即座に止めたいならばtrue</param>

        public void StopBGM(bool flag = false)
        {
            // A fade-out already in progress is left to finish, and this call does nothing.
            if (fadeOutTween != null)
            {
                return;
            }

            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }


            // Pass true to stop at once. Otherwise the music fades out, and Action releases the
            // clips when the fade ends.
            if (flag)
            {
                if (!pauseFlag)
                {
                    if (soundSource != null)
                    {
                        Stop(soundSource);
                    }
                    if (loopSource != null)
                    {
                        Stop(loopSource);
                    }
                }
                else
                {
                    // A paused stop halts both sources directly, rewinds them to 0 and clears
                    // pauseFlag, so the next play does not resume from the old pause point.
                    if (soundSource != null)
                    {
                        soundSource.Stop();
                    }
                    if (loopSource != null)
                    {
                        loopSource.Stop();
                    }

                    if (soundSource != null)
                    {
                        soundSource.time = 0;
                    }
                    if (loopSource != null)
                    {
                        loopSource.time = 0;
                    }
                    pauseFlag = false;
                }
            }
            else
            {
                // Action is passed as the callback run after the fade.
                FadeOut(Action, soundSource, loopSource);
            }
        }

        void Action()
        {
            // Stops the watcher so it does not set endFlag or rewind sources for a track whose
            // clips are being released.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }

            var soundResourceManager = GameManager.Instance.SoundResourceManager;
            // Clips are released through SoundResourceManager by the names set during setup.
            if (soundSource != null && soundSource.clip != null)
            {
                soundResourceManager.DestroyAudioClip(soundSource.clip.name);
            }
            if (loopSource != null && loopSource.clip != null)
            {
                soundResourceManager.DestroyAudioClip(loopSource.clip.name);
            }
        }

        /// <summary>
        /// BGMループ再生
        /// </summary>

        public void PlayLoopBGM(bool flag = false)
        {
            // Stops the previous watcher first, since a new one is started at the end.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }

            // If the intro is already playing, the existing schedule is left alone and only the
            // fade and watcher are redone.
            if (!soundSource.isPlaying)
            {
                introPlaying = true;
                Play(soundSource);

                if (loopSource.clip != null)
                {
                    loopSource.loop = loopFlag;
                    loopSource.volume = soundSource.volume;
                    // The loop starts when the intro's remaining time runs out. Example: intro 30
                    // s at time 5 s, so the loop is queued 25 s ahead on the DSP clock.
                    var sc = AudioSettings.dspTime + soundSource.clip.length - soundSource.time;
                    loopSource.PlayScheduled(sc);

                }
                else
                {
                    // Without a loop clip the intro repeats itself according to loopFlag.
                    soundSource.loop = loopFlag;
                }
            }

            // Pass true to skip FadeIn; the AudiNowTime setter does this when it restarts playback
            // at a new position.
            if (!flag)
            {
                FadeIn(soundSource, loopSource);
            }

            coroutine = StartCoroutine(LoopBGM());
        }

        IEnumerator LoopBGM()
        {
            endFlag = false;

            // In single-clip mode this loop restarts the intro each time it ends while loopFlag is
            // on. It breaks out once loopFlag is off.
            if (!loopPlayFlag)
            {
                while (true)
                {
                    // The introPauseFlag check keeps a paused intro from counting as finished.
                    yield return new WaitUntil(() => !soundSource.isPlaying && !introPauseFlag);
                    if (!loopFlag)
                    {
                        break;
                    }
                    soundSource.time = 0;
                    Play(soundSource);
                }
            }
            else
            {
                yield return new WaitUntil(() => !soundSource.isPlaying && !introPauseFlag);
            }

            // The intro is over from here on, whichever layout is in use.
            introPlaying = false;

            // With no loop clip, the wait below finds the loop source idle and passes at once, so
            // the track ends right after the intro.
            if (loopSource.clip == null)
            {
                yield return null;
            }

            // Waits for the loop part to end while not paused, which happens only when it was not
            // set to repeat.
            yield return new WaitUntil(()=>!loopSource.isPlaying && !pauseFlag);

            // Both sources are rewound so the next play starts from the top, then endFlag tells
            // callers the track has finished.
            soundSource.time = 0;
            loopSource.time = 0;

            loopPlaying = false;
            endFlag = true;
            yield return null;
        }

        /// <summary>
        /// Plays the loop part alone when playback jumps past the intro, from UnPauseBGM or the
        /// AudiNowTime setter. It then finishes like LoopBGM does.
        /// </summary>
        IEnumerator MidstreamLoopBGM()
        {
            loopSource.Play();
            loopNowPlayFlag = true;
            yield return new WaitUntil(() => !loopSource.isPlaying && !pauseFlag);
            introPlaying = false;
            loopPlaying = false;
            endFlag = true;
            soundSource.time = 0;
            loopSource.time = 0;
            yield return null;
        }

        public bool LoopFlag
        {
            // Setting this also updates the loop source's own repetition, so the change applies to
            // the part that is already playing.
            get { return loopFlag; }

            set
            {
                loopSource.loop = value;
                loopFlag = value;
            }
        }

        public bool PauseFlag
        {
            get { return pauseFlag; }
        }

        public bool PlayFlag
        {
            get
            {
                // True if either source is audible; a paused track reads false.
                if (soundSource.isPlaying || loopSource.isPlaying)
                { return true; }
                else
                { return false; }
            }
        }

        public float AudiNowTime
        {

            get
            {
                // While paused, this returns the saved position, which is why PauseBGM reads it
                // before setting pauseFlag.
                if (pauseFlag)
                {
                    return pauseTime;
                }
                if (soundSource.isPlaying)
                {
                    return soundSource.time;
                }
                else if (loopSource.isPlaying)
                {
                    // Loop time is offset by the intro length. Example: intro 30 s, loop source at
                    // 10 s, so this returns 40.
                    return loopSource.time + soundSource.clip.length;
                }
                else
                    return 0;
            }


            set
            {

                // Values up to the intro length seek inside the intro; larger values seek into the
                // loop part.
                if (value <= soundSource.clip.length)
                {
                    // While paused, this only stores the position and marks the intro as the
                    // paused part, so UnPauseBGM resumes from there.
                    if (pauseFlag)
                    {
                        pauseTime = value;
                        if (loopPauseFlag)
                        {
                            loopPauseFlag = false;
                            introPauseFlag = true;
                        }
                        return;
                    }

                    if (soundSource.isPlaying)
                    {
                        soundSource.time = value;
                    }
                    else
                    {
                        // The intro is not playing here, so both sources are halted and playback
                        // restarts from the requested point without a fade.
                        if (soundSource != null)
                        {
                            soundSource.Stop();
                        }

                        if (loopSource != null && loopSource.clip != null)
                        {
                            loopSource.Stop();
                        }

                        if (loopSource != null && loopSource.clip != null)
                        {
                            loopSource.time = 0;
                        }

                        soundSource.time = value;
                        PlayLoopBGM(true);
                    }
                    // Re-queues the loop for the new intro position, which replaces any schedule
                    // PlayLoopBGM set just above.
                    if (loopSource.clip != null)
                    {
                        loopSource.Stop();
                        loopSource.time = 0;
                        loopSource.loop = loopFlag;
                        loopSource.volume = soundSource.volume;
                        // Example: intro 30 s and value 25 s, so the loop starts 30 − 25 = 5 s
                        // from now.
                        var sc = AudioSettings.dspTime + soundSource.clip.length - value;
                        loopSource.PlayScheduled(sc);
                    }
                }
                else
                {
                    // Paused past the intro: the position is stored and the pause is switched to
                    // the loop part.
                    if (pauseFlag)
                    {
                        pauseTime = value;
                        if (introPauseFlag)
                        {
                            introPauseFlag = false;
                            loopPauseFlag = true;
                        }
                        return;
                    }
                    // The loop source takes the intro's current volume, because it now plays
                    // alone.
                    loopSource.volume = soundSource.volume;
                    if (soundSource != null)
                    {
                        soundSource.Stop();
                    }

                    if (loopSource != null && loopSource.clip != null)
                    {
                        loopSource.Stop();
                    }

                    if (loopSource != null && loopSource.clip != null)
                    {
                        loopSource.time = 0;
                    }

                    if (coroutine != null)
                    {
                        StopCoroutine(coroutine);
                    }
                    coroutine = StartCoroutine(MidstreamLoopBGM());

                    // Example: intro 30 s, loop 60 s and value 45 s gives a loop time of 15. A
                    // value above 90 s leaves the loop time at 0.
                    var chimeridassoundLength = loopSource.clip.length + soundSource.clip.length;

                    if (value <= chimeridassoundLength)
                    {
                        loopSource.time = value - soundSource.clip.length;
                    }
                }
            }
        }

        public float IntroVolume
        {
            get { return soundSource.volume; }
        }

        public float LoopVolume
        {
            get { return loopSource.volume; }
        }

        public float VolumeValue
        {
            get { return volumeValue; }
        }

        public int FadeTime
        {
            get { return fadeTime; }
            set { fadeTime = value; }
        }

        public bool ConfigMuteCheck()
        {
            // Either the BGM switch or the master switch being off mutes both sources. The return
            // value is the resulting mute state.
            if (!UserSaveData.UserConfig.Sound.isBgm)
            {
                soundSource.mute = true;
                loopSource.mute = true;
                return true;
            }
            if (!UserSaveData.UserConfig.Sound.isMasterVol)
            {
                soundSource.mute = true;
                loopSource.mute = true;
                return true;
            }

            soundSource.mute = false;
            loopSource.mute = false;

            return false;
        }

        float ConfigVolume()
        {
            int MasterVol = UserSaveData.UserConfig.Sound.MasterVolValue;
            int BgmVol = UserSaveData.UserConfig.Sound.BgmValue;

            // Both settings are treated as percentages. Example: 80 and 50 give 0.8 × 0.5 = 0.4,
            // and 0 in either gives silence.
            float Vol = ((MasterVol / 100f) * (BgmVol / 100f));

            return Vol;

        }
        public AudioClip IntroClip
        {
            get { return soundSource.clip; }
        }

        public AudioClip LoopClip
        {
            get { return loopSource.clip; }
        }

        public bool IntroIsPlaying
        {
            get { return introPlaying; }
        }

        public bool LoopIsPlaying
        {
            get { return loopPlaying; }
        }

        public float AudioLength
        {
            get
            {
                float length = 0;
                // The sum of whichever clips are loaded. Example: intro 30 s and loop 60 s give
                // 90; with no clips or no sources this returns 0.
                if (soundSource != null && loopSource != null)
                {
                    if (soundSource.clip != null && loopSource.clip != null)
                    {
                        length = soundSource.clip.length + loopSource.clip.length;
                    }
                    else if (soundSource.clip != null)
                    {
                        length = soundSource.clip.length;
                    }
                    else if (loopSource.clip != null)
                    {
                        length = loopSource.clip.length;
                    }
                }
                else if (soundSource != null)
                {
                    if (soundSource.clip != null)
                    {
                        length = soundSource.clip.length;
                    }
                }
                else if (loopSource != null && loopSource.clip != null)
                {
                    length = loopSource.clip.length;
                }
                return length;
            }
        }

        /// <summary>
        /// サウンド存在チェック
        /// </summary>

        bool CheckBGMData(string fileName, bool _loopFlag = true)
        {
            // A missing file sets NonDataFlag, shows a debug telop naming the file and returns
            // false. By default the "_loop" file must exist as well; the single-clip paths pass
            // false to skip that check.
            if (!SetAudioData(BGM_SoundPath, fileName))
            {
                NonDataFlag = true;
                string debugText = "BGM：" + fileName + "がありませんでした";
                SingletonMonoBehaviour<DebugTelop>.Instance.SetDebugTelop(debugText);
                return false;
            }

            if (_loopFlag)
            {
                if (!SetAudioData(BGM_SoundPath, fileName + "_loop"))
                {
                    NonDataFlag = true;
                    string debugText = "BGM：" + fileName + "_loopがありませんでした";
                    SingletonMonoBehaviour<DebugTelop>.Instance.SetDebugTelop(debugText);
                    return false;
                }
            }

            return true;
        }


        public bool NonBGMDataFlag
        {
            // Reports whether the last check found a file missing. Each setup clears the flag
            // before it loads.
            get { return NonDataFlag; }
        }
    }
}
