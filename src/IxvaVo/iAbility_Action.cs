/*
 * Ability contract: Set_Default_Values takes the caster's Animator and class, and Cast and Update
 * carry out the ability.
 */
using UnityEngine;


namespace IxvaVo{
    public interface iAbility_Action{
        void Set_Default_Values( Animator Caster_Animator, GameClassName Caster_ClassName);
        //shared method functionality
        void Cast();
        void Update();
       
    }   
}
