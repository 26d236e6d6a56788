/*
 * Serializable dash ability: Set_Default_Values only stores the caster's animator and class name.
 * Cast and Update have empty bodies, and the dash force and duration are set in the inspector.
 */
using UnityEngine;

namespace IxvaVo
{
    [System.Serializable]
    public struct Ability_Dash : iAbility_Action
    {
        public GameClassName caster_classname;
        public Animator caster_animator;
        [SerializeField] float dashForce;

        [SerializeField] float dashDuration;

        Animator animator;

        public void Set_Default_Values(Animator Caster_Animator,GameClassName Caster_ClassName)
        {
            caster_animator = Caster_Animator;
            caster_classname = Caster_ClassName;
        }

        public void Cast()
        {

        }
        public void Update()
        {

        }
    }
}
