using UnityEngine;
using MelvoLor.Utility;

[System.Serializable]
public struct Endurance_Status_Template_Class {

    [ReadOnly_Utility]  public float OXYGEN;  //stamina/energy like run,dodge,attack,block stuff
    [ReadOnly_Utility]     public float ENCUMBRANCE;// now known as carry weight, how hard it is to move around, depends on acuumulated weight of on body wet items
   
}
