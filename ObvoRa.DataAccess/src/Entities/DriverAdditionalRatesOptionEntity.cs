/*
 * Links one rate-reduction option to a driver contract, which is reachable both by its id and
 * through a virtual navigation property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public class DriverAdditionalRatesOptionEntity
    {
        /// <summary>
        /// Members have no explicit values, so they number 0 to 4 in order; if stored as integers,
        /// reordering or inserting members changes what existing rows mean.
        /// </summary>
        public enum AdditionalRatesOptionsTypes
        {
            ReduceAdditionalRatesForSickLeave,
            ReduceAdditionalRatesForLeave,
            ReduceAdditionalRatesForNotPaidLeave,
            ReduceBonusRate,
            ReduceRewardRate
        }

        public int DriverAdditionalRatesOptionEntityId { get; set; }

        public AdditionalRatesOptionsTypes Type { get; set; }

        public long DriverContractEntityId { get; set; }

        public virtual DriverContractEntity Contract { get; set; }
    }
}
