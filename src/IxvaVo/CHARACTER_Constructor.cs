/*
 * Gathers one character's identity, progress, wealth, world location, ability scores, saving
 * throws and body into one serializable value. Every field except Identity is marked
 * ReadOnly_Utility.
 */
using UnityEngine;
using MelvoLor.Utility;

namespace IxvaVo {
    [System.Serializable]
    public struct CHARACTER_CONSTRUCTOR
    {
        public Character_Identity_Template_Class Identity;
        [ReadOnly_Utility] public LIFE_PROGRESS Life_Progress;
        [ReadOnly_Utility] public WEALTH Wealth;
        [ReadOnly_Utility] public Game_World_Location_Constructor_Class GameWorld_Location;
        [ReadOnly_Utility] public Ability_Score_Template_Class AbilityScore;
        /// <summary>
        /// Saving throws reuse the ability score type, so both hold the same fields.
        /// </summary>
        [ReadOnly_Utility] public Ability_Score_Template_Class SavingThrow;
        [ReadOnly_Utility] public BODY_CONSTRUCTOR Body;

    }
}
