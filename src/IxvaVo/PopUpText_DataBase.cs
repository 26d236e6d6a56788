/*
 * Scene component whose per-frame Update has an empty body.
 */
using UnityEngine;

namespace IxvaVo
{
    public class PopUpText_DataBase : MonoBehaviour
    {
        void Update()
        {
            
        }
    }
}
