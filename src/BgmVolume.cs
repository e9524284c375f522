/*
 * Volume channel of type VolumeType.Bgm: resets the base level and mute, then sets the type.
 */
using UnityEngine;
using UnityEngine.UI;

public class BgmVolume : VolumeBase
{

    public BgmVolume() : base() { }

    public override void Initialize()
    {
        base.Initialize();
        volumeType = VolumeType.Bgm;
    }

    public override void Setup()
    { }
}
