/*
 * Volume channel of type VolumeType.SysSe: resets the base level and mute, then sets the type.
 */
using UnityEngine;
using UnityEngine.UI;

public class SysSeVolume : VolumeBase
{
    public SysSeVolume() : base() { }

    public override void Initialize()
    {
        base.Initialize();
        volumeType = VolumeType.SysSe;
    }

    public override void Setup()
    { }
}
