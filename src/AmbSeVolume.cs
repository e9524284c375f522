/*
 * Volume channel of type VolumeType.AmbSe: Initialize resets the base level and mute, then sets
 * the type.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmbSeVolume : VolumeBase
{
    public AmbSeVolume() : base() { }

    public override void Initialize()
    {
        base.Initialize();
        volumeType = VolumeType.AmbSe;
    }

    public override void Setup()
    { }
}
