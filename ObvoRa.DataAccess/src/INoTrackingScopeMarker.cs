using System;

namespace ObvoRa.DataAccess
{
    /// <summary>
    /// Marker interface for the connection inside entity framework <see cref="IDisposable.Dispose()"/> for this scope defines when to revert to the default configuration.
    /// </summary>
    public interface INoTrackingScopeMarker : IDisposable
    {
        /// <summary>
        /// Sets this scope to be the root scope.
        /// </summary>
        void SetNoTracking();
    }
}
