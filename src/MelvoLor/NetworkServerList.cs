/*
 * Serializable inspector data holding candidate socket.io websocket URLs for four servers and
 * plain IP addresses per region, with a default port. Nothing here opens a connection; other
 * components read these strings, and the useServer flags only select between them if such code
 * checks them.
 */
using UnityEngine;
using MelvoLor.Utility;

namespace MelvoLor
{
    [System.Serializable]
    public class NetworkServerList
    {
        /// <summary>
        /// Read-only flags in the inspector; nothing in this code sets or reads them.
        /// </summary>
        [ReadOnly_Utility] public bool useServer1;
        [ReadOnly_Utility] public bool useServer2;
        [ReadOnly_Utility] public bool useServer3;
        [ReadOnly_Utility] public bool useServer4;

        public Regions REGIONAL_Address_And_Port;
        public server1 Server_1;
        public server2 Server_2;
        public server3 Server_3;
        public server4 Server_4;
    }

    /// <summary>
    /// Each server class pairs a loopback URL for local testing with a remote URL; both use the
    /// socket.io websocket transport query.
    /// </summary>
    [System.Serializable]
    public class server1
    {
        [ReadOnly_Utility]
        public string LocalPort = "ws://127.0.0.1:35514/socket.io/?EIO=4&transport=websocket";

        [ReadOnly_Utility]
        public string ServerPort = "ws://game-server.example:35714/socket.io/?EIO=4&transport=websocket"; 
    }

    /// <summary>
    /// Servers 2 to 4 have no port number written after the host colon.
    /// </summary>
    [System.Serializable]
    public class server2
    {
        [ReadOnly_Utility]
        public string LocalPort = "ws://127.0.0.1:/socket.io/?EIO=4&transport=websocket";
        [ReadOnly_Utility]
        public string ServerPort = "ws://game-server.example:/socket.io/?EIO=4&transport=websocket";
    }


    [System.Serializable]
    public class server3
    {
        [ReadOnly_Utility]
        public string LocalPort = "ws://127.0.0.1:/socket.io/?EIO=4&transport=websocket";
        [ReadOnly_Utility]
        public string ServerPort = "ws://game-server.example:/socket.io/?EIO=4&transport=websocket";
    }


    [System.Serializable]
    public class server4
    {
        [ReadOnly_Utility]
        public string LocalPort = "ws://127.0.0.1:/socket.io/?EIO=4&transport=websocket";
        [ReadOnly_Utility]
        public string ServerPort = "ws://game-server.example:/socket.io/?EIO=4&transport=websocket";
    }


    /// <summary>
    /// Regions left unset hold null strings, so any reader must check them before building an
    /// address.
    /// </summary>
    [System.Serializable]
    public class Regions
    {
        /// <summary>
        /// One port shared by all regional addresses listed below.
        /// </summary>
        public int Default_Port = 34044;

        public string localAddress = "127.0.0.1";
        public string SanFrancisco;
        public string NewYork = "203.0.113.10";
        public string Singapore;
        public string Amsterdam = "203.0.113.20";
        public string London;
        public string Frankfurt;
        public string Toronto;
        public string Bangalore;
 
    }
}
