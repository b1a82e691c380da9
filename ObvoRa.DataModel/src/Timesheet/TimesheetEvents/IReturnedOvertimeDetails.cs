/*
 * Exposes returned overtime plus a settable flag saying whether a previous part modified it.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public interface IReturnedOvertimeDetails
    {
        ReturnedOvertime ReturnedOvertime { get;  }

        bool IsModifiedByPreviousPart { get; set; }
    }
}
