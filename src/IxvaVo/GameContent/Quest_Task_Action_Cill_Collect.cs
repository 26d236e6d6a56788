using UnityEngine;
using Random = System.Random;


namespace IxvaVo.GameContent{
[System.Serializable]
public struct Quest_Task_Action_Cill_Collect
{

    //the name of the target
    public string target_name;

	public int amount_required;
	public int amount_done;
	public Vector3Template location;

	//how far can you be from the enemy or target before you can fulfill the task?
	public float acceptable_Execution_Radius_From_Location;
}
}
