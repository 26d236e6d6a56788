using UnityEngine;
using IxvaVo;


public struct Ability_Stats
{   
    [Tooltip("the cool down of the abilit after it was was cast")]
    public float restTime;
    [Tooltip("how long the animation takes to play, for the action to happen")]
    public float castTime;
    //whichType of damage does the ability do
    public Damage_Type_Stats_Template_Class damage;
    //a int up to 100 that is resistance to a damage type choosen, resistance is per damage, the higher the resistance the greatlessr the damaage
    public DamageResistanceStatConstructor_Class resistance;

};
