/*
 * Value struct holding one AI entity's behaviour flags (patrol, attack, die), a target ID and a
 * flat stat sheet. Most stats have both a number field and a string field, and nothing here keeps
 * the two in step. Being a struct, assigning it copies every field, so a change made to a copy
 * does not reach the original.
 */
using UnityEngine;


public struct Ai_DataBase
{
    public bool Patrol;
    public bool Attack;
    public bool Die;
    public string TargetID;

    public string name      ;
    public string id        ;
    public string type      ;
    public string category  ;
    public string alignment ;
    public string hitpointsattribute;
    public float  tier      ;
    /// <summary>
    /// Current hit points sit next to maximumhitpoint, but no code here keeps HitPoints at or below
    /// that maximum.
    /// </summary>
    public float  HitPoints      ;
    public float  maximumhitpoint      ;
    public float  armorClass;
    public int    strength     ;
    public string strengthString     ;
    public int    dexterity    ;
    public string dexterityString    ;
    public int    constitution  ;
    public string constitutionString  ;
    public int    wisdom        ;
    public string wisdomString        ;
    public int    charisma      ;
    public string charismaString      ;
    public int    perception    ;
    public string perceptionString    ;
    public int    stealth       ;
    public string stealthString       ;
    public int    darkvision    ;
    public string darkvisionString    ;
    public int    passiveperception;
    public string passiveperceptionString;
    public string language      ;
    public int  challengexp     ;
    public string challengexpString     ;
    public bool Ai_Enter_PlayerView;
}
