/*
 * Internal storage that loads and adds or updates one timesheet configuration.
 */
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    internal interface ITimesheetConfigurationStorage
    {
        TimesheetConfiguration Load();

        void AddOrUpdate(TimesheetConfiguration configuration);
    }
}
