/*
 * Tilts this transform up or down with the mouse while Left Control is held and passes the
 * resulting angle to the user's animator. Set_Default_Values must supply the user before _Update
 * is called each frame.
 */
using UnityEngine;

namespace IxvaVo
{
    public class Aim : MonoBehaviour
    {
       public GlobalUser thisGlobalUser;
        [Range(0f, 5f)] float cpAngle;

        public void Set_Default_Values(GlobalUser globalUser)
        {
            thisGlobalUser = globalUser;
        }
        #region Public Methods
        /// <summary>
        /// Lowers pitch as the amount grows, so positive mouse input tilts the view upward.
        /// </summary>
        public void SetRotation(float amount)
        {
            this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x - amount, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
        }
        public float GetAngle()
        {
            return CheckAngle(transform.eulerAngles.x);
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Shifts the 0 to 360 euler pitch by 100, then moves it 30 toward zero. Example: 350 gives
        /// 250 and then 220, and 10 gives -90 and then -60.
        /// </summary>
        public float CheckAngle(float value)
        {
            float angle = value - 100;

            if (angle > 0)
            {
                return angle - 30;
            }

            return angle + 30;
        }

        #endregion Private Methods

        public void _Update()
        {

           
                if (Input.GetKey(KeyCode.LeftControl))
                {
                    SetRotation(thisGlobalUser.device_User_KeyBoard_Mouse_Input._InputController.MouseInput.y * thisGlobalUser._Entity.IdentityData.Preferences._Mouse_Input_Preferences.MOUSE_X_Y_SENSITIVITY.y);
                    // The animator receives the negated angle.
                    thisGlobalUser.animator.SetFloat("AimAngle", GetAngle() * -1);

                }
                else
                {
                    // Releasing Control sends a zero angle, but the transform keeps the tilt it
                    // already has.
                    thisGlobalUser.animator.SetFloat("AimAngle", 0f);
                }

            

        }
    }
}
