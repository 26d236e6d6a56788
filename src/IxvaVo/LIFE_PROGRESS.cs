using UnityEngine;
namespace IxvaVo
{
    [System.Serializable]
    public struct LIFE_PROGRESS
    {
        public int PvP_RANK;
        //2. games level thing example level 392 of a zillion level video game or 200/300(max allowed progress level for a class class)//hard code it whatever, this might change
        public int LEVEL;
        //3. exp in the current class level player is playing
        public int EXP;


    }

}
