/// <summary>
/// Quest states start at 1, so STATE_FAILED ends up as 6.
/// </summary>
public enum GP_QuestState
{
    STATE_UPCOMING = 1, 
    STATE_OPEN, 
    STATE_ACCEPTED,
    STATE_COMPLETED,
    STATE_EXPIRED, 
    STATE_FAILED 
}
