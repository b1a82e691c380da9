using ObvoRa.DataModel.Containers.Driver;

using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    /// <summary>
    /// Manages retrieving and saving of driver's places
    /// </summary>
    public interface IDriverPlacesStorage
    {
        /// <summary>
        /// Loads every place of a driver by id.
        /// </summary>
        ICollection<DriverPlace> LoadAll(DriverId driverId);

        /// <summary>
        /// Loads every place of a driver by entity.
        /// </summary>
        ICollection<DriverPlace> LoadAll(Driver driver);

        /// <summary>
        /// Loads driver places by driver and time period
        /// </summary>
        /// <param name="driver">A driver, whose places are to be loaded</param>
        /// <param name="startDate">Starting point of loaded places</param>
        /// <param name="endDate">Ending point of loaded places</param>
        ICollection<DriverPlace> Load(Driver driver, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Deletes the listed places.
        /// </summary>
        void DeleteRange(ICollection<DriverPlace> placesToDelete);

        /// <summary>
        /// Reverses deletion for the driver's places in the given period; the counterpart to
        /// DeleteRange.
        /// </summary>
        void UnDeleteRange(Driver driver, DateTime startDate, DateTime endDate);
    }
}
