/*
 * Tracks which background and character sprites are shown, as a list of CgCurrentValue entries
 * keyed by screen position and sprite slot. SetCGCurrent handles a display command: it strips
 * quotes from the position and resolves the character through two databases. It then adds,
 * replaces or removes entries, staging values in private fields through SetPositionInfo and
 * SetParameters before RegisterCgCurrentValue stores them. SetClearCurrent removes entries for one
 * or more positions joined by a bar, and SetCGPosRelative adds relative offsets to matching
 * entries. Registration always appends, so a replaced entry moves to the end of the list.
 */
using System.Collections.Generic;
using CaltaDex;
using System.Linq;

[System.Serializable]
public class SetCgCurrentValue
{
  [UnityEngine.SerializeField]
  private List<CgCurrentValue> cgCurrentValueList;

  private List<string> checkName = new List<string>();

  /// <summary>
  /// Created on first use, by the ChangeFaceFlag getter or by CheckCgPosSp.
  /// </summary>
  private Dictionary<string, int> changeFaseFlag;

  private Dictionary<string, string> Ingames = new Dictionary<string, string>();

  public SetCgCurrentValue()
  {
    if (cgCurrentValueList == null)
    {
      cgCurrentValueList = new List<CgCurrentValue>();
    }
  }

  public List<CgCurrentValue> CgCurrentValueList
  {
    get
    {
      return cgCurrentValueList;
    }
    set
    {
      cgCurrentValueList = value;
    }
  }

  public Dictionary<string, int> ChangeFaceFlag
  {
    get
    {
      if (changeFaseFlag == null)
      {
        changeFaseFlag = new Dictionary<string, int>();
      }
      return changeFaseFlag;
    }
  }

  public Dictionary<string, string> IngamesDictionary {get; set;}


  public void RegisterCgCurrentValue(string _screenType, string _spType, string _cgName, string _faceName, int _zAxis,
     bool _isStandDelete, int _isDispFlag, string _charaName, object[] _options)
  {
    // Only the first entry with the same sprite slot is replaced; the new entry is appended, so
    // after a replacement it sits at the end of the list.
    var findValue = cgCurrentValueList.Find(x => x.CgPositionSp == _spType);

    var resisterValue = new CgCurrentValue(_screenType, _spType, _cgName, _faceName, _zAxis, _isStandDelete, _isDispFlag, _charaName, _options);

    if(findValue == null)
    {
      cgCurrentValueList.Add(resisterValue);
    }
    else
    {
      cgCurrentValueList.Remove(findValue);
      cgCurrentValueList.Add(resisterValue);
    }
  }

  /// <summary>
  /// Staging fields: SetPositionInfo and SetParameters fill them and RegisterCgCurrentValue reads
  /// them, so both setters must run before each registration. charaName is set separately, by
  /// SetCGCurrent or NonSetParameters.
  /// </summary>
  private string cgPosition = string.Empty;
  private string cgPositionSp = string.Empty;
  private string cgName = string.Empty;
  private string faceName = string.Empty;
  private string charaName = string.Empty;
  private int zAxis;
  private bool isStandDelete;
  private int isDispFlag;
  private Dictionary<string, int> options = new Dictionary<string, int>();
  private string splitOrOperator = "|";
  private List<string> screenTypeStringList = new List<string>();
  private List<string> screenTextList = new List<string>();

  private static List<string> CreateListWithHashset(List<string> mainList, List<string> deleteList)
  {
      // A から B の条件に合致する要素を削除する
      var deleteSet = new HashSet<string>(deleteList);
      // The HashSet makes each membership test constant time; the kept elements keep their order
      // and their duplicates.
      var CheckResult = mainList.Where(s => !deleteSet.Contains(s)).ToList();

      return CheckResult;
  }

  public void SetCGCurrent(string _screenType, string _cgName, string _faceName, int _zAxis, bool _isStandDelete, object[] _options)
  {

    var param = cgCurrentValueList;

    var standPath = GameManager.Instance.RootPathManager.StandRootPath;

    int i = 0;

    // Script arguments may arrive quoted, so the quotes are removed before any comparison with
    // names such as PosBg.
    string _postype = _screenType.Replace("\"", string.Empty);

    CheckSpType(_postype);
    // The key into the stand table is the character name found for this body name followed by the
    // body name. If no character matches, the key is the body name alone.
    var charaPath = SetCharaName(_cgName) + _cgName;
    // With no entries yet, a background registers as PosBg/SpNon and anything else as PosSp with
    // the given position as its slot. OFF registers nothing.
    if(cgCurrentValueList.Count == 0)
    {
      //まだCG変更コマンドが一度も実行されていない場合
      if(_postype == "PosBg")
      {
        charaName = string.Empty;
        CheckCgName(_postype,_cgName,_faceName, _zAxis, _isStandDelete, _options);
        return;
      }
      charaName = standPath[charaPath].charaName;
      CheckCgName(_postype,_cgName,_faceName, _zAxis, _isStandDelete, _options);
      return;
    }

    // Every branch that changes the list breaks right after, because List's enumerator throws if
    // MoveNext runs after a change. Only non-matching entries reach i++, so i is the current
    // index.
    foreach (var cChengeValue in param)
    {
      if(CheckcgPos(cChengeValue, _postype))
      {
        if(_cgName == "OFF")
        {
          int Num = param.IndexOf(cChengeValue);
          RemoveParameters(Num);
          break;
        }
        else
        {
          //立ち絵　or BGの語尾バージョン
          if(_postype == "PosBg")
          {
            var graphicsMgr = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;

            var filterList = graphicsMgr.FilterValue.FilterValueList;

            if(filterList != null && filterList.Count != 0)
              graphicsMgr.FilterValue.ClearFilterValue();

            // Removes character sprites whose IsStandDelete is false. Stepping s back after a
            // removal rechecks the shifted element, and the Count check stops the loop once the
            // list has shrunk below the starting count t.
            for (int t = param.Count, s = 0; s < t; s++)
            {
              if(s >= param.Count)
                break;

              if(param[s].CgPosition == "PosSp" && !param[s].IsStandDelete)
              {
                RemoveParameters(s);
                s -=1;
              }
            }
            SetPositionInfo(_postype, "SpNon");

            SetParameters(_cgName, _faceName, _zAxis, _isStandDelete);
            charaName = string.Empty;

            RegisterCgCurrentValue(cgPosition, cgPositionSp, cgName, faceName, zAxis, isStandDelete, isDispFlag, charaName, _options);

            break;
          }
          // For a sprite in an occupied slot, NonSetParameters may first remove the same character
          // from another slot; CheckCgPosSp then sets the face flag and replaces the entry.
          NonSetParameters(_screenType, _cgName, _faceName, _zAxis, _isStandDelete, _options);
          SetPositionInfo("PosSp", _postype);

          SetParameters(_cgName, _faceName, _zAxis, _isStandDelete);
          charaName = standPath[charaPath].charaName;
          CheckCgPosSp(_postype, _cgName, _options);
          break;
        }
      }
      else
      {
        // Reached only on the last entry when no entry matched; the item is then added as a new
        // entry. For a sprite, charaName is updated only inside NonSetParameters, when the stand
        // entry's body equals _cgName.
        if(i == param.Count - 1)
        {
          if(_postype == "PosBg")
          {
            charaName = string.Empty;
            CheckCgName(_postype,_cgName,_faceName, _zAxis, _isStandDelete, _options);
            break;
          }
          NonSetParameters(_postype, _cgName, _faceName, _zAxis, _isStandDelete, _options);
          CheckCgName(_postype,_cgName,_faceName, _zAxis, _isStandDelete,_options);
          break;
        }
        i++;
      }
    }
  }

  public void SetClearCurrent(string screenTypeText)
  {
    // SplitText refills screenTextList, so entries from earlier calls do not stay in it.
    screenTypeStringList.Clear();
    string _postype = screenTypeText.Replace("\"", string.Empty);

    // Several positions go through SplitText, which may merge or drop names before each one is
    // cleared.
    if(SpMultiple(_postype))
    {
      SplitText(_postype);
      foreach (var screen in screenTextList)
      {
        CheckParameter(screen);
      }
    }
    else
    {
      // A single position is appended to the list cleared above, so its last element is that
      // position itself.
      CheckSpType(_postype);
      CheckParameter(screenTypeStringList[screenTypeStringList.Count - 1]);
    }
  }

  public void SetCGPosRelative(string _screenType, string _spType, int _xPos = 0, int _yPos = 0)
  {
    var param = cgCurrentValueList.Find(x => x.CgPositionSp == _spType);

    if (param != null)
    {
      int cgValueCount = cgCurrentValueList.Count;

      for (int i = 0; i < cgValueCount; i++)
      {
        var chengeValue = cgCurrentValueList[i];
        if (chengeValue.CgPosition == _screenType && chengeValue.CgPositionSp == _spType)
        {
          // Each call appends xPosR and yPosR to the option names and overwrites the offsets, for
          // every entry that matches both position and slot.
          cgCurrentValueList[i].GraphicSetOptions.OptionNameList.Add("xPosR");
          cgCurrentValueList[i].GraphicSetOptions.PosXValueR = _xPos;
          cgCurrentValueList[i].GraphicSetOptions.OptionNameList.Add("yPosR");
          cgCurrentValueList[i].GraphicSetOptions.PosYValueR = _yPos;
        }

      }
    }
  }

  private bool SpMultiple(string str)
  {
    if(str.Contains("|"))
    {
      return true;
    }
    return false;
  }

  /// <summary>
  /// PosAll empties the list; PosBg removes the background and the sprites not marked
  /// IsStandDelete; PosSp removes all sprites; any other name is treated as a sprite slot.
  /// </summary>
  private void CheckParameter(string screen)
  {
    switch (screen)
    {
      case "PosAll":
        SetOffPosAll(screen);
        break;

      case "PosBg":
        SetOffPosBg(screen);
        break;

      case "PosSp":
        SetOffPosSp(screen);
        break;

      default:
        SetOffSp(screen);
        break;
    }
  }

  private void SetOffPosAll(string screen)
  {
    cgCurrentValueList.Clear();
  }

  private void SetOffPosBg(string screen)
  {
    // i holds the starting count. The j < Count check, and j-- after each removal, let the loop
    // run over a shrinking list without skipping or overrunning. SetOffPosSp and SetOffSp work the
    // same way.
    int i = cgCurrentValueList.Count;

    for (int j = 0; j < i; j++)
    {
      if(j < cgCurrentValueList.Count)
      {
        if(cgCurrentValueList[j].CgPosition == "PosBg")
        {
          RemoveParameters(j);
          j--;
        }
        else if(cgCurrentValueList[j].CgPosition == "PosSp" && !cgCurrentValueList[j].IsStandDelete)
        {
          RemoveParameters(j);
          j--;
        }
      }
    }
  }

  private void SetOffPosSp(string screen)
  {
    int i = cgCurrentValueList.Count;
    for (int j = 0; j < i; j++)
    {
      if(j < cgCurrentValueList.Count && cgCurrentValueList[j].CgPosition == "PosSp")
      {
        RemoveParameters(j);
        j--;
      }
    }
  }

  private void SetOffSp(string spType)
  {
    int i = cgCurrentValueList.Count;

    for (int j = 0; j < i; j++)
    {
      if(j < cgCurrentValueList.Count && cgCurrentValueList[j].CgPositionSp == spType)
      {
        RemoveParameters(j);
        j -= 1;
      }
    }
  }

  /// <summary>
  /// Example: Sp1|PosBg splits into Sp1 and PosBg. Sp1 contains Sp, so spNum is 0. PosBg is then
  /// the last piece and lacks Sp, so index 0 is removed and only PosBg is cleared. A PosAll piece
  /// reduces the list to PosAll alone.
  /// </summary>
  private void SplitText(string screenTypeText)
  {
    CheckSpType(screenTypeText);
    screenTextList.Clear();
    screenTextList.AddRange(screenTypeStringList);
    int i = 0;
    int spNum = 0;
    foreach (var str in screenTypeStringList)
    {
      if(str == "PosAll")
      {
        screenTextList.Clear();
        screenTextList.Add(str);
        break;
      }

      if(str.Contains("PosBg") && str.Contains("PosSp"))
      {
        screenTextList.Clear();
        screenTextList.Add("PosAll");
        break;
      }

      if(str.Contains("Sp"))
      {
        spNum = i;
      }
      else
      {
        if(i == screenTextList.Count - 1)
          screenTextList.RemoveAt(spNum);
      }
      i++;
    }
  }

  /// <summary>
  /// Appends to screenTypeStringList without clearing it; only SetClearCurrent clears that list.
  /// </summary>
  private void CheckSpType(string screenTypeText)
  {
    if(SpMultiple(screenTypeText))
    {
      var str = screenTypeText.Split(splitOrOperator[0]);
      foreach (var text in str)
      {
        screenTypeStringList.Add(text);
      }
    }
    else
    {
      screenTypeStringList.Add(screenTypeText);
    }
  }

  /// <summary>
  /// A command position matches an entry by either its screen position or its sprite slot.
  /// </summary>
  private bool CheckcgPos(CgCurrentValue cgCurrentValue, string cgPos)
  {
    if(cgCurrentValue.CgPosition == cgPos)
      return true;
    else if(cgCurrentValue.CgPositionSp == cgPos)
      return true;
    return false;
  }

  private void CheckCgPosSp(string screenType, string _cgName, object[] _options)
  {
    if (changeFaseFlag == null)
    {
      changeFaseFlag = new Dictionary<string, int>();
    }
    int i = 0;
    foreach (var cChengeValue in cgCurrentValueList)
    {
      // Sets the slot's flag to 1 when the stored CgName equals the new one, and to 0 otherwise,
      // then replaces that entry. If no entry has the slot, the new entry is registered on
      // reaching the last one; with an empty list nothing is registered.
      if(screenType == cChengeValue.CgPositionSp)
      {
        if(cChengeValue.CgName == _cgName)
        {
          if(!changeFaseFlag.ContainsKey(screenType))
          {
            changeFaseFlag.Add(screenType, 1);
          }
          else
          {
            changeFaseFlag[screenType] = 1;
          }
        }
        else
        {
          if(!changeFaseFlag.ContainsKey(screenType))
          {
            changeFaseFlag.Add(screenType, 0);
          }
          else
          {
            changeFaseFlag[screenType] = 0;
          }
        }
        RegisterCgCurrentValue(cgPosition, cgPositionSp, cgName, faceName, zAxis, isStandDelete, isDispFlag, charaName, _options);
        break;
      }
      else
      {
        if(i == cgCurrentValueList.Count-1)
        {
          RegisterCgCurrentValue(cgPosition, cgPositionSp, cgName, faceName, zAxis, isStandDelete, isDispFlag, charaName, _options);
          break;
        }
        i++;
      }
    }
  }

  private void NonSetParameters(string _screenType, string _cgName, string _faceName, int _zAxis, bool _isStandDelete, object[] _options)
  {
    var standPath = GameManager.Instance.RootPathManager.StandRootPath;

    int i = 0;
    var charaPath = SetCharaName(_cgName) + _cgName;
    if(standPath[charaPath].charaBody == _cgName)
      charaName = standPath[charaPath].charaName;

    // IngamesDictionary must be assigned and hold $MULTIDISP before a sprite command gets here,
    // since Dictionary's indexer throws on a missing key. The stored value is compared with its
    // quotes included.
    if(IngamesDictionary["$MULTIDISP"] == "\"ON\"")
    {
      //MultiDisp=ON なら何もしない
      return;
    }

    var param = cgCurrentValueList;
    string _postype = _screenType.Replace("\"", string.Empty);

    // Without multi-display, removes the first entry that holds the same character in a different
    // slot, so the character occupies one slot at a time. i tracks the index, and the loop breaks
    // right after the removal.
    foreach (var cChengeValue in param)
    {
      if(standPath[charaPath].charaName == cChengeValue.CharaName && _postype != cChengeValue.CgPositionSp)
      {
        RemoveParameters(i);

        break;
      }
      i++;
    }
  }

  /// <summary>
  /// Returns the name of the first character record whose stand_name equals the body name, or an
  /// empty string when none does.
  /// </summary>
  private string SetCharaName(string charaBody)
  {
    var charaDatabase = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadCharaData;

    foreach (var charaData in charaDatabase)
    {
      if(charaData.stand_name == charaBody)
      {
        return charaData.name;
      }
    }
    return string.Empty;
  }

  /// <summary>
  /// OFF registers nothing. A background goes to PosBg/SpNon, and any other position becomes the
  /// slot of a PosSp entry, using whatever charaName is set at that moment.
  /// </summary>
  private void CheckCgName(string _screenType, string _cgName, string _faceName, int _zAxis, bool _isStandDelete, object[] _options)
  {
    if(_cgName == "OFF")
      return;

    SetParameters(_cgName, _faceName, _zAxis, _isStandDelete);

    if(_screenType == "PosBg")
      SetPositionInfo(_screenType, "SpNon");
    else
      SetPositionInfo("PosSp", _screenType);

    RegisterCgCurrentValue(cgPosition, cgPositionSp, cgName, faceName, zAxis, isStandDelete, isDispFlag, charaName, _options);
  }

  private void SetPositionInfo(string _screenType, string _spType)
  {
    cgPosition = _screenType;
    cgPositionSp = _spType;
  }

  private void SetParameters(string _cgName, string _faceName, int _zAxis,bool _isStandDelete)
  {
    cgName = _cgName;
    faceName = _faceName;
    zAxis = _zAxis;
    isStandDelete = _isStandDelete;
  }

  private void RemoveParameters(int num)
  {
    cgCurrentValueList.RemoveAt(num);
  }

  public void RemoveSpriteCgCurrent()
  {
  }

  public void RemoveSpriteCgCurrent(string charaName)
  {
  }

  public void RemoveEndSpriteTexture()
  {
    // Index 0 is the entry registered or replaced longest ago, since replacements are appended; an
    // empty list makes the indexer throw.
    var tex = cgCurrentValueList[0].CgName;
    SingletonMonoBehaviour<ResourceManager>.Instance.DestroyGidTexture2D(tex);
  }
}
