/*
 * Per-character component that holds identity data plus references to the network listener, user,
 * AI and mesh. Initialize_Network_Listener needs thisGlobalUser set first. It takes the
 * CharacterMesh from the user's animator object, creates a DratelinNet_Listener, fills it from
 * this entity and turns its updates on. For the device's own user, it also binds the child
 * Entity_GamePlay_Parameter once.
 */
using MelvoLor;
using UnityEngine;
using UnityEngine.AI;

namespace IxvaVo{
    [DisallowMultipleComponent]
    public class Entity : MonoBehaviour {
        //create instance
        public DratelinNet_Listener _Network_Listener;

        //For Everything
        public LivingEntity_DataBaseTemplate IdentityData;

        public int Zone_Section_Number;

        //For Avatar
        public string selected_questID;
        public GlobalUser thisGlobalUser;

        //For NPC
        public Ai thisAi;
        public NavMeshAgent navMeshAgent;

        public CharacterMesh characterMesh;

        public User_Character_Inpector_Model_Viewer_Camera user_Character_Inpector_Model_Viewer_Camera;

        public Entity_GamePlay_Parameter GamePlay_Parameter;


        /// <summary>
        /// With no GlobalUser the method logs and returns before anything is created, so
        /// _Network_Listener stays as it was.
        /// </summary>
        public void Initialize_Network_Listener(){
            if (thisGlobalUser == null) {
                print("GlobalUser Ref Missing");
                return;
            }

            characterMesh = thisGlobalUser.animator.GetComponent<CharacterMesh>();

            _Network_Listener = new DratelinNet_Listener();

            _Network_Listener.Set_Default_Values(this);

            _Network_Listener.stopUpdating = false;

            //shadow client running on this game instance
            if(GamePlay_Parameter == null && thisGlobalUser.isDeviceUser){
                GamePlay_Parameter = gameObject.GetComponentInChildren<Entity_GamePlay_Parameter>();
                GamePlay_Parameter.Set_Default_Values(this);
            }
        }
    }

}
