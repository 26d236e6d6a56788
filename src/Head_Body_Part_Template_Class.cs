using UnityEngine;

[System.Serializable]
public struct Head_Body_Part_Template_Class
{
    public string NAME;
    public string ID;
    public string SIZE;
    public string COLOR;

    //recover from negative status effect
    public HEAD_RECOVERY_STATS Recovery;

    // Hair on the hero head
    public Head_Hair_Body_Part_Template_Class Head_Hair;
    //nothing special dude: wHAT WE SEE
    public Cosmetic_Equipment_Constructor_Class Cosmetic_Equipment;
        //PLATE ARMOUR, WEIGHT HEAVY
    public Armor_Equipment_Template_Class Armor_Equipment;
}
