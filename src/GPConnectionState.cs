/// <summary>
/// Google play service connection state.
/// </summary>
public enum GPConnectionState 
{
	/// <summary>
	/// STATE_UNCONFIGURED is 0, so an unset field reads as unconfigured.
	/// </summary>
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}
