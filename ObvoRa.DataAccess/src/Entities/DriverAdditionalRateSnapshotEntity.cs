/*
 * Records an additional rate as a snapshot: its type and option use the enums nested in
 * DriverAdditionalRateEntity, and the decimal value may be null.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class DriverAdditionalRateSnapshotEntity
    {
        public int DriverAdditionalRateSnapshotEntityId { get; set; }

        public DriverAdditionalRateEntity.RatesTypes Type { get; set; }

        public DriverAdditionalRateEntity.RatesOptions Option { get; set; }

        public decimal? Value { get; set; }
    }
}
