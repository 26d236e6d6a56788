/*
 * Rounds the local user's position and rotation to three decimal places and writes them straight
 * into the input cache of the user it is bound to. Set_Default_Values must run first: it stores
 * the user reference and hands this emitter to that user. Both Add methods read through that
 * reference, so calling them before binding fails on a null user.
 */
using UnityEngine;

namespace IxvaVo
{
    /// <summary>
    ///  DeviceUser_Network_Packets_Emitter Represents The Local UserEntity Network Packet Sender
    /// </summary>
    [System.Serializable]
    public struct DeviceUser_Network_Packets_Emitter
    {
        GlobalUser thisGlobalUser;

        [MelvoLor.Utility.ReadOnly_Utility, Space(10f), Header("Position Data")]
        public Vector3 _RoundedPosition;

        [MelvoLor.Utility.ReadOnly_Utility]
        public Vector3 _RoundedRotation;

        [MelvoLor.Utility.ReadOnly_Utility]
        public Vector3 cachePosition;

        [MelvoLor.Utility.ReadOnly_Utility]
        public bool isIdling;

        [MelvoLor.Utility.ReadOnly_Utility]
        public float idleTimer;
        
        [MelvoLor.Utility.ReadOnly_Utility]
        public bool is_Device_User_Postion_Correction_Required;

        /// <param name="globalUser"></param>
        public void Set_Default_Values(GlobalUser globalUser)
        {
            

            thisGlobalUser = globalUser;

            // Runs after thisGlobalUser is set, so the emitter handed to the user already carries
            // its reference.
            thisGlobalUser.deviceUser_Network_Packets_Emitter = this;

        }

        public void Add_Current_Emittable_Transform_Position_Packet(Vector3 transformPositionVector)
        {
            // Multiplying by 1000, rounding to a whole number and dividing back keeps three
            // decimals: x = 1.23456 gives 1234.56, rounds to 1235 and is stored as 1.235.
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.pos[0] = Mathf.Round(transformPositionVector.x * 1000f) / 1000f;
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.pos[1] = Mathf.Round(transformPositionVector.y * 1000f) / 1000f;
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.pos[2] = Mathf.Round(transformPositionVector.z * 1000f) / 1000f;
        }

        public void Add_Current_Emittable_Transform_Rotation_Packet(Vector3 transformRotationVector)
        {
            // Same three-decimal rounding as the position, written to rotation slots 0 to 2.
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.rot[0] = Mathf.Round(transformRotationVector.x * 1000f) / 1000f;
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.rot[1] = Mathf.Round(transformRotationVector.y * 1000f) / 1000f;
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.rot[2] = Mathf.Round(transformRotationVector.z * 1000f) / 1000f;
        }

    }

}
