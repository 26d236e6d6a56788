[System.Serializable]

public struct MOUTH
    {
      // stage, priority , damage, duration
    public Damage_Type_Stats_Template_Class Damage_Type_Stats;
}
