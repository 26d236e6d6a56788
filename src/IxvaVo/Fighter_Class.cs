/*
 * Fighter class component: GlobalUser passes itself to Set_Default_Values, and each _Update drives
 * that user's heavy-movement controller, so _Update must not run before Set_Default_Values.
 */
using UnityEngine;

namespace IxvaVo
{
    public class Fighter_Class : MonoBehaviour
    {
        [SerializeField] public GameClassTemplate FIGHTER_CLASS_DATA;
        public GlobalUser thisGlobalUser;

        public void Set_Default_Values(GlobalUser globalUser)
        {
            thisGlobalUser = globalUser;
            
        }
        public void _Update()
        {
            thisGlobalUser.device_User_CharacterController_Heavy_Movement.Move();
        }
    }
}
