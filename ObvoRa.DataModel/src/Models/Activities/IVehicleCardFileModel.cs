/*
 * Internal refreshable model that exposes one vehicle and a list of vehicle card files; it reloads
 * through IRefreshable.RefreshModel.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    internal interface IVehicleCardFileModel : IRefreshable
    {
        Vehicle Vehicle { get; }
        IList<VehicleCardFile> CardFiles { get; }
    }
}
