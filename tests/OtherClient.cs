/*
 * Drives a second connection to a server on localhost for tests. The constructor runs a fixed
 * handshake: each step sends one packet, then blocks until the TCP handler records the matching
 * reply event. Only the latest event name is kept, so each step must see its exact reply. If that
 * reply does not arrive within five seconds, the step throws.
 */
using System;
using System.Diagnostics;
using System.Threading;
using IxvaVo;
using MelvoLor;

namespace GameClient.Tests
{
    // A second user on the server, speaking through the project's own TCP and UDP parts: logs in,
    // authenticates its UDP part, spawns, sends input batches and disconnects.
    public sealed class OtherClient
    {
        readonly DratelinNet_Tcp tcp = new DratelinNet_Tcp();
        readonly DratelinNet_Udp udp = new DratelinNet_Udp();
        string lastEvent = "", id;
        float ackNo;

        [Serializable]
        class LoginPacket { public string event_name = "Login"; public string name, email, password; }

        public OtherClient(int port, string name, string email, string password)
        {
            // The id from the login reply is needed by the UDP authentication request and by every
            // input packet sent later.
            tcp.OnMelvoLorMessageReceived += (e, data) => { lastEvent = e; if (e == "Login_Success") id = data.data()["_id"].str; };
            tcp.Connect("127.0.0.1", port);
            udp.Connect("127.0.0.1", port);
            tcp.Send(new LoginPacket { name = name, email = email, password = password });
            Await("Login_Success");
            udp.Send(new DratelinNet_Udp_Authentication_RequestTemplate { event_name = "Auth_Client_UDP", _id = id });
            Await("UDP_Authentication_Success");
            tcp.Send(new GameClient_Data_Download_REQUEST { event_name = "Spawn_Server_User" });
            Await("tcpSnapShot");
        }

        void Await(string eventName)
        {
            var clock = Stopwatch.StartNew();
            // Polls every millisecond and pumps the TCP part's received messages, so the handler
            // above only updates lastEvent from inside this loop.
            while (lastEvent != eventName)
            {
                if (clock.Elapsed.TotalSeconds > 5) throw new TimeoutException(eventName);
                Thread.Sleep(1);
                tcp.Raise_Received_Messages();
            }
        }

        // One batch of four inputs, the positions in order.
        public void Move(params UnityEngine.Vector3[] positions)
        {
            // ackNo runs 1 to 11 and wraps: starting from 0 it gives 1, and 11 % 11 + 1 brings it
            // back to 1.
            ackNo = ackNo % 11 + 1;
            // Exactly four packets go out, with SeqNo 0 to 3 and PkgSz 4. positions must hold at
            // least four entries, and any beyond the fourth are ignored.
            for (int i = 0; i < 4; i++)
            {
                var input = new DratelinNet_UDP_GlobalUserInput_Packet { event_name = "GlobalUserInput", _id = id, AckNo = ackNo, SeqNo = i, PkgSz = 4 };
                input.pos = new[] { positions[i].x, positions[i].y, positions[i].z };
                udp.Send(input);
            }
        }

        public void Close()
        {
            tcp.Close();
            udp.Close();
        }
    }
}
