using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Vehicle source activities writer class.
    /// Writes driver data changes in vehicle sources to storage.
    /// </summary>
    public class VehicleSourceActivitiesWriter
    {
        /// <summary>
        /// Both the writer and the cached list are created in the constructor and never replaced.
        /// </summary>
        private readonly VehicleActivitiesWriterModel _eventsWriter;
        private readonly List<VehicleSourceDriverActivity> _userModifiedActivities;

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleSourceActivitiesWriter"/> class.
        /// </summary>
        /// <param name="userModifiedStorage">The user modified activities storage.</param>
        public VehicleSourceActivitiesWriter(
            IUserModifiedEventsStorage<VehicleSourceDriverActivity> userModifiedStorage)
        {
            _eventsWriter = new VehicleActivitiesWriterModel(userModifiedStorage);
            // The user-modified activities are loaded once, at construction. Later calls work on
            // this snapshot, so storage changes made after construction are not seen here.
            _userModifiedActivities = userModifiedStorage.LoadUserModifiedEvents().ToList();
        }

        /// <summary>
        /// Removes any user changes made to the provided dates.
        /// </summary>
        /// <param name="daysToRemove">The days to remove.</param>
        /// <returns>If any user changes have been removed.</returns>
        public bool RemoveUserChangesForDates(List<DateTime> daysToRemove)
        {
            List<DriverEventsPeriod> periods = GetPeriodsForDates(daysToRemove);

            // The third argument is true here, as in the driver-source writer. The generic base
            // writer leaves it out.
            return _eventsWriter.RemoveEventsForPeriod(periods, _userModifiedActivities, true);
        }

        /// <summary>
        /// Turns the chosen days into periods. Whether adjacent days are merged is up to the
        /// converter.
        /// </summary>
        private List<DriverEventsPeriod> GetPeriodsForDates(List<DateTime> daysToRemove)
        {
            DaysToPeriodConverter converter = new DaysToPeriodConverter();
            return converter.ConvertDaysToPeriod(daysToRemove);
        }
    }
}
