/*
 * Generates trip items for a driver and month, told whether that month is last in its period.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Trips;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Trips.GroupTrips
{
    public interface ITripGenerator
    {
        List<TripItem> Run(DateTime month, Driver driver, bool isLastInPeriod);
    }
}
