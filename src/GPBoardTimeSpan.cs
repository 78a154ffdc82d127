/// <summary>
/// Time span: add the corresponding suffix _COLLECTION
/// to access the score collection. 
/// </summary>
public enum GPBoardTimeSpan {
    /// <summary>
    /// Implicit 0 to 2 in this order; TODAY is the default.
    /// </summary>
    TODAY,
    WEEK,
    ALL_TIME
}
