/// <summary>
/// Kinds of hit an object can receive, read from a hit's type field.
/// </summary>
public enum HitType
{
    Hit_Lightning, Hit_Impact, Hit_Water, Hit_Panic
}
