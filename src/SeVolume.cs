/*
 * Volume channel of type VolumeType.Se: resets the base level and mute, then sets the type.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeVolume : VolumeBase
{

    public SeVolume() : base() { }

    public override void Initialize()
    {
        base.Initialize();
        volumeType = VolumeType.Se;
    }

    public override void Setup()
    { }
}
