/*
 * Empty component that Ai requires on the same GameObject.
 */
using UnityEngine;

namespace IxvaVo {

    public class AiPatrolAgent : MonoBehaviour {
    }
}
