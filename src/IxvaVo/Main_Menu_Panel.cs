/*
 * Main menu panel handler that implements iMenu_Ui_Panel. Escape toggles the panel, Back only
 * closes it, and Next and OpenTab do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxvaVo{
    [System.Serializable]
    public struct Main_Menu_Panel : iMenu_Ui_Panel{
        public GameObject MainMenuPanel;

        public void onClick_Back_Button(){

            if(MainMenuPanel.activeInHierarchy){
                MainMenuPanel.SetActive(false);
            }

        }

        public void onClick_Escape_Button(){

            if(MainMenuPanel.activeInHierarchy){
                MainMenuPanel.SetActive(false);
            }else{
                MainMenuPanel.SetActive(true);
            }
        }

        public void onClick_Next_Button(){

        }

        public void onClick_OpenTab(){
        }

        public void onMouseDrag(BaseEventData data){
            PointerEventData pointerEventData = (PointerEventData)data;

            //Canvas can only interact in an reference cordinate in his world point 
            Vector2 position;
            // Maps the pointer's screen position into the canvas rect with the canvas's world
            // camera and then back to world space. The panel jumps to the pointer instead of
            // keeping the offset where it was grabbed.
            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)UiManager._Script.canvas.transform, pointerEventData.position, UiManager._Script.canvas.worldCamera, out position);

            MainMenuPanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(position);
        }
    }
}
