using UnityEngine;


[System.Serializable]
public struct NOSE
    {
    public Cosmetic_Equipment_Constructor_Class Cosmetic_Equipment;

}
