using UnityEngine;

namespace IxvaVo
{
    /// <summary>
    /// The animator parameters the user's movement code sets, cached as hashes
    /// </summary>
    public class HashIDs : MonoBehaviour
    {
        public int freeLocomotion_State_MovementSpeed_Float = Animator.StringToHash("MovementSpeed");
        public int isInCombat_Boolean = Animator.StringToHash("isInCombat");
    }
}
