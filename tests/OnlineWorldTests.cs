/*
 * Puts Aria in the world online, with the device user's UDP part redirected to a loopback socket
 * the test owns. Read drains that socket into sent as parsed JSON and records the sender in
 * client. SnapShot flushes the socket, sends a hand-built SnapShot message back to that endpoint,
 * and runs frames so the message is applied. A test must therefore receive at least one datagram
 * before sending snapshots. Other tests check how inputs are batched and how queued positions move
 * a remote user.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using IxvaVo;
using MelvoLor;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    // In the world online, with the device user's UDP part pointed at a socket of the test's own,
    // which reads what the client sends and plays the server's snapshots.
    public class OnlineWorldTests : Online
    {
        /// <summary>
        /// The socket is bound to port 0, so the system picks a free port, which is read back from
        /// LocalEndPoint when the client is redirected.
        /// </summary>
        readonly UdpClient spy = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        readonly List<JsonNode> sent = new List<JsonNode>();
        /// <summary>
        /// This is null until Read first receives a datagram; SnapShot sends to it, so tests wait
        /// for it to be set.
        /// </summary>
        IPEndPoint client;

        public OnlineWorldTests()
        {
            LogInAria();
            RunUntil(() => Dratelin_Net_Udp_Authenticator._Script.isUDP_Auth);
            // The redirect comes only after UDP authentication has succeeded against the real
            // server, and before entering the world, so every world input reaches the spy.
            Dratelin_Net._Script.udpComponnet.Connect("127.0.0.1", ((IPEndPoint)spy.Client.LocalEndPoint).Port);
            PlayIntoWorld();
        }

        public override void Dispose()
        {
            base.Dispose();
            spy.Close();
        }

        /// <summary>
        /// Each datagram is one JSON message, and Receive overwrites client with the sender's
        /// endpoint.
        /// </summary>
        void Read()
        {
            while (spy.Available > 0) sent.Add(JsonNode.Parse(Encoding.UTF8.GetString(spy.Receive(ref client))));
        }

        void SnapShot(int seqNo, string id, Vector3 position, int size = 1)
        {
            Read();
            // PosH_Sz declares the history length while Pos_History always holds one position, so
            // size 2 gives a message whose declared and actual lengths differ.
            var entry = new JsonObject { ["Public_ID"] = id, ["PosH_Sz"] = size, ["Pos_History"] = new JsonArray(new JsonArray(position.x, position.y, position.z)) };
            // SS_Sz 2 counts the two array items: the user ID followed by its entry.
            var data = new JsonObject { ["SeqNo"] = seqNo, ["SS_Sz"] = 2, ["SnapShot_Array"] = new JsonArray(id, entry) };
            byte[] bytes = Encoding.UTF8.GetBytes(new JsonObject { ["event_name"] = "SnapShot", ["data"] = data }.ToJsonString());
            spy.Send(bytes, bytes.Length, client);
            EngineHost.RunFrames(2);
            // Frames a millisecond apart give the datagram time to arrive and be applied before
            // the test asserts.
            for (int i = 0; i < 20; i++) { EngineHost.RunFrame(); System.Threading.Thread.Sleep(1); }
        }

        [Fact]
        public void Inputs_go_over_udp_in_batches_of_four_with_sequence_and_ack_numbers()
        {
            // 48 packets make twelve batches of four.
            RunUntil(() => { Read(); return sent.Count >= 48; }, 30);
            Assert.All(sent, p => Assert.Equal("GlobalUserInput", p["event_name"].GetValue<string>()));
            Assert.All(sent, p => Assert.Equal("u-aria-0001", p["_id"].GetValue<string>()));
            var seqNos = sent.Take(48).Select(p => p["SeqNo"].GetValue<float>());
            Assert.Equal(Enumerable.Repeat(new float[] { 0, 1, 2, 3 }, 12).SelectMany(b => b), seqNos);
            var acks = sent.Take(48).Where((p, i) => i % 4 == 0).Select(p => p["AckNo"].GetValue<float>());
            // The ack number on each batch's first packet counts 1 to 11, then starts again at 1
            // for the twelfth batch.
            Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 1 }, acks);
            // The first input carries the spawn x of 10.
            Assert.Equal(10f, sent[0]["pos"][0].GetValue<float>());
        }

        [Fact]
        public void Inputs_emitted_while_a_full_batch_waits_are_sent_and_at_thirty_fps_too()
        {
            DratelinNet_GameClient_IO_Manager manager = User("u-aria-0001")._Network_Manager;
            // Eight inputs with x from 1 to 8 are emitted at once, twice a batch of four.
            for (int i = 1; i <= 8; i++) manager.Emit_Unreliably_UserInput(new DratelinNet_UDP_GlobalUserInput_Packet { pos = new float[] { i, 0, 0 } });
            // Counting packets with x below 9 separates these eight from the user's own inputs,
            // which start at x 10.
            RunUntil(() => { Read(); return sent.Count(p => p["pos"][0].GetValue<float>() < 9) == 8; }, 5);

            // After switching to thirty FPS, eight more packets must still arrive within five game
            // seconds.
            manager.client_FPS = NeverRageGameClient_FPS.ThirtyFPS;
            sent.Clear();
            RunUntil(() => { Read(); return sent.Count >= 8; }, 5);
        }

        [Fact]
        public void Snapshots_apply_in_order_drop_a_duplicate_report_a_gap_and_remove_a_disconnected_user()
        {
            var brom = new OtherClient(Server.Port, "Brom", "brom@example.com", "shield456");
            RunUntil(() => EngineHost.Find("Brom") != null);
            // Waits until a datagram reveals the client's endpoint, which SnapShot needs.
            RunUntil(() => { Read(); return client != null; });
            Transform bromUser = EngineHost.Find("Brom").transform;

            SnapShot(1, "u-brom-0002", new Vector3(1, 0, 1));
            Near(new Vector3(1, 0, 1), bromUser.position);
            SnapShot(2, "u-brom-0002", new Vector3(2, 0, 2));
            Near(new Vector3(2, 0, 2), bromUser.position);
            // A repeat of sequence 2 with another position is dropped, so the entity stays where
            // it was.
            SnapShot(2, "u-brom-0002", new Vector3(9, 0, 9));
            Near(new Vector3(2, 0, 2), bromUser.position);
            // Skipping 3 still applies 4 and logs exactly one request for the missing 3.
            SnapShot(4, "u-brom-0002", new Vector3(4, 0, 4));
            Near(new Vector3(4, 0, 4), bromUser.position);
            Assert.Equal(1, Log.Count(l => l == "3==>is Missing_and is being requested"));
            // A late one is dropped, a malformed one stops none after it, and 1 starts the next cycle after lost ones.
            SnapShot(3, "u-brom-0002", new Vector3(9, 0, 9));
            Near(new Vector3(4, 0, 4), bromUser.position);
            SnapShot(5, "u-brom-0002", new Vector3(5, 0, 5), 2);
            SnapShot(6, "u-brom-0002", new Vector3(6, 0, 6));
            Near(new Vector3(6, 0, 6), bromUser.position);
            SnapShot(1, "u-brom-0002", new Vector3(1, 0, 1));
            Near(new Vector3(1, 0, 1), bromUser.position);

            brom.Close();
            // Disconnecting deactivates the entity and takes it out of the users dictionary.
            RunUntil(() => !bromUser.gameObject.activeSelf, 5);
            var users = GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary;
            Assert.False(users.ContainsKey("u-brom-0002"));

            brom = new OtherClient(Server.Port, "Brom", "brom@example.com", "shield456");
            // Reconnecting reactivates the same object as a connected user.
            RunUntil(() => users.ContainsKey("u-brom-0002") && bromUser.gameObject.activeSelf && User("u-brom-0002").isConnected, 5);
            brom.Close();
        }

        [Fact]
        public void Queued_positions_become_the_transform_component_target_one_at_a_time_and_the_entity_eases_onto_them()
        {
            var brom = new OtherClient(Server.Port, "Brom", "brom@example.com", "shield456");
            RunUntil(() => EngineHost.Find("Brom") != null);
            Entity entity = User("u-brom-0002")._Entity;
            var mover = entity.GetComponent<DratelinNet_Listener_Transform_Component>();
            // Positions are queued straight into the listener's snapshot history, bypassing the
            // network.
            Queue<Vector3> queue = entity._Network_Listener._Current_Entity_SnapShotData.Pos_History;
            queue.Enqueue(new Vector3(-4, 0, 10));
            queue.Enqueue(new Vector3(-2, 0, 10));

            EngineHost.RunFrame();
            // After one frame, the first queued position becomes the target.
            Near(new Vector3(-4, 0, 10), mover.targetedPosition);
            RunUntil(() => entity.transform.position.z > 8.2f, 1);
            // Brom starts at z 8, so passing 8.2 within a second while staying below 10 shows the
            // entity eases toward the target rather than jumping.
            Assert.True(entity.transform.position.z < 10);
            RunUntil(() => mover.targetedPosition == new Vector3(-2, 0, 10), 2);
            // The second position becomes the target only after the first, and the entity then
            // reaches it exactly.
            RunUntil(() => entity.transform.position == new Vector3(-2, 0, 10), 2);
            Assert.Single(queue);
            brom.Close();
        }
    }
}
