/*
 * Downloads quest data for each NPC named in an update message and merges it into the NPC
 * dictionary held by Launcher_Update_Manager. Set_Default_Values subscribes TCP_Callback_Listener.
 * The caller then runs Request_And_Install_NPC_Updates as a coroutine, which handles NPCs one at a
 * time. For each NPC it records the NPC as the current target, emits a quest request and waits.
 * The listener applies each NPC_Data_Callback reply to that target and clears the ID, which
 * releases the coroutine for the next NPC. UnSubscribe removes the listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxvaVo.GameContent;
using MelvoLor;
using MelvoLor.Utility;


namespace IxvaVo
{
    [System.Serializable]
    public class NPC_Update_Installer
    {
        /// <summary>
        /// Set when a reply matches a quest the NPC already had; nothing here resets it.
        /// </summary>
        [ReadOnly_Utility]
        public bool questExists;
        #region User 
        [ReadOnly_Utility]
        public bool isInventory_Loaded;

        [ReadOnly_Utility]
        public bool isSoul_Location_Loaded;

        [ReadOnly_Utility]
        public bool isBody_Location_Loaded;

        [ReadOnly_Utility]
        public bool isCharacter_Identity_Loaded;

        [ReadOnly_Utility]
        public bool isCharacter_AbilityScore_Loaded;

        [ReadOnly_Utility]
        public bool isCharacter_Body_Identity_Loaded;

        [ReadOnly_Utility]
        public bool isCharacter_Body_Endurance_Loaded;
        [ReadOnly_Utility]
        public bool isCharacter_Body_Movement_Stat_Loaded;
        #endregion
        #region Public Method Functions
        /// <summary>
        /// Must run before the coroutine, or replies reach no handler. Calling it twice adds the
        /// handler twice, so each reply would be applied twice.
        /// </summary>
        public void Set_Default_Values()
        {
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += TCP_Callback_Listener;
        }
        public IEnumerator Request_And_Install_NPC_Updates(DratelinNetEvent_TCP e)
        {
            GameClient_Data_Download_REQUEST request = new GameClient_Data_Download_REQUEST();
            // Launcher_Update_Manager._Script is tested through Unity's object-to-bool conversion.
            // The status text is shown only when all three singletons exist.
            if (LoginClient._Script != null && Launcher_Update_Manager._Script
                && Dratelin_Net._Script !=null) {
                LoginClient._Script.loginErrorAlert.text = "Installing NPC Updates";
            }
            // If the update, its NPC_IDs list or the dictionary is missing, no NPC is processed
            // and the coroutine just ends after one frame.
            if (e.data()["update"] != null && e.data()["update"]["NPC_IDs"] != null
                && Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary != null)
            {
                for (int i = 0; i < e.data()["update"]["NPC_IDs"].Count; i++)
                {
                    string npc_ID = e.data()["update"]["NPC_IDs"][i].str;
                    // Set before the emit, because the listener decides which NPC a reply belongs
                    // to from this field alone.
                    Launcher_Update_Manager._Script.currentUpdate_Target_ID = npc_ID;// Set ID ==>

                    Entity npc_DataBase;
                    // An unknown ID gets a new entity whose NAME and ID are both that string, with
                    // TYPE NPC and an empty quest list. A known ID reuses the stored entity and
                    // logs it.
                    if (!Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.ContainsKey(npc_ID))
                    {
                        npc_DataBase = new Entity(); // NEW Life 
                        npc_DataBase.IdentityData.NAME = e.data()["update"]["NPC_IDs"][i].str;
                        npc_DataBase.IdentityData.ID = npc_DataBase.IdentityData.NAME;
                        npc_DataBase.IdentityData.TYPE = "NPC";
                        npc_DataBase.IdentityData.Quests = new List<Quest>(5);

                        Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary
                            .Add(npc_DataBase.IdentityData.ID, npc_DataBase);
                    }
                    else
                    {
                        Launcher_Update_Manager._Script.Write($" {e.data()["update"]["NPC_IDs"][i].str} ALREADY EXISTS");
                        npc_DataBase = Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[npc_ID];
                    }

                    // The one request object is overwritten for every NPC; only entity_ID changes
                    // between iterations.
                    request.event_name = "GameClient_GameBook_Message";
                    request.request = "GetNpcDocument";
                    request.entity_ID = npc_DataBase.IdentityData.ID;
                    request.data_type = "Quests";

                    Launcher_Update_Manager._Script.Write($" REQUESTING QUEST UPDATES For { npc_DataBase.IdentityData.ID}");

                    Dratelin_Net._Script.Emit(request);

                    // The reply names no NPC: wait for it before the next NPC's request
                    while (Launcher_Update_Manager._Script.currentUpdate_Target_ID == npc_ID)
                    {
                        // Checks once per frame. If no reply ever arrives, the coroutine waits
                        // here indefinitely.
                        yield return null;
                    }
                }
            }
            
            yield return null;
        }

        private void TCP_Callback_Listener(string event_name, DratelinNetEvent_TCP e)
        {
            if (event_name == "NPC_Data_Callback")
            {
                // A reply is ignored unless the current target is a dictionary key, so the wait
                // loop stays blocked in that case.
                if (!Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary.ContainsKey(Launcher_Update_Manager._Script.currentUpdate_Target_ID))
                {
                    return;
                }
                // The quest ID comes in Chapter.Page form, for example 2.7.
                string _ID = e.data()["_id"].str;

                // Each stored quest is compared as Chapter + "." + Page; Chapter 2 and Page 7 give
                // 2.7, which matches the reply above.
                for (int j = 0; j < Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests.Count; j++)
                {
                    Launcher_Update_Manager._Script.Write("UpdatingNPC Quest");
                    string update_Quest_Target = string.Format(
                        Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests[j].Chapter + "." +
                        Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests[j].Page);
                    if (_ID == update_Quest_Target)
                    {
                        questExists = true; // Set For Future Updates 
                        Launcher_Update_Manager._Script.Write("Updating Existing Quest");
                        // The matched quest's tasks are replaced: cleared, then rebuilt from the
                        // reply's task array. Only entries with taskType press_key are added; any
                        // other type is dropped.
                        Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests[j].task.Clear();
                        for (int i = 0; i < e.data()["task"].Count; i++)
                        {
                            if (e.data()["task"][i]["taskType"].str == "press_key")
                            {
                                Task task = new Task()
                                {
                                    type = TaskTypeEnum.key_press,
                                    keyCode_listener = new Task_KeyCode_Listener(),
                                    textLines = ""

                                };

                                #region task
                                task.textLines = e.data()["task"][i]["textLine"].str;
                                // One TaskActionKey per entry in actions, each taking its key from
                                // that entry's press value.
                                task.keyCode_listener.taskActionKeys = new TaskActionKey[e.data()["task"][i]["actions"].Count];
                                for (int z = 0; z < task.keyCode_listener.taskActionKeys.Length; z++)
                                {
                                    task.keyCode_listener.taskActionKeys[z] = new TaskActionKey()
                                    {
                                        keyToBePressed = e.data()["task"][i]["actions"][z]["press"].str
                                    };
                                }

                                #endregion

                                Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests[j].task.Add(task);

                            }
                        }
                    }
                    else
                    {
                        // A stored quest that does not match only logs; it is not changed or
                        // replaced.
                        Launcher_Update_Manager._Script.Write("A new NPC Quest Need to be Uploaded" + update_Quest_Target + _ID);
                    }

                }

                // A quest is created from the reply only when the NPC has none. An NPC whose
                // existing quests all differ from the reply gets nothing added. The tasks of a new
                // quest are not filled here.
                if (Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests.Count == 0)
                {
                    // NEW QUEST
                    // Each NPC  Gets a new Quest Respectively

                    Quest quest = new Quest
                    {
                        Chapter = _ID.Trim().Split('.')[0],
                        Page = _ID.Trim().Split('.')[1],
                        Title = e.data()["title"].str,
                        Lore = e.data()["lore"].str,
                        Summary = e.data()["summary"].str
                    };

                    Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary[Launcher_Update_Manager._Script.currentUpdate_Target_ID].IdentityData.Quests.Add(quest);

                    Debug.Log(JsonUtility.ToJson(quest));
                }

                // Clearing the target ends the coroutine's wait loop so it moves on to the next
                // NPC.
                Launcher_Update_Manager._Script.currentUpdate_Target_ID = string.Empty; // reply applied
            }
        }
        private void RequestData(string dataType)
        {
        }
        #endregion
        /// <summary>
        /// Counterpart of Set_Default_Values; call it once the updates are finished so later
        /// messages are not handled here.
        /// </summary>
        public void UnSubscribe()
        {
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= TCP_Callback_Listener;
        }
    }
}
