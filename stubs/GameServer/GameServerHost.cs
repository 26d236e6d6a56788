// Stand-in for the game's server, not the real one: answers the client's messages from its own data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>
    /// Listens on 127.0.0.1, TCP and UDP on one port. Every message is one JSON object: one per
    /// line over TCP, one per datagram over UDP. All state is guarded by one lock.
    /// </summary>
    public class GameServerHost
    {
        readonly JsonObject data;
        readonly int requestedPort;
        readonly object gate = new object();
        readonly List<Session> sessions = new List<Session>();
        TcpListener tcp;
        UdpClient udp;

        public int Port { get; private set; }

        public GameServerHost(string dataFile, int port)
        {
            data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
            requestedPort = port;
        }

        public void Start()
        {
            tcp = new TcpListener(IPAddress.Loopback, requestedPort);
            tcp.Start();
            Port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, Port));
            Task.Factory.StartNew(AcceptLoop, TaskCreationOptions.LongRunning);
            Task.Factory.StartNew(UdpLoop, TaskCreationOptions.LongRunning);
            Console.WriteLine($"listening on 127.0.0.1:{Port} (tcp and udp)");
        }

        public void Stop()
        {
            tcp.Stop();
            udp.Close();
            lock (gate)
            {
                foreach (Session s in sessions.ToList())
                {
                    s.Client.Close();
                }
            }
            Console.WriteLine("stopped");
        }

        /// <summary>
        /// One TCP connection and, once logged in, its user's state.
        /// </summary>
        class Session
        {
            public TcpClient Client;
            public StreamWriter Writer;
            public JsonObject Account;
            public IPEndPoint Udp;
            public bool Spawned;
            public JsonObject Location;
            public int SnapNo;
            // Positions of other users not yet sent in a snapshot; Gone marks a disconnected user's last one.
            public List<(string Id, JsonNode Pos, bool Gone)> Pending = new List<(string Id, JsonNode Pos, bool Gone)>();

            public string Id => (string)Account?["_id"];
            public string Name => (string)Account?["name"];
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = tcp.AcceptTcpClient();
                    Session s = new Session { Client = client, Writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" } };
                    lock (gate)
                    {
                        sessions.Add(s);
                    }
                    Console.WriteLine("tcp connection from " + client.Client.RemoteEndPoint);
                    Task.Factory.StartNew(() => ReadLoop(s), TaskCreationOptions.LongRunning);
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void ReadLoop(Session s)
        {
            try
            {
                StreamReader reader = new StreamReader(s.Client.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim() == "") { continue; }
                    JsonObject msg = JsonNode.Parse(line).AsObject();
                    lock (gate)
                    {
                        OnTcp(s, msg);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (gate)
                {
                    OnClosed(s);
                }
            }
        }

        void UdpLoop()
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] bytes = udp.Receive(ref from);
                    JsonObject msg = JsonNode.Parse(Encoding.UTF8.GetString(bytes)).AsObject();
                    lock (gate)
                    {
                        OnUdp(from, msg);
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        static string Message(string eventName, string dataType, string callbackMsg, JsonNode body)
        {
            return new JsonObject { ["event_name"] = eventName, ["data_type"] = dataType, ["callbackMsg"] = callbackMsg, ["data"] = body ?? new JsonObject() }.ToJsonString();
        }

        static void Send(Session s, string eventName, string dataType, string callbackMsg, JsonNode body)
        {
            try
            {
                s.Writer.WriteLine(Message(eventName, dataType, callbackMsg, body));
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        IEnumerable<Session> SpawnedOthers(Session s) => sessions.Where(o => o.Spawned && o != s);

        void OnTcp(Session s, JsonObject msg)
        {
            string eventName = (string)msg["event_name"];
            switch (eventName)
            {
                case "Login": Login(s, msg); break;
                case "GameClient_GameBook_Message": GameBook(s, msg); break;
                case "GetGlobalUserDocument": Document(s, (string)msg["data_type"]); break;
                case "Spawn_Server_User": Spawn(s); break;
                default: Console.WriteLine("tcp event ignored: " + eventName); break;
            }
        }

        void OnUdp(IPEndPoint from, JsonObject msg)
        {
            string eventName = (string)msg["event_name"];
            if (eventName == "Auth_Client_UDP")
            {
                // An error could only go over the TCP connection of that id, and without a login there is none.
                Session s = sessions.FirstOrDefault(o => o.Account != null && o.Id == (string)msg["_id"]);
                if (s == null)
                {
                    Console.WriteLine($"udp auth refused for {msg["_id"]}: not logged in");
                    return;
                }
                s.Udp = from;
                Console.WriteLine($"udp auth ok: {s.Name} at {from}");
                Send(s, "UDP_Authentication_Success", "", "", null);
            }
            else if (eventName == "GlobalUserInput")
            {
                Session s = sessions.FirstOrDefault(o => from.Equals(o.Udp));
                if (s == null)
                {
                    Console.WriteLine($"udp input ignored from unauthenticated {from}");
                    return;
                }
                Input(s, msg);
            }
            else
            {
                Console.WriteLine("udp event ignored: " + eventName);
            }
        }

        void Login(Session s, JsonObject msg)
        {
            JsonObject account = data["accounts"].AsArray().Select(a => a.AsObject())
                .FirstOrDefault(a => (string)a["name"] == (string)msg["name"] && (string)a["email"] == (string)msg["email"]);
            if (account == null || (string)account["password"] != (string)msg["password"])
            {
                string why = account == null ? "Unknown user" : "Wrong password";
                Console.WriteLine($"login refused for {msg["name"]}: {why}");
                Send(s, "Login_Error", "", why, null);
                return;
            }
            s.Account = account;
            JsonNode body = account["documents"]["Body_Location"]["USER_CHARACTER_GAMEWORLD_LOCATION_BODY_LOCATION"];
            s.Location = new JsonObject { ["POSITION"] = body["POSITION"].DeepClone(), ["ROTATION"] = body["ROTATION"].DeepClone() };
            Console.WriteLine($"login ok: {s.Name} ({s.Id})");
            Send(s, "Login_Success", "", "", new JsonObject { ["_id"] = s.Id, ["NAME"] = s.Name, ["EMAIL"] = (string)account["email"] });
        }

        void GameBook(Session s, JsonObject msg)
        {
            JsonObject book = data["book"].AsObject();
            string request = (string)msg["request"];
            if (request == "compareGameVersion")
            {
                string updateType = (string)msg["game_version"] == (string)book["version"] ? "patch" : "major";
                Console.WriteLine($"game version {msg["game_version"]} against {book["version"]}: {updateType}");
                JsonArray ids = new JsonArray(book["npcs"].AsObject().Select(p => (JsonNode)p.Key).ToArray());
                Send(s, "GameClient_GameBook_Callback", "", "", new JsonObject
                {
                    ["meta_data"] = new JsonObject { ["updateType"] = updateType, ["version"] = book["version"].DeepClone() },
                    ["update"] = new JsonObject { ["NPC_IDs"] = ids }
                });
            }
            else if (request == "GetNpcDocument")
            {
                string npc = (string)msg["entity_ID"];
                JsonNode quest = book["npcs"][npc];
                Console.WriteLine($"npc document {npc}: {(quest == null ? "unknown" : "sent")}");
                if (quest == null)
                {
                    Send(s, "GameClient_GameBook_Error", "", "Unknown NPC " + npc, null);
                }
                else
                {
                    Send(s, "NPC_Data_Callback", "", "", quest.DeepClone());
                }
            }
            else
            {
                Console.WriteLine("game book request ignored: " + request);
            }
        }

        void Document(Session s, string dataType)
        {
            JsonNode section = s.Account?["documents"][dataType];
            string why = s.Account == null ? "Not logged in" : section == null ? "No such document" : "";
            Console.WriteLine($"user document {dataType} for {s.Name ?? "nobody"}: {(why == "" ? "sent" : why)}");
            Send(s, "GetGlobalUserDocument", dataType, why, section?.DeepClone());
        }

        static JsonObject SpawnData(Session s)
        {
            return new JsonObject { ["Entity_USER_ACCOUNT_NAME"] = s.Name, ["Entity_id"] = s.Id, ["Entity_BODY_LOCATION"] = s.Location.DeepClone() };
        }

        void Spawn(Session s)
        {
            if (s.Account == null)
            {
                Console.WriteLine("spawn refused: not logged in");
                return;
            }
            s.Spawned = true;
            Console.WriteLine($"spawn: {s.Name}");
            Send(s, "ServerUserSpawned", "", "", null);
            foreach (Session other in SpawnedOthers(s))
            {
                Send(other, "Spawn_User", "", "", SpawnData(s));
                Send(s, "Spawn_User", "", "", SpawnData(other));
            }
            Send(s, "tcpSnapShot", "", "", new JsonObject { ["_questID"] = s.Account["quest"].DeepClone() });
        }

        static JsonObject Xyz(JsonArray a)
        {
            return new JsonObject { ["x"] = a[0].DeepClone(), ["y"] = a[1].DeepClone(), ["z"] = a[2].DeepClone() };
        }

        void Input(Session s, JsonObject msg)
        {
            JsonArray pos = msg["pos"].AsArray();
            s.Location = new JsonObject { ["POSITION"] = Xyz(pos), ["ROTATION"] = Xyz(msg["rot"].AsArray()) };
            if (s.Spawned)
            {
                foreach (Session other in SpawnedOthers(s))
                {
                    other.Pending.Add((s.Id, pos.DeepClone(), false));
                }
            }
            if (msg["SeqNo"].GetValue<double>() + 1 == msg["PkgSz"].GetValue<double>())
            {
                Snapshot(s);
            }
        }

        static void AddEntry(JsonArray array, string id, IEnumerable<JsonNode> positions)
        {
            JsonArray history = new JsonArray(positions.ToArray());
            array.Add(id);
            array.Add(new JsonObject { ["Public_ID"] = id, ["PosH_Sz"] = history.Count, ["Pos_History"] = history });
        }

        /// <summary>
        /// Sends the user the positions gathered for it since its last snapshot: an id, then its
        /// object, so the objects stand at odd indices.
        /// </summary>
        void Snapshot(Session s)
        {
            JsonArray array = new JsonArray();
            foreach (IGrouping<string, (string Id, JsonNode Pos, bool Gone)> moved in s.Pending.Where(p => !p.Gone).GroupBy(p => p.Id))
            {
                AddEntry(array, moved.Key, moved.Select(p => p.Pos));
            }
            foreach ((string Id, JsonNode Pos, bool Gone) gone in s.Pending.Where(p => p.Gone))
            {
                AddEntry(array, gone.Id, new[] { gone.Pos });
            }
            s.Pending.Clear();
            s.SnapNo = s.SnapNo % 11 + 1;
            JsonObject body = new JsonObject { ["SeqNo"] = s.SnapNo, ["SS_Sz"] = array.Count, ["SnapShot_Array"] = array };
            byte[] bytes = Encoding.UTF8.GetBytes(Message("SnapShot", "", "", body));
            udp.Send(bytes, bytes.Length, s.Udp);
            Console.WriteLine($"snapshot {s.SnapNo} to {s.Name}: {array.Count / 2} entries");
        }

        void OnClosed(Session s)
        {
            sessions.Remove(s);
            s.Client.Close();
            Console.WriteLine($"disconnect: {s.Name ?? "connection without login"}");
            if (s.Account == null || !s.Spawned)
            {
                return;
            }
            JsonNode position = s.Location["POSITION"];
            foreach (Session other in SpawnedOthers(s))
            {
                Send(other, "Disconnect_GlobalUser", "", "", new JsonObject { ["Entity_id"] = s.Id });
                other.Pending.Add((s.Id, new JsonArray(position["x"].DeepClone(), position["y"].DeepClone(), position["z"].DeepClone()), true));
            }
        }
    }
}
