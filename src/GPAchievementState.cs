/// <summary>
/// 成就状态
/// </summary>
public enum GPAchievementState
{
    /// <summary>
    /// Implicit values: STATE_UNLOCKED is 0 and the default, STATE_HIDDEN is 2.
    /// </summary>
    STATE_UNLOCKED, // 解锁，可以获得
    STATE_REVEALED, // 显示，可以查看
    STATE_HIDDEN, // 隐藏
}
