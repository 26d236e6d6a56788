/*
 * An empty MonoBehaviour that declares no fields, methods or Unity messages.
 */
using UnityEngine;

namespace IxvaVo
{
    public class User_Character_Inpector_Model_Viewer_Camera : MonoBehaviour
    {
    }
}
