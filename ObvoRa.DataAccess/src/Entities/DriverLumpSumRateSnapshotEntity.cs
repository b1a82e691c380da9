namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    ///     Represents the snapshot of lumpsum values at the time when some entity is created.
    ///     The purpose of this entity is to allow changing the values of lumpsum without the consequences to previous
    ///     entities.
    /// </summary>
    public class DriverLumpSumRateSnapshotEntity
    {
        /// <summary>
        ///     Primary key
        /// </summary>
        public int DriverLumpSumRateSnapshotEntityId { get; set; }

        /// <summary>
        ///     Type of the lumpsum
        /// </summary>
        public DriverLumpSumRateEntity.LumpSumTypes Type { get; set; }

        /// <summary>
        ///     what is the value of the amount when the snapshot was created
        /// </summary>
        public decimal? AmountValue { get; set; }

        /// <summary>
        ///     How many seconds of a working day are for this Driver at the time of creation of a snapshot
        /// </summary>
        public long? TimeValue { get; set; }
    }
}
