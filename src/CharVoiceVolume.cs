/*
 * Per-character voice volume. The constructor stores the ID, the level and the mute flag and sets
 * the type to CharVoice. A later Initialize call resets the level and mute but leaves
 * CharVolumeValue unchanged.
 */
using UnityEngine;
using CaltaDex.UI;

public class CharVoiceVolume : VolumeBase
{
    public int CharID { get; set; }
    public float CharVolumeValue { get; set; }

    public CharVoiceVolume(int charID, float volume = 100f, bool isFlag = false)
    {
        CharID = charID;
        CharVolumeValue = volume;
        SetSoundVolume(volume);
        SetIsMuteFlag(isFlag);
        volumeType = VolumeType.CharVoice;
    }

    public override void Initialize()
    {
        base.Initialize();
        volumeType = VolumeType.CharVoice;
    }
    public override void Setup() { }
}
