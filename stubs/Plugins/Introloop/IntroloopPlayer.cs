// Stand-in for Introloop's non-generic IntroloopPlayer: a DontDestroyOnLoad singleton that plays an
// IntroloopAudio through one AudioSource, the intro once and then the part from introBoundary to
// loopingBoundary over and over. IntroloopPlayer<T> (src/CALROVAN/Introloop/Introloop.cs) builds on it.
using UnityEngine;

namespace CALROVAN.Introloop
{
    public class IntroloopPlayer : MonoBehaviour
    {
        private static IntroloopPlayer instance;
        private AudioSource source;
        private IntroloopAudio current;
        private bool paused;

        /// <summary>The base player is the one IntroloopPlayer.Instance gives; subclasses are reached through IntroloopPlayer&lt;T&gt;.Get.</summary>
        protected virtual bool IsIntroloopSubclass
        {
            get { return false; }
        }

        public static IntroloopPlayer Instance
        {
            get
            {
                if (instance == null)
                {
                    MakeSingletonInstance<IntroloopPlayer>();
                }
                return instance;
            }
        }

        protected static T MakeSingletonInstance<T>() where T : IntroloopPlayer
        {
            GameObject go = new GameObject(typeof(T).Name);
            DontDestroyOnLoad(go);
            return go.AddComponent<T>();
        }

        private void Awake()
        {
            if (!IsIntroloopSubclass)
            {
                instance = this;
            }
            source = gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
        }

        /// <summary>Plays the audio from its start; the audio that was paused resumes instead.</summary>
        public void Play(IntroloopAudio audio)
        {
            if (paused && audio == current)
            {
                paused = false;
                source.UnPause();
                return;
            }
            current = audio;
            paused = false;
            source.Stop();
            source.clip = audio.audioClip;
            source.volume = audio.Volume;
            source.loop = false;
            source.Play();
        }

        public void Pause()
        {
            if (current != null)
            {
                paused = true;
                source.Pause();
            }
        }

        public void Stop()
        {
            current = null;
            paused = false;
            source.Stop();
        }

        /// <summary>Past the looping boundary, or at the clip's end, playback goes back to the intro boundary.</summary>
        private void Update()
        {
            if (current == null || paused || current.nonLooping)
            {
                return;
            }
            if (!source.isPlaying)
            {
                source.Play();
                source.time = current.introBoundary;
            }
            else if (source.time >= current.loopingBoundary)
            {
                source.time = current.introBoundary + (source.time - current.loopingBoundary);
            }
        }
    }
}
