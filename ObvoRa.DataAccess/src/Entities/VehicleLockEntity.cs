/*
 * Holds one lock period of a vehicle unit with the locking card number and company; it defines no
 * Equals or GetHashCode, so instances compare by reference.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A company lock of a vehicle unit.
    /// </summary>
    public class VehicleLockEntity
    {
        public long VehicleLockEntityId { get; set; }
        public DateTime LockBeginTime { get; set; }
        public DateTime LockEndTime { get; set; }
        public string LockingCardNumber { get; set; }
        public string LockingCompany { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }
    }
}
