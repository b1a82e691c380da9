/*
 * Loads GPS border data for a vehicle over a date range, with a flag for minimal wage use, and
 * saves collections of imported vehicle borders.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ObvoRa.DataModel.Containers.Gps;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Models.TmsNawigator;

namespace ObvoRa.DataModel.TmsNawigator
{
    public interface ITmsNawigatorService
    {
        List<GpsData> GetVehicleBorders(Vehicle vehicle, DateTime startDate, DateTime endDate, bool isMinimalWages);

        void Save(
            ObservableCollection<LoadedVehicleBorders> importedVehiclesBorders);
    }
}
