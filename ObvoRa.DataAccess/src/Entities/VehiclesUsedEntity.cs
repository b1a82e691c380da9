/*
 * Records a vehicle-use period for a driver card. It has start and end times, odometer readings at
 * both ends, a distance value, a registration nation code and a Source, plus optional links to a
 * vehicle identification and a tachograph chart. Equals and GetHashCode run over ten fields, and
 * DistanceFromTachographChart is in neither. Two records differing only in that distance are
 * therefore equal and hash alike.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public class VehiclesUsedEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehiclesUsedEntity>
    {
        public long VehiclesUsedEntityId { get; set; }
        [Index]
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int OdometerBegin { get; set; }
        public int OdometerEnd { get; set; }
        public int DistanceFromTachographChart { get; set; }
        public int RegistrationNationCode { get; set; }
        public int Source { get; set; }
        public int DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        public int? VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }
        /// <summary>
        /// Optional long link: the lifted == in Equals matches two nulls, and
        /// Nullable&lt;long&gt;.GetHashCode gives 0 when null.
        /// </summary>
        public long? DriverTachographChartEntityId { get; set; }
        public virtual DriverTachographChartEntity DriverTachographChartEntity { get; set; }

        /// <summary>
        /// DriverCardEntityId is a required int compared directly. The two other links are nullable
        /// and use the lifted ==.
        /// </summary>
        public bool Equals(VehiclesUsedEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return VehiclesUsedEntityId == other.VehiclesUsedEntityId
                && StartTime.Equals(other.StartTime)
                && EndTime.Equals(other.EndTime)
                && OdometerBegin == other.OdometerBegin
                && OdometerEnd == other.OdometerEnd
                && RegistrationNationCode == other.RegistrationNationCode
                && Source == other.Source
                && DriverCardEntityId == other.DriverCardEntityId
                && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId
                && DriverTachographChartEntityId == other.DriverTachographChartEntityId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj.GetType() == GetType() && Equals((VehiclesUsedEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // long.GetHashCode folds the id to an int before mixing. For ids from 0 up to 2^31
                // - 1 the result is the id itself.
                int hashCode = VehiclesUsedEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ StartTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ OdometerBegin;
                hashCode = (hashCode * 397) ^ OdometerEnd;
                hashCode = (hashCode * 397) ^ RegistrationNationCode;
                hashCode = (hashCode * 397) ^ Source;
                hashCode = (hashCode * 397) ^ DriverCardEntityId;
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverTachographChartEntityId.GetHashCode();
                return hashCode;
            }
        }
    }
}
