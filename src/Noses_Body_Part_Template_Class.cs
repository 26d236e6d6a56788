/*
 * Serializable value holding one cosmetic equipment entry and no other data.
 */
using UnityEngine;


[System.Serializable]
public struct Noses_Body_Part_Template_Class
    {
    public Cosmetic_Equipment_Constructor_Class Cosmetic_Equipment;

}
