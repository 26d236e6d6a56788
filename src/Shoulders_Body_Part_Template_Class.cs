using IxvaVo;

[System.Serializable]
public struct Shoulders_Body_Part_Template_Class {

    //physical damage resistance to flesh  

    //the damage toleration of this character in terms of physical attack
    private Armor_Equipment_Template_Class Armor_Equipment;

}
