/*
 * Volume channel of type VolumeType.Master: Initialize resets the base level and mute, then sets
 * the type; Setup does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    public class MasterVolume : VolumeBase
    {
        public MasterVolume() : base() { }

        public override void Initialize()
        {
            base.Initialize();
            volumeType = VolumeType.Master;
        }

        public override void Setup()
        { }
    }
}
