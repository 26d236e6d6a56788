/*
 * Holds quest-book data and a key-press checklist that decides when a task is complete.
 * Task_KeyCode_Listener marks listed keys as they are pressed and reports completion, and
 * Reset_Keys_Completion_Status_InArray clears the marks so the list can be reused.
 */
using MelvoLor;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxvaVo.GameContent
{


    /// <summary>
    /// Our GameWorld - GameBook Structure
    /// </summary>
    [Serializable]
    public struct GameBook
    {
        [Tooltip("Just Dev Note")]
        public List<Chapter> Chapters;

        string QuestGiverNPCID;

        /// <summary>
        /// Only the ID "1.1" sets a quest giver; any other ID leaves the current value unchanged.
        /// GameBook is a struct, so this changes only the instance it is called on.
        /// </summary>
        public void Get_Chapter_NPC_Name_ID(string ID)
        {
            if (ID == "1.1")
            {
                QuestGiverNPCID = "Deva";
            }
        }

        /// <summary>
        /// Logs on every call once a quest giver is set and both the GameWorld and SpawnManager
        /// singletons exist.
        /// </summary>
        public void Update()
        {
            if(!string.IsNullOrEmpty(QuestGiverNPCID) && GameWorld._Script != null && SpawnManager._Script != null)
            {
                Debug.Log(QuestGiverNPCID + "Ready to give quest");
            }
        }
    }

    [Serializable]
    public struct Task_KeyCode_Listener
    {
        public TaskActionKey[] taskActionKeys;
        public int isPasscodeArray;

        /// <summary>
        /// Marks the pressed key as done; returns "task_completed" when all keys are done
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string KeyCheck(string key)
        {
            // A press counts only if it matches a key not yet done and isPasscodeArray is not 1;
            // with isPasscodeArray 1 the result is always "task_incomplete". There is no break, so
            // one press marks every undone entry with that key. Completion is reported only on the
            // press that finishes the last key, and later presses return "task_incomplete".
            for (int i = 0; i < taskActionKeys.Length; i++)
            {
                if (key == taskActionKeys[i].keyToBePressed && isPasscodeArray != 1 && taskActionKeys[i].isDone == 0)
                {
                    taskActionKeys[i].isDone = 1;

                    int doneCount = 0;

                    foreach (TaskActionKey item in taskActionKeys)
                    {
                        if (item.isDone == 1)
                        {
                            doneCount++;
                        }
                    }

                    if (doneCount == taskActionKeys.Length)
                    {
                        return "task_completed";
                    }
                }
            }

            return "task_incomplete";
        }

        public void Reset_Keys_Completion_Status_InArray()
        {
            for (int i = 0; i < taskActionKeys.Length; i++)
            {
                taskActionKeys[i].isDone = 0;
            }
        }

    }


}
