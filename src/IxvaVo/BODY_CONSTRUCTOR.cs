using UnityEngine;
using IxvaVo;

namespace IxvaVo {
[System.Serializable]
    public struct BODY_CONSTRUCTOR 
    {
        public string NAME;
        public string SIZE;
        public string ID;
        public string COLOR;

        //represent how many points of damge each body paart can manage to take untill it starts affecting primary health bar
                    //take damage
        public Endurance_Status_Template_Class Endurance;
        public BODY_MOVEMENT_STATS MOVEMENT_STATS;
        //encompasses : face,eypyes,nose,ear(n/a)   
        public Head_Body_Part_Template_Class Head;  

        // primary mouth_ability, and extra  
        public Face_Body_Part_Template_Class Face;
        public Neck_Body_Part_Template_Class Neck;
        public Shoulders_Body_Part_Template_Class Shoulders;
        public Arms_Body_Part_Template_Class Arms;
        public Hands_Body_Part_Template_Class Hands;
        public Chest_Body_Part_Template_Class Chest;
        public Wist_Body_Part_Template_Class Wist;
        public Legs_Body_Part_Template_Class Legs;
        public Feet_Body_Part_Template_Class Feet;
   
    }
}
