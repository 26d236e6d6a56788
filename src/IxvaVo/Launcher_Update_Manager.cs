/*
 * Keeps one persistent launcher object that saves and restores NPC identity data through
 * PlayerPrefs and asks the server whether the game needs an update. Check_GameVersion loads the
 * saved data first, then subscribes to TCP messages and sends the current version with its known
 * patches. Tcp_Callback_Listener handles the reply by starting the NPC update installer for major
 * updates. On quit the listener is removed and the data is saved again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MelvoLor;
using MelvoLor.Utility;

namespace IxvaVo
{
    
    /// <summary>
    /// A Launcher Method  that Will determine If a Game Update Is needed
    /// </summary>
    public class Launcher_Update_Manager : MonoBehaviour
    {
        /// <summary>
        /// Created only when a major update reply arrives; OnApplicationQuit calls UnSubscribe on
        /// it.
        /// </summary>
        public NPC_Update_Installer npc_Update_Installer;

        /// <summary>
        /// Id of Npc that is being updated
        /// </summary>
        [MelvoLor.Utility.ReadOnly_Utility,Tooltip("Id of Npc that is being updated")] 
        public string currentUpdate_Target_ID;

        [HideInInspector]
        public Text launcherStatus_Text;
        
        public GameWorld_Dictionaries gameWorld_Dictionaries;

        /// <summary>
        /// The first enabled instance becomes _Script and survives scene loads; any later one
        /// destroys its own GameObject and returns before DontDestroyOnLoad.
        /// </summary>
        private void Launcher_Update_Manager_SingleTon()
        {
            if (_Script == null)
            {
                _Script = this;
            }
            else if (_Script != this)
            {
                Debug.Log("Destroying LoginClient, theres one in the scene");
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(gameObject);
        }

        private void OnEnable()
        {
            Launcher_Update_Manager_SingleTon();
        }

        public static Launcher_Update_Manager _Script;

        /// <summary>
        /// Save Game Data
        /// </summary>
        public async void Save_Game_Data()
        {
            try
            {
                // map identity and user to saved identities or  --user
                foreach (KeyValuePair<string, Entity> item in gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary)
                {
                    // For each NPC, a saved entry with the same ID is removed and the live
                    // identity is appended at the end. Count is read again on each pass, so the
                    // appended entry is met again when i reaches it and is replaced at the same
                    // index, and the loop ends. Example: saved [A, B] with NPC A gives [B, A].
                    bool isMapped = false;
                    for (int i = 0; i < gameWorld_Dictionaries.Saved_Entity_Identity_Data.Count; i++)
                    {
                        if (gameWorld_Dictionaries.Saved_Entity_Identity_Data[i].ID == item.Key)
                        {
                            isMapped = true;

                            string ID_ToBE_Removed = gameWorld_Dictionaries.Saved_Entity_Identity_Data[i].ID;

                            gameWorld_Dictionaries.Saved_Entity_Identity_Data.RemoveAt(i);

                            gameWorld_Dictionaries.Saved_Entity_Identity_Data.Add(gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[ID_ToBE_Removed].IdentityData);
                        }
                    }

                    // NPCs with no saved entry are appended as new entries.
                    if (!isMapped)
                    {
                        gameWorld_Dictionaries.Saved_Entity_Identity_Data.Add(item.Value.IdentityData);
                    }
                }

                // The whole dictionaries object is stored as one JSON string keyed by its name.
                // The method contains no await, so it runs to completion synchronously even though
                // it is async void.
                PlayerPrefs.SetString(gameWorld_Dictionaries.name, JsonUtility.ToJson(gameWorld_Dictionaries));

                Debug.Log("SAVED GAME DATA");
            }
            catch (Exception e)
            {
                print(" [Launcher_Update_Manager_Script] => Error On Saving Data " + e.Message);
            }


        }

        /// <summary>
        /// Load Locally Saved Game Data
        /// </summary>
        private async void Load_Saved_Data()
        {
            try
            {
                print(string.Format("loading {0} {1}", gameWorld_Dictionaries.name, gameWorld_Dictionaries.Saved_Entity_Identity_Data.Count));

                // Overwrites the current fields with the saved JSON before the saved identities
                // are replayed below.
                JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(gameWorld_Dictionaries.name), gameWorld_Dictionaries);

                for (int i = 0; i < gameWorld_Dictionaries.Saved_Entity_Identity_Data.Count; i++)
                {
                    // Each saved identity becomes a fresh Entity. USER identities are only logged,
                    // while an NPC identity replaces any live entry with the same ID; a null
                    // dictionary skips NPCs without error.
                    Entity npc = new Entity();
                    npc.IdentityData = gameWorld_Dictionaries.Saved_Entity_Identity_Data[i];

                    switch (npc.IdentityData.TYPE)
                    {
                        case "USER":
                            print("Loading_Saved_Data for user");
                            break;

                        case "NPC":
                            if ( gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary != null)
                            {
                                if (gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.ContainsKey(npc.IdentityData.ID))
                                {
                                    gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.Remove(npc.IdentityData.ID);
                                }

                                gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.Add(npc.IdentityData.ID, npc);
                            }

                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Load errors appear in the login alert text only when the login client exists;
                // otherwise they are swallowed.
                if (LoginClient._Script != null)
                {
                    LoginClient._Script.loginErrorAlert.text = e.Message;
                }
            }
            
        }

        public void Check_GameVersion()
        {
            // Saved data is loaded even when the method returns early because the network or login
            // singleton is missing.
            Load_Saved_Data();

            if (Dratelin_Net._Script == null || LoginClient._Script == null)
            {
                return;
            }

            // Each call adds another subscription, so calling this twice makes every reply handled
            // twice.
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += Tcp_Callback_Listener;

            launcherStatus_Text = LoginClient._Script.PlayButton_.GetComponentInChildren<Text>();

            VersionPacket packet = new VersionPacket
            {
                game_version = gameWorld_Dictionaries.Current_Update_Version,
                request = "compareGameVersion",
            };

            //look up patches i alredy have
            if (gameWorld_Dictionaries.gameUpdates.ContainsKey(gameWorld_Dictionaries.Current_Update_Version))
            {
                // The packet lists the patches recorded for the current version. When that version
                // has no record, a default GameUpdate carrying it is stored first so the lookup
                // afterwards succeeds.
                packet.patches = gameWorld_Dictionaries.gameUpdates[gameWorld_Dictionaries.Current_Update_Version].Patches;
            }
            else
            {
                GameUpdate defaultUpdate = new GameUpdate();

                defaultUpdate.Version = gameWorld_Dictionaries.Current_Update_Version;

                gameWorld_Dictionaries.gameUpdates.Add(gameWorld_Dictionaries.Current_Update_Version, defaultUpdate);
                
                print("Created New Default Update Data For GameWorld");

                packet.patches = gameWorld_Dictionaries.gameUpdates[gameWorld_Dictionaries.Current_Update_Version].Patches;
            }

            Dratelin_Net._Script.Emit(packet);


             
        }

        /// <summary>
        /// This Method Is Looking for A Response
        /// GameClient_GameBook_Callback
        /// </summary>
        /// <param name="event_name"></param>
        /// <param name="e"></param>
        private void Tcp_Callback_Listener(string event_name, DratelinNetEvent_TCP e)
        {
            if (event_name == "GameClient_GameBook_Callback")
            {
                // Only GameClient_GameBook_Callback replies with meta_data are handled. A major
                // update starts a fresh installer coroutine with the whole event and enables the
                // Play button as soon as StartCoroutine returns; a patch update only logs.
                if (e.data()["meta_data"] != null )
                {
                    if (e.data()["meta_data"]["updateType"] != null && e.data()["meta_data"]["updateType"].str == "major")
                    {
                        print(gameWorld_Dictionaries.Current_Update_Version + e.data()["meta_data"]["version"]);

                        npc_Update_Installer = new NPC_Update_Installer();
                        npc_Update_Installer.Set_Default_Values();

                        StartCoroutine(npc_Update_Installer.Request_And_Install_NPC_Updates(e));

                        LoginClient._Script.Enable_Play_Button();
                    }

                    if(e.data()["meta_data"]["updateType"] != null && e.data()["meta_data"]["updateType"].str == "patch")
                    {
                        print("Start ienum for patch");
                    }

                }
            }
        }

        public void Write(string str)
        {
            print(str);
        }


        [Serializable]
        private class VersionPacket
        {
            /// <summary>
            /// Message body for Emit; Check_GameVersion fills in request, game_version and patches.
            /// </summary>
            public string event_name = "GameClient_GameBook_Message";
            public string request = "";
            public string game_version = "";
            public List<string> patches = new List<string>();
        }


        private void OnApplicationQuit()
        {
            // Unsubscribes both the installer and this listener before the final save.
            npc_Update_Installer.UnSubscribe();

            if (Dratelin_Net._Script != null)
            {
                Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= Tcp_Callback_Listener;
            }

            Save_Game_Data();
        }
    }

}
