/*
 * Maps a link row between a card file and a vehicle identification. Equality uses the row id and
 * both foreign keys, and the hash uses the id alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Links a card file to the vehicle it was downloaded from.
    /// </summary>
    public class CardFileToVehicleIdentificationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<CardFileToVehicleIdentificationEntity>
    {
        public int CardFileToVehicleIdentificationEntityId { get; set; }
        public int CardFileEntityId { get; set; }
        public virtual CardFileEntity CardFile { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(CardFileToVehicleIdentificationEntity other)
        {
            // The navigations are skipped, so the result does not depend on whether CardFile or
            // VehicleIdentification are loaded.
            return other != null && CardFileToVehicleIdentificationEntityId == other.CardFileToVehicleIdentificationEntityId && CardFileEntityId == other.CardFileEntityId && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
        }

        public override bool Equals(object obj)
        {
            // Needs the exact runtime type, so an instance of a derived type never compares equal
            // through this overload.
            return obj != null && obj.GetType() == GetType() && Equals((CardFileToVehicleIdentificationEntity)obj);
        }

        public override int GetHashCode()
        {
            return CardFileToVehicleIdentificationEntityId.GetHashCode();
        }
    }
}
