using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Model is used to add activity with reason to where driver work connected to selected place. 
    /// </summary>
    public interface IDriverActivityWorkOnPlaceModel
    {
        /// <summary>
        /// Expects activities already in time order and returns the list with work activities added
        /// where the place changes.
        /// </summary>
        List<DriverActivity> AddWorkActivityOnPlaceChange(List<DriverActivity> driverActivitiesOrdered, List<DriverPlace> driverPlaces);
    }
}
