using UnityEngine;

public struct Head_Hair_Body_Part_Template_Class
{
    //cosmetic database managment sytem for sysnching customization
    public string NAME;
    public string ID;
    public string SIZE;
    public string COLOR;
    public string TIME_ACQUIRED;
    public string AGE;
    
}
