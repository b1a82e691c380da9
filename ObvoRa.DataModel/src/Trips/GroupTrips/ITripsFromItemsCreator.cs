/*
 * Builds trips for a driver from trip items, a default start date and optional initial
 * accommodations, and exposes a settable Errors list.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Trips;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Trips.GroupTrips
{
    public interface ITripsFromItemsCreator
    {
        List<string> Errors { get; set; }
        List<Trip> Create(Driver driver, List<TripItem> items, DateTime defaultStartDate, List<TripAccommodation> initialAccommodations = null);
    }
}
