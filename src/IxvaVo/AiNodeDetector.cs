/*
 * While the AI's database has Patrol set, each frame turns on the isPatroling animator flag and
 * measures the distance to every node in NodeContainer. Coming within 0.5 units of any node logs
 * that node and clears the flag.
 */
using UnityEngine;

namespace IxvaVo{

    public class AiNodeDetector : MonoBehaviour
    {
        public AiEntity Ai_Entity;

        public Animator anim;

        void Start(){

            Ai_Entity = GetComponent<AiEntity>();

            anim = GetComponentInChildren<Animator>();
        }


        void Update(){

            if(Ai_Entity.DataBase.Patrol){

                anim.SetBool("isPatroling", true);
                
                foreach (GameObject DisplayNodes in NodeContainer._Script.Nodes) {
                    TrackPatrol_Node(DisplayNodes.transform);
                }
            }
        }

        /// <summary>
        /// The cleared flag is set true again on the next frame for as long as Patrol stays set.
        /// </summary>
        void TrackPatrol_Node(Transform Target){
            //if the the patrol ai character collides with one of the Nodes
            if(Vector3.Distance(Target.position, this.transform.position) < 0.5){

                print("Collided" + Target.name);
            
                anim.SetBool("isPatroling", false);
            }
        }
            
    }
}
