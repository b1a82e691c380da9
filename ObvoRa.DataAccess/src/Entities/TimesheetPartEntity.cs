/*
 * Holds one month of a timesheet: its period, status flags, calculated and user-overridden
 * amounts, a row version, and the navigation lists for days, events, amounts, rates, bonuses,
 * foreign amounts and duty periods, plus a single netto component. Equality compares the id and
 * each scalar and key property declared here, including RowVersion, while the navigations are
 * ignored and the hash uses the id alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// One settled month of a timesheet with its days, events, amounts and netto calculation; RowVersion guards concurrent edits.
    /// </summary>
    public class TimesheetPartEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TimesheetPartEntity>, IVersionable
    {
        public int TimesheetPartEntityId { get; set; }
        public DateTime MonthFirstDay { get; set; }
        /// <summary>
        /// Start and end are optional and unchecked against each other or against MonthFirstDay; in
        /// Equals, null on one side equals only null on the other.
        /// </summary>
        public DateTime? PartStartTime { get; set; }
        public DateTime? PartEndTime { get; set; }
        public bool IsPrepared { get; set; }
        public bool IsCorrection { get; set; }
        public bool IsOutOfDate { get; set; }
        public DateTime CalculationDate { get; set; }
        public string ApplicationVersion { get; set; }
        public TimesheetPartModificationEnum ModificationType { get; set; }
        public decimal? AmountToPay { get; set; }
        public decimal? ExpectedNettoAmount { get; set; }
        public decimal? CalculatedBonus { get; set; }
        public bool IsNettoAmountModifiedByUser { get; set; }
        public decimal? PolishTripsAmount { get; set; }
        public decimal? ForeignTripsAmount { get; set; }
        public decimal? EuropePartsSum { get; set; }
        public decimal? EuropePartsPitSum { get; set; }
        public decimal? SickLeaveGrossAmount { get; set; }
        public decimal? LeaveGrossAmount { get; set; }
        public decimal? SickLeaveNettoAmount { get; set; }
        public decimal? LeaveNettoAmount { get; set; }
        public decimal? AdditionAmount { get; set; }
        public decimal? DeductionAmount { get; set; }
        public decimal? BailiffDeductionAmount { get; set; }
        public bool IsSickLeaveAmountModifiedByUser { get; set; }
        public bool IsLeaveAmountModifiedByUser { get; set; }
        public decimal? FinalNettoAmount { get; set; }
        public bool IsPolishTripsAmountSubstracted { get; set; }
        public bool ForceLeavesNettoValue { get; set; }
        public bool ForceSickLeavesNettoValue { get; set; }
        public bool AddRewardAToBonus { get; set; }
        /// <summary>
        /// TripCosts is a non-nullable decimal, unlike the other amounts here, so a new part starts
        /// at 0 rather than null.
        /// </summary>
        public decimal TripCosts { get; set; }
        public bool IsTripCostsModified { get; set; }
        /// <summary>
        /// The [Timestamp] attribute marks this array as a store-generated row version, so its
        /// value comes from the database rather than from application code.
        /// </summary>
        [Timestamp]
        public byte[] RowVersion { get; set; }
        /// <summary>
        /// DriverEntityId is nullable here while TimesheetEntityId is required; nothing in this
        /// class keeps it in step with the parent timesheet's DriverEntityId.
        /// </summary>
        public int? DriverEntityId { get; set; }
        public int TimesheetEntityId { get; set; }
        public virtual TimesheetEntity TimesheetEntity { get; set; }
        public virtual List<TimesheetDaySettingsEntity> Days { get; set; }
        public virtual List<TimesheetEventEntity> Events { get; set; }
        /// <summary>
        /// Navigation lists and the netto component are left out of Equals, so loading or changing
        /// them never alters equality.
        /// </summary>
        public virtual List<TimesheetAmountsEntity> PartAmounts { get; set; }
        public virtual List<UserModifiedAdditionalRateEntity> UserModifiedAdditionalRates { get; set; }
        public virtual List<TimesheetAdditionalBonusEntity> AdditionalBonuses { get; set; }
        public virtual List<TimesheetForeignCountryAmountsEntity> PartForeignAmounts { get; set; }
        public virtual List<DutyPeriodEntity> DutyPeriods { get; set; }
        /// <summary>
        /// A single netto component, not a list; it lives in TimesheetNettoAmountComponentEntity,
        /// whose key is a TimesheetPartEntityId.
        /// </summary>
        public virtual TimesheetNettoAmountComponentEntity TimesheetNettoAmountComponent { get; set; }

        public bool Equals(TimesheetPartEntity other)
        {
            // RowVersion goes through the static object.Equals, which for arrays is true only when
            // both are null or are the same instance, so two parts whose row versions hold equal
            // bytes in separate arrays compare unequal. A null argument returns false at once.
            return other != null && TimesheetPartEntityId == other.TimesheetPartEntityId && MonthFirstDay == other.MonthFirstDay && PartStartTime == other.PartStartTime && PartEndTime == other.PartEndTime && IsPrepared == other.IsPrepared && IsCorrection == other.IsCorrection && IsOutOfDate == other.IsOutOfDate && CalculationDate == other.CalculationDate && string.Equals(ApplicationVersion, other.ApplicationVersion) && ModificationType == other.ModificationType && AmountToPay == other.AmountToPay && ExpectedNettoAmount == other.ExpectedNettoAmount && CalculatedBonus == other.CalculatedBonus && IsNettoAmountModifiedByUser == other.IsNettoAmountModifiedByUser && PolishTripsAmount == other.PolishTripsAmount && ForeignTripsAmount == other.ForeignTripsAmount && EuropePartsSum == other.EuropePartsSum && EuropePartsPitSum == other.EuropePartsPitSum && SickLeaveGrossAmount == other.SickLeaveGrossAmount && LeaveGrossAmount == other.LeaveGrossAmount && SickLeaveNettoAmount == other.SickLeaveNettoAmount && LeaveNettoAmount == other.LeaveNettoAmount && AdditionAmount == other.AdditionAmount && DeductionAmount == other.DeductionAmount && BailiffDeductionAmount == other.BailiffDeductionAmount && IsSickLeaveAmountModifiedByUser == other.IsSickLeaveAmountModifiedByUser && IsLeaveAmountModifiedByUser == other.IsLeaveAmountModifiedByUser && FinalNettoAmount == other.FinalNettoAmount && IsPolishTripsAmountSubstracted == other.IsPolishTripsAmountSubstracted && ForceLeavesNettoValue == other.ForceLeavesNettoValue && ForceSickLeavesNettoValue == other.ForceSickLeavesNettoValue && AddRewardAToBonus == other.AddRewardAToBonus && TripCosts == other.TripCosts && IsTripCostsModified == other.IsTripCostsModified && Equals(RowVersion, other.RowVersion) && DriverEntityId == other.DriverEntityId && TimesheetEntityId == other.TimesheetEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TimesheetPartEntity)obj);
        }

        /// <summary>
        /// The id alone feeds the hash, consistent with Equals since equal parts share an id.
        /// </summary>
        public override int GetHashCode()
        {
            return TimesheetPartEntityId.GetHashCode();
        }
    }
}
