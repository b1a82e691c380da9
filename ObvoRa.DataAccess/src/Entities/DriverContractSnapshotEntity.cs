/*
 * Plain data holder for contract terms tied to one timesheet amounts record by its id. It has no
 * behaviour and reuses the enum and value types nested in DriverContractEntity, so the same values
 * fit both classes. It also carries two child lists of rate snapshot entities.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    public class DriverContractSnapshotEntity
    {
        /// <summary>
        /// Links this record to a timesheet amounts entity; the class declares no separate id of
        /// its own.
        /// </summary>
        public long TimesheetAmountsEntityId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool? IsAnnex { get; set; }
        /// <summary>
        /// Work time is kept as a fraction split into two integers, for example 1 and 2 for half
        /// time.
        /// </summary>
        public int WorkTimeNumeratorPart { get; set; }
        public int WorkTimeDenominatorPart { get; set; }
        public int WeekWorkTimeHours { get; set; }
        public decimal ContractRate { get; set; }
        public bool IsMinimalContractRate { get; set; }
        public bool HomelandTaxResidence { get; set; }
        public int? CivilLawIncomeCosts { get; set; }
        public int? IncreasedTaxCosts { get; set; }
        public bool? IsNewOrderEnabled { get; set; }
        public bool? IsTaxExempt { get; set; }
        public bool? IncludeTaxFreeAmount { get; set; }

        /// <summary>
        /// Nullable, unlike Type and Settlement, so a record with no tax-free amount choice can
        /// hold null here.
        /// </summary>
        public DriverContractEntity.TaxFreeAmountValue? TaxFreeAmount { get; set; }
        public DriverContractEntity.ContractType Type { get; set; }
        public DriverContractEntity.SettlementType Settlement { get; set; }

        /// <summary>
        /// There is one qualifications field per country, each using that country's enum nested in
        /// DriverContractEntity. None is nullable, so each field for another country still holds a
        /// value: the enum's default when it is never set.
        /// </summary>
        public DriverContractEntity.FranceDriverQualificationsType DriverQualifications { get; set; }
        public DriverContractEntity.AustriaDriverQualificationsType DriverQualificationsAustria { get; set; }
        public DriverContractEntity.BelgiumDriverQualificationsType DriverQualificationsBelgium { get; set; }
        public DriverContractEntity.ItalyDriverQualificationsType DriverQualificationsItaly { get; set; }
        public DriverContractEntity.LuxembourgDriverQualificationsType DriverQualificationsLuxembourg { get; set; }
        public DriverContractEntity.FinlandDriverQualificationsType DriverQualificationsFinland { get; set; }
        public DriverContractEntity.DenmarkDriverQualificationsType DriverQualificationsDenmark { get; set; }
        public DriverContractEntity.CzechDriverQualificationsType DriverQualificationsCzech { get; set; }

        /// <summary>
        /// Both lists are virtual so derived classes can override them, and they start null because
        /// neither has an initializer.
        /// </summary>
        public virtual List<DriverLumpSumRateSnapshotEntity> LumpSumRates { get; set; }
        public virtual List<DriverAdditionalRateSnapshotEntity> AdditionalRates { get; set; }
    }
}
