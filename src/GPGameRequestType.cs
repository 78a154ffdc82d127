/// <summary>
/// Type of the Request that will be sent to other players
/// TYPE_GIFT will allow to send Non-Actionable requests as Gift
/// TYPE_WISH will allow to send Non-Actionable requests as Wish
/// </summary>
public enum GPGameRequestType
{
	/// <summary>
	/// Values start at 1, so the default 0 matches neither type.
	/// </summary>
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
