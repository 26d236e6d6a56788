/*
 * Ranger class component: Set_Default_Values stores the owning user and gives it new default Dash
 * and Jump values. _Update checks for a Q key press, and that branch has an empty body.
 */
using UnityEngine;

namespace IxvaVo
{
    public class Ranger_Class : MonoBehaviour
    {
        [SerializeField] public GameClassTemplate RANGER_CLASS_DATA;

        public GlobalUser thisGlobalUser;

        public Ability_Dash dash;

        public Ability_Jump jump;

        public void Set_Default_Values(GlobalUser globalUser)
        {
            thisGlobalUser = globalUser;
            jump = new();
            dash = new();
        }
        public void _Update()
        {
            if (Input.GetKeyDown(KeyCode.Q))
            {

            }
        }
    }
}
