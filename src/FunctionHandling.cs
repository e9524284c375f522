/*
 * Doubles an integer and forwards ScriptParser's replay-mode query; GetReplayMode ignores its
 * incoming argument.
 */
using UnityEngine;

//　自分のDLLを読み込めたかのテストスクリプト
class FunctionHandling
{
    public FunctionHandling() { }

    public int ItsMagic(int preMagic)
    {
        return preMagic*2;
    }

    public bool GetReplayMode(bool isValue)
    {
        isValue = CaltaDex.System.ScriptParser.GetReplayMode();
        return isValue;
    }
}
