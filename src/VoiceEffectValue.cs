/*
 * Serializable pair of an effect type and a registered file name for voice effects, kept in
 * private fields that Unity serializes through SerializeField.
 */
using UnityEngine;

[System.Serializable]
public class VoiceEffectValue
{
    [SerializeField]
    private string effectType;

    [SerializeField]
    private string regFileName;

    public VoiceEffectValue()
    {
    }

    public string EffectType
    {
        get
        {
            return effectType;
        }
        set
        {
            effectType = value;
        }
    }

    public string RegFileName
    {
        get
        {
            return regFileName;
        }
        set { regFileName = value; }
    }
}
