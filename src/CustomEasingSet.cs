/*
 * Curve asset; GetAnimationCurve returns null for an index at or beyond the array length.
 */
using UnityEngine;

[CreateAssetMenu]
public class CustomEasingSet : ScriptableObject
{
    public AnimationCurve[] easings;

    public AnimationCurve GetAnimationCurve(int index)
    {
        if(easings.Length <= index)
        {
            return null;
        }

        return easings[index];
    }
}
