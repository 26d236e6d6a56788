/*
 * Per-AI component that holds its Ai_DataBase record and the ID of the player it targets. The
 * setters write an ID or a name into both the database and the public mirror fields.
 */
using UnityEngine;

namespace IxvaVo {
    [RequireComponent(typeof(AiNodeDetector))]
    public class AiEntity : MonoBehaviour
    {
        //cache
        string cacheAnimationType;


        public string TargetedPlayerID;

        public GameObject AiBodyMesh;

        public Ai_DataBase DataBase;

        //Redundancy for DataBase.id & DataBase.name
        public string Ai_ID;
        public string Ai_Name;

        /// <summary>
        /// Assigning Ai_ID or Ai_Name directly leaves the database copy unchanged, so changes go
        /// through these setters to keep the two equal.
        /// </summary>
        public void setAi_ID(string ID){
            DataBase.id = ID;
            Ai_ID = ID;
        }

        public void setAi_Name(string Name){
            DataBase.name = Name;
            Ai_Name = Name;
        }

        void Start(){

            StartAi();
        }

        void StartAi(){
            
        }
    }
}
