/*
 * Inventory panel handler that implements iMenu_Ui_Panel. onUiManagerStart has to run before items
 * arrive: it stores the UiManager, sizes containItem to match inventorySlot and subscribes
 * _AddItem to the loot trigger's OnItemCollected. Each collected item puts the database's
 * EmberSprite into the first empty slot. Escape toggles the panel, Back closes it, and dragging
 * moves it with the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxvaVo{
    [System.Serializable]
    public struct Inventory_Ui_Panel : iMenu_Ui_Panel{
        public GameObject InventoryPanel;

        [SerializeField]
        public bool[] containItem;

        /// <summary>
        /// containItem[i] records whether inventorySlot[i] is filled, so the two arrays share
        /// indices and lengths.
        /// </summary>
        public GameObject[] inventorySlot;

        private int TotalSlot;

        //dataBaseReference to ReadOut informationeach
        public SpellDataBase_Template DataBaseInstance;

        public LootChestAnimationTrigger loot;

        private UiManager _UiManager;

        private void _Start(){
            TotalSlot = inventorySlot.Length;
            // A new array replaces any serialized flags, so every slot starts empty each time this
            // runs.
            containItem = new bool[TotalSlot];
        }

        void _AddItem(){
            // Scans from slot 0 and stops at the first empty slot. When all slots are full, a
            // collected item changes nothing.
            for (int i = 0; i < inventorySlot.Length; i++){
                if(containItem[i] == false){
                    inventorySlot[i].GetComponent<Image>().sprite = DataBaseInstance.EmberSprite;
                    containItem[i] = true;
                    return;
                }
            }
        }

        public void onUiManagerStart(UiManager uiManager){
            _UiManager = uiManager;
            _Start();
            loot.OnItemCollected += _AddItem;
        }

        public void onClick_OpenTab(){
        }


        public void onClick_Escape_Button() {
            if (InventoryPanel.activeInHierarchy == false) {
                InventoryPanel.SetActive(true);
            } else {
                InventoryPanel.SetActive(false);
            }
        }

        public void onClick_Back_Button() {
            if(InventoryPanel.activeInHierarchy){
                InventoryPanel.SetActive(false);
            }
        }

        public void onClick_Next_Button(){
            return;
        }

        public void onMouseDrag(BaseEventData data){
            PointerEventData pointerEventData = (PointerEventData)data;

            //Canvas can only interact in an reference cordinate in his world point 
            Vector2 position;
            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)UiManager._Script.canvas.transform, pointerEventData.position, UiManager._Script.canvas.worldCamera, out position);

            InventoryPanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(position);
        }
    }
}
