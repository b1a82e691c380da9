using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Writes vehicle activity events to storage.
    /// </summary>
    internal class VehicleActivitiesWriterModel : DriverActivitiesWriterModel<VehicleSourceDriverActivity>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverActivitiesWriterModel{TEventType}"/> class.
        /// </summary>
        /// <param name="userModifiedEventsStorage">The user Modified events data storage.</param>
        public VehicleActivitiesWriterModel(IUserModifiedEventsStorage<VehicleSourceDriverActivity> userModifiedEventsStorage)
            : base(userModifiedEventsStorage)
        {
        }

        /// <summary>
        /// Creates a new activity for the supplied time period.
        /// </summary>
        /// <param name="period">The time period.</param>
        /// <param name="activityType">The activity type of the new period.</param>
        /// <param name="slot">The slot of the new period.</param>
        /// <returns>The new activity for the supplied time period.</returns>
        protected override VehicleSourceDriverActivity CreateNewActivity(DriverEventsPeriod period, DriverActivity.ActivityTypes activityType = DriverActivity.ActivityTypes.NoData, DriverActivity.TachoSlot slot = DriverActivity.TachoSlot.Driver)
        {
            // Each created activity is marked with the Removal source and has no Data type unless
            // a type is passed, so its time range is tagged as a removed user change.
            return new VehicleSourceDriverActivity()
            {
                StartTime = period.StartDate,
                EndTime = period.EndDate,
                Type = activityType,
                Slot = slot,
                Source = DriverActivity.SourceType.Removal,
            };
        }
    }
}
