/*
 * Serializable set of independent combat flags for one character, each false in a new default
 * value.
 */
using UnityEngine;

[System.Serializable]
public struct Combat_Status_Constructor_Class {

      //if pvp is a option
    public bool is_flagged_for_pvp;
    public bool is_InCombat;
    public bool is_blocking;
    public bool is_atttacking;
    public bool is_usecounter;
    public bool is_stuned;
    public bool is_dazed;

}
