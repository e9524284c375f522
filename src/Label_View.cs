/*
 * Shows every local and global label as text one second after start, reading both tables from a
 * GlobalManager on the same GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Label_View : MonoBehaviour
{
    string label_list_text = "Label_Lists";
    public GameObject textList;

    GlobalManager globalManager;
    public Dictionary<string, string> LabelLists;

    void Start()
    {
        AddGlobalMN();
        textList.GetComponent<Text>().text = "読み込み中です";

        // Invoke finds view_label by its name string, so renaming that method without updating
        // this string stops the list from appearing.
        Invoke("view_label", 1.0f);
    }

    void view_label()
    {
        LabelLists = globalManager.GetAllLocalLabel();

        label_list_text += "\nLOCAL\n";
        foreach (KeyValuePair<string, string> item in LabelLists)
        {
            label_list_text += "\n" + item.Key + " : " + item.Value;
        }

        LabelLists = globalManager.GetAllGlobalLabel();

        // The newline goes in front of everything gathered so far, so the final text starts with a
        // blank line, then the heading string and LOCAL entries, then GLOBAL.
        label_list_text = "\n" + label_list_text + "\nGLOBAL\n";
        foreach (KeyValuePair<string, string> item in LabelLists)
        {
            label_list_text += "\n" + item.Key + " : " + item.Value;
        }

        textList.GetComponent<Text>().text = label_list_text;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void AddGlobalMN()
    {
        globalManager = GetComponent<GlobalManager>();
        if (LabelLists == null)
        {
            Debug.Log("null");
        }

        return;
    }

}
