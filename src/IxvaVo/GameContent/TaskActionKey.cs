/*
 * Serializable data for a task done by pressing a key near a world position.
 */
using System;
using UnityEngine;
using IxvaVo.GameContent;


namespace IxvaVo.GameContent{
[Serializable]
public struct TaskActionKey 
{
    public int isDone;
    public string keyToBePressed;
    public Vector3 location;
    /// <summary>
    /// Range only bounds the inspector slider to 1 to 2; code can still assign other values.
    /// </summary>
    [Range(1f, 2f)]
    public float acceptableTriggerRangeFromLocation;
}
}
