/*
 * Kinds of overhours the timesheet distinguishes, including one duty kind.
 */
namespace ObvoRa.DataModel.Timesheet
{
    public enum OverhoursType
    {
        Overhours100,
        Overhours50,
        Duty100
    }
}
