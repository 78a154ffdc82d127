/// <summary>
/// Post outcomes, with RESULT_OK at 0 followed by four failure reasons.
/// </summary>
public enum InstagramPostResult
{
    RESULT_OK,
    NO_APPLICATION_INSTALLED,
    USER_CANCELLED,
    SYSTEM_VERSION_ERROR,
    INTERNAL_EXCEPTION
}
