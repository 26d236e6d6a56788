/*
 * Holds the abilities menu panel, which implements iMenu_Ui_Panel, together with the data for each
 * slot it shows. Escape toggles the panel. When the panel opens, the offline player's entity is
 * looked up in the game world's user dictionary, and its Barbarian_Class ability list is copied
 * slot by slot into the slot images. A write goes through that entity's GlobalUser for each slot
 * filled. Back only closes the panel, Next and OpenTab do nothing, and dragging moves the panel
 * with the pointer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxvaVo {

    [System.Serializable]
    public struct Abilities_Menu_Ui_Panel : iMenu_Ui_Panel {
        public GameObject AbilitiesMenuPanel;

        public List<Ability_Slot> slots;

        public void onClick_Back_Button() {
            if(AbilitiesMenuPanel.activeInHierarchy){
                AbilitiesMenuPanel.SetActive(false);
            }
        }

        public void onClick_Escape_Button() {
            if (AbilitiesMenuPanel.activeInHierarchy == false) {
                AbilitiesMenuPanel.SetActive(true);

                //load data
                if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.GetValueOrDefault(SpawnManager._Script.offlinePlayerID) != null) {

                    Barbarian_Class profile = GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[SpawnManager._Script.offlinePlayerID].GetComponent<Barbarian_Class>();

  
                    // Abilities is indexed by the slot index below, so with fewer than 27 entries
                    // the method returns early: the panel stays open and no slot is filled.
                    if(profile.BARBARIAN_CLASS_DATA.Abilities.Count < 27){
                        return;
                    }

                    // A slot is skipped when it has no Image or its ability has no sprite. Each
                    // slot that is filled also sends one Write on the user.
                    for(int i = 0; i < slots.Count; i++){
                        //if these elements are not balnk
                        if(slots[i].abilityPower_imagee != null && profile.BARBARIAN_CLASS_DATA.Abilities[i].abilityPower_sprite != null){
                            slots[i].abilityPower_imagee.sprite = profile.BARBARIAN_CLASS_DATA.Abilities[i].abilityPower_sprite;

                            //write
                            GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[SpawnManager._Script.offlinePlayerID].thisGlobalUser.Write("0.");
                        }
                    }

                }
                
            } else {
                AbilitiesMenuPanel.SetActive(false);
            }
        }

        public void onClick_Next_Button() {
            return;
        }

        public void onClick_OpenTab() {
        }


        public void onMouseDrag(BaseEventData data) {
            PointerEventData pointerEventData = (PointerEventData)data;

            //Canvas can only interact in an reference cordinate in his world point 
            Vector2 position;
            // Converts the pointer's screen position into the canvas rect's local space with the
            // canvas camera. TransformPoint then turns that point into world space, so the panel's
            // position jumps to the pointer.
            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)UiManager._Script.canvas.transform, pointerEventData.position, UiManager._Script.canvas.worldCamera, out position);

            AbilitiesMenuPanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(position);
        }
    }

    [System.Serializable]
    public struct Ability_Slot {
        public KeyCode Activation_KeyCode;

        public string name;

        [Tooltip("level_required_to_be_Unlocked")]
        public int level;

        [Tooltip("drag an image here")]
        public Image abilityPower_imagee;

        [Tooltip("drag a sprite here")]
        public Sprite abilityPower_sprite;

        [Tooltip("abilityPower_Description")]
        public string abilityPower_Description;

        //List of images to show progression, 
        [Tooltip("abilityPower_rank_icons")]
        public List<Image> abilityPower_rank_icons;
        #region

        /// <summary>
        /// Maps an ability name to this slot's key only on an exact match. Any other name yields
        /// KeyCode.None.
        /// </summary>
        public KeyCode Click(string abilityName){
            if(abilityName == name){
                return Activation_KeyCode;
            }

            return KeyCode.None;
        }

        #endregion
    }
}
