/*
 * Marks an object that exposes read-only overtime details.
 */
namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public interface IOvertimeDetails
    {
        OvertimeDetails OvertimeDetails { get;  }
    }
}
