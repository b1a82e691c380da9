/*
 * Holds the computed amounts for one timesheet part over a period: contract and working-day hour
 * totals, the driver's work years and whether the part ends a contract. It also links hour rates,
 * month rates, components, minimal amounts and a contract snapshot. Equals and GetHashCode use
 * only the scalar columns, so two instances with different related collections still compare
 * equal.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    public class TimesheetAmountsEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TimesheetAmountsEntity>
    {
        #region Properties

        public long TimesheetAmountsEntityId { get; set; }

        public DateTime PeriodStartDate { get; set; }

        public DateTime PeriodEndDate { get; set; }

        public bool IsEndContractPart { get; set; }

        /// <summary>
        /// DriverWorkYears takes part in equality, while the rate and component lists are
        /// navigation collections left out of it.
        /// </summary>
        public int DriverWorkYears { get; set; }
        public virtual List<TimesheetHourRateEntity> HourRates { get; set; }

        public virtual List<TimesheetMonthPaymentRateEntity> MonthRates { get; set; }

        /// <summary>
        /// Both hour totals are long values and enter the hash through GetHashCode, which folds the
        /// 64 bits into an int.
        /// </summary>
        public long PeriodWorkingHoursFromContract { get; set; }

        public long PeriodHoursFromWorkingDays { get; set; }

        public virtual DriverContractSnapshotEntity DriverContractSnapshotEntity { get; set; }

        public virtual List<TimesheetAmountComponentEntity> Components { get; set; }

        /// <summary>
        /// TimesheetPartEntityId is the non-nullable key of the owning part and is part of
        /// equality.
        /// </summary>
        public int TimesheetPartEntityId { get; set; }

        public virtual TimesheetPartEntity TimesheetPartEntity { get; set; }

        public virtual TimesheetMinimalAmountEntity MinimalAmount { get; set; }

        public virtual TimesheetMinimalAmountForWorkingHoursEntity MinimalAmountForWorkingHours { get; set; }

        #endregion

        #region Equatable

        /// <summary>
        /// Compares the key, both period dates, work years, both hour totals, the part key and the
        /// end-of-contract flag; the period dates compare by ticks through DateTime.Equals,
        /// ignoring their Kind.
        /// </summary>
        public bool Equals(TimesheetAmountsEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return TimesheetAmountsEntityId == other.TimesheetAmountsEntityId && PeriodStartDate.Equals(other.PeriodStartDate)
                   && PeriodEndDate.Equals(other.PeriodEndDate) && DriverWorkYears == other.DriverWorkYears
                   && PeriodWorkingHoursFromContract == other.PeriodWorkingHoursFromContract && PeriodHoursFromWorkingDays == other.PeriodHoursFromWorkingDays
                   && TimesheetPartEntityId == other.TimesheetPartEntityId && IsEndContractPart == other.IsEndContractPart;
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
            return Equals((TimesheetAmountsEntity)obj);
        }

        /// <summary>
        /// Mixes the same eight fields as Equals with multiply-by-397 and XOR. The order differs
        /// from Equals, which is harmless because only the set of fields has to agree for equal
        /// instances to hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = TimesheetAmountsEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ PeriodStartDate.GetHashCode();
                hashCode = (hashCode * 397) ^ PeriodEndDate.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverWorkYears;
                hashCode = (hashCode * 397) ^ PeriodWorkingHoursFromContract.GetHashCode();
                hashCode = (hashCode * 397) ^ PeriodHoursFromWorkingDays.GetHashCode();
                hashCode = (hashCode * 397) ^ TimesheetPartEntityId;
                hashCode = (hashCode * 397) ^ IsEndContractPart.GetHashCode();

                return hashCode;
            }
        }

        #endregion
    }
}
