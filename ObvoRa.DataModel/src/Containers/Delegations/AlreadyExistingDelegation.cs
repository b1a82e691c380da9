/*
 * A plain data record of a driver's delegation: its start and end times, an optional modification
 * time, its id and number, the destination country name and a flag. It raises no change
 * notifications.
 */
using ObvoRa.DataModel.Containers.Driver;
using System;

namespace ObvoRa.DataModel.Containers.Delegations
{
    public class AlreadyExistingDelegation
    {
        public Driver.Driver Driver { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DateTime? Modified { get; set; }
        public int DelegationId { get; set; }
        public string DelegationNumber { get; set; }
        public string DestinationCountryName { get; set; }
        public bool IsCurrentlyModified { get; set; }
    }
}
