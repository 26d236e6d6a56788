/*
 * Keeps a reference to an Entity and, from Start on, to the AiPathFinder that must sit on the same
 * GameObject.
 */
using UnityEngine;

namespace IxvaVo{
    [RequireComponent(typeof(AiPathFinder))]
    [RequireComponent(typeof(AiPatrolAgent))]
    public class Ai : MonoBehaviour
    {

        public Entity _Entity;

        //get the path
        public AiPathFinder pathFinder;


        void Start() {
            pathFinder = GetComponent<AiPathFinder>();
        }

    }
}
