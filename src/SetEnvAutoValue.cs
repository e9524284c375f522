/// <summary>
/// Wraps a single EnvAutoValue, created in the constructor, whose only content is an auto-play flag
/// string. SetAutoValue stores the string as given, and only EnvAutoValue is marked serializable.
/// </summary>
public class SetEnvAutoValue
{
  private EnvAutoValue envAutoValue;

  public SetEnvAutoValue()
  {
    if(envAutoValue == null)
    {
      envAutoValue = new EnvAutoValue();
    }
  }

  public EnvAutoValue EnvAutoValue{
    get{
      return envAutoValue;
    }
    set{
      envAutoValue = value;
    }
  }

  public void SetAutoValue(string autoPlayFlag)
  {
    envAutoValue.AutoPlayFlag = autoPlayFlag;
  }
}

[System.Serializable]
public class EnvAutoValue
{
  [UnityEngine.SerializeField]
  private string autoPlayFlag;

  public string AutoPlayFlag
  {
    get
    {
      return autoPlayFlag;
    }
    set
    {
      autoPlayFlag = value;
    }
  }
}
