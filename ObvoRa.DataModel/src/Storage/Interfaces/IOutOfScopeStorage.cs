using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    /// <summary>
    /// Retrieves out of scope data
    /// </summary>
    public interface IOutOfScopeStorage
    {
        /// <summary>
        /// Loads all out of scope entries.
        /// </summary>
        ICollection<OutOfScope> LoadOutOfScopes();
    }
}
