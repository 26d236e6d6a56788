using System.Collections.Generic;
using System;
using IxvaVo.GameContent;

namespace IxvaVo.GameContent{
    [System.Serializable]
    public struct Quest{
        //the name of the quest
        public string Title;
        public string Chapter;
        public string Page;
        public QuestTypeEnum Type;

        //the background of this quest
        public string Lore;

        //now with more details
        public string Story;

        public string Summary;


       //list of tasks associated to quest
        public List<Task> task; 
        //is quest complete
        public bool isComplete; 
    }
}
