/*
 * Shows every script variable in a UI Text as a debug list. Start takes the GlobalManager from the
 * same GameObject, shows a loading message and schedules view_variable two seconds later.
 * view_variable appends the permanent, in-game and local variable sets from GlobalManager as key :
 * value lines and writes the result to textList.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Variable_View : MonoBehaviour {

    public GameObject textList;
    string variable_list_text = "variable_Lists";

    public Dictionary<string, string> VariableLists;

    GlobalManager globalManager;

	// Use this for initialization
	void Start () {
        AddGlobalMN();
        textList.GetComponent<Text>().text = "読み込み中です";

        // Invoke finds the method by name, so renaming view_variable stops the list from
        // appearing.
        Invoke("view_variable", 2f);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void view_variable()
    {
        VariableLists = globalManager.GetAllPermans();

        // Appends to the field, starting from its initial value "variable_Lists", so each call
        // extends the same text.
        variable_list_text = variable_list_text + "\nGlobal_Permans1\n";

        foreach (System.Collections.Generic.KeyValuePair<string, string> inPerman in VariableLists)
        {
            variable_list_text = variable_list_text + "\n" + inPerman.Key + " : " + inPerman.Value;
        }

        VariableLists = globalManager.GetAllIngames();

        // Each section header also prefixes a newline to everything accumulated so far.
        variable_list_text = "\n" + variable_list_text + "\n\nGlobal_Ingames1\n";

        foreach (System.Collections.Generic.KeyValuePair<string, string> ingames in VariableLists)
        {
            variable_list_text = variable_list_text + "\n" + ingames.Key + " : " + ingames.Value;
        }

        // 一時変数のローカルを呼び出し Globalは恒久 Getvariable sの形でロードされるので 必ずロードのあとで
        VariableLists = globalManager.GetAllLocalVariable();

        variable_list_text = "\n" + variable_list_text + "\n\nLOCAL\n";

        Debug.Log("variable local");

        foreach (System.Collections.Generic.KeyValuePair<string, string> locals in VariableLists)
        {
            Debug.Log(locals.Key + ":getalllocalvaroable:" + locals.Value);
            variable_list_text = variable_list_text + "\n" + locals.Key + " : " + locals.Value;
        }

        textList.GetComponent<Text>().text = variable_list_text;
    }

    void AddGlobalMN()
    {
        // GetComponent gives null when this GameObject has no GlobalManager, so view_variable
        // needs one on the same GameObject.
        GlobalManager gm = GetComponent<GlobalManager>();
        globalManager = gm;

        if (VariableLists == null)
        {
            Debug.Log("null");
        }
    }
}
