/*
 * Rage ability that plays the Ability_Rage clip on animator layer 9 and times it against
 * Time.time. Set_Default_Values must run first so that the animator is assigned and the clip
 * length is 1 second. Cast starts the clip only for a Barbarian caster that is not already casting
 * and whose previous end time has passed; it then records a new end time and sets isCasting.
 * Update, which the owner calls every frame, returns layer 9 to New State once that time passes
 * and clears both values.
 */
using MelvoLor;
using UnityEngine;

namespace IxvaVo
{
    [System.Serializable]
    public struct Ability_Rage : iAbility_Action
    {
        //ability setup
        public GameClassName caster_classname;
        public Animator caster_animator;
        [Tooltip("the state of the animation as it is being played/casted")]
        public float animation_castDuration;
        [Tooltip("The normal length of the animation-Normally 1f.")]
        public float animation_Default_Length;
        public bool isCasting;

        //cool down-feature
        public float coolDownDuration;
        public bool isOnCoolDown;

        public void Set_Default_Values(Animator Caster_Animator, GameClassName Caster_ClassName)
        {

            caster_animator = Caster_Animator;
            caster_classname = Caster_ClassName;
            animation_Default_Length = 1f;
        }

        public void Cast()
        {
            //cool down go
            if (isCasting)
            {
                // This branch is taken while isCasting is still true, which lasts until Update
                // sees the end time pass.
                Debug.Log("on cool down=>" + Time.time);
            }
            else
            {
                Debug.Log("casting=>" + Time.time);
                switch (this.caster_classname)
                {
                    case GameClassName.Barbarian:
                        if (coolDownDuration == 0)
                            coolDownDuration = 2;
                        if (Time.time > this.animation_castDuration)
                        {
                            // An animator at speed 0 would hold the clip on its first frame, so it
                            // is resumed at normal speed.
                            if (caster_animator.speed == 0f) caster_animator.speed = 1;
                            this.caster_animator.Play("Ability_Rage", 9, 0);

                            // A cast at Time.time 10 with the default length 1 ends at 11, and the
                            // first Update after 11 resets the layer.
                            this.animation_castDuration = Time.time + this.animation_Default_Length;

                            this.isCasting = true;
                        }

                        break;

                    default:

                        break;
                }
            }
        }

        public void Update()
        {
            if (this.isCasting && this.animation_castDuration < Time.time)
            {
                this.caster_animator.Play("New State", 9, 0);
                Debug.Log("T" + string.Format("Rage Complete {0} castDuration {1}", Time.time, animation_castDuration));

                // Resetting to 0 lets the next Cast pass its Time.time check at once.
                this.animation_castDuration = 0;

                this.isCasting = false;
            }
        }
    }
}
