/*
 * What the server sends: one JSON object a message, read into an event with its name, kind,
 * callback message and data. data() reads the "data" object through DratelinNet_Data, which
 * gives null for a key or index that is not there.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using MelvoLor.Utility;

namespace MelvoLor
{
    public class DratelinNetEvent_UDP
    {
        public string event_name;
        public string RawData;
        protected readonly JsonNode message;

        public DratelinNetEvent_UDP(string rawData)
        {
            RawData = rawData;
            message = JsonNode.Parse(rawData);
            event_name = new DratelinNet_Data(message["event_name"]).str;
        }

        public DratelinNet_Data data() => new DratelinNet_Data(message["data"] ?? new JsonObject());
    }

    /// <summary>
    /// A TCP message also says which kind of data it holds and may carry a callback message
    /// </summary>
    public class DratelinNetEvent_TCP : DratelinNetEvent_UDP
    {
        public string data_type;
        public string callbackMsg;

        public DratelinNetEvent_TCP(string rawData) : base(rawData)
        {
            data_type = new DratelinNet_Data(message["data_type"]).str;
            callbackMsg = new DratelinNet_Data(message["callbackMsg"]).str;
        }
    }

    public class DratelinNet_Data
    {
        readonly JsonNode node;

        public DratelinNet_Data(JsonNode node) { this.node = node; }

        static DratelinNet_Data Of(JsonNode child) => child == null ? null : new DratelinNet_Data(child);

        public DratelinNet_Data this[string key] => node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode child) ? Of(child) : null;

        public DratelinNet_Data this[int index] => node is JsonArray a && index >= 0 && index < a.Count ? Of(a[index]) : null;

        public int Count => node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0;

        /// <summary>
        /// A string as it is; anything else as its JSON text without quotes
        /// </summary>
        public string str => node == null ? string.Empty : node is JsonValue v && v.TryGetValue(out string s) ? s : node.ToJsonString().RemoveQuotes();

        public float f => float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0f;

        public override string ToString() => str;
    }

    [System.Serializable]
    public class DratelinNet_Udp_Authentication_RequestTemplate
    {
        public string event_name;
        public string _id;
    }
}
