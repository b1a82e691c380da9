/*
 * Answers whether trips can be generated for a given month.
 */
using System;

namespace ObvoRa.DataModel.Trips.GroupTrips
{
    public interface IGroupTripsValidator
    {
        bool CanGenerateTrips(DateTime month);
    }
}
