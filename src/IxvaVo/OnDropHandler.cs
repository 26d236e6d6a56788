/*
 * When a dragged UI object is dropped on this one, this object's anchored position is copied onto
 * it so it snaps into place, and its name is logged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxvaVo {

    public class OnDropHandler : MonoBehaviour, IDropHandler {

        public void OnDrop(PointerEventData eventData){
            print("OnDrop");
            if (eventData.pointerDrag != null) {
                eventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition = GetComponent<RectTransform>().anchoredPosition;
                print(eventData.pointerDrag.name);
            }
        }
    }
}
