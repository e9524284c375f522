/*
 * Snapshots the game variables into three dictionaries when the object is created, taken from the
 * GlobalManager singleton.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using CaltaDex;

/// <summary>
/// ゲーム変数セーブ
/// </summary>
public class SaveVariableData
{
   public Dictionary<string, string> saveIngames;
    public Dictionary<string, string> savePermans;
    public Dictionary<string,string> saveLocalVariable;
    public SaveVariableData()
    {
        // These are read only once, in the constructor, so later changes to the variables are not
        // reflected in this object.
        saveIngames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
        savePermans = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllPermans();

        saveLocalVariable = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllLocalVariable();
    }

}
