/*
 * Serializable quest task holding completion and selection flags, a task type, text and a key-code
 * listener.
 */
using UnityEngine;
using System;
using IxvaVo.GameContent;
namespace IxvaVo.GameContent{
[Serializable]
public struct Task 
{
    public bool isComplete;
    public bool isSelected;
    public TaskTypeEnum type;
    public string textLines;
    public Task_KeyCode_Listener keyCode_listener;
}
}
