/*
 * Moves a networked entity through a queue of received positions, one target at a time.
 * Set_Default_Values attaches a transform component, caches it and creates empty history queues.
 * Run_GlobalUser_Network_SnapShot_Update then feeds the head of the position queue to that
 * component as its target. The head is dropped only when both the target and the entity have
 * reached it. The queues are reference types, so every copy of this struct sees the same
 * histories.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using IxvaVo;
using MelvoLor.Utility;

namespace MelvoLor
{
    [System.Serializable]
    public struct DratelinNet_Listener
    {

        public IncomingUdpSnapShotData _Current_Entity_SnapShotData;

        public Entity thisEntity;

        /// <summary>
        /// Not serialized; it exists only after Set_Default_Values runs, and until then the update
        /// returns early.
        /// </summary>
        DratelinNet_Listener_Transform_Component _dratelinNet_Listener_Transform_Component;

        [ReadOnly_Utility] public bool stopUpdating;

        public NeverRageGameClient_FPS GameClientFPS;
        public int _TimeBeforeUpdate;

        [ReadOnly_Utility] public float _UpdateFramesRemaining;


        //Initializer
        public void Set_Default_Values(Entity entity)
        {
            thisEntity = entity;

            //build transform compoenent
            if (thisEntity.GetComponent<DratelinNet_Listener_Transform_Component>() == null)
            {
                // The component is added only when missing, then fetched again below, so repeated
                // calls reuse one component per entity.
                _dratelinNet_Listener_Transform_Component = thisEntity.gameObject.AddComponent<DratelinNet_Listener_Transform_Component>();
            }

            _dratelinNet_Listener_Transform_Component = thisEntity.gameObject.GetComponent<DratelinNet_Listener_Transform_Component>();
            _dratelinNet_Listener_Transform_Component.Set_Default_Values(thisEntity);

            // All four histories start empty; other code must enqueue snapshot data into them.
            _Current_Entity_SnapShotData = new IncomingUdpSnapShotData { Pos_History = new Queue<Vector3>(), Rot_History = new Queue<Vector3>(), KB_HV_History = new Queue<Vector2>(), Hp_History = new Queue<float>() };

            GameClientFPS = NeverRageGameClient_FPS.SixtyFPS;

        }


 
 
        /// <summary>
        /// Returns early if initialization has not run, if the entity is destroyed, or if
        /// stopUpdating is set.
        /// </summary>
        public void Run_GlobalUser_Network_SnapShot_Update()
        {

            if (thisEntity == null)
            {
                return;
            }
            if (_dratelinNet_Listener_Transform_Component == null)
            {
                return;
            }

            if (stopUpdating)
            {
                return;
            }

            if (_Current_Entity_SnapShotData.Pos_History.Count > 0)
            {
                // Unity's Vector3 equality is approximate. Example: queue [A, B] with the target
                // at A and the entity standing at A drops A, and the next line makes B the target.
                if (_dratelinNet_Listener_Transform_Component.targetedPosition == _Current_Entity_SnapShotData.Pos_History.Peek() && thisEntity.transform.position == _Current_Entity_SnapShotData.Pos_History.Peek())
                {
                    _Current_Entity_SnapShotData.Pos_History.Dequeue();
                }

                // Checked again because the dequeue may have emptied the queue; in that case the
                // last target stays in place.
                if (_Current_Entity_SnapShotData.Pos_History.Count > 0)
                {
                    _dratelinNet_Listener_Transform_Component.targetedPosition = _Current_Entity_SnapShotData.Pos_History.Peek();
                }
            }

        }



    }
}
