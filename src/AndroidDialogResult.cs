/// <summary>
/// Outcomes a dialog can report, implicitly numbered 0 through 5 in declared order.
/// </summary>
public enum AndroidDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
    CLOSED
};
