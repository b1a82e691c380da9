/*
 * Internal refreshable model that exposes one driver and a list of driver card files; it reloads
 * through IRefreshable.RefreshModel.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    internal interface IDriverCardFileModel : IRefreshable
    {
        Driver Driver { get; }
        IList<DriverCardFile> CardFiles { get; }
    }
}
