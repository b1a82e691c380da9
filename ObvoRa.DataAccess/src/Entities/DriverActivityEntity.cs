/*
 * Maps one timed activity of a driver card, linked to the card and optionally to a vehicle, and
 * defines value equality over its scalar columns and foreign keys. Navigation properties are left
 * out of the comparison, so two objects with the same keys but different loaded DriverCard
 * instances still compare equal.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An activity read from a driver card.
    /// </summary>
    public class DriverActivityEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverActivityEntity>
    {
        public int DriverActivityEntityId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Type { get; set; }
        public int Slot { get; set; }
        public bool Crew { get; set; }
        public bool FerryTrainCrossing { get; set; }
        public bool ManualEntry { get; set; }
        public int Source { get; set; }
        public int DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }
        /// <summary>
        /// Nullable, so an activity may have no vehicle; Equals treats two null ids as equal and a
        /// null against any value as different.
        /// </summary>
        public int? VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(DriverActivityEntity other)
        {
            // DateTime equality compares ticks only, so the same instant held with a different
            // Kind still counts as equal.
            return other != null && DriverActivityEntityId == other.DriverActivityEntityId && StartTime == other.StartTime && EndTime == other.EndTime && Type == other.Type && Slot == other.Slot && Crew == other.Crew && FerryTrainCrossing == other.FerryTrainCrossing && ManualEntry == other.ManualEntry && Source == other.Source && DriverCardEntityId == other.DriverCardEntityId && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverActivityEntity)obj);
        }

        public override int GetHashCode()
        {
            return DriverActivityEntityId.GetHashCode();
        }
    }
}
