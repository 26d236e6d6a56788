/*
 * A serializable panel struct that meets iMenu_Ui_Panel by handing every call to a Main_Menu_Panel
 * built around CharacterInspectorMenuPanel. Since that wrapper is new on each call, anything it
 * holds besides the GameObject does not carry from one call to the next.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxvaVo{
    [System.Serializable]
    public struct Character_Inspector_Menu_Ui_Panel : iMenu_Ui_Panel{
        public GameObject CharacterInspectorMenuPanel;

        //opens, closes and drags like the main menu panel
        Main_Menu_Panel Panel => new Main_Menu_Panel { MainMenuPanel = CharacterInspectorMenuPanel };

        public void onClick_Back_Button() => Panel.onClick_Back_Button();

        public void onClick_Escape_Button() => Panel.onClick_Escape_Button();

        public void onClick_Next_Button() => Panel.onClick_Next_Button();

        public void onClick_OpenTab() => Panel.onClick_OpenTab();

        public void onMouseDrag(BaseEventData data) => Panel.onMouseDrag(data);
    }
}
