/*
 * Volume channel of type VolumeType.Voice: resets the base level and mute, then sets the type.
 */
using UnityEngine;
using UnityEngine.UI;

public class VoiceVolume : VolumeBase
{

    public VoiceVolume() : base() { }

    public override void Initialize()
    {
        base.Initialize();
        volumeType = VolumeType.Voice;
    }
    public override void Setup()
    { }
}
