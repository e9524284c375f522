/*
 * Manages a bank of 21 sound-effect AudioSource channels on one GameObject, plus a separate
 * soundSource that carries the mute state and one mixer routing. Init must run first to find the
 * mixer group; SetSoundEffectController then builds the channels along with per-channel lists of
 * coroutines, loop counts and tweens. A setup method (SetUp, TestSeSetUp, AdventureSeSetUp or
 * SeSetUp_ForGame) then loads a clip into a channel and records it in playChannel, and PlaySE or
 * PlayLoopSE plays it. Volume is the product of the master and SE config percentages, the clip's
 * database volume_value and, for adventure commands, a per-channel percentage. Clips are released
 * by name through SoundResourceManager when stops or loops finish with removeFlag set.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using static CaltaDex.System.UserSaveData;

namespace CaltaDex.UI
{
    public class SoundEffectController : BaseSoundPlayer
    {
        enum SeType
        {
            Normal,     // 通常
            System,     // システム
            Ambient,    // 環境音
        }

        const string SoundEffect_SoundPath = "/sound/se/";
        /// <summary>
        /// Number of channels built by SetSoundEffectController; every per-channel list is sized to
        /// it, so channel indices run from 0 to 20.
        /// </summary>
        const int SE_MaxChannel = 21;

        /// <summary>
        /// One AudioSource per channel, all on this GameObject; it stays null until
        /// SetSoundEffectController runs, and most channel methods index it without checking.
        /// </summary>
        List<AudioSource> SeChannelList;
        /// <summary>
        /// Extra source created by Init. ConfigMuteCheck sets its mute, the two-argument
        /// SetMixerGroup reroutes it, SEVolume reads its volume, and Stop is given it when a clip
        /// file is missing.
        /// </summary>
        AudioSource        soundSource;

        /// <summary>
        /// Group found by Init. Every channel created later is routed to it, so Init has to run
        /// before SetSoundEffectController.
        /// </summary>
        AudioMixerGroup    mixerGroup;

        /// <summary>
        /// Channel chosen by the latest setup call; PlaySE and PlayLoopSE with channel 0 play this
        /// one.
        /// </summary>
        int playChannel;
        /// <summary>
        /// Each of these lists runs parallel to SeChannelList, index for index; RefreshList
        /// rebuilds them with null or 0 entries.
        /// </summary>
        List<Coroutine> removeCoroutine;
        List<Coroutine> loopCoroutine;
        /// <summary>
        /// Repeat count per channel for LoopSE; 0 means repeat without limit.
        /// </summary>
        List<int> loopMax;

        /// <summary>
        /// Fade tweens recorded by StopSE per channel, completed and cleared at the start of
        /// AdventureSeSetUp.
        /// </summary>
        List<Tween> tweenList;
        /// <summary>
        /// Names of clips loaded by AdventureSeSetUp, released together by RemoveAdvClip.
        /// </summary>
        List<string> removeAdvClipNameList = new List<string>();

        /// <summary>
        /// Copy of volumeValue taken when ChangeMuteSe mutes, written back to volumeValue when it
        /// unmutes.
        /// </summary>
        public float beforeVolume { get; private set; }

        public SoundEffectController()
        {

        }

        public void Init(AudioMixer audioMixer, string mixerName)
        {
            // FindMatchingGroups returns every group whose path matches; only the first is used,
            // so at least one group must match or the [0] index throws.
            var audioMixerGroup = audioMixer.FindMatchingGroups(mixerName);

            soundSource = gameObject.AddComponent<AudioSource>();
            soundSource.outputAudioMixerGroup = audioMixerGroup[0];
            mixerGroup = audioMixerGroup[0];
        }

        public void SetSoundEffectController()
        {
            // The null guard keeps a second call from adding another 21 AudioSource components.
            if (SeChannelList == null)
            {
                SeChannelList = new List<AudioSource>();

                removeCoroutine = new List<Coroutine>();
                loopCoroutine = new List<Coroutine>();
                loopMax = new List<int>();
                tweenList = new List<Tween>();

                // Each list gets one entry per channel so all of them can be indexed by the same
                // channel number.
                for (int i = 0; i < SE_MaxChannel; i++)
                {
                    var audioSource = gameObject.AddComponent<AudioSource>();
                    audioSource.outputAudioMixerGroup = mixerGroup;

                    SeChannelList.Add(audioSource);
                    removeCoroutine.Add(null);
                    loopCoroutine.Add(null);
                    loopMax.Add(0);
                    tweenList.Add(null);
                }
            }
        }

        public void SetUp(int selectChannel, string regFile)
        {
            var res = GameManager.Instance.SoundResourceManager;
            // For a missing file, CheckSEData sets NonDataFlag and posts a debug message;
            // soundSource is then stopped and no channel is changed.
            if (!CheckSEData(regFile))
            {
                Stop(soundSource);
                return;
            }

            var clip = res.GetAudioClip(regFile);

            // muteFlag has to be refreshed before ConfigVolume, which returns 0 while it is set.
            muteFlag = ConfigMuteCheck();
            var currentVolume = ConfigVolume();

            // 0 asks VacantChannel for the first channel with no clip; any other number is used
            // directly as the index.
            if (selectChannel == 0)
            {
                playChannel = VacantChannel();
            }
            else
            {
                playChannel = selectChannel;
            }

            SeChannelList[playChannel].clip = clip;
            // Renaming the clip to its file name lets later code look up GetSoundEffectDB and
            // DestroyAudioClip from the channel's clip alone.
            SeChannelList[playChannel].clip.name = regFile;
            SeChannelList[playChannel].volume = currentVolume;
            SeChannelList[playChannel].time = 0.0f;

            SetSoundSourceParam(regFile, 0, currentVolume, 0, false);
        }

        public void TestSeSetUp(string regFile)
        {

            var res = GameManager.Instance.SoundResourceManager;
            if (!CheckSEData(regFile))
            {
                Stop(soundSource);
                return;
            }

            var clip = res.GetAudioClip(regFile);
            var dataBase = DataBaseHolder.Instance;
            var soundEffect = dataBase.GetSoundEffectDB(regFile);
            // volume_value is a percentage. For example, 80 gives 0.8, so with master 100 and SE
            // 50 the channel volume is 1.0 × 0.5 × 0.8 = 0.4.
            var soundChangeVol = (float)soundEffect.volume_value / 100;

            muteFlag = ConfigMuteCheck();
            var currentVolume = ConfigVolume() * soundChangeVol;

            // This always uses channel 0, replacing whatever clip it held, and sets playChannel so
            // that PlaySE(0, ...) plays it.
            SeChannelList[0].clip = clip;
            SeChannelList[0].volume = currentVolume;
            SeChannelList[0].time = 0.0f;
            SeChannelList[0].clip.name = regFile;

            playChannel = 0;
            SetSoundSourceParam(regFile, 0, currentVolume, 0, false);
        }

        public void AdventureSeSetUp(int selectChannel, string seName, int _volumeValue, int _fadeTime, int startTime, int _loopFlag)
        {
            var res = GameManager.Instance.SoundResourceManager;

            // Running fade tweens are completed first so they reach their end state now, rather
            // than acting on a channel after the new clip is set.
            if (fadeOutTween != null)
            {
                fadeOutTween.Complete();
                fadeOutTween = null;
            }

            for (int i = 0; i < tweenList.Count; i++)
            {
                if (tweenList[i] != null)
                {
                    tweenList[i].Complete();
                    tweenList[i] = null;
                }
            }

            if (!CheckSEData(seName))
            {
                Stop(soundSource);
                return;
            }

            var clip = res.GetAudioClip(seName);

            muteFlag = ConfigMuteCheck();

            var dataBase = DataBaseHolder.Instance;
            var soundEffect = dataBase.GetSoundEffectDB(seName);
            var soundChangeVol = (float)soundEffect.volume_value / 100;

            var setVol = 0.0f;

            //既にセットされているか確認
            var adventureSeParam = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetSeVolumeValue.SeVolumeValueList;
            // A volume already registered for this channel by the SetSeVolumeValue command
            // overrides _volumeValue and is then reset to 100, so it applies once. For example, a
            // stored 50, config 0.8 and volume_value 100 give 0.5 × 0.8 × 1.0 = 0.4.
            if (adventureSeParam.Count != 0)
            {
                //既にセットされていたら
                var seValueTmp = adventureSeParam.Find(x => x.PlayChannel == selectChannel);
                if (seValueTmp != null)
                {
                    setVol = (float)seValueTmp.VolumeValue / 100;
                    setVol = ConfigVolume() * setVol * soundChangeVol;
                    seValueTmp.VolumeValue = 100;
                }
                else
                {
                    var seVol = (float)_volumeValue / 100;
                    setVol = ConfigVolume() * seVol * soundChangeVol;
                }
            }
            else
            {
                var seVol = (float)_volumeValue / 100;
                setVol = ConfigVolume() * seVol * soundChangeVol;
            }

            if (selectChannel == 0)
            {
                playChannel = VacantChannel();
            }
            else
            {
                playChannel = selectChannel;
            }

            // A reused channel is stopped and its loop coroutine cancelled; otherwise LoopSE would
            // see it stop and replay the new clip.
            if (SeChannelList[playChannel] != null)
            {
                if (SeChannelList[playChannel].clip != null)
                {
                    if (SeChannelList[playChannel].isPlaying)
                    {
                        SeChannelList[playChannel].Stop();
                    }

                    if (loopCoroutine[playChannel] != null)
                    {
                        StopCoroutine(loopCoroutine[playChannel]);
                        loopCoroutine[playChannel] = null;
                    }
                }
            }

            SeChannelList[playChannel].clip = clip;
            SeChannelList[playChannel].clip.name = seName;
            // Volume starts at 0, and the target setVol is handed to SetSoundSourceParam together
            // with _fadeTime.
            SeChannelList[playChannel].volume = 0;
            SeChannelList[playChannel].time = 0;

            // Recorded so that RemoveAdvClip can release it later; the same name can be added more
            // than once.
            removeAdvClipNameList.Add(seName);

            var removeFlag = false;

            // A _loopFlag of 0 makes the AudioSource loop endlessly. Any other value plays once
            // per Play call, and values above 1 also become LoopSE's repeat count: for example, 3
            // stops LoopSE after the third play, while 1 leaves loopMax at 0.
            if (_loopFlag == 0)
            {
                SeChannelList[playChannel].loop = true;
            }
            else
            {
                SeChannelList[playChannel].loop = false;
            }

            loopMax[playChannel] = 0;
            if (_loopFlag > 1)
            {
                loopMax[playChannel] = _loopFlag;
            }

            SetSoundSourceParam(seName, _fadeTime, setVol, 0, removeFlag);
        }

        public void SeSetUp_ForGame(string regFile, int channel = 0)
        {
            var res = GameManager.Instance.SoundResourceManager;

            if (!CheckSEData(regFile))
            {
                Stop(soundSource);
                return;
            }

            var clip = res.GetAudioClip(regFile);

            var dataBase = DataBaseHolder.Instance;
            var soundEffect = dataBase.GetSoundEffectDB(regFile);
            var soundChangeVol = 0.0f;
            // A clip with no database entry (system SEs, per the comment) plays at the full config
            // volume.
            if (soundEffect == null)
            {
                //システムSEはNull
                soundChangeVol = 1.0f;
            }
            else
            {
                soundChangeVol = (float)soundEffect.volume_value / 100;
            }

            muteFlag = ConfigMuteCheck();

            var currentVolume = ConfigVolume() * soundChangeVol;

            // Unlike SetUp, channel 0 here means slot 0 itself, not a vacant channel.
            if (channel != 0)
            {
                playChannel = channel;
            }
            else
            {
                playChannel = 0;
            }

            SeChannelList[playChannel].clip = clip;
            SeChannelList[playChannel].volume = currentVolume;
            SeChannelList[playChannel].time = 0.0f;
            SeChannelList[playChannel].clip.name = regFile;
            // Looping is cleared because an earlier AdventureSeSetUp may have left it on for this
            // channel.
            SeChannelList[playChannel].loop = false;

            SetSoundSourceParam(regFile, 0, currentVolume, 0, false);
        }

        public void RefreshList()
        {
            // Playing clips are stopped and released first. The lists are then emptied and
            // refilled to SE_MaxChannel entries, and the AudioSources themselves are kept.
            StopRefreshSE();

            removeCoroutine.Clear();
            loopCoroutine.Clear();
            loopMax.Clear();
            tweenList.Clear();
            for (int i = 0; i < SE_MaxChannel; i++)
            {
                removeCoroutine.Add(null);
                loopCoroutine.Add(null);
                loopMax.Add(0);
                tweenList.Add(null);
            }
        }

        /// <summary>
        /// changeVolume is a percentage. Channel 0 applies it to every channel, each scaled by its
        /// own clip's database ratio (1.0 when the clip or its entry is absent). For example, 50
        /// with config 1.0 and volume_value 80 gives 0.5 × 0.8 = 0.4.
        /// </summary>
        public void ChangeVolumeSe(float changeVolume, int channel = 0)
        {
            if(channel == 0)
            {
                for (int i = 0; i < SeChannelList.Count; i++)
                {
                    if (SeChannelList[i] != null)
                    {
                        var dataBase = DataBaseHolder.Instance;
                        var soundChangeVol = 1.0f;
                        if (SeChannelList[i].clip != null)
                        {
                            if (SeChannelList[i].clip.name != string.Empty)
                            {
                                var soundEffect = dataBase.GetSoundEffectDB(SeChannelList[i].clip.name);

                                if (soundEffect != null)
                                {
                                    soundChangeVol = (float)soundEffect.volume_value / 100;
                                }
                            }
                        }

                        var mixVol = changeVolume / 100;
                        SeChannelList[i].volume = ConfigVolume() * mixVol * soundChangeVol;
                        // volumeValue keeps the raw percentage, not the computed channel volume.
                        volumeValue = changeVolume;
                    }
                }
            }
            else
            {
                var dataBase = DataBaseHolder.Instance;
                // In this branch the channel's clip and its database entry must both exist.
                var soundEffect = dataBase.GetSoundEffectDB(SeChannelList[channel].clip.name);
                var soundChangeVol = (float)soundEffect.volume_value / 100;
                var mixVol = changeVolume / 100;
                SeChannelList[channel].volume = ConfigVolume() * mixVol * soundChangeVol;
                volumeValue = changeVolume;
            }
        }

        /// <summary>
        /// Fading variant: it computes the target into volumeValue, stores _fadeTime in fadeTime,
        /// and calls FadeIn on playing channels, while channels that are not playing keep their
        /// volume.
        /// </summary>
        public void ChangeVolumeSe(int channel, float changeVolume, int _fadeTime)
        {
            var adventureSeParam = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetSeVolumeValue.SeVolumeValueList;

            fadeTime = _fadeTime;

            if(channel == 0)
            {
                for (int i = 0; i < SeChannelList.Count; i++)
                {
                    if (SeChannelList[i] != null)
                    {
                        var dataBase = DataBaseHolder.Instance;
                        var soundChangeVol = 1.0f;
                        if (SeChannelList[i].clip != null)
                        {
                            if (SeChannelList[i].clip.name != string.Empty)
                            {
                                var soundEffect = dataBase.GetSoundEffectDB(SeChannelList[i].clip.name);
                                if (soundEffect != null)
                                {
                                    soundChangeVol = (float)soundEffect.volume_value / 100;
                                }
                            }
                        }

                        var mixVol = changeVolume / 100;
                        // volumeValue is set before each FadeIn, so every playing channel is faded
                        // toward the value computed for its own clip.
                        volumeValue = ConfigVolume() * mixVol * soundChangeVol;

                        var seVolumeTmp = adventureSeParam.Find(x => x.PlayChannel == channel);

                        if (SeChannelList[i].isPlaying)
                        {
                            if (seVolumeTmp != null)
                            {
                                // Resetting the stored command volume to 100 keeps a later
                                // AdventureSeSetUp from applying it again.
                                seVolumeTmp.VolumeValue = 100;
                            }

                            FadeIn(SeChannelList[i]);
                        }
                    }
                }
            }
            else
            {
                var dataBase = DataBaseHolder.Instance;
                var soundChangeVol = 1.0f;

                if (SeChannelList[channel].clip != null)
                {
                    if (SeChannelList[channel].clip.name != string.Empty)
                    {
                        var soundEffect = dataBase.GetSoundEffectDB(SeChannelList[channel].clip.name);
                        if (soundEffect != null)
                        {
                            soundChangeVol = (float)soundEffect.volume_value / 100;
                        }
                    }
                }

                var mixVol = changeVolume / 100;
                volumeValue = ConfigVolume() * mixVol * soundChangeVol;

                var seVolumeTmp = adventureSeParam.Find(x => x.PlayChannel == channel);

                if (SeChannelList[channel].isPlaying)
                {
                    if (seVolumeTmp != null)
                    {
                        seVolumeTmp.VolumeValue = 100;
                    }

                    FadeIn(SeChannelList[channel]);
                }
            }
        }

        public void ChangeMuteSe(bool _muteFlag)
        {
            for (int i = 0; i < SeChannelList.Count; i++)
            {
                // Every channel must exist; this loop indexes SeChannelList without null checks.
                SeChannelList[i].mute = _muteFlag;
            }

            muteFlag = _muteFlag;

            // Muting saves volumeValue and unmuting restores it, so an unmute with no earlier mute
            // restores beforeVolume's initial 0.
            if (_muteFlag)
            {
                beforeVolume = volumeValue;
            }
            else
            {
                volumeValue = beforeVolume;
            }
        }

        public void PlaySE(int channel, bool removeFlag)
        {
            // Channel 0 plays the channel chosen by the last setup call. Any loop coroutine on it
            // is cancelled so that a one-shot play is not restarted.
            if(channel == 0)
            {
                SeChannelList[playChannel].Play();
                FadeIn(SeChannelList[playChannel]);

                if (loopCoroutine != null && loopCoroutine[channel] != null)
                {
                    StopCoroutine(loopCoroutine[playChannel]);
                    loopCoroutine[playChannel] = null;
                }

                // With removeFlag, RemoveClip waits for the channel to finish and then releases
                // its clip.
                if (removeFlag)
                {
                    StartCoroutine(RemoveClip(playChannel));
                }
            }
            else
            {
                SeChannelList[channel].Play();
                FadeIn(SeChannelList[channel]);

                if (loopCoroutine != null && loopCoroutine[channel] != null)
                {
                    StopCoroutine(loopCoroutine[channel]);
                    loopCoroutine[channel] = null;
                }

                if (removeFlag)
                {
                    StartCoroutine(RemoveClip(channel));
                }
            }
        }

        IEnumerator RemoveClip(int channel)
        {
            // WaitUntil polls each frame until the channel stops; the clip is then released by its
            // setup name and cleared, which lets VacantChannel treat the slot as free.
            yield return new WaitUntil(() => !SeChannelList[channel].isPlaying);
            var res = GameManager.Instance.SoundResourceManager;
            if (SeChannelList[channel].clip != null)
            {
                res.DestroyAudioClip(SeChannelList[channel].clip.name);
                SeChannelList[channel].clip = null;
            }
            yield return null;
        }

        public void RemoveAdvClip()
        {
            var res = GameManager.Instance.SoundResourceManager;
            // Every recorded name is released, and clips are detached from all channels, including
            // ones not loaded here, so every slot reads as vacant afterwards.
            foreach (var removeClipName in removeAdvClipNameList)
            {
                res.DestroyAudioClip(removeClipName);
            }

            foreach (var se in SeChannelList)
            {
                if (se.clip != null)
                {
                    se.clip = null;
                }
            }

            removeAdvClipNameList.Clear();
        }

        public void PlayLoopSE(int channel, bool removeFlag)
        {

            // Play is followed by LoopSE, which replays the clip each time it ends; the handle is
            // stored so that StopSE, PlaySE and AdventureSeSetUp can cancel it.
            if (channel == 0)
            {
                SeChannelList[playChannel].Play();
                FadeIn(SeChannelList[playChannel]);
                // The coroutine handle is stored under playChannel, the channel actually played.
                loopCoroutine[playChannel] = StartCoroutine(LoopSE(playChannel, removeFlag));
            }
            else
            {
                SeChannelList[channel].Play();
                FadeIn(SeChannelList[channel]);
                loopCoroutine[channel] = StartCoroutine(LoopSE(channel, removeFlag));
            }
        }

        public IEnumerator LoopSE(int channel, bool removeFlag)
        {
            // loopNum counts the plays so far. With loopMax 3: the first end gives loopNum 2 and a
            // replay, the second gives 3 and a replay, and the third end breaks, for three plays
            // in all. If AudioSource.loop is set, isPlaying stays true and this just waits.
            var loopNum = 1;
            while (true)
            {
                yield return new WaitUntil(() => !SeChannelList[channel].isPlaying);
                if (loopMax[channel] != 0)
                {
                    if (loopMax[channel] == loopNum)
                    {
                        break;
                    }
                    else
                    {
                        loopNum++;
                    }
                }
                if (channel == 0)
                {
                    SeChannelList[playChannel].Play();
                }
                else
                {
                    SeChannelList[channel].Play();
                }
            }

            // Once the count is reached, removeFlag releases the clip; the handle slot is cleared
            // in either case.
            if (removeFlag)
            {
                var res = GameManager.Instance.SoundResourceManager;
                if (SeChannelList[channel] != null)
                {
                    if (SeChannelList[channel].clip != null)
                    {
                        res.DestroyAudioClip(SeChannelList[channel].clip.name);
                        SeChannelList[channel].clip = null;
                    }
                }
            }

            loopCoroutine[channel] = null;

            yield return null;
        }

        public void StopSE(int channel, int fadeOutTime, bool removeFlag)
        {
            // Channel 0 stops every playing channel; any other value stops just that one. With
            // fadeOutTime above 0, the stop and the optional release run in the callback passed to
            // FadeOutNonDestroy; otherwise they happen immediately.
            if (channel == 0)
            {
                if (SeChannelList != null)
                {
                    for (int i = 0; i < SeChannelList.Count; i++)
                    {
                        // index copies i because a C# for-loop variable is shared across
                        // iterations, and each lambda must keep its own channel.
                        var index = i;

                        if (loopCoroutine != null && loopCoroutine[i] != null)
                        {
                            StopCoroutine(loopCoroutine[i]);
                            loopCoroutine[channel] = null;
                        }

                        if (SeChannelList[i] != null && SeChannelList[i].isPlaying)
                        {
                            // fadeTime is shared and set right before each fade so that
                            // FadeOutNonDestroy uses this duration.
                            fadeTime = fadeOutTime;
                            if (fadeOutTime > 0)
                            {
                                FadeOutNonDestroy(SeChannelList[i], () =>
                                {
                                    SeChannelList[index].Stop();

                                    if (removeFlag)
                                    {
                                        var res = GameManager.Instance.SoundResourceManager;
                                        if (SeChannelList[index].clip != null)
                                        {
                                            res.DestroyAudioClip(SeChannelList[index].clip.name);
                                            SeChannelList[index].clip = null;
                                        }
                                    }
                                });
                            }
                            else
                            {
                                SeChannelList[i].Stop();

                                if (removeFlag)
                                {
                                    var res = GameManager.Instance.SoundResourceManager;
                                    if (SeChannelList[i].clip != null)
                                    {
                                        res.DestroyAudioClip(SeChannelList[i].clip.name);
                                        SeChannelList[i].clip = null;
                                    }
                                }
                            }

                            // The current fadeOutTween is recorded for this channel so that
                            // AdventureSeSetUp can complete it later.
                            tweenList[i] = fadeOutTween;
                        }
                    }
                }
            }
            else
            {
                if (loopCoroutine[channel] != null)
                {
                    StopCoroutine(loopCoroutine[channel]);
                    loopCoroutine[channel] = null;
                }

                if (SeChannelList[channel] != null && SeChannelList[channel].isPlaying)
                {
                    fadeTime = fadeOutTime;
                    if (fadeOutTime > 0)
                    {
                        FadeOutNonDestroy(SeChannelList[channel], () =>
                        {
                            SeChannelList[channel].Stop();

                            if (removeFlag)
                            {
                                var res = GameManager.Instance.SoundResourceManager;
                                if (SeChannelList[channel].clip != null)
                                {
                                    res.DestroyAudioClip(SeChannelList[channel].clip.name);
                                    SeChannelList[channel].clip = null;
                                }
                            }
                        });
                    }
                    else
                    {
                        SeChannelList[channel].Stop();

                        if (removeFlag)
                        {
                            var res = GameManager.Instance.SoundResourceManager;
                            if (SeChannelList[channel].clip != null)
                            {
                                res.DestroyAudioClip(SeChannelList[channel].clip.name);
                                SeChannelList[channel].clip = null;
                            }
                        }
                    }

                    tweenList[channel] = fadeOutTween;
                }
            }
        }

        /// <summary>
        /// Hard stop without fading: for each playing channel that holds a clip, it cancels its
        /// coroutines, stops it and releases the clip. Channels that hold a clip but are not
        /// playing keep it.
        /// </summary>
        public void StopRefreshSE()
        {
            if (SeChannelList != null)
            {
                for (int i = 0; i < SeChannelList.Count; i++)
                {
                    if (SeChannelList[i] != null)
                    {
                        if (SeChannelList[i].clip == null)
                        {
                            continue;
                        }

                        if (SeChannelList[i].isPlaying)
                        {
                            if (loopCoroutine != null)
                            {
                                if (loopCoroutine[i] != null)
                                {
                                    StopCoroutine(loopCoroutine[i]);
                                    loopCoroutine[playChannel] = null;
                                }
                            }

                            if (removeCoroutine != null)
                            {
                                if (removeCoroutine[i] != null)
                                {
                                    StopCoroutine(removeCoroutine[i]);
                                }
                            }

                            SeChannelList[i].Stop();

                            var res = GameManager.Instance.SoundResourceManager;
                            if (SeChannelList[i].clip != null)
                            {
                                res.DestroyAudioClip(SeChannelList[i].clip.name);
                                SeChannelList[i].clip = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 空いているSEチャンネルを取得
        /// </summary>
        int VacantChannel()
        {
            // Returns the first index whose clip is null; for example, clips on 0–2 with 3 empty
            // gives 3. When all 21 hold clips it returns 0, and the setup call then overwrites
            // channel 0.
            var playChannel = 0;
            for (int i = 0; i < SE_MaxChannel; i++)
            {
                if (SeChannelList[i].clip == null)
                {
                    return playChannel;
                }

                playChannel++;
            }

            return 0;
        }

        /// <summary>
        /// Returns true and mutes soundSource when either the SE or the master checkbox is off.
        /// Setup methods store the result in muteFlag, which makes ConfigVolume return 0; the
        /// channels themselves are not muted here.
        /// </summary>
        public bool ConfigMuteCheck()
        {
            //もし【SE】のチェックボックスがオフならSEをミュートする。
            if (!UserConfig.Sound.isSoundEffect)
            {
                soundSource.mute = true;
                return true;
            }

            //もし【マスターボリューム】のチェックボックスがfalseの場合、マスタ音量が0になるので、
            //そのままミュートで良しとする
            if (!UserConfig.Sound.isMasterVol)
            {
                soundSource.mute = true;
                return true;
            }

            soundSource.mute = false;

            return false;
        }

        float ConfigVolume()
        {
            var masterVol = UserConfig.Sound.MasterVolValue;
            var bgmVol = UserConfig.Sound.SoundEffectValue;

            // Product of two percentages: master 80 and SE 50 give 0.8 × 0.5 = 0.4, and the result
            // stays within 0 to 1 while both settings are between 0 and 100.
            float mixVol = ((float)masterVol / 100) * ((float)bgmVol / 100);

            if (muteFlag)
            {
                mixVol = 0;
            }

            return mixVol;
        }

        public void SetMixerGroup(AudioMixer audioMixer, string effectName)
        {
            Effector effector = null;

            AudioMixerGroup[] audioMixerGroup = null;
            // Any name other than "SoundEffect" is looked up as an Effector, and its file_name is
            // used as the group search; the first match becomes soundSource's output.
            if (effectName != "SoundEffect")
            {
                effector = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetEffector(effectName);
                audioMixerGroup = audioMixer.FindMatchingGroups(effector.file_name);
            }
            else
            {
                audioMixerGroup = audioMixer.FindMatchingGroups(effectName);
            }

            soundSource.outputAudioMixerGroup = audioMixerGroup[0];
        }

        /// <summary>
        /// Same lookup as the overload above, applied to the given AudioSource instead of
        /// soundSource.
        /// </summary>
        public void SetMixerGroup(AudioSource audioSource, AudioMixer audioMixer, string effectName)
        {
            Effector effector = null;

            AudioMixerGroup[] audioMixerGroup = null;
            if (effectName != "SoundEffect")
            {
                effector = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetEffector(effectName);
                audioMixerGroup = audioMixer.FindMatchingGroups(effector.file_name);
            }
            else
            {
                audioMixerGroup = audioMixer.FindMatchingGroups(effectName);
            }

            audioSource.outputAudioMixerGroup = audioMixerGroup[0];
        }

        /// <summary>
        /// Same lookup, applied to every channel, so SeChannelList must already be built.
        /// </summary>
        public void SetAllChannelMixerGroup(AudioMixer audioMixer, string effectName)
        {
            Effector effector = null;

            AudioMixerGroup[] audioMixerGroup = null;
            if (effectName != "SoundEffect")
            {
                effector = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.GetEffector(effectName);
                audioMixerGroup = audioMixer.FindMatchingGroups(effector.file_name);
            }
            else
            {
                audioMixerGroup = audioMixer.FindMatchingGroups(effectName);
            }

            foreach(var se in SeChannelList)
            {
                se.outputAudioMixerGroup = audioMixerGroup[0];
            }
        }

        public void SetMixerVolume(AudioSource audioSource, float volume, AudioMixerGroup audioMixerGroup, string mixerName)
        {
            // Sets the source to full volume and routes it to the given group.
            audioSource.volume = 1.0f;

            audioSource.outputAudioMixerGroup = audioMixerGroup;
        }

        /// <summary>
        /// Channel番号が有効範囲内か判定
        /// </summary>
        bool IsChannel(int selectChannel)
        {
            // Accepts 1 through SE_MaxChannel; 0 is rejected.
            if ((selectChannel > 0) && (selectChannel <= SE_MaxChannel))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Exposes the shared fadeTime, which StopSE and the fading ChangeVolumeSe overwrite.
        /// </summary>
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

        public float SEVolume
        {
            get
            {
                // Reports soundSource's volume, not any channel's.
                return soundSource.volume;
            }
        }

        public bool PlaySeFlag(int channel = 0)
        {
            // The default 0 checks slot 0 itself, not playChannel.
            return SeChannelList[channel].isPlaying;
        }

        public AudioSource GetAudioSource(int _channel)
        {
            return SeChannelList[_channel];
        }

        public void PauseAllSE()
        {
            // Pausing is done by calling Mute on each of the 21 channels, and UnPauseAllSE
            // reverses it with UnMute.
            for(int i = 0; i < SE_MaxChannel; i++)
            {
                Mute(SeChannelList[i]);
            }
        }

        public void UnPauseAllSE()
        {
            // While the config calls for SE muting, the channels stay muted.
            if (ConfigMuteCheck())
            {
                return;
            }

            for (int i = 0; i < SE_MaxChannel; i++)
            {
                UnMute(SeChannelList[i]);
            }
        }

        bool CheckSEData(string fileName)
        {
            // SetAudioData under the SE path decides whether the file exists. On failure
            // NonDataFlag is set and a debug telop names the missing file; otherwise the flag is
            // cleared, and NonSEDataFlag exposes the latest result.
            if (!SetAudioData(SoundEffect_SoundPath, fileName, string.Empty))
            {
                NonDataFlag = true;

                var errMsg = "SE：" + fileName + "がありませんでした";
                SingletonMonoBehaviour<DebugTelop>.Instance.SetDebugTelop(errMsg);
                return false;
            }
            else
            {
                NonDataFlag = false;
                return true;
            }
        }

        public bool NonSEDataFlag
        {
            get
            {
                return NonDataFlag;
            }
        }
    }
}
