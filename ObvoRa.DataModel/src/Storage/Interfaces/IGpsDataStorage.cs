/*
 * Loads GPS data for a numeric driver id between two times, and adds, updates or deletes one item
 * per call.
 */
using ObvoRa.DataModel.Containers.Gps;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IGpsDataStorage
    {
        ICollection<GpsData> Load(int driverId, DateTime from, DateTime to);

        void AddOrUpdate(GpsData data);

        void Delete(GpsData data);
    }
}
