/*
 * Holds one voice-effect setting, created at construction; registration overwrites its type and
 * file name in place, and clearing sets it to null.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SetVoiceEffectValue
{
    [SerializeField]
    private VoiceEffectValue voiceEffectValue;

    public SetVoiceEffectValue()
    {
        if (voiceEffectValue == null)
        {
            voiceEffectValue = new VoiceEffectValue();
        }
    }

    public VoiceEffectValue VoiceEffectValue
    {
        get { return voiceEffectValue; }
        set { voiceEffectValue = value; }
    }

    #region privateMethod

    /// <summary>
    /// ボイスエフェクト登録
    /// </summary>
    /// <param name="effectType"></param>
    /// <param name="regFileName"></param>
    public void RegisterVoiceEffectValue(string effectType, string regFileName)
    {
        // There is no null check here, so it needs an object present, which the constructor
        // supplies and ClearVoiceEffectValue removes.
        voiceEffectValue.EffectType = effectType;
        voiceEffectValue.RegFileName = regFileName;
    }

    /// <summary>
    /// ボイスエフェクトクリア
    /// </summary>
    public void ClearVoiceEffectValue()
    {
        voiceEffectValue = null;
    }
    #endregion
}
