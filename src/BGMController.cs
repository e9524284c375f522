/*
 * Defines two enums: the volume channels, and the kinds of sound-effect table.
 */
using UnityEngine;

public enum VolumeType
{
    Master,
    Bgm,
    Se,
    SysSe,
    AmbSe,
    Voice,
    CharVoice
}

public enum SoundTableType
{
    SE,
    SystemSE,
    AmbientSE
}
