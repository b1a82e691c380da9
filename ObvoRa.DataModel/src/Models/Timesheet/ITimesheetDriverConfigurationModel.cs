/*
 * Exposes a timesheet configuration without a setter, plus RefreshModel, the only method in this
 * interface.
 */
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Models.Timesheet
{
    public interface ITimesheetDriverConfigurationModel
    {
        TimesheetConfiguration Configuration { get; }

        void RefreshModel();
    }
}
