/*
 * Converts driver lump-sum allowances between the stored rate entity, its snapshot entity and the
 * amount and time working objects. Which working object an entity becomes depends on the method
 * called, not on its Type, and going back the caller supplies the kind. Time values are stored as
 * tick counts and become TimeSpan on the way out. Snapshot conversions copy every field and keep
 * the same id, so a rate can pass through a snapshot and back unchanged.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// Lump-sum allowances share one entity: amount kinds use AmountValue, time kinds use
    /// TimeValue, and Type names the kind.
    /// </summary>
    public static class DriverLumpSumExtension
    {
        #region Amount
        /// <summary>
        /// Type is not checked here and TimeValue is ignored; IsNotifying is set to false on the
        /// new object.
        /// </summary>
        public static DriverAmountLumpSum ConvertToAmountLumpSumObject(this DriverLumpSumRateEntity lumpSumRateEntity)
        {
            return new DriverAmountLumpSum()
            {
                IsNotifying = false,
                DriverLumpSumRateId = lumpSumRateEntity.DriverLumpSumRateEntityId,
                Value = lumpSumRateEntity.AmountValue
            };
        }

        /// <summary>
        /// The kind is passed by the caller since both amount kinds share this class; TimeValue is
        /// left null.
        /// </summary>
        public static DriverLumpSumRateEntity ConvertToEntity(this DriverAmountLumpSum lumpSumRateObject, DriverLumpSumRateEntity.LumpSumTypes lumpSumType)
        {
            return new DriverLumpSumRateEntity
            {
                DriverLumpSumRateEntityId = lumpSumRateObject.DriverLumpSumRateId,
                AmountValue = lumpSumRateObject.Value,
                Type = lumpSumType
            };
        }

        /// <summary>
        /// The snapshot reuses the live id and copies both the amount and the time value.
        /// </summary>
        public static DriverLumpSumRateSnapshotEntity ConvertToSnapshotEntity(this DriverLumpSumRateEntity lumpSumRateObject)
        {
            return new DriverLumpSumRateSnapshotEntity()
            {
                DriverLumpSumRateSnapshotEntityId = lumpSumRateObject.DriverLumpSumRateEntityId,
                AmountValue = lumpSumRateObject.AmountValue,
                TimeValue = lumpSumRateObject.TimeValue,
                Type = lumpSumRateObject.Type
            };
        }

        /// <summary>
        /// Reverses ConvertToSnapshotEntity: the live entity takes the snapshot's id and all three
        /// values.
        /// </summary>
        public static DriverLumpSumRateEntity ConvertToEntity(this DriverLumpSumRateSnapshotEntity lumpSumRateObject)
        {
            return new DriverLumpSumRateEntity()
            {
                DriverLumpSumRateEntityId = lumpSumRateObject.DriverLumpSumRateSnapshotEntityId,
                AmountValue = lumpSumRateObject.AmountValue,
                TimeValue = lumpSumRateObject.TimeValue,
                Type = lumpSumRateObject.Type
            };
        }
        #endregion

        #region Time
        /// <summary>
        /// A null TimeValue stays null; otherwise it is read as ticks, so 36,000,000,000 ticks
        /// (10,000,000 per second times 3,600) become one hour.
        /// </summary>
        public static DriverTimeLumpSum ConvertToTimeLumpSumObject(this DriverLumpSumRateEntity lumpSumTimeEntity)
        {
            return new DriverTimeLumpSum()
            {
                IsNotifying = false,
                DriverLumpSumRateId = lumpSumTimeEntity.DriverLumpSumRateEntityId,
                Value = lumpSumTimeEntity.TimeValue.HasValue ? new System.TimeSpan(lumpSumTimeEntity.TimeValue.Value) : default(System.TimeSpan?)
            };
        }

        /// <summary>
        /// Stores the span's Ticks, the inverse of ConvertToTimeLumpSumObject, so a value survives
        /// the round trip exactly; AmountValue is left unset.
        /// </summary>
        public static DriverLumpSumRateEntity ConvertToEntity(this DriverTimeLumpSum lumpSumRateObject, DriverLumpSumRateEntity.LumpSumTypes lumpSumType)
        {
            return new DriverLumpSumRateEntity
            {
                DriverLumpSumRateEntityId = lumpSumRateObject.DriverLumpSumRateId,
                TimeValue = lumpSumRateObject.Value.HasValue ? lumpSumRateObject.Value.Value.Ticks : default(long?),
                Type = lumpSumType
            };
        }

        #endregion
    }
}
