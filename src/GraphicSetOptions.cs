/*
 * Collects graphic settings from a flat argument list of alternating names and integers: absolute
 * values (names ending in A) and relative ones (ending in R) for x and y position, alpha, x and y
 * scale and rotation. The constructor walks the list and, for each new name, records its unquoted
 * form in OptionNameList and hands the position to SetSpecifyAbsolute and SetRelativeDesignation,
 * which copy the next element into the field whose quoted name matches. Fields never named stay 0.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GraphicSetOptions {

    [SerializeField]
    private int posXValueA;
    [SerializeField]
    private int posYValueA;
    [SerializeField]
    private int alphaValueA;
    [SerializeField]
    private int scaleXValueA;
    [SerializeField]
    private int scaleYValueA;
    [SerializeField]
    private int rotationValueA;

    [SerializeField]
    private int posXValueR;
    [SerializeField]
    private int posYValueR;
    [SerializeField]
    private int alphaValueR;
    [SerializeField]
    private int scaleXValueR;
    [SerializeField]
    private int scaleYValueR;
    [SerializeField]
    private int rotationValueR;

    private List<string> optionNameList;

    /// <summary>
    /// For example ("\"xPosA\"", 10, "\"alphaR\"", -20) sets posXValueA to 10 and alphaValueR to
    /// -20 and lists "xPosA" and "alphaR". Each value must be a boxed int, since it is cast
    /// directly; non-string elements, such as the values, are passed over by the loop.
    /// </summary>
    public GraphicSetOptions(params object[] options)
    {
        var keyValue = new Dictionary<string, int>();
        
        optionNameList = new List<string>();
        
        if(options == null)
        {
            return;
        }
        if(options.Length == 0)
        {
            return;
        }

        for (int i=0; i<options.Length; i++)
        {
            if(options[i] is string)
            {
                if(options[i] == null)
                {
                    continue;
                }
                // A name followed by null is skipped entirely, neither listed nor applied.
                if (options[i+1] == null)
                {
                    continue;
                }
                
                // Duplicates are detected after quotes are removed, so "\"xPosA\"" and "xPosA"
                // count as the same name and only the first occurrence is used. keyValue serves
                // only this check and is discarded when the constructor ends.
                if (keyValue.ContainsKey(((string)options[i]).Replace("\"", string.Empty)))
                {
                    continue;
                }

                string _key = (string)options[i];

                _key = _key.Replace("\"", string.Empty);

                keyValue.Add(_key, (int)options[i+1]);
                optionNameList.Add(_key);

                // The setters compare the raw element, quotes included, so an unquoted name such
                // as "xPosA" is listed but sets no field.
                SetSpecifyAbsolute(i, options);
                SetRelativeDesignation(i, options);
            }
        }
    }

    public int PosXValueA
    {
        get { return posXValueA; }
        set { posXValueA = value; }
    }

    public int PosYValueA
    {
        get { return posYValueA; }
        set { posYValueA = value; }
    }

    public int AlphaValueA
    {
        get { return alphaValueA; }
        set { alphaValueA = value; }
    }

    public int ScaleXValueA
    {
        get { return scaleXValueA; }
        set { scaleXValueA = value; }
    }

    public int ScaleYValueA
    {
        get { return scaleYValueA; }
        set { scaleYValueA = value; }
    }

    public int RotationValueA
    {
        get { return rotationValueA; }
        set { rotationValueA = value; }
    }
    
    public int PosXValueR
    {
        get { return posXValueR; }
        set { posXValueR = value; }
    }

    public int PosYValueR
    {
        get { return posYValueR; }
        set { posYValueR = value; }
    }

    public int AlphaValueR
    {
        get { return alphaValueR; }
        set { alphaValueR = value; }
    }

    public int ScaleXValueR
    {
        get { return scaleXValueR; }
        set { scaleXValueR = value; }
    }

    public int ScaleYValueR
    {
        get { return scaleYValueR; }
        set { scaleYValueR = value; }
    }

    public int RotationValueR
    {
        get { return rotationValueR; }
        set { rotationValueR = value; }
    }

    /// <summary>
    /// The setter replaces the list the constructor built.
    /// </summary>
    public List<string> OptionNameList
    {
        get { return optionNameList; }
        set { optionNameList = value; }
    }

    /// <summary>
    /// Each name matches at most one branch; "roundA" sets the absolute rotation.
    /// </summary>
    private void SetSpecifyAbsolute(int num, params object[] options)
    {
        if ((string)options[num] == "\"xPosA\"")
        {
            posXValueA = (int)options[num + 1];
        }
        if ((string)options[num] == "\"yPosA\"")
        {
            posYValueA = (int)options[num + 1];
        }
        if ((string)options[num] == "\"alphaA\"")
        {
            alphaValueA = (int)options[num + 1];
        }
        if ((string)options[num] == "\"xScaleA\"")
        {
            scaleXValueA = (int)options[num + 1];
        }
        if ((string)options[num] == "\"yScaleA\"")
        {
            scaleYValueA = (int)options[num + 1];
        }
        if ((string)options[num] == "\"roundA\"")
        {
            rotationValueA = (int)options[num + 1];
        }
    }

    /// <summary>
    /// Relative counterpart of SetSpecifyAbsolute; "roundR" sets rotationValueR.
    /// </summary>
    private void SetRelativeDesignation(int num, params object[] options)
    {
        if ((string)options[num] == "\"xPosR\"")
        {
            posXValueR = (int)options[num + 1];
        }
        if ((string)options[num] == "\"yPosR\"")
        {
            posYValueR = (int)options[num + 1];
        }
        if ((string)options[num] == "\"alphaR\"")
        {
            alphaValueR = (int)options[num + 1];
        }
        if ((string)options[num] == "\"xScaleR\"")
        {
            scaleXValueR = (int)options[num + 1];
        }
        if ((string)options[num] == "\"yScaleR\"")
        {
            scaleYValueR = (int)options[num + 1];
        }
        if ((string)options[num] == "\"roundR\"")
        {
            rotationValueR = (int)options[num + 1];
        }
    }
}
