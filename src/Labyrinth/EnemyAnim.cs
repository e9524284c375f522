using UnityEngine;

namespace Labyrinth
{
    /// <summary>
    /// Enemy animation component. BattleController only declares a field of this type.
    /// </summary>
    public class EnemyAnim : MonoBehaviour
    {
    }
}
