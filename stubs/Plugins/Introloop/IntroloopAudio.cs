// Stand-in for Introloop's IntroloopAudio asset: a clip, its volume, and where its intro ends and
// its looping part ends (seconds); nonLooping plays the clip once.
using UnityEngine;

namespace CALROVAN.Introloop
{
    [CreateAssetMenu]
    public class IntroloopAudio : ScriptableObject
    {
        public AudioClip audioClip;
        public float Volume = 1;
        public bool nonLooping;
        public float introBoundary;
        public float loopingBoundary;

        public float ClipLength
        {
            get { return audioClip.length; }
        }
    }
}
