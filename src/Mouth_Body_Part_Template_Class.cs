[System.Serializable]

public struct Mouth_Body_Part_Template_Class
    {
      // stage, priority , damage, duration
    public Damage_Type_Stats_Template_Class Damage_Type_Stats;
}
