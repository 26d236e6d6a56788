/*
 * Dialogue panel handler that implements iMenu_Ui_Panel. OpenTab shows the panel and looks up its
 * Text, Escape only hides it, Back and Next do nothing, and dragging moves it with the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace IxvaVo {
    [System.Serializable]
    public struct Dialogue_Ui_Panel : iMenu_Ui_Panel{
        public GameObject DialoguePanel;

        public Text dialogueText;

        public void onClick_Back_Button(){
        }


        public void onClick_Escape_Button() {
            if (DialoguePanel.activeInHierarchy) {
                DialoguePanel.SetActive(false);
            }
        }

        public void onClick_Next_Button(){
        }

        public void onClick_OpenTab(){
            //enable menu
            if (DialoguePanel.activeInHierarchy == false) {
                DialoguePanel.SetActive(true);

                //init child ref to text 
                dialogueText = DialoguePanel.GetComponentInChildren<Text>();
            }
        }

        public void onMouseDrag(BaseEventData data){
            PointerEventData pointerEventData = (PointerEventData)data;

            //Canvas can only interact in an reference cordinate in his world point 
            Vector2 position;
            // Follows the pointer the same way as the other panels: the screen point becomes a
            // canvas-local point, and that point is turned back into world space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)UiManager._Script.canvas.transform, pointerEventData.position, UiManager._Script.canvas.worldCamera, out position);

            DialoguePanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(position);
        }
    }
}
