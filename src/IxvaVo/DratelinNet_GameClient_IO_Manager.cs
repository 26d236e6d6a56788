/*
 * Runs the client side of UDP game traffic as three polling loops started by Set_Default_Values,
 * each waiting 1 ms per pass while the user reference is set. Inputs handed to
 * Emit_Unreliably_UserInput are grouped into batches of four. The input loop is paced by a
 * cooldown counter and sends the oldest batch once it is full, stamping each packet with an ack
 * number that cycles 1 to 11 and a sequence number within the batch. Snapshot events placed in
 * Network_UDP_Packets_Recieved_Events are put in order and checked for duplicates by one loop,
 * then applied to entity positions by the broadcast loop.
 */
using MelvoLor;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace IxvaVo
{
    /// <summary>
    /// Game client network IO: batches device user inputs for UDP sending
    /// and orders and applies incoming server snapshots
    /// </summary>
    [System.Serializable]
    public class DratelinNet_GameClient_IO_Manager
    {

        /// <summary>
        /// Each loop tests this reference on every pass; Set_Default_Values sets it before starting
        /// them.
        /// </summary>
        private GlobalUser thisGlobalUser;

        private bool connected;

        /// <summary>
        /// When false, Set_Interval_TICK still dequeues and stamps full batches but sends nothing,
        /// so those inputs are dropped.
        /// </summary>
        public bool Connected { get => connected; set => connected = value; }

        [MelvoLor.Utility.ReadOnly_Utility]
        public NeverRageGameClient_FPS client_FPS;

        [MelvoLor.Utility.ReadOnly_Utility]
        public bool Pinging;

        [MelvoLor.Utility.ReadOnly_Utility]
        public bool PONG;

        //FPS
        public float udp60FPSTICK_RATE;
        public float udp30FPSTICK_RATE;
        public float TickRate;
        /// <summary>
        /// Advanced by 2 per send attempt and reset to 0 by one extra pass once it reaches the
        /// active limit, udp60FPSTICK_RATE or udp30FPSTICK_RATE.
        /// </summary>
        public float udpPingCoolDown;
        public float Unity_Update_FPS;

        /// <summary>
        /// Last round-trip time in milliseconds, written only by CalculateRTT.
        /// </summary>
        [MelvoLor.Utility.ReadOnly_Utility, SerializeField]
        private float udpRTT;

        /// <summary>
        /// Stamped when the outgoing ack number wraps while no ping is pending; CalculateRTT
        /// measures from it.
        /// </summary>
        public DateTime currentPingTime;
        public InComingPacketContainer inComing_UDP_PacketContainer;

        /// <summary>
        /// Cycle length shared by both directions: outgoing ack numbers run 1 to 11 and incoming
        /// expected sequence numbers reset after passing 11. It is also the initial capacity of
        /// PkgReveived_Queue.
        /// </summary>
        public int defaultSendRecieve_AckSize;

        /// <summary>
        /// sqno holds the sequence number of the last received event that passed the field check.
        /// </summary>
        public float sqno;
        public float pkgno;
        public float pksz;

        [MelvoLor.Utility.ReadOnly_Utility]
        public float coolDownBefore_IncomingPgkContainer_Reset;

        /// <summary>
        /// UDP packets received from the network, waiting for sequence verification
        /// </summary>
        public Queue<DratelinNetEvent_UDP> Network_UDP_Packets_Recieved_Events;
        /// <summary>
        /// FIFO of input batches. Emit_Unreliably_UserInput fills them, and Set_Interval_TICK sends
        /// only the head batch, and only when it holds exactly four packets.
        /// </summary>
        private Queue<DratelinNet_DeviceUser_Inputs> DeviceUser_Input_Udp_Send_Queue;
        public Queue<DratelinNet_DeviceUser_Inputs> DeviceUser_Shadow_Plays;

        private Dictionary<string, DratelinNet_UDP_GlobalUserInput_Packet> Udp_Send_History_Dictionary;

        /// <summary>
        /// Ack number stamped on every packet of the batch being sent; see Set_Interval_TICK for
        /// its 1 to 11 cycle.
        /// </summary>
        [MelvoLor.Utility.ReadOnly_Utility]
        public float sendQueue_AckSequenceNumber;

        /// <summary>
        /// SeqNo counts packets within the current batch (0 to 3) and PkgSize holds that batch's
        /// size; both are rewritten for every batch.
        /// </summary>
        private float SeqNo;
        private float PkgSize;

        /// <param name="isOnline"></param>
        public void Set_Default_Values(bool isOnline, GlobalUser user)
        {

            Connected = isOnline;

            thisGlobalUser = user;
            // The queues and the user reference must exist before the loops below start, because
            // each async loop runs synchronously up to its first await and touches them at once.
            DeviceUser_Input_Udp_Send_Queue = new Queue<DratelinNet_DeviceUser_Inputs>();
            DeviceUser_Shadow_Plays = new Queue<DratelinNet_DeviceUser_Inputs>();

            defaultSendRecieve_AckSize = 11;
            Udp_Send_History_Dictionary = new Dictionary<string, DratelinNet_UDP_GlobalUserInput_Packet>();

            inComing_UDP_PacketContainer = new InComingPacketContainer
            {
                PkgReveived_Queue = new Queue<DratelinNetEvent_UDP>(defaultSendRecieve_AckSize),
                received_Ack = new Queue<DratelinNetEvent_UDP>()
            };

            Network_UDP_Packets_Recieved_Events = new Queue<DratelinNetEvent_UDP>();

            /* FPS60 TICK RATE 16
             * FPS30 TICK RATE 33
             */
            udp60FPSTICK_RATE = 16;
            udp30FPSTICK_RATE = 33;
            udpPingCoolDown = 0;
            TickRate = 0;

            client_FPS = NeverRageGameClient_FPS.SixtyFPS;
            coolDownBefore_IncomingPgkContainer_Reset = 0;

            // The tasks are stored, not awaited. With a null user the snapshot and broadcast loops
            // log an error and return, and the input loop never enters its body.
            Handle_Incoming_NetWorkServer_Input_SnapShot = Set_Interval_Handle_SnapShot();

            Broadcast_NetWorkServer_SnapShots_Locally = Set_Interval_Broadcast_NetWorkServer_SnapShot_Packets_Locally();

            Handle_Device_User_System_Inputs = Set_Interval_Handle_Device_User_System_Inputs();

        }

        public Task Handle_Incoming_NetWorkServer_Input_SnapShot;
        public Task Broadcast_NetWorkServer_SnapShots_Locally;
        public Task Handle_Device_User_System_Inputs;
        /// <summary>
        /// Calls the cooldown tick and then yields for 1 ms on each pass. The try sits outside the
        /// while, so an exception ends this loop for good after logging its message.
        /// </summary>
        private async Task Set_Interval_Handle_Device_User_System_Inputs()
        {
            try
            {
                while (thisGlobalUser != null)
                {

                    //normal ping
                    await Set_Interval_RRT_PING_PONG_FrameRate_TICK();

                    await Task.Delay(1);

                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }


        /// <summary>
        /// Counts the ping cool down against the 60 FPS or 30 FPS tick rate;
        /// each tick below the tick rate sends the queued inputs
        /// </summary>
        public async Task Set_Interval_RRT_PING_PONG_FrameRate_TICK()
        {

            // Any client_FPS value other than SixtyFPS uses the 30 FPS limit. For SixtyFPS the
            // cooldown goes 0, 2 … 14 with a send attempt on each pass, reaches 16, and the next
            // pass only resets it, so 8 of every 9 passes try to send; the 33 limit gives 17 of
            // every 18.
            if (client_FPS == NeverRageGameClient_FPS.SixtyFPS)
            {
                if (udpPingCoolDown < udp60FPSTICK_RATE)
                {
                    await Set_Interval_TICK();

                    udpPingCoolDown += 2;
                }
                else
                {
                    udpPingCoolDown = 0;
                }
            }
            else if (udpPingCoolDown < udp30FPSTICK_RATE)
            {
                await Set_Interval_TICK();

                udpPingCoolDown += 2;
            }
            else
            {
                udpPingCoolDown = 0;
            }

        }

        /// <summary>
        /// Sends a full batch of queued inputs if one is ready
        /// </summary>
        private async Task Set_Interval_TICK()
        {
            try
            {
                // Only the head batch is considered; a head with fewer than four inputs blocks
                // sending even if later batches are full.
                if (DeviceUser_Input_Udp_Send_Queue.Count > 0 && DeviceUser_Input_Udp_Send_Queue.Peek().inputs.Count == 4)
                {
                    DratelinNet_DeviceUser_Inputs Temporary_WhenFull_Full_Queue_DeviceUser_Inputs = DeviceUser_Input_Udp_Send_Queue.Dequeue();

                    // The ack number climbs by 1 per batch while below 11; the batch after 11 gets
                    // 1 again and, if no ping is pending, starts one by stamping currentPingTime.
                    // From 0 this gives 1, 2 … 11, then 1.
                    if (sendQueue_AckSequenceNumber < defaultSendRecieve_AckSize)
                    {
                        sendQueue_AckSequenceNumber += 1;
                    }
                    else
                    {
                        sendQueue_AckSequenceNumber = 1;

                        if (!Pinging)
                        {
                            Pinging = true;
                            currentPingTime = DateTime.Now;
                        }
                    }

                    PkgSize = Temporary_WhenFull_Full_Queue_DeviceUser_Inputs.inputs.Count;
                    SeqNo = 0;

                    // Counting down from the batch size dequeues each packet once; all of them
                    // share AckNo and PkgSz and get SeqNo 0, 1, 2, 3 in dequeue order.
                    for (int i = Temporary_WhenFull_Full_Queue_DeviceUser_Inputs.inputs.Count; i > 0; i--)
                    {
                        DratelinNet_UDP_GlobalUserInput_Packet instantiatedPacket = Temporary_WhenFull_Full_Queue_DeviceUser_Inputs.inputs.Dequeue();

                        // If reading these fields throws, the catch only logs, and the remaining
                        // packets of the already dequeued batch are not sent.
                        instantiatedPacket._id = thisGlobalUser._Entity.IdentityData.ID;
                        instantiatedPacket.event_name = "GlobalUserInput";
                        instantiatedPacket.data_type = "GloabalUserMovement";
                        instantiatedPacket.ZNo = thisGlobalUser._Entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Number;
                        instantiatedPacket.SNo = thisGlobalUser._Entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Section_Number;

                        instantiatedPacket.AckNo = sendQueue_AckSequenceNumber;
                        instantiatedPacket.SeqNo = SeqNo;
                        instantiatedPacket.PkgSz = PkgSize;

                        if (Connected)
                        {
                            Dratelin_Net._Script.udpComponnet.Send(instantiatedPacket);
                        }

                        SeqNo += 1;
                    }
                }

            }
            catch (Exception f)
            {
                Debug.Log(f.Message);
            }

            return;

        }


        /// <summary>
        /// Adds a user input packet to the UDP send queue in batches of 4 packets
        /// </summary>
        /// <param name="packetClass"></param>
        public void Emit_Unreliably_UserInput(DratelinNet_UDP_GlobalUserInput_Packet packetClass)
        {
            //add to UDP INPUT
            if (DeviceUser_Input_Udp_Send_Queue.Count > 0 && DeviceUser_Input_Udp_Send_Queue.Peek().inputs.Count < 4)
            {
                DeviceUser_Input_Udp_Send_Queue.Peek().inputs.Enqueue(packetClass);
                return;
            }
            else if (DeviceUser_Input_Udp_Send_Queue.Count == 0 || DeviceUser_Input_Udp_Send_Queue.Peek().inputs.Count == 4)
            {
                //create a new Queue
                DratelinNet_DeviceUser_Inputs UDP_DeviceUser_Inputs = new DratelinNet_DeviceUser_Inputs();
                // Reached when the queue is empty or the head is full. The new empty batch goes to
                // the tail, and the scan below puts the packet into the first batch in queue order
                // that has room. Example: the head holds 4 and a second batch holds 1, so a third,
                // empty batch is appended and the packet still lands in the second batch.
                UDP_DeviceUser_Inputs.inputs = new Queue<DratelinNet_UDP_GlobalUserInput_Packet>();

                //add to the new Userinput
                DeviceUser_Input_Udp_Send_Queue.Enqueue(UDP_DeviceUser_Inputs);
            }

            //ADD TO UDP_SEND_QUEUE

            bool isMapped = false;

            if (DeviceUser_Input_Udp_Send_Queue.Count > 0)
            {
                //if is not mapped
                foreach (DratelinNet_DeviceUser_Inputs item in DeviceUser_Input_Udp_Send_Queue)
                {
                    // Once the packet is placed, isMapped keeps later batches from also receiving
                    // it.
                    if (!isMapped)
                    {
                        //if there still is space in queue add
                        if (item.inputs.Count < 4)
                        {
                            item.inputs.Enqueue(packetClass);

                            isMapped = true;
                        }
                        else
                        {
                            continue; //full, try the next batch
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handle Incoming Updates from the Server 
        /// 
        /// This Method to Handles Incoming packet order number verification and queue
        /// </summary>
        public async Task Set_Interval_Handle_SnapShot()
        {
            try
            {
                // Checked once: with no user the loop never starts and nothing reads the received
                // events.
                if (thisGlobalUser == null)
                {
                    Debug.LogError("Global User is not referenced-for callbacks after data is handled");
                }
                else
                {
                    while (thisGlobalUser != null)
                    {
                        if (Network_UDP_Packets_Recieved_Events.Count > 0)
                        {
                            //get the Netwrok Packets Recieved
                            DratelinNetEvent_UDP dratelinNetEvent_UDP = Network_UDP_Packets_Recieved_Events.Dequeue();

                            // Events lacking SeqNo, with an empty SeqNo string or lacking SS_Sz
                            // are dequeued and dropped.
                            if (dratelinNetEvent_UDP.data()["SeqNo"] != null && dratelinNetEvent_UDP.data()["SeqNo"].str != string.Empty && dratelinNetEvent_UDP.data()["SS_Sz"] != null)
                            {
                                sqno = dratelinNetEvent_UDP.data()["SeqNo"].f;

                                // A SeqNo of 1 while anything else is expected marks a new
                                // snapshot cycle: the duplicate record is cleared and ordering
                                // restarts at 1.
                                if (inComing_UDP_PacketContainer.expectedSeqNo != 1 && sqno == 1)
                                {
                                    inComing_UDP_PacketContainer.received_Ack.Clear();
                                    inComing_UDP_PacketContainer.expectedSeqNo = 1;

                                    thisGlobalUser.Write("new udp snapshot received");
                                }

                                //if its later than the intended sequence number - the ones before are missing, go on from this one
                                if (sqno > inComing_UDP_PacketContainer.expectedSeqNo)
                                {
                                    // Gaps are skipped rather than waited for. Expecting 3 and
                                    // receiving 5 logs 3 as missing, jumps to 5 and accepts it,
                                    // leaving 6 expected; a later 4 is then below the expected
                                    // number and is dropped without a log.
                                    thisGlobalUser.Write(inComing_UDP_PacketContainer.expectedSeqNo + "==>is Missing_and is being requested");
                                    inComing_UDP_PacketContainer.expectedSeqNo = sqno;
                                }

                                if (sqno == inComing_UDP_PacketContainer.expectedSeqNo)
                                {
                                    //check if we have it already
                                    bool isCached = false;
                                    if (inComing_UDP_PacketContainer.received_Ack.Count > 0)
                                    {
                                        foreach (DratelinNetEvent_UDP item in inComing_UDP_PacketContainer.received_Ack)
                                        {
                                            if (!isCached)
                                            {
                                                if (item.data()["SeqNo"].f == sqno)
                                                {
                                                    isCached = true;

                                                    thisGlobalUser.Write("this sequence is a duplicate");
                                                }
                                            }

                                        }
                                    }

                                    if (isCached)
                                    {
                                        // continue jumps straight to the next pass of the while
                                        // loop and skips the 1 ms delay at its end.
                                        continue;
                                    }


                                    // Accepted events go both to received_Ack, the duplicate
                                    // record, and to PkgReveived_Queue, which the broadcast loop
                                    // drains.
                                    inComing_UDP_PacketContainer.received_Ack.Enqueue(dratelinNetEvent_UDP);
                                    inComing_UDP_PacketContainer.PkgReveived_Queue.Enqueue(dratelinNetEvent_UDP);
                                    inComing_UDP_PacketContainer.expectedSeqNo++;

                                    // After 11 is accepted the expected number becomes 12, so the
                                    // record is cleared and 0 is expected. A following SeqNo 1
                                    // restarts at 1 through the reset above, while any larger
                                    // number counts as a gap and is accepted.
                                    if (inComing_UDP_PacketContainer.expectedSeqNo > defaultSendRecieve_AckSize)
                                    {
                                        inComing_UDP_PacketContainer.received_Ack.Clear();
                                        inComing_UDP_PacketContainer.expectedSeqNo = 0;
                                    }
                                }
                            }
                        }

                        await Task.Delay(1);
                    }
                }
            }
            catch(Exception e)
            {
                // The catch is outside the while, so one exception ends the ordering loop after
                // logging.
                Debug.Log(e.Message);
            }
            
        }

        /// <summary>
        /// Wall-clock milliseconds since currentPingTime, which Set_Interval_TICK stamps when it
        /// starts a ping.
        /// </summary>
        public void CalculateRTT()
        {
            //got the server - sent time - our sent time
            udpRTT = (float)(DateTime.Now - currentPingTime).TotalMilliseconds;
        }

        /// <summary>
        /// Handles Incoming Packets That Arrive Already in Order - this method
        /// Sends the User SnapShots Locally
        /// </summary>
        private async Task Set_Interval_Broadcast_NetWorkServer_SnapShot_Packets_Locally()
        {
            try
            {
                if (thisGlobalUser == null) 
                {
                    Debug.LogError("Global User is NOT referenced-for broadcasting data");
                }
                else
                {
                    //for each packet in the latest snapshot - handle overwritng in game the designated position
                    while (thisGlobalUser != null)
                    {
                        // Drains one ordered event per pass, then waits 1 ms.
                        if (inComing_UDP_PacketContainer.PkgReveived_Queue.Count > 0)
                        {

                            DratelinNetEvent_UDP arg = inComing_UDP_PacketContainer.PkgReveived_Queue.Dequeue();

                            // Only odd positions of SnapShot_Array, counted from 1 up to SS_Sz,
                            // are read as user entries. With SS_Sz 4, i runs 0 to 3 and
                            // realIterationCount 1 to 4, so entries 1 and 3 are applied.
                            for (int i = 0; i < arg.data()["SS_Sz"].f; i++)
                            {
                                int realIterationCount = i + 1;

                                if (realIterationCount % 2 == 1 && arg.data()["SnapShot_Array"][realIterationCount] != null)
                                {
                                    string Public_ID = arg.data()["SnapShot_Array"][realIterationCount]["Public_ID"].str;

                                    thisGlobalUser.Write("recieved" + Public_ID + "data");

                                    // Entries whose ID is not in the world's user dictionary are
                                    // ignored.
                                    if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(Public_ID))
                                    {
                                        float pos_sz = arg.data()["SnapShot_Array"][realIterationCount]["PosH_Sz"].f;

                                        // Each Pos_History entry overwrites the position in turn
                                        // within the same pass, so the last of the PosH_Sz entries
                                        // is the one that remains.
                                        for (int j = 0; j < pos_sz; j++)
                                        {
                                            GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[Public_ID].transform.position = new Vector3(arg.data()["SnapShot_Array"][realIterationCount]["Pos_History"][j][0].f, arg.data()["SnapShot_Array"][realIterationCount]["Pos_History"][j][1].f, arg.data()["SnapShot_Array"][realIterationCount]["Pos_History"][j][2].f);
                                        }

                                        // The entity is positioned first and only then removed if
                                        // its user is not connected.
                                        if (!GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[Public_ID].thisGlobalUser.isConnected)
                                        {
                                            GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.Remove(Public_ID);

                                            thisGlobalUser.Write(string.Format(Public_ID + "Was Removed Since It is Not Connected"));
                                        }

                                    }
                                }
                            }
                        }

                        await Task.Delay(1);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
                // Restarts this loop by starting a fresh call and storing its task; the event that
                // failed was already dequeued and is not retried.
                Broadcast_NetWorkServer_SnapShots_Locally = Set_Interval_Broadcast_NetWorkServer_SnapShot_Packets_Locally();
            }
        }
    }

}
