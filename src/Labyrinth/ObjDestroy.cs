/*
 * Each frame it reads the layer-0 state of animobj's Animator and destroys obj once normalizedTime
 * reaches 1, meaning one full play of that state is done.
 */
using UnityEngine;

namespace Labyrinth
{
    public class ObjDestroy : MonoBehaviour
    {
        [SerializeField] GameObject obj = null;
        [SerializeField] GameObject animobj = null;

        private void BObjDestroy()
        {
            Destroy(obj);
        }

        void Update()
        {

            // Both serialized fields must be set, and animobj must carry an Animator, because a
            // null here throws every frame.
            if (animobj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                BObjDestroy();
            }

        }
    }
}
