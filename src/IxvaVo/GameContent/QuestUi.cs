/*
 * Holds the Unity UI elements for a quest page. Story and summary each have a title and an array
 * of input fields for their sentences, while lore has only a title text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace IxvaVo.GameContent{
[Serializable]
    public struct QuestUi
    {
        public Text Quest_Story_Content_Section_Title_Text;
        public InputField[] Quest_Story_Sentences_InputField;

        public Text Quest_Summary_Content_Section_Title_Text;
        public InputField[] Quest_Summary_Sentences_InputField;
        
        public Text Quest_Lore_Content_Section_Title_Text;
    }
}
