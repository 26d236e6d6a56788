namespace IxvaVo
{
    //parts of the model and abilities that are held but not yet read
    [System.Serializable] public struct HumanoidModel_Leg { }
    [System.Serializable] public struct Ability_Jump { }
}
