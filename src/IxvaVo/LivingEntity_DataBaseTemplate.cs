using System.Collections.Generic;
using UnityEngine;
using IxvaVo.GameContent;
using MelvoLor.Utility;

//a pretty useless struct to keep the character and user datastructure in the same base name 
//in case a time arrives( which it eventually would) when the player character is the game world object and will perform a different 
//function along side being registered to the need of DB handler
namespace IxvaVo{
    [System.Serializable]
    public  struct LivingEntity_DataBaseTemplate{
        [ReadOnly_Utility] public string TYPE;
        [ReadOnly_Utility] public string ID;
        [ReadOnly_Utility] public string NAME;
        [ReadOnly_Utility] public string EMAIL;

        //the current status update of this character
        public User_Status_Constructor_Class User_Status;

        //entities inventory of weapon and outfits
        public INVENTORY Inventory;

        public List<Quest> Quests;

        //character contructor object, this contains almost everything about this entity
        public CHARACTER_CONSTRUCTOR Character;

        public User_Preference_Data_Utility Preferences;
    }
}
