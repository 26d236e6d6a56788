/*
 * Serializable face slot holding cosmetic and armour equipment, both eyes, a nose and a mouth as
 * nested value structs, so copying a face copies all of them.
 */
using UnityEngine;
using IxvaVo;
[System.Serializable]
public struct Face_Body_Part_Template_Class
{

    //first head equipment i.e helmet 
    public Cosmetic_Equipment_Constructor_Class Cosmetic_Equipment;

    public Armor_Equipment_Template_Class Equipment;

    //cosmetic
    public EYE_BODY_PART Right_Eye;
    public EYE_BODY_PART Left_Eye;

    //cosmetic
    public Noses_Body_Part_Template_Class Noses;
    public Mouth_Body_Part_Template_Class Mouth;
}
