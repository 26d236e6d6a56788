/*
 * Serializable display data for one ability: cooldown time, rank points and description text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo {
    [Serializable]
    public struct Ability_Description
    {       
            public float coolDownTime;
            public int rankPoints;
            public string descriptionText;
    }
}
