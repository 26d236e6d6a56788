/// <summary>
/// Text-only record for one cosmetic item: name, ID, type, colour, time acquired and age.
/// </summary>
public struct Cosmetic_Equipment_Constructor_Class
{
    public string NAME;
    public string ID;
    public string TYPE;
    public string COLOR;

    public string TIME_ACQUIRED;
    public string AGE;

}
