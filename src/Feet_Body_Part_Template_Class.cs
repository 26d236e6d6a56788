/*
 * Serializable pair of Foot values, one for the right side and one for the left.
 */
using UnityEngine;
[System.Serializable]
public struct Feet_Body_Part_Template_Class
{

        public Foot Right_Foot;
        public Foot Left_Foot;

}
