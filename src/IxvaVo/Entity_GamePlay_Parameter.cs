/*
 * Eases this object toward its Entity's position. Set_Default_Values names the object, builds a
 * linear clamped curve and records the start point. It then starts an async loop that, with a
 * delay of about a millisecond per pass, retargets to the entity's position and calls Lerp. The
 * loop runs while RunAsynUpdates is set, and any exception ends it with a log.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace IxvaVo {

    [DisallowMultipleComponent]
    public class Entity_GamePlay_Parameter : MonoBehaviour {
        //inspector
        [SerializeField]
        private float desireDuration = 0.2f;

        [SerializeField]
        private Entity thisEntity;

        public int _TimeBeforeUpdate = 1;

        public AnimationCurve curve;

        private bool RunAsynUpdates;

        public Vector3 targetedPosition;

        [SerializeField]
        private Vector3 startPosition;

        [SerializeField]
        private float timeThatHavePassed;

        private float percentageComplete;

        public float acceleration;


        public void Set_Default_Values(Entity entity){

            transform.name = string.Format(entity.thisGlobalUser.name + "ShadowPlayParameter");
            thisEntity = entity;
            // Keys at (0,0), (0.5,0.5) and (1,1) make a straight line. Clamp holds the result at 1
            // once the fraction passes 1, so the move ends on the target.
            curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.5f), new Keyframe(1,1));
            curve.preWrapMode = WrapMode.Clamp;
            curve.postWrapMode = WrapMode.Clamp;

            startPosition = transform.position;

            RunAsynUpdates = true;
            Run_Aync_Update();

        }

        private async Task Run_Aync_Update(){
            try {

                while (RunAsynUpdates) {
                    if (thisEntity != null) {
                        // The target changes only when the entity has moved and this object is not
                        // already at the entity's position.
                        if(targetedPosition != thisEntity.transform.position && transform.position != thisEntity.transform.position){
                            targetedPosition = thisEntity.transform.position;
                        }

                       Lerp(); 
                    }
                    await Task.Delay(1);
                }
            } catch (Exception m_Exception) {
                Debug.Log(m_Exception.Message);
            }
        }

        private void Lerp(){

            if(transform.position != targetedPosition){

                timeThatHavePassed += Time.deltaTime;
                // Example: with desireDuration 0.2 and deltaTime 0.05 per call, the fraction runs
                // 0.25, 0.5, 0.75 and then 1, so the target is reached on the fourth call.
                percentageComplete = timeThatHavePassed / desireDuration;

                var curveValue = curve.Evaluate(percentageComplete);

                transform.position = Vector3.Lerp(startPosition, targetedPosition, curveValue);
            }else{
                // On arrival the timer resets and the start point moves here, so the next target
                // is eased from the current spot.
                timeThatHavePassed = 0;
                percentageComplete = 0;

                startPosition = transform.position;
            }
        }
    }
}
