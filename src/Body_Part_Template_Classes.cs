// Parts of a character's body and equipment that the templates hold; nothing reads their fields yet.
[System.Serializable] public struct Neck_Body_Part_Template_Class { }
[System.Serializable] public struct Arms_Body_Part_Template_Class { }
[System.Serializable] public struct Hands_Body_Part_Template_Class { }
[System.Serializable] public struct Chest_Body_Part_Template_Class { }
[System.Serializable] public struct Wist_Body_Part_Template_Class { }
[System.Serializable] public struct Legs_Body_Part_Template_Class { }
[System.Serializable] public struct Foot { }
[System.Serializable] public struct Armor_Equipment_Template_Class { }
[System.Serializable] public struct Damage_Type_Stats_Template_Class { }
[System.Serializable] public struct DamageResistanceStatConstructor_Class { }
