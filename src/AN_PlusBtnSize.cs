/// <summary>
/// Plus button size.
/// </summary>
public enum AN_PlusBtnSize
{
	/// <summary>
	/// Implicit values 0 to 3 in this order; SIZE_SMALL is the default.
	/// </summary>
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}
