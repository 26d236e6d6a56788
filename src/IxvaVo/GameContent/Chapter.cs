/*
 * Serializable chapter record: a name, a number and a quest giver reference name.
 */
using System;
using IxvaVo.GameContent;

namespace IxvaVo.GameContent{
    [System.Serializable]
    public struct Chapter
    {
        public string name;
        public int number;
        public string QuestGiver_GameWorld_Reference_Name;
    }
}
