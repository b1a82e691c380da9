/*
 * Refreshable list of a driver's days, with saving and day-type updates; DaysChanged notifies
 * listeners of changes.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Drivers.Interfaces
{
    public interface IDriverDaysModel
    {
        IList<DriverDay> Days { get; }
        void RefreshModel();

        void SaveDaysChange(IList<DriverDay> days);
        void UpdateModifiedDaysType(IList<DriverDay> days);

        event System.EventHandler DaysChanged;
    }
}
