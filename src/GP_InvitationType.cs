/// <summary>
/// Tells real-time invitations (0) apart from turn-based invitations (1).
/// </summary>
public enum GP_InvitationType
{
	INVITATION_TYPE_REAL_TIME,
	INVITATION_TYPE_TURN_BASED
}
