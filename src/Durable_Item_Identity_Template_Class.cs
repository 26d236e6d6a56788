using UnityEngine;

public struct Durable_Item_Identity_Template_Class
{
    public string NAME;
    public string ID;
    public string SIZE;
    public string COLOR;

    //the location of this item in the scence
    public Vector3Template position;
    public Vector3Template rotation;
}
