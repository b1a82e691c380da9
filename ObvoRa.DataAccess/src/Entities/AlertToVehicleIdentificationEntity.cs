/*
 * Maps a link row between an alert and a vehicle identification. Equality uses the row id and both
 * foreign keys, and the hash uses the id alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Links an alert to the vehicle identification it concerns.
    /// </summary>
    public class AlertToVehicleIdentificationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<AlertToVehicleIdentificationEntity>
    {
        public int AlertToVehicleIdentificationEntityId { get; set; }
        public int AlertEntityId { get; set; }
        public virtual AlertEntity Alert { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(AlertToVehicleIdentificationEntity other)
        {
            // Comparing keys rather than navigations means the result is the same whether or not
            // Alert and VehicleIdentification have been loaded.
            return other != null && AlertToVehicleIdentificationEntityId == other.AlertToVehicleIdentificationEntityId && AlertEntityId == other.AlertEntityId && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
        }

        public override bool Equals(object obj)
        {
            // An exact type match is required before the typed comparison runs, so null or any
            // other type gives false.
            return obj != null && obj.GetType() == GetType() && Equals((AlertToVehicleIdentificationEntity)obj);
        }

        public override int GetHashCode()
        {
            return AlertToVehicleIdentificationEntityId.GetHashCode();
        }
    }
}
