//where an entity stands in the game world
[System.Serializable]
public struct ENTITY_LOCATION
{
    public float Zone_Number;
    public float Zone_Section_Number;
    public Vector3Template position;
    public Vector3Template rotation;
}
