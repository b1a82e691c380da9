using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Supply generated activites per day taking into account all cards for current vehicle
    /// </summary>
    public interface IVehicleDayAgregateModel {
        Vehicle Vehicle { get; }
        /// <summary>
        /// Activities are merged from all of the vehicle's cards, one entry per day in the range.
        /// </summary>
        List<VehicleDayActivity> GetDayActivities(DateTime startDate, DateTime endDate);
    }
}
