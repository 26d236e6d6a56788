/*
 * Empty MonoBehaviour type that declares no fields or methods of its own.
 */
using UnityEngine;

namespace IxvaVo
{
    public class User_Data_Unpacker: MonoBehaviour
    {

    }
}
