using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    ///     Represents a common part of the driver diagram
    /// </summary>
    public class DriverTachographChartEntity : EntityDefaultFieldsWithCustomerId,
                                               IEquatable<DriverTachographChartEntity>
    {
        /// <summary>
        ///     Primary key
        /// </summary>
        public long DriverTachographChartEntityId { get; set; }

        /// <summary>
        ///     Status of this chart - have driver seen this chart
        /// </summary>
        public DriverTachographChartStatus Status { get; set; }

        /// <summary>
        ///     Foreign key
        /// </summary>
        public int? DriverEntityId { get; set; }

        /// <summary>
        ///     Driver entity
        /// </summary>
        public virtual DriverEntity Driver { get; set; }

        /// <summary>
        ///     At what date and time this chart starts
        /// </summary>
        public DateTime DayStartDate { get; set; }

        /// <summary>
        ///     At what date and time this chart ends
        /// </summary>
        public DateTime DayEndDate { get; set; }

        /// <summary>
        ///     Fk to an scanned image data with tachograph chart on it
        /// </summary>
        public long? ScannedImageId { get; set; }

        /// <summary>
        ///     Position of a tachograph chart on a scanned image
        /// </summary>
        public int? ScannedImageCenterX { get; set; }

        /// <summary>
        ///     Position of a tachograph chart on a scanned image
        /// </summary>
        public int? ScannedImageCenterY { get; set; }

        /// <summary>
        ///     a Noon Shift in ticks. some tachos have it, some don't.
        /// </summary>
        public long NoonShiftTicks { get; set; }

        /// <summary>
        ///     Internal Value of a status of a chart. 0 - unknown, 1 - Ok, 2 - Not registered 
        /// </summary>
        public int TachographStatus { get; set; }

        /// <summary>
        ///     Was this chart properly closed, and the driver didn't take it with him.
        /// </summary>
        public bool IsClosed { get; set; }

        /// <summary>
        ///     Is there a manual entry on the day start
        /// </summary>
        public bool AddManualEntryOnDayStart { get; set; }

        /// <summary>
        ///     Is there a manual entry on the day End
        /// </summary>
        public bool AddManualEntryOnDayEnd { get; set; }

        /// <summary>
        ///     Distance center coordinates
        /// </summary>
        public int DistanceCircleCenterX { get; set; }

        /// <summary>
        ///     Distance center coordinates
        /// </summary>
        public int DistanceCircleCenterY { get; set; }

        /// <summary>
        ///     Distance circle start points radius
        /// </summary>
        public int DistanceCircleStartPointsRadius { get; set; }

        /// <summary>
        ///     Distance circle end points radius
        /// </summary>
        public int DistanceCircleEndPointsRadius { get; set; }


        #region reports

        /// <summary>
        ///     All the violations that can be assigned to a driver
        /// </summary>
        public virtual DriverTachographChartViolationsEntity Violations { get; set; }

        /// <summary>
        ///     the activities list
        /// </summary>
        public virtual List<TachographChartActivityEntity> Activities { get; set; }

        /// <summary>
        ///     Used vehicles
        /// </summary>
        public virtual List<VehiclesUsedEntity> VehiclesUsed { get; set; }

        /// <summary>
        ///     Distance points
        /// </summary>
        public virtual List<TachographChartDistancePointEntity> DistancePoints { get; set; }

        /// <summary>
        ///     Country changes
        /// </summary>
        public virtual List<GpsDataEntity> CountryChanges { get; set; }

        /// <summary>
        ///     Records from a Driver card that represent a tachograph black box. Should be matches to <see cref="TachographChartActivityEntity"/> by date time
        /// </summary>
        public virtual List<DriverPlaceEntity> DriverPlaceEntities { get; set; }

        #endregion

        /// <inheritdoc />
        public bool Equals(DriverTachographChartEntity other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares scalar fields only. Violations, Activities, VehiclesUsed, DistancePoints,
            // CountryChanges, DriverPlaceEntities and the Driver navigation are left out, so two
            // charts with different activity lists can be equal. Nullable fields use lifted ==:
            // two nulls are equal, but a null and any value are not.
            return DriverTachographChartEntityId == other.DriverTachographChartEntityId && Status == other.Status &&
                   DriverEntityId == other.DriverEntityId && DayStartDate.Equals(other.DayStartDate) &&
                   DayEndDate.Equals(other.DayEndDate) && ScannedImageId == other.ScannedImageId &&
                   ScannedImageCenterX == other.ScannedImageCenterX &&
                   ScannedImageCenterY == other.ScannedImageCenterY &&
                   NoonShiftTicks == other.NoonShiftTicks && TachographStatus == other.TachographStatus &&
                   IsClosed == other.IsClosed && AddManualEntryOnDayStart == other.AddManualEntryOnDayStart &&
                   AddManualEntryOnDayEnd == other.AddManualEntryOnDayEnd &&
                   DistanceCircleCenterX == other.DistanceCircleCenterX &&
                   DistanceCircleCenterY == other.DistanceCircleCenterY &&
                   DistanceCircleStartPointsRadius == other.DistanceCircleStartPointsRadius &&
                   DistanceCircleEndPointsRadius == other.DistanceCircleEndPointsRadius;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type match is required. A derived instance, such as a proxy made for the
            // virtual members, never equals a plain instance through this overload.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((DriverTachographChartEntity)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // unchecked makes the repeated multiplication by 397 wrap rather than throw.
            unchecked
            {
                var hashCode = DriverTachographChartEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)Status;
                // A null DriverEntityId hashes as 0. A chart with no driver and one with driver 0
                // therefore collide here, and only Equals tells them apart.
                hashCode = (hashCode * 397) ^ DriverEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ DayStartDate.GetHashCode();
                hashCode = (hashCode * 397) ^ DayEndDate.GetHashCode();
                // The nullable scanned-image fields behave the same way: null contributes 0.
                hashCode = (hashCode * 397) ^ ScannedImageId.GetHashCode();
                hashCode = (hashCode * 397) ^ ScannedImageCenterX.GetHashCode();
                hashCode = (hashCode * 397) ^ ScannedImageCenterY.GetHashCode();
                // The ticks are folded from 64 to 32 bits by XORing the halves. One hour,
                // 36,000,000,000 ticks, has high half 8 and low half 1,640,261,632, and hashes as
                // 1,640,261,640.
                hashCode = (hashCode * 397) ^ NoonShiftTicks.GetHashCode();
                // Goes in as the raw int. Nothing here limits TachographStatus to the three values
                // described on the property.
                hashCode = (hashCode * 397) ^ TachographStatus;
                hashCode = (hashCode * 397) ^ IsClosed.GetHashCode();
                hashCode = (hashCode * 397) ^ AddManualEntryOnDayStart.GetHashCode();
                hashCode = (hashCode * 397) ^ AddManualEntryOnDayEnd.GetHashCode();
                // int.GetHashCode returns the value itself, so these steps are the same as XORing
                // the ints directly.
                hashCode = (hashCode * 397) ^ DistanceCircleCenterX.GetHashCode();
                hashCode = (hashCode * 397) ^ DistanceCircleCenterY.GetHashCode();
                hashCode = (hashCode * 397) ^ DistanceCircleStartPointsRadius.GetHashCode();
                hashCode = (hashCode * 397) ^ DistanceCircleEndPointsRadius.GetHashCode();
                return hashCode;
            }
        }
    }
}
