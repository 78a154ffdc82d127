public enum GPAchievementType
{
    /// <summary>
    /// TYPE_STANDARD is 0 and the default; TYPE_INCREMENTAL is 1.
    /// </summary>
    TYPE_STANDARD, //标准成就
    TYPE_INCREMENTAL, //叠加成就
}
