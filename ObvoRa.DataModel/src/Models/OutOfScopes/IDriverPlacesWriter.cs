using System.Collections.Generic;

using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.OutOfScopes
{
    /// <summary>
    /// Saves modified driver places
    /// </summary>
    public interface IDriverPlacesWriter
    {
        /// <summary>
        /// Saves the whole given list of changed driver places.
        /// </summary>
        void SaveDriverPlaceChanges(IList<DriverPlace> driverPlaces);
    }
}
