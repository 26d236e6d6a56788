/// <summary>
/// Navigation button kinds; NotDefined is first, so a default value is 0.
/// </summary>
public enum ButtonTypes
{
    NotDefined,
    Previous,
    Next
}
