/*
 * The game client's connection to the server: a TCP part for reliable messages and a UDP part for
 * inputs and snapshots, both to the regional local address and default port. Every message is
 * JsonUtility's JSON of a packet, one a line over TCP and one a datagram over UDP. Receiving
 * threads queue what arrives, and Update raises each part's event on the frame thread.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace MelvoLor
{
    [DisallowMultipleComponent]
    public class Dratelin_Net : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance's Awake. Any later instance destroys its own object, so this
        /// keeps pointing at the one that opened the connections.
        /// </summary>
        public static Dratelin_Net _Script;

        public NetworkServerList serverList;

        public DratelinNet_Tcp tcpComponent = new DratelinNet_Tcp();
        public DratelinNet_Udp udpComponnet = new DratelinNet_Udp();

        /// <summary>
        /// Reflects the TCP part alone. It turns false when the TCP reading thread sees the stream
        /// end or fail, or when Close runs.
        /// </summary>
        public bool Connected => tcpComponent.Connected;

        private void Awake()
        {
            if (_Script != null && _Script != this)
            {
                Destroy(gameObject);
                return;
            }
            _Script = this;
            DontDestroyOnLoad(gameObject);

            string address = serverList.REGIONAL_Address_And_Port.localAddress;
            int port = serverList.REGIONAL_Address_And_Port.Default_Port;
            // The TCP connect blocks this frame until the handshake ends. A failure is only logged
            // and leaves Connected false, while the UDP part connects without any exchange with
            // the server.
            tcpComponent.Connect(address, port);
            udpComponnet.Connect(address, port);
        }

        private void Update()
        {
            // Handlers run here, on the frame thread, never on the receiving threads. A message
            // that arrives mid-frame waits for the next Update.
            tcpComponent.Raise_Received_Messages();
            udpComponnet.Raise_Received_Messages();
        }

        public void Emit(object packet)
        {
            // Goes over TCP only; UDP packets go through udpComponnet.Send.
            tcpComponent.Send(packet);
        }

        private void OnApplicationQuit()
        {
            // Closing the sockets ends the blocking reads in both receiving threads, which then
            // exit.
            tcpComponent.Close();
            udpComponnet.Close();
        }
    }

    /// <summary>
    /// Queues what a receiving thread reads and raises it as events on the frame thread
    /// </summary>
    public abstract class DratelinNet_Component<TEvent> where TEvent : DratelinNetEvent_UDP
    {
        public event Action<string, TEvent> OnMelvoLorMessageReceived;

        /// <summary>
        /// Filled by a receiving thread and emptied by the frame thread, hence a concurrent queue.
        /// </summary>
        protected readonly ConcurrentQueue<string> received = new ConcurrentQueue<string>();

        protected abstract TEvent Read(string message);

        public void Raise_Received_Messages()
        {
            // Loops until the queue is empty, so lines queued during the loop also go out this
            // frame. A message that fails to parse, or a handler that throws, is logged and the
            // rest still go out.
            while (received.TryDequeue(out string message))
            {
                try
                {
                    TEvent e = Read(message);
                    OnMelvoLorMessageReceived?.Invoke(e.event_name, e);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
        }
    }

    public class DratelinNet_Tcp : DratelinNet_Component<DratelinNetEvent_TCP>
    {
        TcpClient client;
        StreamWriter writer;

        public bool Connected { get; private set; }

        public void Connect(string address, int port)
        {
            try
            {
                client = new TcpClient();
                client.Connect(address, port);
                // Writes no byte order mark, so the server's first line begins with JSON.
                // AutoFlush sends each line as soon as it is written.
                writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
                Connected = true;
                // A background thread, so it does not keep the process alive. The reader is handed
                // over as the thread's start argument.
                new Thread(Receive) { IsBackground = true }.Start(new StreamReader(client.GetStream(), Encoding.UTF8));
            }
            catch (Exception e)
            {
                Debug.LogError("Dratelin_Net TCP could not connect to " + address + ":" + port + " ==> " + e.Message);
            }
        }

        void Receive(object reader)
        {
            try
            {
                string line;
                // ReadLine gives null when the server closes the connection and throws when Close
                // shuts the socket. Either way the loop ends and Connected turns false.
                while ((line = ((StreamReader)reader).ReadLine()) != null)
                {
                    received.Enqueue(line);
                }
            }
            catch (Exception) { }
            Connected = false;
        }

        public void Send(object packet)
        {
            // Packets sent before connecting or after the connection ends are dropped with an
            // error, not queued.
            if (!Connected)
            {
                Debug.LogError("Dratelin_Net TCP is not connected");
                return;
            }
            writer.WriteLine(JsonUtility.ToJson(packet));
        }

        protected override DratelinNetEvent_TCP Read(string message) => new DratelinNetEvent_TCP(message);

        public void Close()
        {
            Connected = false;
            client?.Close();
        }
    }

    public class DratelinNet_Udp : DratelinNet_Component<DratelinNetEvent_UDP>
    {
        UdpClient client;

        public void Connect(string address, int port)
        {
            // Closing an earlier client makes its thread's Receive throw and end, so calling
            // Connect again leaves a single receiving thread.
            Close();
            // This constructor sets the default remote, so Send needs no endpoint and the socket
            // accepts datagrams only from that address and port.
            client = new UdpClient(address, port);
            new Thread(Receive) { IsBackground = true }.Start(client);
        }

        void Receive(object udp)
        {
            try
            {
                System.Net.IPEndPoint from = null;
                while (true)
                {
                    // One datagram is one message: the whole payload is decoded as UTF-8, with no
                    // splitting into lines.
                    received.Enqueue(Encoding.UTF8.GetString(((UdpClient)udp).Receive(ref from)));
                }
            }
            catch (Exception) { }
        }

        public void Send(object packet)
        {
            byte[] datagram = Encoding.UTF8.GetBytes(JsonUtility.ToJson(packet));
            try
            {
                client.Send(datagram, datagram.Length);
            }
            catch (Exception e)
            {
                Debug.LogError("Dratelin_Net UDP send failed ==> " + e.Message);
            }
        }

        protected override DratelinNetEvent_UDP Read(string message) => new DratelinNetEvent_UDP(message);

        public void Close()
        {
            client?.Close();
        }
    }
}
