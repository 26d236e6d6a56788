/*
 * An empty MonoBehaviour with no fields, methods or Unity messages.
 */
using UnityEngine;

namespace IxvaVo
{
    public class GameWorldEventSystem : MonoBehaviour
    {
    }
}
