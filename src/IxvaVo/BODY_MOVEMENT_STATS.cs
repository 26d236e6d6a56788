/*
 * Serializable set of movement tuning values: turn and speed smoothing times, shown read-only in
 * the inspector, plus editable walk, run and jump values.
 */
using System;
using MelvoLor.Utility;
using UnityEngine;

namespace IxvaVo
{
    [Serializable]
    public class BODY_MOVEMENT_STATS
    {
        [Space(10)] [ReadOnly_Utility] public float turn_SmoothTime = 0.20f;

        [Space(10)] [ReadOnly_Utility] public float speed_SmoothTime = 0.1f;

        [Space(10)] public float walk_Speed = 1.5f;

        [Space(10)] public float run_Speed = 4.0f;

        [Space(10)] public float jumpHeight = 50f;
    }
}
