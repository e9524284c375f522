/*
 * Lazily created singleton that loads a CustomEasingSet asset from Resources and caches it in
 * EasingSet.
 */
using UnityEngine;

public class CustomEasingOperator  
{
    private enum AnimationCurveType
    {
        Curve0,
        Curve1,
        Curve2,
        Curve3,
        Curve4,
    }
    private static CustomEasingOperator myInstance;
    private string easingPath = "Test/Tanaka/testCustomEasing/";


    public CustomEasingSet EasingSet { get; set; }

    public static CustomEasingOperator GetInstance()
    {
        if(myInstance == null)
        {
            myInstance = new CustomEasingOperator();
        }
        return myInstance;
    }

    public void LoadEasing(string fileName = "CustomEasingSet")
    {
        // Loads only while EasingSet is null, so a later call with another fileName keeps the
        // first set.
        if (EasingSet != null) return;

        EasingSet = Resources.Load<CustomEasingSet>(easingPath + fileName);
    }

    public AnimationCurve GetCustomEasing(string easingName)
    {
        return null;
    }
}
