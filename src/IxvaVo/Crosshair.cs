/*
 * An empty MonoBehaviour that declares no fields, methods or Unity messages.
 */
using UnityEngine;

namespace IxvaVo
{
    public class Crosshair : MonoBehaviour
    {
    }
}
