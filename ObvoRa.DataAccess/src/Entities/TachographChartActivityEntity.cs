/*
 * Stores one tachograph activity interval for a driver, with its type code and its ferry or train,
 * crew and manual-entry flags. It also has optional links to a vehicle identification and to a
 * tachograph chart. StartTime and EndTime are indexed, and Equals and GetHashCode cover the same
 * ten scalar columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ObvoRa.Localization;

namespace ObvoRa.DataAccess.Entities
{
    public class TachographChartActivityEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TachographChartActivityEntity>
    {
        #region Properties

        public int TachographChartActivityEntityId { get; set; }

        /// <summary>
        /// Each time column gets its own single-column index, since the two attributes carry no
        /// shared index name.
        /// </summary>
        [Index]
        public DateTime StartTime { get; set; }

        [Index]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Type is kept as a raw integer and compared as such; no enum mapping is applied here.
        /// </summary>
        public int Type { get; set; }

        public bool FerryTrainCrossing { get; set; }

        public bool Crew { get; set; }

        public bool ManualEntry { get; set; }

        /// <summary>
        /// DriverEntityId is required, while the vehicle identification and chart keys are nullable
        /// so an activity can be stored without them.
        /// </summary>
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }

        public int? VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public long? DriverTachographChartEntityId { get; set; }
        public virtual DriverTachographChartEntity TachographChart { get; set; }

        #endregion

        #region Equatable

        /// <summary>
        /// Compares every scalar column including the nullable foreign keys, which match when both
        /// are null. Navigation properties and inherited members are not read, so comparing never
        /// triggers loading of related rows.
        /// </summary>
        public bool Equals(TachographChartActivityEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return TachographChartActivityEntityId == other.TachographChartActivityEntityId && StartTime.Equals(other.StartTime)
                   && EndTime.Equals(other.EndTime) && Type == other.Type && FerryTrainCrossing == other.FerryTrainCrossing
                   && Crew == other.Crew && ManualEntry == other.ManualEntry && DriverEntityId == other.DriverEntityId
                   && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId && DriverTachographChartEntityId == other.DriverTachographChartEntityId;
        }

        /// <summary>
        /// Requires the exact runtime type before delegating to the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((TachographChartActivityEntity)obj);
        }

        /// <summary>
        /// The int key seeds the hash directly; DateTime and bool values go through GetHashCode,
        /// and the nullable keys give 0 when null. All of them are combined with unchecked
        /// multiplication by 397 and XOR.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = TachographChartActivityEntityId;
                hashCode = (hashCode * 397) ^ StartTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ Type;
                hashCode = (hashCode * 397) ^ FerryTrainCrossing.GetHashCode();
                hashCode = (hashCode * 397) ^ Crew.GetHashCode();
                hashCode = (hashCode * 397) ^ ManualEntry.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverEntityId;
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverTachographChartEntityId.GetHashCode();
                return hashCode;
            }
        }

        #endregion
    }
}
