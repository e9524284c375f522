/*
 * Holds the state of the current background music: the values a script command passed in, plus
 * values copied from the BGM table entry for that sound name. SetBgmValue owns one BgmValue, which
 * it creates on first registration, drops on clear and edits in place for volume changes.
 */
using CaltaDex;

public class SetBgmValue
{
  [UnityEngine.SerializeField]
  private BgmValue bgmValue;

  public BgmValue BgmValue{
    get{
      return bgmValue;
    }
    set{
      bgmValue = value;
    }
  }

  /// <summary>
  /// Reuses the existing BgmValue when there is one, so any holder of that object sees the new
  /// values.
  /// </summary>
  public void RegisterBgmValue(string soundName, int fadeTime, int volumeValue, int startTime)
  {
    if(bgmValue == null)
      bgmValue = new BgmValue();
    bgmValue.SoundName = soundName;
    bgmValue.FadeTime = fadeTime;
    bgmValue.VolumeValue = volumeValue;
    bgmValue.StartTime = startTime;


    // The Reg fields and the loop settings come from the table entry returned by GetBgmMode, not
    // from the caller.
    var ui_music =  SingletonMonoBehaviour<DataBaseHolder>.Instance.GetBgmMode(soundName);
    bgmValue.RegFileName = ui_music.bgmFileName;
    bgmValue.RegVolumeValue = ui_music.bgmVolumeValue;
    bgmValue.LoopFlag = ui_music.bgmHalfwayLoop;
    bgmValue.LoopStartTime = ui_music.bgmLoopPosition;
  }

  public void ClearBgmValue()
  {
    bgmValue = null;
  }

  public void SetVolumeBgmValue(int volumeValue, int fadeTime)
  {
    // With no registered BGM, for example after ClearBgmValue, the volume change is dropped.
    if(bgmValue == null)
      return;
    bgmValue.VolumeValue = volumeValue;
    bgmValue.FadeTime = fadeTime;
  }
}

/// <summary>
/// Serializable so the BGM state can be stored with the serialized field in SetBgmValue. The first
/// four fields hold command arguments and the last four hold table values.
/// </summary>
[System.Serializable]
public class BgmValue
{
  [UnityEngine.SerializeField]
  private string soundName;
  [UnityEngine.SerializeField]
  private int fadeTime;
  [UnityEngine.SerializeField]
  private int volumeValue;
  [UnityEngine.SerializeField]
  private int startTime;

  [UnityEngine.SerializeField]
  private string regFileName;
  [UnityEngine.SerializeField]
  private int regVolumeValue;
  [UnityEngine.SerializeField]
  private bool loopFlag;
  [UnityEngine.SerializeField]
  private int loopStartTime;

  public string SoundName
  {
    get
    {
      return soundName;
    }
    set
    {
      soundName = value;
    }
  }

  public int FadeTime
  {
    get
    {
      return fadeTime;
    }
    set
    {
      fadeTime = value;
    }
  }

  public int VolumeValue
  {
    get
    {
      return volumeValue;
    }
    set
    {
      volumeValue = value;
    }
  }

  public int StartTime
  {
    get
    {
      return startTime;
    }
    set
    {
      startTime = value;
    }
  }

  public string RegFileName
  {
    get
    {
      return regFileName;
    }
    set
    {
      regFileName = value;
    }
  }

  public int RegVolumeValue
  {
    get
    {
      return regVolumeValue;
    }
    set
    {
      regVolumeValue = value;
    }
  }

  public bool LoopFlag
  {
    get
    {
      return loopFlag;
    }
    set
    {
      loopFlag = value;
    }
  }

  public int LoopStartTime
  {
    get
    {
      return loopStartTime;
    }
    set
    {
      loopStartTime = value;
    }
  }
}
