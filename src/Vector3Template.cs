// A position or rotation as the server documents write it.
[System.Serializable]
public struct Vector3Template
{
    public float x;
    public float y;
    public float z;
}
