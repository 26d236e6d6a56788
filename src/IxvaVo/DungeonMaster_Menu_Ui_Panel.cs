/*
 * A serializable iMenu_Ui_Panel struct whose calls all go to a Main_Menu_Panel wrapped around
 * DungeonMasterMenuPanel. The wrapper is rebuilt on every call, so the panel GameObject is the
 * only state that lasts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxvaVo{
    [System.Serializable]
    public struct DungeonMaster_Menu_Ui_Panel : iMenu_Ui_Panel{
        public GameObject DungeonMasterMenuPanel;

        //opens, closes and drags like the main menu panel
        Main_Menu_Panel Panel => new Main_Menu_Panel { MainMenuPanel = DungeonMasterMenuPanel };

        public void onClick_Back_Button() => Panel.onClick_Back_Button();

        public void onClick_Escape_Button() => Panel.onClick_Escape_Button();

        public void onClick_Next_Button() => Panel.onClick_Next_Button();

        public void onClick_OpenTab() => Panel.onClick_OpenTab();

        public void onMouseDrag(BaseEventData data) => Panel.onMouseDrag(data);
    }
}
