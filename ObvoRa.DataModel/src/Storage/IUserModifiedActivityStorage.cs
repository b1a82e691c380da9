/*
 * Specializes the generic user-modified events storage for driver activities and adds a load
 * limited to given drivers and a date range. Containers.DriverActivity.DriverActivity is the
 * DriverActivity type inside the namespace of the same name.
 */
using System;
using System.Collections.Generic;

using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Manages retrieving and saving of user modified driver's activities
    /// </summary>
    public interface IUserModifiedActivityStorage : IUserModifiedEventsStorage<Containers.DriverActivity.DriverActivity>
    {
        /// <summary>
        /// Sits beside the inherited parameterless LoadUserModifiedEvents and returns the same
        /// collection type.
        /// </summary>
        ICollection<Containers.DriverActivity.DriverActivity> LoadUserModifiedEvents(
            List<Driver> drivers,
            DateTime startDate,
            DateTime endDate);
    }
}
