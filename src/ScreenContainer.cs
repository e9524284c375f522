/*
 * Declares which screen effect a process targets, and how screen positions are processed.
 */
using UnityEngine;
using UnityEngine.UI;

public enum TargetProcess
{
    ScreenAll,
    ScreenDisp,
    ScreenQuake,
    ScreenFlash,
    ScreenTrans
}

public enum ScreenProcessType
{
    Default,
    PosAll,
    PosSp,
    PosSpAll,
    PosBg,
    PosBgAllTransition
}
