/*
 * Task data with a public channel name; the wait, done and location fields are private.
 */
using UnityEngine;
using Random = System.Random;


namespace IxvaVo.GameContent{
[System.Serializable]
public struct Quest_Task_Channel_Button
{
    public string channel;
	private int waitTime;
	private bool isDone;
	private Vector3Template location;
	
   
}
}
