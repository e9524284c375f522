// Stand-in for Unity's UnityEngine.Animator, AnimatorStateInfo, AnimationCurve and Rigidbody.
// There are no animation clips here: an Animator's current state is a placeholder of a fixed
// length of 1 s that starts playing the first time it is looked at and runs on with Time.time.
using System;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float normalizedTime)
        {
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }
    }

    public class Animator : Behaviour
    {
        private const float StateLength = 1f;
        private float startTime = -1f;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (startTime < 0f)
            {
                startTime = Time.time;
            }
            return new AnimatorStateInfo((Time.time - startTime) / StateLength);
        }
    }

    [Serializable]
    public class AnimationCurve
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }
    }
}
