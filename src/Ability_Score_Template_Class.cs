using System;
using MelvoLor.Utility;


[Serializable]
public struct Ability_Score_Template_Class
{
    [ReadOnly_Utility] public float STRENGTH; //Alpha Strike, push ups
    [ReadOnly_Utility] public float DEXTERITY; //Agility and balance
    [ReadOnly_Utility] public float CONSTITUTION; //Marksman skill
    [ReadOnly_Utility] public float INTELLIGENCE; //Mind skill
    [ReadOnly_Utility] public float WISDOM; //COMMON SENSE
    [ReadOnly_Utility] public float CHARISMA; //Bargaining skills
}
