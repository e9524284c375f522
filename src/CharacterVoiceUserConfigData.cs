/*
 * Holds one character's voice settings for the user config: which voice group, its volume, whether
 * the voice is on, and a test flag. The fields are private but marked SerializeField, so Unity's
 * serializer stores them while the properties give plain read and write access.
 */
using CaltaDex.System;
using UnityEngine;

/// <summary>
/// ユーザーコンフィグで使用するキャラクター別ボイス設定
/// </summary>
[System.Serializable]
public class CharacterVoiceUserConfigData
{
    [SerializeField]
    private int voiceGroupValue;

    [SerializeField]
    private int voiceVolume;

    [SerializeField]
    private bool isVoiceOn;

    [SerializeField]
    private bool isVoiceTest;

    /// <summary>
    /// The parameterless constructor leaves every field at its default: 0 for the ints and false
    /// for the flags.
    /// </summary>
    public CharacterVoiceUserConfigData()
    { }


    public int VoiceGroupValue
    {
        get { return voiceGroupValue; }
        set { voiceGroupValue = value; }
    }


    public int VoiceVolume
    {
        get { return voiceVolume; }
        set { voiceVolume = value; }
    }

    public bool IsVoiceOn
    {
        get { return isVoiceOn; }
        set { isVoiceOn = value; }
    }

    public bool IsVoiceTest
    {
        get { return isVoiceTest; }
        set { isVoiceTest = value; }
    }
}
