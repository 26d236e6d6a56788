/*
 * MiniHealthCanvas keeps the Entity it is given and each frame turns to face the same way as the
 * main camera. HealthCanvas holds a health bar panel and slider: its Start sets a 0 to 100 range
 * at full value and hides the panel.
 */
using IxvaVo;
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo {
    public class MiniHealthCanvas : MonoBehaviour, HealthListener_Interface {
        
        [MelvoLor.Utility.ReadOnly_Utility]
        public Entity thisEntity;

        public void ReceiveDataFor(Entity entityScript){
            thisEntity = entityScript;
        }

        void Update() {           
            // The look target is offset along the camera's back vector and uses the camera's up,
            // so the facing follows the camera's rotation rather than its position.
            if(Camera.main != null && Camera.main.isActiveAndEnabled){
            transform.LookAt(transform.position + Camera.main.gameObject.transform.rotation * Vector3.back, Camera.main.gameObject.transform.rotation * Vector3.up);
            }
        }

    }

    /// <summary>
    /// Value type for a health bar. TakeDamage lowers the slider by the amount and turns the fill
    /// red once the value is 60 or less; nothing here turns it back.
    /// </summary>
    public struct HealthCanvas {


        //dsiplay
        public GameObject HealthBar_UiPanel;

        public Slider Health_Slider;

        public float MaxHealth;

        void Start(){

            Health_Slider.maxValue = 100f;
            Health_Slider.value = 100f;

            HideHealthUi();
        }

        //TakeDamage
        public void TakeDamage(float amount){

            //thats the amount removed from the maximum value of the 
            Health_Slider.value -= amount;

            // color your panel when Health is at 60 
            if(Health_Slider.value <= 60){
                //find the sliderPanel container and get the child color component
                Health_Slider.fillRect.gameObject.GetComponent<Image>().color = Color.red;
            }
        }

        public void HideHealthUi(){
            HealthBar_UiPanel.SetActive(false);
        }
        public void ShowHealthUi(){
            HealthBar_UiPanel.SetActive(true);
        }



    }
}
