/*
 * Loads, adds and deletes trips; with no access modifier the interface is internal. LoadAll takes
 * driver ids and a period, and uses TripFilter.Started unless given another filter.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Trips;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    interface ITripStorage
    {
        ICollection<Trip> LoadAll(ICollection<DriverId> driversId, DateTime dateFrom, DateTime dateTo, TripFilter tripFilter = TripFilter.Started);

        Trip Load(int id);

        void Add(Trip trip);

        void Delete(Trip trip);
    }
}
