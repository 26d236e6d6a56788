/*
 * Wraps the required NavMeshAgent. Patrol and Chase both send the agent to the target's position
 * at the moment of the call, so a moving target has to be passed again to be followed.
 */
using UnityEngine;
using UnityEngine.AI;

namespace IxvaVo{

    [RequireComponent(typeof(NavMeshAgent))]
    public class AiPathFinder : MonoBehaviour
    {
        public NavMeshAgent navAgent;

        public Ai thisAi;
        

        void Start(){
            navAgent = GetComponent<NavMeshAgent>();

            thisAi = GetComponent<Ai>();

        }



        //transform target -> NodeContainer
        public void Patrol(Transform target){
            navAgent.SetDestination(target.position);
        }

        
        public void Chase(Transform target){
            navAgent.SetDestination(target.position);
        }

    }
}
