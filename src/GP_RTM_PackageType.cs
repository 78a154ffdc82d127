/// <summary>
/// Package delivery modes, implicitly RELIABLE at 0 and UNRELIABLE at 1.
/// </summary>
public enum GP_RTM_PackageType
{
	RELIABLE,
	UNRELIABLE
}
