/*
 * Per-player history queues of hit points, KB_HV values, positions and rotations under one public
 * ID. The queue fields are null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelvoLor
{
    [System.Serializable]
    public struct IncomingUdpSnapShotData
    {
        public string Public_ID;
        public Queue<float> Hp_History;
        public Queue<Vector2> KB_HV_History;
        public Queue<Vector3> Pos_History;
        public Queue<Vector3> Rot_History;

    }
}
