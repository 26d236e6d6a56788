using System;
using MelvoLor;
using UnityEngine;
using UnityEngine.UI;
using static MelvoLor.Dratelin_Net;
using MelvoLor.Utility;
namespace IxvaVo
{
    [RequireComponent(typeof(Entity))]
    [DisallowMultipleComponent]
    public class GlobalUser : MonoBehaviour
    {
        //global events
        public event Action<GlobalUser> OnPlayerAwake;


        [ReadOnly_Utility] public Entity _Entity;

        //class data

        #region GAMEPLAY-COMPONENTS

        //Cached character animation states in hashID format
        public HashIDs hashIDs;

        //A reference to the player's animator component
        public Animator animator;

        //A reference to the player's character controller component
        [ReadOnly_Utility] public CharacterController characterController;

        //A reference to the NetWork camera controlled by the device user
        [ReadOnly_Utility] public NetworkCamera _NetworkCamera;

        #endregion

        #region INPUT-MANAGEMENT-COMPONENTS
        public DratelinNet_GameClient_IO_Manager _Network_Manager;

        //A reference to the device User Network emitter
        public DeviceUser_Network_Packets_Emitter deviceUser_Network_Packets_Emitter;

        //A reference to the device user's keyboard input
        public Device_User_KeyBoard_Mouse_Input device_User_KeyBoard_Mouse_Input;

        //Sends free movement Keyboard controller input commands to the network server database
        public Device_User_CharacterController_Free_Movement device_User_CharacterController_Free_Movement;

        //Sends heavy movement Keyboard controller input commands to the network server database
        public Device_User_CharacterController_Heavy_Movement device_User_CharacterController_Heavy_Movement;

        //The ARM_IK caching object
        public Aim _Aim;

        #endregion

        #region UI-COMPONENTS
        //A reference to the Cross hair UI
        public Crosshair _Crosshair;

        //a reference to the User aniamtion inspector/Character Model Viewer UI
        public User_Character_Inpector_Model_Viewer_Camera Character_Inspector_Model_Viewer_Camera;

        #endregion

        //player connectivity indicator and game commancncer indicator
        [ReadOnly_Utility] public bool isSpawn_Completed, isDeviceUser, isConnected;

        #region /////-CLASSES////

        [ReadOnly_Utility] public Barbarian_Class _Barbarian_Class;
        [ReadOnly_Utility] public Bard_Class _Bard_Class;
        [ReadOnly_Utility] public Cleric_Class _Cleric_Class;
        [ReadOnly_Utility] public Druid_Class _Druid_Class;
        [ReadOnly_Utility] public Fighter_Class _Fighter_Class;
        [ReadOnly_Utility] public Monk_Class _Monk_Class;
        [ReadOnly_Utility] public Paladin_Class _Paladin_Class;
        [ReadOnly_Utility] public Ranger_Class _Ranger_Class;
        [ReadOnly_Utility] public Rogue_Class _Rogue_Class;
        [ReadOnly_Utility] public Sorcerer_Class _Sorcerer_Class;
        [ReadOnly_Utility] public Warlock_Class _Warlock_Class;
        [ReadOnly_Utility] public Wizard_Class _Wizard_Class;
        #endregion



        //initialize the world object
        public void _Start()
        {

            //Cache Movement Commands and Default Data 
            characterController = GetComponent<CharacterController>();
            characterController.stepOffset = 0f;
            characterController.radius = 0.1f;
            characterController.height = 0.7f;
            characterController.center = new(0, 0.33f, 0);

            //Cache Animation Commands and Default Data 
            hashIDs = GetComponentInChildren<HashIDs>();
            animator = GetComponentInChildren<Animator>();
            animator.SetLayerWeight(1, 1f);

            //Subscribe to the UDP Network Listener Event
            _Entity.Initialize_Network_Listener();

            if (isDeviceUser)
            {
                Initialize_Device_User_Keyboard_Input();

                Initialize_FreeMovement_Controller();

                Initialize_HeavyMovement_Controller();

                Initialize_Network_Manager();//DEVICE USER ONLY

                Initialize_Network_Transform_Emitter();//DEVICE USER ONLY

                //Cache And Enable The Network Camera
                GameObject cm = Instantiate(SpawnManager._Script.GameObjectsDataBaseTemplate.NetworkCamera, transform);
                cm.transform.SetParent(transform);
                _NetworkCamera = cm.GetComponentInChildren<NetworkCamera>();
                _NetworkCamera.Set_Default_Values(this);

                //Cache The Aim Component Last
                _Aim = GetComponentInChildren<Aim>();
                _Aim.Set_Default_Values(this);
                if (isConnected)
                {
                    Subscribe();
                    SendDeviceUserSpawn_Completion_Callback();
                }
            }

            //CLASSES-------------------------------------------//

            _Barbarian_Class = GetComponent<Barbarian_Class>();
            if (_Barbarian_Class != null) { _Barbarian_Class.Set_Default_Values(this); }
            _Fighter_Class = GetComponent<Fighter_Class>();
            if (_Fighter_Class != null) { _Fighter_Class.Set_Default_Values(this); }
            _Ranger_Class = GetComponent<Ranger_Class>();
            if (_Ranger_Class != null) { _Ranger_Class.Set_Default_Values(this); }

            if (_Barbarian_Class != null && _Entity.IdentityData.Character.Identity.CLASS == default(GameClassName)) { _Entity.IdentityData.Character.Identity.CLASS = GameClassName.Barbarian; }

            //-------------------------------------------------//
            isSpawn_Completed = true;
        }
        //Tranform-Update
        void FixedUpdate()
        {
        }

        void Update() => Run_Update();

        public void Run_Update()
        {
            if (isSpawn_Completed && isDeviceUser)
            {

                if (_Network_Manager.defaultSendRecieve_AckSize == 11)
                    Get_DeviceUser_Keyboard_Input_FPS();

                device_User_KeyBoard_Mouse_Input.Update_Device_User_Input();

                _Aim._Update();

                if (_Entity.IdentityData.Character.Identity.CLASS == GameClassName.Fighter)
                    _Fighter_Class._Update();
            }

            else if (isSpawn_Completed && !isDeviceUser)
            {
                if (isConnected)
                {
                    _Entity._Network_Listener.Run_GlobalUser_Network_SnapShot_Update();
                }
            }
        }

        #region COMMUNICATION

        public void Get_DeviceUser_Keyboard_Input_FPS()
        {
            if (isSpawn_Completed && isDeviceUser)
            {
                _Network_Manager.Unity_Update_FPS = Time.frameCount / Time.time;
            }
        }

        //SEND COMMUNICATION
        public void Write(string str) => print(str);

        //Store the current Keyboard input group into the memory local cache
        //As network server packets for an update
        public void SendDeviceUserSpawn_Completion_Callback()
        {
            GameClient_Data_Download_REQUEST _spawnRequestdata = new();

            _spawnRequestdata.event_name = "Spawn_Server_User";

            _Script.Emit(_spawnRequestdata);

            print("Device user Spawn-Process-Complete");
        }

        #endregion
        #region INITIALIZERS
        //DEVICE USER KEYBOARD
        void Initialize_Device_User_Keyboard_Input()
        {
            device_User_KeyBoard_Mouse_Input = new();
            device_User_KeyBoard_Mouse_Input.Set_Default_Values(this);
        }

        //FREE_MOVEMENT_CONTROLLER
        void Initialize_FreeMovement_Controller()
        {
            device_User_CharacterController_Free_Movement = new();

            device_User_CharacterController_Free_Movement.Set_Default_Values(this);
        }
        //HEAVY_MOVEMENT_CONTROLLER
        void Initialize_HeavyMovement_Controller()
        {
            device_User_CharacterController_Heavy_Movement.Set_Default_Values(this);
        }

        //INITIALIZE THE NETWORK MANAGER
        void Initialize_Network_Manager()
        {
            _Network_Manager = new();
            _Network_Manager.Set_Default_Values(isDeviceUser && isConnected, this);
        }

        //INITIALIZE THE TRANSFORM_EMITTER(NETWORK PACKETS-EMITTER)
        void Initialize_Network_Transform_Emitter()
        {
            deviceUser_Network_Packets_Emitter = new();

            deviceUser_Network_Packets_Emitter.Set_Default_Values(this);
        }

        #endregion

        #region UDP-TCP-COMMUNICATION_LISTENER-SUBSCRIPTIONS
        //UDP Network Listener
        void UDP_Listener(string event_name, DratelinNetEvent_UDP udp_e)
        {
            if (event_name == "SnapShot")
            {
                _Network_Manager.Network_UDP_Packets_Recieved_Events.Enqueue(udp_e);
            }
        }

        //TCP Network Listener
        void Tcp_Listener(string event_name, DratelinNetEvent_TCP tcp_e)
        {
            if (event_name == "tcpSnapShot")
            {
                print(tcp_e.RawData);
                if (tcp_e.data()["_questID"] != null && tcp_e.data()["_questID"].str == "1.1")
                {
                    if (Zone1Manager._Script != null && Zone1Manager._Script.currentQuestID != "1.1")
                    {
                        Zone1Manager._Script.currentQuestID = "1.1";
                    }
                    GameWorld._Script.DataBase.NeverRage_Game_Book.Get_Chapter_NPC_Name_ID("1.1");
                }
            }
        }

        //subscribe to all network event listeners
        void Subscribe()
        {
            Dratelin_Net._Script.udpComponnet.OnMelvoLorMessageReceived += UDP_Listener;
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += Tcp_Listener;
        }

        //UN-Subscribe to all network event listeners
        void UnSubscribe()
        {
            if (Dratelin_Net._Script != null)
            {
                Dratelin_Net._Script.udpComponnet.OnMelvoLorMessageReceived -= UDP_Listener;
                Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= Tcp_Listener;
            }
        }

        #endregion

        //APPLICATION EXIT
        void OnApplicationQuit()
        {
            UnSubscribe();
        }

        void OnDestroy() => UnSubscribe();
    }
}
