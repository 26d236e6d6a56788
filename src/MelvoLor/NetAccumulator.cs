using System.Collections.Generic;
using UnityEngine;
namespace MelvoLor {
    //general structure for holding incoming or outgoing packages from or to server periodically.

    [System.Serializable]
    public struct DratelinNet_DeviceUser_Inputs
    {
       public Queue<DratelinNet_UDP_GlobalUserInput_Packet> inputs;
    }

    //collects packages , so later it can be processed....wether it is snapshot or event;
    [UnityEngine.SerializeField]
    public struct InComingPacketContainer
    {
        public float expectedSeqNo;
        public Queue<DratelinNetEvent_UDP> received_Ack;
        public Queue<DratelinNetEvent_UDP> PkgReveived_Queue;

    }
}
