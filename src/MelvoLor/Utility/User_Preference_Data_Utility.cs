using System;
using UnityEngine;

namespace MelvoLor.Utility
{
    //what the user chose for the controls
    [Serializable]
    public struct User_Preference_Data_Utility
    {
        public Mouse_Input_Preferences _Mouse_Input_Preferences;
    }

    [Serializable]
    public struct Mouse_Input_Preferences
    {
        public Vector2 MOUSE_X_Y_SENSITIVITY;
    }
}
