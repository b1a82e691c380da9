using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Driver source writer.
    /// Writes driver data or out of scope changes in driver sources to storage.
    /// </summary>
    public class DriverSourceBaseWriter<TEventType>
        where TEventType : BaseEvent, IContentComparable<TEventType>
    {
        /// <summary>
        /// This writer uses DriverEventsWriterModel, not DriverActivitiesWriterModel, so it can
        /// handle any BaseEvent that can compare its content, such as places and out-of-scope
        /// records.
        /// </summary>
        private readonly DriverEventsWriterModel<TEventType> _eventsWriter;

        private readonly List<TEventType> _userModifiedActivities;

        /// <summary>
        /// Initializes a new instance of the <see cref="DriverSourceBaseWriter&lt;TEventType&gt;"/> class.
        /// </summary>
        /// <param name="userModifiedStorage">
        /// The user modified activities storage.
        /// </param>
        public DriverSourceBaseWriter(
            IUserModifiedEventsStorage<TEventType> userModifiedStorage)
        {
            _eventsWriter = new DriverEventsWriterModel<TEventType>(userModifiedStorage);
            // Loaded once. Every removal made by this instance works on the same list.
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

            // Unlike the activity writers, this call passes no third argument.
            return _eventsWriter.RemoveEventsForPeriod(periods, _userModifiedActivities);
        }

        private List<DriverEventsPeriod> GetPeriodsForDates(List<DateTime> daysToRemove)
        {
            DaysToPeriodConverter converter = new DaysToPeriodConverter();
            return converter.ConvertDaysToPeriod(daysToRemove);
        }
    }

    /// <summary>
    /// The non-generic form fixes the event type to DriverCardActivity.
    /// </summary>
    public class DriverSourceBaseWriter : DriverSourceBaseWriter<DriverCardActivity>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverSourceBaseWriter&lt;TEventType&gt;"/> class.
        /// </summary>
        /// <param name="userModifiedStorage">
        /// The user modified activities storage.
        /// </param>
        public DriverSourceBaseWriter(IUserModifiedEventsStorage<DriverCardActivity> userModifiedStorage)
            : base(userModifiedStorage)
        {
        }
    }
}
