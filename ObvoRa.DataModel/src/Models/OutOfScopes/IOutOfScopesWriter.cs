using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.OutOfScopes
{
    /// <summary>
    /// Saves modified out of scopes
    /// </summary>
    public interface IOutOfScopesWriter
    {
        /// <summary>
        /// Saves the whole given list of changed out of scope entries.
        /// </summary>
        void SaveOutOfScopeChanges(IList<OutOfScope> outOfScopes);
    }
}
