using UnityEngine;

[System.Serializable]
public struct Game_World_Location_Constructor_Class
{

    //the body location of this character
    public ENTITY_LOCATION BODY_LOCATION;

    //the soul/spirit location of this character
    public ENTITY_LOCATION SOUL_LOCATION;

}
