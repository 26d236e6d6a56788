/*
 * Static holder for the first dialogue panel and its space-bar Text. The first instance enabled
 * becomes _Script and any later one destroys its own component. The two methods show or hide the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo {

    public class DialoguePanel_GameObjectContainer : MonoBehaviour {

        public static DialoguePanel_GameObjectContainer _Script;

        public GameObject DialoguePanel_1;

        public Text DialoguePanel_1_SpaceBarText;




        void OnEnable(){
            if (_Script == null) {
                _Script = this;
            } else if (_Script != this) {
                Destroy(this);
            }
        }

        void Start(){
            
        }

        public void Disable_DialoguePanel_1(){
            DialoguePanel_1.SetActive(false);
        }
        
        public void Enable_DialoguePanel_1(){
            DialoguePanel_1.SetActive(true);
        }
    }
}
