/*
 * Scene-wide game world singleton. OnEnable keeps the first enabled instance in _Script and
 * disables any later one. Awake takes the shared dictionaries from the launcher's update manager
 * when a login client exists, and otherwise marks the world offline. Every physics step advances
 * the game book held in DataBase.
 */
using MelvoLor;
using UnityEngine;

namespace IxvaVo
{
    public class GameWorld : MonoBehaviour
    {
        public static GameWorld _Script;
        public GameWorld_Dictionaries DataBase;
        public GameWorldEventSystem gameWorldEventSystem;

        void OnEnable()
        {
            if (_Script == null)
            {
                _Script = this;
            }

            else if (_Script != null & _Script != this)
            {
                this.enabled = false;
            }
        }
        public string Offline_PlayerID = "Offline_Player";
        public bool isOffline { get; set; }
        void Awake()
        {
            if (LoginClient._Script != null)
            {
                DataBase = Launcher_Update_Manager._Script.gameWorld_Dictionaries;
            }
            else
            {
                // When offline, DataBase keeps whatever the inspector assigned, and FixedUpdate
                // still reads it every step.
                isOffline = true;
            }
        }

        void FixedUpdate()
        {
            DataBase.NeverRage_Game_Book.Update();

        }

        void Update()
        {
        }
    }
}
