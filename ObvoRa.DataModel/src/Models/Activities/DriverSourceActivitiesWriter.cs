using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Driver source activities writer. 
    /// Writes driver data changes in driver sources to storage.
    /// </summary>
    public class DriverSourceActivitiesWriter
    {
        private readonly DriverActivitiesWriterModel<DriverActivity> _eventsWriter;

        /// <summary>
        /// This list is a snapshot taken at construction and is shared by every call to
        /// RemoveUserChangesForDates.
        /// </summary>
        private readonly List<DriverActivity> _userModifiedActivities;

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverSourceActivitiesWriter"/> class.
        /// </summary>
        /// <param name="userModifiedStorage">
        /// The user modified activities storage.
        /// </param>
        public DriverSourceActivitiesWriter(
            IUserModifiedEventsStorage<DriverActivity> userModifiedStorage)
        {
            _eventsWriter = new DriverActivitiesWriterModel<DriverActivity>(userModifiedStorage);
            // The list is copied here, so removing entries from it does not change the sequence
            // the storage returned.
            _userModifiedActivities = userModifiedStorage.LoadUserModifiedEvents().ToList();
        }

        /// <summary>
        /// Removes any user changes made to the provided dates.
        /// </summary>
        /// <param name="daysToRemove">
        /// The days to remove.
        /// </param>
        public bool RemoveUserChangesForDates(List<DateTime> daysToRemove)
        {
            List<DriverEventsPeriod> periods = GetPeriodsForDates(daysToRemove);

            // Passes true, like the vehicle-source writer. The base writer calls the overload
            // without this flag.
            return _eventsWriter.RemoveEventsForPeriod(periods, _userModifiedActivities, true);
        }

        private List<DriverEventsPeriod> GetPeriodsForDates(List<DateTime> daysToRemove)
        {
            DaysToPeriodConverter converter = new DaysToPeriodConverter();
            return converter.ConvertDaysToPeriod(daysToRemove);
        }
    }
}
