/*
 * Entity Framework entity recording a change to a timesheet part's bonus and reward rates that
 * takes effect from a given date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities {
    public class UserModifiedAdditionalRateEntity {
        [Required, Key]
        public int UserModifiedAdditionalRateEntityId { get; set; }

        /// <summary>
        /// The unique index puts the part id first and this date second, so a timesheet part can
        /// have at most one modification per start date.
        /// </summary>
        [Required, Index("UserModifiedAdditionalRate_ValidFrom_UNIQUE", 2, IsUnique = true)]
        public DateTime ModificationValidFrom { get; set; }

        /// <summary>
        /// The option and both values are nullable, each independently of the others.
        /// </summary>
        public DriverAdditionalRateEntity.RatesOptions? BonusRateOption { get; set; }
        public decimal? BonusRateValue { get; set; }
        public decimal? RewardRateValue { get; set; }

        [Required, Index("UserModifiedAdditionalRate_ValidFrom_UNIQUE", 1, IsUnique = true), ForeignKey("TimesheetPartEntity")]
        public int TimesheetPartEntityId { get; set; }
        public virtual TimesheetPartEntity TimesheetPartEntity { get; set; }

        public UserModifiedAdditionalRateEntity() { }
    }
}
