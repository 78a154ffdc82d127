/// <summary>
/// Players collections, Global ones and the ones from Social platforms.
/// </summary>
public enum GPCollectionType            
{
    /// <summary>
    /// GLOBAL is 0 and so the default; FRIENDS is 1.
    /// </summary>
    GLOBAL,                             
    FRIENDS,                            
}
