/*
 * Drives the player camera rig. Set_Default_Values builds the view collider, pivot and
 * locked-orbit helpers only for the local device user, or when no LoginClient exists. It then
 * detaches the rig and starts in free orbit. Every frame, Update advances either the locked orbit
 * alone or the free pivot followed by a collision check. LateUpdate then copies the pivot's angle
 * onto the rig after all Update calls have run. Both loops skip while the rig is uninitialized,
 * the entity is missing, or a cutscene is playing.
 */
using UnityEngine;

namespace IxvaVo
{
    public class NetworkCamera : MonoBehaviour
    {
        bool isInitialized;
        public GlobalUser thisGlobalUser;
        public Transform newTarget;

        public User_CharacterController_Camera_View_Collider _User_CharacterController_Camera_View_Collider;
        public User_CharacterController_Camera_Pivot _CharacterController_Camera_Pivot;
        public User_CharacterController_Locked_Orbit_Camera _User_CharacterController_Locked_Orbit_Camera;

        /// <summary>
        /// The locked-orbit member is spelled inInLockedOrb; every state check in this class uses
        /// that name.
        /// </summary>
        public enum CamStateEnum
        {
            isInCutScene,
            isInFreeOrb,
            inInLockedOrb, 
        }
        public CamStateEnum camera_Orbit_State;



        //INIT
        public void Set_Default_Values(GlobalUser globalPlayer)
        {
            thisGlobalUser = globalPlayer;

           
                // Only the local user, or a session with no login client, gets an enabled camera
                // and helper objects.
                if (LoginClient._Script == null || globalPlayer.isDeviceUser)
             {

                base.GetComponentInChildren<Camera>().enabled = true;


                _User_CharacterController_Camera_View_Collider = GetComponentInChildren<User_CharacterController_Camera_View_Collider>();
                _User_CharacterController_Camera_View_Collider.Set_Default_Values(this);

                _CharacterController_Camera_Pivot = new User_CharacterController_Camera_Pivot();
                _CharacterController_Camera_Pivot.Set_Default_Values();
                _CharacterController_Camera_Pivot.pivot_Lerp_Position = new Camera_Pivot_Lerp_Position();
                _CharacterController_Camera_Pivot.thisNetworkCamera = this;


                _User_CharacterController_Locked_Orbit_Camera = new User_CharacterController_Locked_Orbit_Camera();
                _User_CharacterController_Locked_Orbit_Camera.Set_Default_Values(this);

                isInitialized = true;

            }

            // Detaching keeps the camera from inheriting the character's movement; the pivot
            // positions it instead.
            transform.parent = null;
            camera_Orbit_State = CamStateEnum.isInFreeOrb;

        }



        private void Update()
        {
            if(!isInitialized || thisGlobalUser._Entity == null || thisGlobalUser._Entity.IdentityData.User_Status.is_WATCHING_CUT_SCENE)
            {
                return;
            }



            if(camera_Orbit_State == CamStateEnum.inInLockedOrb)
            {
                // Locked orbit replaces the free pivot and collision steps entirely for this
                // frame.
                _User_CharacterController_Locked_Orbit_Camera._Update();
                return;
            }

            //User Free Camera Angle UPDATE POSITION

            _CharacterController_Camera_Pivot._Update_Transform();
           
            //Camera zInput Raycast,
            _User_CharacterController_Camera_View_Collider._UpdateCheckCollision();

        }


        private void LateUpdate()
        {

            if (!isInitialized || thisGlobalUser._Entity == null || thisGlobalUser._Entity.IdentityData.User_Status.is_WATCHING_CUT_SCENE)
            {
                return;
            }
            if (camera_Orbit_State != CamStateEnum.inInLockedOrb)
            {
                // Applied in LateUpdate so the rotation follows the pivot input computed during
                // Update. In locked orbit, the locked helper's own update controls the rotation
                // instead.
                transform.eulerAngles = _CharacterController_Camera_Pivot.inputAdjustedAngle;
            }

        }



    }
}
