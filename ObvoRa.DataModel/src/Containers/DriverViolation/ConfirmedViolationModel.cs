/*
 * Tracks, per driver id, which violation ids have been marked not confirmed, and treats anything
 * absent from that record as confirmed. ConfirmViolation edits the per-driver set,
 * IsViolationConfirmed reads it, and ClearAllNotConfirmedViolations empties the whole record at
 * once.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    /// <summary>
    ///     inspectorul moze powiedziec "oki nie rob mu tego naruszenia, nie dawaj mandatu"
    /// </summary>
    public class ConfirmedViolationModel : IConfirmedViolationModel
    {
        public bool IsViolationConfirmed(Driver.Driver driver, int violationId)
        {
            // A null driver or violation id 0 reads as confirmed. This matches ConfirmViolation,
            // which stores nothing for them.
            if (driver == null || violationId == 0)
                return true;
            if (!_notConfirmedViolationsByDriver.ContainsKey(driver.DriverId.Value))
                return true;
            return !_notConfirmedViolationsByDriver[driver.DriverId.Value].Contains(violationId);
            
        }

        public void ConfirmViolation(Driver.Driver driver, int violationId, bool confirmed)
        {
            if (driver == null || violationId == 0)
                return;
            if (!_notConfirmedViolationsByDriver.ContainsKey(driver.DriverId.Value))
                _notConfirmedViolationsByDriver[driver.DriverId.Value] = new HashSet<int>();

            // Marking false twice keeps a single entry, and marking true removes it, so the last
            // call for a driver and id decides.
            if (confirmed==false && !_notConfirmedViolationsByDriver[driver.DriverId.Value].Contains(violationId))
                _notConfirmedViolationsByDriver[driver.DriverId.Value].Add(violationId);

            if (confirmed && _notConfirmedViolationsByDriver[driver.DriverId.Value].Contains(violationId))
                _notConfirmedViolationsByDriver[driver.DriverId.Value].Remove(violationId);
        }

        public void ClearAllNotConfirmedViolations()
        {
            _notConfirmedViolationsByDriver.Clear();
        }

        /// <summary>
        /// Maps a driver id to its set of not-confirmed violation ids, held only in memory.
        /// </summary>
        readonly Dictionary<int, HashSet<int>> _notConfirmedViolationsByDriver = new Dictionary<int, HashSet<int>>();
    }
}
