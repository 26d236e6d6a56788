/// <summary>
/// Serializable record for one eye: identifying strings plus a float aim accuracy.
/// </summary>
[System.Serializable]
public struct EYE_BODY_PART
    {

    public string NAME;
    public string ID;
    public string TYPE;
    public float AIM_ACCURACY;

}
