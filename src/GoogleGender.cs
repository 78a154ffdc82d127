/// <summary>
/// Gender values; Unknown is 0, which makes it the default value.
/// </summary>
public enum GoogleGender
{
    Unknown,
    Male,
    Female
};
