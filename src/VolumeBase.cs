/*
 * Abstract per-channel record holding a level, a mute flag and a VolumeType tag. Subclasses call
 * the base Initialize to zero the level and clear mute, then set their own type. Setters store
 * values exactly as given, with no range check.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class VolumeBase
{
    [SerializeField] private float volumeValue;
    [SerializeField] private bool isMuteFlag;
    [SerializeField] protected VolumeType volumeType;

    protected VolumeBase() { }

    public virtual void Initialize()
    {
        volumeValue = 0f;
        isMuteFlag = false;
    }

    public void SetSoundVolume(float volumeValue)
    {
        this.volumeValue = volumeValue;
    }

    public float GetSoundVolume()
    {
        return volumeValue;
    }

    public void SetIsMuteFlag(bool isFlag)
    {
        isMuteFlag = isFlag;
    }

    public bool GetIsMuteFlag()
    {
        return isMuteFlag;
    }

    public void SetVolumeType(VolumeType type)
    {
        volumeType = type;
    }

    public VolumeType GetVolumeType()
    {
        return volumeType;
    }

    /// <summary>
    /// 音量の初期化設定
    /// </summary>
    public abstract void Setup();
}
