/// <summary>
/// Activity result codes where RESULT_CANCELED takes 0 implicitly, coming right after RESULT_OK at
/// -1.
/// </summary>
public enum AdroidActivityResultCodes {
	RESULT_OK = -1, // -1 
	RESULT_CANCELED,
	RESULT_FIRST_USER = 1
}
