// One frame of the device user's input and pose, sent to the server over UDP in batches of four.
[System.Serializable]
public class DratelinNet_UDP_GlobalUserInput_Packet
{
    public string event_name;
    public string data_type;
    public string _id;
    public float ZNo;
    public float SNo;
    public float AckNo;
    public float SeqNo;
    public float PkgSz;
    public float[] pos = new float[3];
    public float[] rot = new float[3];
    public float[] KB_HV = new float[2];
    public float[] Mouse = new float[2];
    public float[] abilities = new float[4];
}
