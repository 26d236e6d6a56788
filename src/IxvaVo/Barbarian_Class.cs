/*
 * Barbarian component that owns a Rage ability and turns key presses into the abilities slots of
 * an input packet. GlobalUser calls Set_Default_Values, which builds a fresh Rage bound to the
 * user's animator and to the template's class name. Each keyboard call first advances Rage, then
 * reads keys bound by the template's Abilities list at positions 0, 1 and 26.
 */
using UnityEngine;
using MelvoLor.Utility;

namespace IxvaVo
{
    public class Barbarian_Class : MonoBehaviour
    {
        [SerializeField] public GameClassTemplate BARBARIAN_CLASS_DATA;

        public Ability_Rage rage;

        public Ability_Jump jump;


        public GlobalUser thisGlobalUser;
        
        float[] input_Packet;
        
        public void Set_Default_Values(GlobalUser globalUser)
        {
            thisGlobalUser = globalUser;

            input_Packet = new float[15];

            rage = new();rage.Set_Default_Values(globalUser.animator, this.BARBARIAN_CLASS_DATA.className);
        }

        public DratelinNet_UDP_GlobalUserInput_Packet _Get_Current_Abilities_From_KeyBoard_InPut(DratelinNet_UDP_GlobalUserInput_Packet input)
        {
            // Rage is updated before the key checks, so a cast that has just ended is cleared
            // before a new press tries to recast.
            rage.Update();

            //ability 1-Rage
            if (Input.GetKeyDown(BARBARIAN_CLASS_DATA.Abilities[0].Click("Rage")) && !Input.GetKey(KeyCode.LeftShift))
            {
                input.abilities[0] = 1f;
                Rage();
                Debug.Log("Rage!");
                // Returning early on a Rage press or release leaves slots 1 and 3 unchanged for
                // that call.
                return input;
            }

            else if (Input.GetKeyUp(BARBARIAN_CLASS_DATA.Abilities[0].Click("Rage")))
            {
                input.abilities[0] = 0f;
                return input;
            }
            //ability 2-unarmored defence
            if (Input.GetKeyDown(BARBARIAN_CLASS_DATA.Abilities[1].Click("Unarmored Defense")) && !Input.GetKey(KeyCode.LeftShift))
            {
                Debug.Log("Unarmored Defense!");
                input.abilities[1] = 1f;
            }

            else input.abilities[1] = 0;

            // Abilities must hold at least 27 entries because index 26 is read; the sprint press
            // is written to slot 3.
            if (Input.GetKeyDown(BARBARIAN_CLASS_DATA.Abilities[26].Click("Sprint")))
            {
                input.abilities[3] = 1f;
            }
            else input.abilities[3] = 0;

            return input;
        }
        void Rage()
        {
            rage.Cast();
        }
    }
}
