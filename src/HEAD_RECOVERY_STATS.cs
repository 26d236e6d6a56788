/*
 * Serializable table of float recovery speeds kept on a head part, one per negative status effect
 * such as charm, stun or taunt. No units, ranges or defaults beyond zero are set here.
 */
using UnityEngine;

[System.Serializable]
public struct HEAD_RECOVERY_STATS
{  

    public float CHARM_RECOVERY_SPEED;
    public float CRIPPLE_RECOVERY_SPEED;
    public float FALL_RECOVERY_SPEED;
    public float FEAR_RECOVERY_SPEED;
    public float GRAB_RECOVERY_SPEED;
    public float INTERRUPT_RECOVERY_SPEED;
    public float PATRIFY_RECOVERY_SPEED;
    public float POLYMORPH_RECOVERY_SPEED;
    public float ROOT_RECOVERY_SPEED;
    public float SILENCE_RECOVERY_SPEED;
    public float SLOW_RECOVERY_SPEED;
    public float STUN_RECORVERY_SPEED;
    public float STASIS_RECOVERY_SPEED;
    public float TAUNT_RECOVERY_SPEED;
}
