/// <summary>
/// The store SDK the build is made for.
/// </summary>
public enum SType
{
    OneStore,
    GOOGLE
}
