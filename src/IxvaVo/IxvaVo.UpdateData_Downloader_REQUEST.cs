/*
 * Serializable request message; the loaders overwrite its fields before each emit to the server.
 */
using UnityEngine;

namespace IxvaVo
{
    [System.Serializable]
    public class GameClient_Data_Download_REQUEST
    {
        public string event_name;
        public string entity_ID;
        public string data_type;
        public string request;
    }
}
