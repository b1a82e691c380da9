/*
 * Counts nested no-tracking scopes on one shared context. The first SetNoTracking call turns
 * tracking off, later calls only raise the counter, and tracking is turned back on only when
 * Dispose brings the counter back to zero. Each SetNoTracking therefore needs exactly one matching
 * Dispose.
 */
using System;

namespace ObvoRa.DataAccess.Implementation
{
    public class NoTrackingScopeMarker : INoTrackingScopeMarker, IDisposable
    {
        private int _noTrackingScopeCounter;
        private readonly ITachoContext _tachoContext;

        public NoTrackingScopeMarker(ITachoContext tachoContext)
        {
            _tachoContext = tachoContext;
        }

        public void SetNoTracking()
        {
            if (_noTrackingScopeCounter == 0)
            {
                _tachoContext.SetTracking(false);
            }
            _noTrackingScopeCounter++;
        }

        public void Dispose()
        {
            _noTrackingScopeCounter--;
            if (_noTrackingScopeCounter == 0)
            {
                _tachoContext.SetTracking(true);
            }
        }
    }
}
