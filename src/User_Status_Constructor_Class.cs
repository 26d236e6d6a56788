/*
 * Online, party and cut-scene flags for a user, with the combat flags nested and copied by value.
 */
using UnityEngine;
using IxvaVo;

[System.Serializable]
public struct User_Status_Constructor_Class
{
    public bool is_ONLINE;
    public bool is_INPARTY;
    public bool is_WATCHING_CUT_SCENE;
    public Combat_Status_Constructor_Class Combat_Status;
}
