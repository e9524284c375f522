/*
 * Shared audio helpers for sound-player subclasses. SetSoundSourceParam stores the sound name,
 * fade duration, target volume and loop settings that later calls read. SetAudioData registers a
 * clip with the game's SoundResourceManager, and the SetClip overloads put clips on an intro
 * source and an optional loop source. Play, Pause, Stop and Mute act directly on the AudioSource
 * they are given, while the fade methods tween its volume with DOTween. Every fade reads fadeTime,
 * and FadeIn also reads volumeValue, so SetSoundSourceParam should run first. The two-source
 * fade-outs stop whichever source faded and clear both clips when the tween completes.
 */
using UnityEngine;
using DG.Tweening;
using System;

namespace CaltaDex
{
    public class BaseSoundPlayer : UIBaseObjectController
    {

        #region - 変数 -

        //バックサウンド
        protected string soundName;
        //フェード時間(ミリ秒)
        protected int fadeTime;
        //ボリュームの値
        protected float volumeValue;
        //ループ開始時間
        protected float loopStartTime;
        //ループフラグ
        protected bool loopFlag;
        //ポーズフラグ
        protected bool pauseFlag;
        //フェードインDOTween
        protected Tween fadeInTween;
        //フェードアウトDOTween
        protected Tween fadeOutTween;
        //ボリュームを変更にStreamingAsset参照をするフラグ
        protected bool NonDataFlag;
        //ミュートフラグ
        protected bool muteFlag;
        #endregion

        #region - AudioSourceセッター -
        /// <summary>[ Playに含まれています ]再生するクリップをセットします</summary>
        protected void SetClip(AudioSource soundSource, AudioClip soundClip)
        {
            // A null clip leaves the source's current clip and name unchanged.
            if (soundClip == null) { return; }

            //AudioSourceにAudioClipをセットする
            soundSource.clip = soundClip;
            //AudioSourceの名前を、セットしたAudioClipの名前にする
            soundSource.name = soundClip.name;
        }

        /// <summary>[ Playに含まれています ]ループ用の再生するクリップをセットします</summary>
        protected void SetClip(AudioSource soundSource, AudioSource loopSource, AudioClip introClip, AudioClip loopClip)
        {
            if (introClip == null) { return; }

            // The intro clip is assigned before loopClip is checked. A null loopClip still sets up
            // the intro and leaves loopSource's existing clip as it was, while a null introClip
            // skips both sources.
            soundSource.clip = introClip;
            soundSource.name = introClip.name;

            if (loopClip == null) { return; }

            loopSource.clip = loopClip;
            loopSource.name = loopClip.name;
        }

        #endregion

        #region - 登録、読み込み -
        /// <summary>
        /// clipをロードします
        /// </summary>
        /// <param name="_soundFilePath">ファイルのパス</param>
        /// <param name="_taskName">音声再生の目的</param>
        /// <param name="_keyName">文字の判別用</param>
        /// <returns></returns>
        protected bool SetAudioData(string _soundFilePath, string _taskName, string _keyName = "")
        {
            // Delegates to the shared SoundResourceManager and returns its result unchanged; the
            // key defaults to an empty string when not given.
            SoundResourceManager soundResourceManager = GameManager.Instance.SoundResourceManager;

            return soundResourceManager.AddAudioClip(_soundFilePath, _taskName, _keyName);
        }

        /// <summary>
        /// Stores the settings the fade methods read later: fadeTime sets the duration of every
        /// fade and volumeValue is the FadeIn target, so call this before any FadeIn or FadeOut.
        /// </summary>
        protected void SetSoundSourceParam(string _soundName, int _fadeTime, float _volumeValue, float _loopStartTime = 0, bool _isLoop = false)
        {
            soundName = _soundName;
            fadeTime = _fadeTime;
            volumeValue = _volumeValue;
            loopStartTime = _loopStartTime;
            loopFlag = _isLoop;
        }

        #endregion

        #region - 再生、停止、ポーズの処理 -

        protected void Play(AudioSource soundSource)
        {
           
            // Playing always clears pauseFlag, whatever state the source was in before.
            soundSource.Play();
            pauseFlag = false;
        }

		/// <summary>
		/// 再生を一時停止します
		/// </summary>
		/// <param name="soundSource">一時停止したいソース</param>
		protected void Pause(AudioSource soundSource)
		{
			// Only a playing source is paused; a stopped source is left alone, and pauseFlag is
			// not touched in either case.
			if (soundSource.isPlaying)
			{
				soundSource.Pause();
			}
		}

		/// <summary>
		///一時停止した時に再生を戻します
		/// </summary>
		/// <param name="soundSource">再生を戻したいソース</param>
		protected void UnPause(AudioSource soundSource)
		{
			soundSource.UnPause();
			pauseFlag = true;
		}

		/// <summary>
		/// 再生を停止します
		/// </summary>
		/// <param name="soundSource">停止したいソース</param>
        protected void Stop(AudioSource soundSource)
        {
            // The playback position is rewound to zero only for a source that was playing, but
            // pauseFlag is cleared either way.
            if (soundSource.isPlaying)
            {
                soundSource.Stop();
                soundSource.time = 0;
            }
            pauseFlag = false;
        }

        protected void Mute(AudioSource soundSource)
        {
            // Only a playing source gets muted, while UnMute below clears mute unconditionally.
            if (soundSource.isPlaying)
            {
                soundSource.mute = true;
            }
        }

        protected void UnMute(AudioSource soundSource)
        {
            soundSource.mute = false;
        }
        #endregion

        #region - フェードイン、フェードアウトの処理 -

        /// <summary>
        /// フェードインさせます
        /// </summary>
        /// <param name="soundSource">通常のソース</param>
        /// <param name="loopSource">ループ用ソース</param>
        protected void FadeIn(AudioSource soundSource, AudioSource loopSource)
        {
            // Both sources must be non-null here, because isPlaying is read before the null checks
            // below. If neither source is playing, nothing is tweened.
            if (soundSource.isPlaying == false
                && loopSource.isPlaying == false) { return; }

            // fadeTime goes through Calculator.GetCalcMillisecond, and the result is used as the
            // DOTween duration, which DOTween reads as seconds.
            float _secondsUntilFadeOut = Calculator.GetCalcMillisecond(fadeTime);
            if (soundSource != null && soundSource.isPlaying)
            {

                // The intro source fades linearly to volumeValue and is set to exactly that value
                // when the tween completes.
                fadeInTween = soundSource.DOFade(volumeValue, _secondsUntilFadeOut)
                    .SetEase(Ease.Linear)
                                .OnComplete(() =>
                                {
                                    soundSource.volume = volumeValue;
                                });
            }

            if (loopSource != null && loopSource.isPlaying)
            {
                // The loop source uses an InCubic ease, so its volume rises slowly at first. When
                // both sources are playing, fadeInTween ends up holding this second tween because
                // it is assigned last.
                fadeInTween = loopSource.DOFade(volumeValue, _secondsUntilFadeOut)
                    .SetEase(Ease.InCubic);
            }
        }

        /// <summary>
        /// フェードインをさせます
        /// </summary>
        /// <param name="audioSource">フェードインをさせたいソース</param>
        protected void FadeIn(AudioSource audioSource)
        {
            // A source that isn't playing gets no tween, and fadeInTween keeps whatever it held
            // before.
            if (audioSource.isPlaying == false) { return; }
            float _secondsUntilFadeOut = Calculator.GetCalcMillisecond(fadeTime);

            fadeInTween = audioSource.DOFade(volumeValue, _secondsUntilFadeOut)
                                .SetEase(Ease.Linear)
                                .OnComplete(() =>
                                {
                                    audioSource.volume = volumeValue;
                                });
        }

        /// <summary>
		/// フェードアウトをさせます
		/// </summary>
        /// <param name="soundSource">通常のソース</param>
        /// <param name="loopSource">ループ用のソース</param>
        protected void FadeOut(AudioSource soundSource, AudioSource loopSource)
        {
            // Both sources must be non-null, since isPlaying is read on each without a null check.
            // At most one source fades: the intro source if it is playing, otherwise the loop
            // source.
            if (soundSource.isPlaying == false
                && loopSource.isPlaying == false) { return; }
            float _secondsUntilFadeOut = Calculator.GetCalcMillisecond(fadeTime);
			if (soundSource.isPlaying)
            {
                // Unlike the overload that takes an action, this tween is not stored in
                // fadeOutTween.
                soundSource.DOFade(0f, _secondsUntilFadeOut)
                    .SetEase(Ease.Linear)
                                .OnComplete(() =>
                                {
                                    // On completion the faded source is stopped and both sources
                                    // lose their clips, so the next playback needs SetClip again.
                                    soundSource.Stop();

                                if (null != soundSource && null != soundSource.clip)
                                {
                                    soundSource.clip = null;
                                }

                                if (null != loopSource && null != loopSource.clip)
                                {
                                    loopSource.clip = null;
                                }
                            });
            }
            else if (loopSource.isPlaying)
            {
                loopSource.DOFade(0f, _secondsUntilFadeOut)
                    .SetEase(Ease.Linear)
                                .OnComplete(() =>
                                {
                                    loopSource.Stop();
                                    if (null != soundSource && null != soundSource.clip)
                                    {
                                        soundSource.clip = null;
                                    }

                                    if (null != loopSource && null != loopSource.clip)
                                    {
                                        loopSource.clip = null;
                                    }
                                });
            }
        }

        /// <summary>
		/// フェードアウトをさせます
		/// </summary>
        /// <param name="action"> フェード後に処理したいメソッド</param>
        /// <param name="soundSource">通常のソース</param>
        /// <param name="loopSource">ループ用のソース</param>
        protected void FadeOut(Action action, AudioSource soundSource, AudioSource loopSource)
        {
            // Unlike the other two-source overload, this one null-checks soundSource. When nothing
            // is playing, no tween starts and action is never invoked. action must be non-null,
            // since it is invoked unconditionally on completion.
            float _secondsUntilFadeOut = Calculator.GetCalcMillisecond(fadeTime);

            if (soundSource != null)
            {
				if (soundSource.isPlaying)
                {
                    fadeOutTween = soundSource.DOFade(0f, _secondsUntilFadeOut)
                        .SetEase(Ease.Linear)
						.OnComplete(() =>
						{
                            soundSource.Stop();

                            // The callback runs after the source is stopped but before both clips
                            // are cleared.
                            action.Invoke();
                            if (null != soundSource && null != soundSource.clip)
                            {
                                soundSource.clip = null;
                            }

                            if (null != loopSource && null != loopSource.clip)
                            {
                                loopSource.clip = null;
                            }

                            // fadeOutTween is reset to null once the fade has finished.
                            fadeOutTween = null;
                        });
                }
                else if (loopSource != null && loopSource.isPlaying)
                {
                    fadeOutTween = loopSource.DOFade(0f, _secondsUntilFadeOut)
                        .SetEase(Ease.Linear)
						.OnComplete(() =>
						{
							loopSource.Stop();
                            action.Invoke();
                            if (null != soundSource && null != soundSource.clip)
                            {
                                soundSource.clip = null;
                            }

                            if (null != loopSource && null != loopSource.clip)
                            {
                                loopSource.clip = null;
                            }

                            fadeOutTween = null;
                        });
                }
            }
            else if (loopSource != null && loopSource.isPlaying)
            {
                fadeOutTween = loopSource.DOFade(0f, _secondsUntilFadeOut)
                    .SetEase(Ease.Linear)
					.OnComplete(() =>
					{
						loopSource.Stop();
                        action.Invoke();
                        if (null != soundSource && null != soundSource.clip)
                        {
                            soundSource.clip = null;
                        }

                        if (null != loopSource && null != loopSource.clip)
                        {
                            loopSource.clip = null;
                        }

                        fadeOutTween = null;
                    });
            }
        }

        /// <summary>
		/// フェードアウトをさせます
		/// </summary>
        /// <param name="audioSource">フェードアウトをさせたいソース</param>
		/// <param name="action"> フェード後に処理したいメソッド</param>
		protected void FadeOut(AudioSource audioSource, Action action)
        {

            // This overload only fades the volume to zero and then runs action. It neither stops
            // the source nor clears its clip.
            if (audioSource.isPlaying == false) { return; }

            float _secondsUntilFadeOut = Calculator.GetCalcMillisecond(fadeTime);

            fadeOutTween = audioSource.DOFade(0f, _secondsUntilFadeOut)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    action.Invoke();

                    audioSource = null;
                });
        }

        /// <summary>
        /// フェードアウトをし、破棄はしないようにします
        /// </summary>
        /// <param name="audioSource">フェードアウトをさせたいソース</param>
        /// <param name="action">フェード後に処理したいメソッド</param>
        protected void FadeOutNonDestroy(AudioSource audioSource, Action action)
        {

            // The fade is the same as in FadeOut(AudioSource, Action): the source is not stopped,
            // keeps its clip and ends at zero volume, and action runs when the tween completes.
            if (audioSource.isPlaying == false) { return; }

            float _secondsUntilFadeOut = Calculator.GetCalcMillisecond(fadeTime);

            fadeOutTween = audioSource.DOFade(0f, _secondsUntilFadeOut)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    action.Invoke();
                });
        }
        #endregion
    }
}
