/*
 * Holds at most one sound-effect setting, which is null until the first registration and null
 * again after clearing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SetSeEffectValue
{
    [SerializeField]
    private SeEffectValue seEffectValue;

    public SetSeEffectValue()
    {
    }

    public SeEffectValue SeEffectValue
    {
        get { return seEffectValue; }
        set { seEffectValue = value; }
    }

    #region privateMethod

    /// <summary>
    /// SEエフェクト登録
    /// </summary>
    /// <param name="effectType"></param>
    /// <param name="regFileName"></param>
    public void RegisterSeEffectValue(string effectType, string regFileName)
    {
        // The object is created on the first registration; later calls overwrite that same
        // instance, so references obtained earlier see the new values.
        if (seEffectValue == null)
        {
            seEffectValue = new SeEffectValue();
            seEffectValue.EffectType = effectType;
            seEffectValue.RegFileName = regFileName;
        }
        else
        {
            seEffectValue.EffectType = effectType;
            seEffectValue.RegFileName = regFileName;
        }
    }

    /// <summary>
    /// SEエフェクトクリア
    /// </summary>
    public void ClearSeEffectValue()
    {
        // After this the SeEffectValue property returns null until RegisterSeEffectValue runs
        // again.
        seEffectValue = null;
    }
    #endregion
}
