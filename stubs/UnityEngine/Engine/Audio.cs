// Stand-in for Unity's UnityEngine.AudioSource, AudioClip, AudioSettings and WWW (local files).
// Nothing is heard: a source keeps its state, and its play position advances with Time once a
// frame through AudioTick.Frame, which the Host calls. Clips carry no samples: every clip is a
// placeholder of a fixed length of 3 seconds (AudioClip.PlaceholderLength), whether or not its
// file exists. AudioSettings.dspTime is Time.realtimeSinceStartup.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Audio;

namespace UnityEngine
{
    public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

    public sealed class AudioClip : Object
    {
        internal const float PlaceholderLength = 3f;

        internal AudioClip()
        {
        }

        public float length { get { return PlaceholderLength; } }
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
    }

    public static class AudioSettings
    {
        public static double dspTime { get { return Time.realtimeSinceStartup; } }
    }

    public sealed class AudioSource : Behaviour
    {
        [System.NonSerialized] private readonly List<float> oneShots = new List<float>();
        private AudioClip sourceClip;
        private float sourceVolume = 1f;
        [System.NonSerialized] private bool playing;
        [System.NonSerialized] private bool paused;
        [System.NonSerialized] private double scheduledStart = double.NegativeInfinity;
        [System.NonSerialized] private double scheduledEnd = double.PositiveInfinity;

        public AudioSource()
        {
            AudioTick.sources.Add(this);
        }

        /// <summary>Another clip stops the source, as in Unity; Play starts the new one.</summary>
        public AudioClip clip
        {
            get { return sourceClip; }
            set
            {
                if (value != sourceClip)
                {
                    Stop();
                }
                sourceClip = value;
            }
        }
        public float volume { get { return sourceVolume; } set { sourceVolume = Mathf.Clamp01(value); } }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        /// <summary>Play position in seconds within the clip.</summary>
        public float time { get; set; }

        /// <summary>True while the clip or a one-shot plays, or a scheduled start is pending; false while paused.</summary>
        public bool isPlaying { get { return isActiveAndEnabled && !paused && (playing || oneShots.Count > 0); } }

        /// <summary>Plays the clip from the current time (0 unless set, or after Stop or the end).</summary>
        public void Play()
        {
            PlayScheduled(double.NegativeInfinity);
        }

        public void PlayScheduled(double time)
        {
            playing = clip != null && isActiveAndEnabled;
            paused = false;
            scheduledStart = time;
            scheduledEnd = double.PositiveInfinity;
        }

        public void SetScheduledEndTime(double time)
        {
            scheduledEnd = time;
        }

        /// <summary>Plays the clip once over whatever plays; the source counts as playing for the clip's length.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (isActiveAndEnabled)
            {
                oneShots.Add(clip.length);
            }
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            time = 0f;
            oneShots.Clear();
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        /// <summary>Advances the source over the audio time from..to. A disabled source stops, as in Unity.</summary>
        internal void Advance(double from, double to)
        {
            if (!isActiveAndEnabled)
            {
                Stop();
                return;
            }
            if (paused)
            {
                return;
            }
            for (int i = oneShots.Count - 1; i >= 0; i--)
            {
                oneShots[i] -= (float)(to - from);
                if (oneShots[i] <= 0f)
                {
                    oneShots.RemoveAt(i);
                }
            }
            if (!playing)
            {
                return;
            }
            double start = Math.Max(from, scheduledStart);
            double end = Math.Min(to, scheduledEnd);
            if (end > start)
            {
                time += (float)(end - start);
            }
            if (scheduledEnd <= to)
            {
                playing = false;
                time = 0f;
            }
            else if (clip != null && time >= clip.length)
            {
                if (loop)
                {
                    time %= clip.length;
                }
                else
                {
                    playing = false;
                    time = 0f;
                }
            }
        }
    }

    /// <summary>Advances every live AudioSource once a frame; the Host calls Frame.</summary>
    internal static class AudioTick
    {
        internal static readonly List<AudioSource> sources = new List<AudioSource>();

        internal static void Frame(float dt)
        {
            sources.RemoveAll(s => s == null);
            double to = AudioSettings.dspTime;
            foreach (AudioSource source in sources.ToArray())
            {
                source.Advance(to - dt, to);
            }
        }
    }

    /// <summary>Stand-in of the old WWW request, for local files only: done at once.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
        }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public override bool keepWaiting { get { return false; } }

        /// <summary>A placeholder clip named after the file (without its extension).</summary>
        public AudioClip GetAudioClip(bool threeD, bool stream)
        {
            return new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
        }

        public void Dispose()
        {
        }
    }
}
