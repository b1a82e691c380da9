using System;
using System.Collections.Generic;

using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.OutOfScopes
{
    /// <summary>
    /// Out of scope entries for one driver, refreshable by id.
    /// </summary>
    public interface IOutOfScopeModel : IRefreshableWithId
    {
        /// <summary>
        /// Fires after out of scopes are changed (a new one is added or a modified one is deleted)
        /// </summary>
        event EventHandler OutOfScopeChanged;

        /// <summary>
        /// Current entries; watch OutOfScopeChanged to know when they change.
        /// </summary>
        IList<OutOfScope> OutOfScopes { get; }

        Driver Driver { get; }
    }
}
