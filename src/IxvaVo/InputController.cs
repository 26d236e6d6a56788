/*
 * Vertical and horizontal axis values plus a two-dimensional mouse input in one serializable
 * value.
 */
using UnityEngine;
namespace IxvaVo
{
    [System.Serializable]
    public struct InputController
    {
         public float Vertical;
         public float Horizontal;
         public Vector2 MouseInput;
    }
}
