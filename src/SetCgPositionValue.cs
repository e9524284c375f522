/*
 * Keeps the offsets set for the background and the character sprites as a list of CgPositionValue
 * entries, each holding a screen position, a sprite slot and x/y values. SetCgPosition takes one
 * position or several joined by a bar. Several positions are split and normalized by
 * ModifyPosition, and CheckParameter routes each resulting name to a method that resets, replaces
 * or adds entries. Replacing removes the old entry and appends the new one, so replaced entries
 * move to the end.
 */
using System.Collections.Generic;

[System.Serializable]
public class SetCgPositionValue
{
  [UnityEngine.SerializeField]
  private List<CgPositionValue> cgPositionValueList = new List<CgPositionValue>();

  public SetCgPositionValue()
  {
    if (cgPositionValueList == null)
    {
      cgPositionValueList = new List<CgPositionValue>();
    }
  }

  public List<CgPositionValue> CgPositionValueList
  {
    get
    {
      return cgPositionValueList;
    }
    set
    {
      cgPositionValueList = value;
    }
  }

  /// <summary>
  /// Appends without checking for an entry that has the same position and slot.
  /// </summary>
  public void ResisterCgPositionValue(string cgPosition, string cgPositionSp, int posXValue, int posYValue)
  {
    var registerValue = new CgPositionValue(cgPosition, cgPositionSp, posXValue, posYValue);

    cgPositionValueList.Add(registerValue);
  }

  /// <summary>
  /// Removing inside a forward loop steps back after each match, so the element that follows is
  /// still checked.
  /// </summary>
  public void RemoveCgPositionValue(string spTypeTex)
  {
    for (int i = 0; i < cgPositionValueList.Count; i++)
    {
      if(cgPositionValueList[i].CgPositionSp == spTypeTex)
      {
        cgPositionValueList.Remove(cgPositionValueList[i]);
        i--;
      }
    }
  }
  public void ClearCgPositionValue()
  {
    cgPositionValueList.Clear();
  }

  public CgPositionValue GetCgPositionValue(string spTypeTex)
  {
    var param = cgPositionValueList;

    // Returns the first entry for the slot, or null when there is none.
    var item = param.Find(x => x.CgPositionSp == spTypeTex);

    return item;
  }

  public void SetCgPosition(string screenType, string spType, int xPosition, int yPosition)
  {
    bool spMultiple = SpMultiple(screenType);

    if (spMultiple)
    {
      var screenTypeList = SetClear(screenType);
      foreach (var screen in screenTypeList)
      {
        CheckParameter(screen, spType, xPosition, yPosition);
      }
    }
    else
    {
      CheckParameter(screenType, spType, xPosition, yPosition);
    }

  }

  public List<string> SetClear(string screenTypeText)
  {
    var posTextArray = TextConversion.ConversionSplteText(screenTypeText, '|');
    List<string> modifiedText = ModifyPosition(posTextArray);
    return modifiedText;
  }

  private void CheckParameter(string screen, string spType, int xPosition, int yPosition)
  {
    // Names other than PosAll, PosBg and PosSp, such as a bare slot name, are ignored.
    switch (screen)
    {
      case "PosAll":
        SetPosAll(xPosition, yPosition);
        break;

      case "PosBg":
        SetPosBg(screen, spType, xPosition, yPosition);
        break;

      case "PosSp":
        if(spType == "SpNon")
        {
          SetPosSp(screen, spType, xPosition, yPosition);
        }
        else
        {
          SetSp(screen, spType, xPosition, yPosition);
        }
        break;
    }
  }

  /// <summary>
  /// PosAll resets the list to one PosBg and one PosSp entry, both with slot SpNon and the same
  /// offsets.
  /// </summary>
  private void SetPosAll(int xPosition, int yPosition)
  {
    cgPositionValueList.Clear();

    ResisterCgPositionValue("PosBg", "SpNon", xPosition, yPosition);
    ResisterCgPositionValue("PosSp", "SpNon", xPosition, yPosition);
  }

  private void SetPosBg(string screen, string spType, int xPosition, int yPosition)
  {
    int i = 0;
    // Replaces only an existing PosBg entry; if there is none, nothing is added. The change inside
    // the foreach is followed by break, because the enumerator would throw on its next step.
    foreach (var cgPosition in cgPositionValueList)
    {
      if(cgPosition.CgPosition == "PosBg")
      {
        cgPositionValueList.RemoveAt(i);
        ResisterCgPositionValue(screen, spType, xPosition, yPosition);
        break;
      }
      i++;
    }
  }

  /// <summary>
  /// Works like SetPosBg, but on the first PosSp entry, whatever its slot.
  /// </summary>
  private void SetPosSp(string screen, string spType, int xPosition, int yPosition)
  {
    int i = 0;
    foreach (var cgPosition in cgPositionValueList)
    {
      if(cgPosition.CgPosition == "PosSp")
      {
        cgPositionValueList.RemoveAt(i);
        ResisterCgPositionValue(screen, spType, xPosition, yPosition);
        break;
      }
      i++;
    }
  }

  /// <summary>
  /// A specific slot drops the first PosSp/SpNon entry if present and then always adds its own
  /// entry, so earlier entries for the same slot stay in the list.
  /// </summary>
  private void SetSp(string screen, string spType, int xPosition, int yPosition)
  {
    int i = 0;
    var param = cgPositionValueList;
    foreach (var cgPosition in param)
    {
      if(cgPosition.CgPosition == "PosSp" && cgPosition.CgPositionSp == "SpNon")
      {
        cgPositionValueList.RemoveAt(i);
        break;
      }
      i++;
    }
    ResisterCgPositionValue(screen, spType, xPosition, yPosition);
  }

  public bool SpMultiple(string str)
  {
    if(str.Contains("|"))
    {
      return true;
    }
    return false;
  }

  public List<string> ModifyPosition(string[] posTextArray)
  {
    List<string> posTextList = new List<string>();
    posTextList.AddRange(posTextArray);

    // Example: PosBg|PosSp collapses to PosAll. PosSp|Sp1 keeps only PosSp, because Sp1 lacks the
    // text PosSp and is removed.
    if(posTextList.Contains("PosAll"))
    {
      posTextList.Clear();
      posTextList.Add("PosAll");
    }
    else
    {
      if(posTextList.Contains("PosBg") && posTextList.Contains("PosSp"))
      {
        posTextList.Clear();
        posTextList.Add("PosAll");
      }

      if(posTextList.Contains("PosSp"))
      {
        for (int i = 0; i < posTextList.Count; i++)
        {
          if(!posTextList[i].Contains("PosSp"))
          {
            posTextList.RemoveAt(i);
          }
        }
      }
    }
    return posTextList;
  }
}

[System.Serializable]
public class CgPositionValue
{
  [UnityEngine.SerializeField]
  private string cgPosition;
  [UnityEngine.SerializeField]
  private string cgPositionSp;
  [UnityEngine.SerializeField]
  private int posXValue;
  [UnityEngine.SerializeField]
  private int posYValue;

  public CgPositionValue(string cgPosition, string cgPositionSp, int posXValue, int posYValue)
  {
    this.cgPosition = cgPosition;
    this.cgPositionSp = cgPositionSp;
    this.posXValue = posXValue;
    this.posYValue = posYValue;
  }

  public string CgPosition
  {
    get { return cgPosition; }
    set { cgPosition = value; }
  }

  public string CgPositionSp
  {
    get { return cgPositionSp; }
    set { cgPositionSp = value; }
  }

  public int PosXValue
  {
    get { return posXValue; }
    set { posXValue = value; }
  }

  public int PosYValue
  {
    get { return posYValue; }
    set { posYValue = value; }
  }
}
