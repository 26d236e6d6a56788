using UnityEngine;

namespace IxvaVo
{
    [System.Serializable]
      public struct HumanoidModel
      {
 
        public  GameObject Model;  //model oggect for lighting purposes
        
        //the person or boss of the race 
        public string race;
        public Transform mixamorig_Hips;

        public HumanoidModel_Leg left_leg;
        public HumanoidModel_Leg right_leg;
     }


}
