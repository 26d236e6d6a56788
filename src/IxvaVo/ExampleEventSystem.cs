/*
 * Draggable UI element. On drag start it fades to 0.8 alpha and stops blocking raycasts, which
 * lets a drop handler underneath receive the drop. Each drag event moves the element by the
 * pointer delta. Drag end restores full alpha and raycast blocking.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxvaVo {

    public class ExampleEventSystem : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler {
        private RectTransform rectTransform;

        [SerializeField]
        private CanvasGroup canvasGroup;

        [SerializeField]
        private Canvas canvas;

        void OnEnable(){
            canvasGroup = GetComponent<CanvasGroup>();
            rectTransform = GetComponent<RectTransform>();
        }

        public void OnBeginDrag(PointerEventData eventData){
            print("OnBeginDrag");
            canvasGroup.alpha = 0.8f;
            canvasGroup.blocksRaycasts = false;
        }

        public void OnDrag(PointerEventData eventData){
            print("OnDrag");
            // Dividing by scaleFactor turns screen pixels into canvas units. For example, a
            // 10-pixel pointer move on a canvas scaled by 2 shifts the element 5 units.
            rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;
        }

        public void OnEndDrag(PointerEventData eventData){
            print("OnEndDrag");
            canvasGroup.alpha = 1f;
            canvasGroup.blocksRaycasts = true;
        }

        public void OnPointerDown(PointerEventData eventData){
            print("OnPointerDown");
        }
    }
}
