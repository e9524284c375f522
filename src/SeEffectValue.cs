/*
 * Serializable pair of an effect type and a registered file name; SerializeField lets Unity save
 * the private fields behind the two pass-through properties.
 */
using UnityEngine;

[System.Serializable]
public class SeEffectValue
{
    [SerializeField]
    private string effectType;

    [SerializeField]
    private string regFileName;

    public SeEffectValue()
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
