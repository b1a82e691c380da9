using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Supply generated activites per day taking into account all cards for current driver
    /// </summary>
    public interface IDriverDayAgregateModel
    {
        Driver Driver { get; }
        /// <summary>
        /// Activities are merged from all of the driver's cards, one entry per day in the range.
        /// </summary>
        List<DriverDayActivity> GetDayActivities(DateTime startDate, DateTime endDate);
    }
}
