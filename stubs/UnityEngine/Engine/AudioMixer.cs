// Stand-in for Unity's UnityEngine.Audio mixer assets. No mixer asset is read: a mixer is a
// placeholder whose groups are made, by the path asked for, the first time they are looked up.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public enum AudioMixerUpdateMode { Normal, UnscaledTime }

    public class AudioMixer : Object
    {
        private readonly Dictionary<string, AudioMixerGroup> groups = new Dictionary<string, AudioMixerGroup>();

        internal AudioMixer()
        {
        }

        public AudioMixerUpdateMode updateMode { get; set; }

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            if (!groups.TryGetValue(subPath, out AudioMixerGroup group))
            {
                groups[subPath] = group = new AudioMixerGroup { name = subPath };
            }
            return new[] { group };
        }
    }

    public class AudioMixerGroup : Object
    {
        internal AudioMixerGroup()
        {
        }
    }
}
