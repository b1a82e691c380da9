/*
 * Holds one set of timesheet calculation switches, rounding and start times, numeric modes and
 * limits, plus the activity-to-event mapping list. Equality is value-based over the id and each
 * scalar property declared here, while the hash uses only the id; inherited fields and the mapping
 * list take no part in either. A new instance starts with every flag false, every TimeSpan zero
 * and every numeric setting zero.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The timesheet settings with the activity-to-event mappings.
    /// </summary>
    public class TimesheetConfigurationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TimesheetConfigurationEntity>
    {
        public int TimesheetConfigurationEntityId { get; set; }
        public bool FitWorkingDays { get; set; }
        public bool RecompenseOverhours { get; set; }
        public bool RecompenseWorkOnFreeDay { get; set; }
        public bool Duty50ToWorkTime { get; set; }
        public bool ReturnDuty100 { get; set; }
        public bool SetLeaveForWorkingDaysWithNoWork { get; set; }
        public bool CalculateAllMonthsForPeriod { get; set; }
        public bool OverhoursAtTheRequest { get; set; }
        public bool PrintForeignTimesheetToPayAmount { get; set; }
        public bool EuWorkAdditionalPaymentSplitProportionally { get; set; }
        public BreaksMappingDestination BreaksMapping { get; set; }
        public bool ReduceDubledHolidayAdditionalPayment { get; set; }
        public bool UnauthorizedAbsenceReduceMinimalPayment { get; set; }
        public bool PrintTimesheetAmounts { get; set; }
        public bool PrintTimesheetLeaveApplications { get; set; }
        public bool DispalyTimeSpanInDecimalFormat { get; set; }
        public bool NotPaidLeaveAlywasReducePayment { get; set; }
        public LumpSumAmountsCoveredOptions ShowAmountsCoveredByLumpsum { get; set; }
        /// <summary>
        /// The TimeSpan settings compare by tick count, so a 15-minute rounding equals
        /// TimeSpan.FromMinutes(15) however it was built, and differs from a value off by a single
        /// tick.
        /// </summary>
        public TimeSpan CalculationRounding { get; set; }
        public TimeSpan PlannedHoursRounding { get; set; }
        public TimeSpan HolidayStartTime { get; set; }
        public TimeSpan NightTimeStartHour { get; set; }
        public TimeSpan WorkTimeLimitIntervalStartTime { get; set; }
        /// <summary>
        /// ScheduleMode, SickLeaveMode, LeaveMode and PpkTaxMode are raw numeric codes with no enum
        /// in this class, so any value of their type is accepted here.
        /// </summary>
        public int ScheduleMode { get; set; }
        public bool StartDayFromSchedule { get; set; }
        /// <summary>
        /// DayOfWeek defaults to Sunday, so an instance that never sets WeekFreeDay reports Sunday
        /// rather than having no free day.
        /// </summary>
        public DayOfWeek WeekFreeDay { get; set; }
        public bool ReturnWeekDaysBeforeOverhours { get; set; }
        public bool PostponeNotReturnedOverhours { get; set; }
        public bool UseScheduleFromEmptyDays { get; set; }
        public bool RoundAllTimesheetEvents { get; set; }
        public bool AddDeductionForOvertimeAtRequest { get; set; }
        /// <summary>
        /// OverhoursLimit takes part in Equals like the flags; the class checks no range, so zero
        /// and negative values are stored as given.
        /// </summary>
        public long OverhoursLimit { get; set; }
        public bool MapOnlyMinimalBreaks { get; set; }
        public bool IncludeBonusInOverhoursRate { get; set; }
        public bool IncludeEuAdditionInOverhoursRate { get; set; }
        public bool IncludeEuWorkToPayInOverhoursRate { get; set; }
        public ShortBreakMode ShortBreakMode { get; set; }
        public bool AddFreeDayForHolidayOnSaturday { get; set; }
        public bool ReduceBasePaymentOnLeaves { get; set; }
        public bool MapActivitiesForMinimalWork { get; set; }
        public short SickLeaveMode { get; set; }
        public short LeaveMode { get; set; }
        public ShortBreakType ShortBreakType { get; set; }
        public short PpkTaxMode { get; set; }
        public bool AddRewardAToBonus { get; set; }
        /// <summary>
        /// This navigation list is left out of Equals and GetHashCode, so two configurations with
        /// the same settings but different mappings still compare equal; it stays null until
        /// assigned or loaded.
        /// </summary>
        public virtual List<ActivityToEventMappingsConfigurationEntity> ActivitisToEventsMappingsConfigurations { get; set; }

        /// <summary>
        /// Compares the id first and then each scalar setting in declaration order with &amp;&amp;,
        /// returning false at the first difference; a null argument returns false before any
        /// property is read.
        /// </summary>
        public bool Equals(TimesheetConfigurationEntity other)
        {
            return other != null && TimesheetConfigurationEntityId == other.TimesheetConfigurationEntityId && FitWorkingDays == other.FitWorkingDays && RecompenseOverhours == other.RecompenseOverhours && RecompenseWorkOnFreeDay == other.RecompenseWorkOnFreeDay && Duty50ToWorkTime == other.Duty50ToWorkTime && ReturnDuty100 == other.ReturnDuty100 && SetLeaveForWorkingDaysWithNoWork == other.SetLeaveForWorkingDaysWithNoWork && CalculateAllMonthsForPeriod == other.CalculateAllMonthsForPeriod && OverhoursAtTheRequest == other.OverhoursAtTheRequest && PrintForeignTimesheetToPayAmount == other.PrintForeignTimesheetToPayAmount && EuWorkAdditionalPaymentSplitProportionally == other.EuWorkAdditionalPaymentSplitProportionally && BreaksMapping == other.BreaksMapping && ReduceDubledHolidayAdditionalPayment == other.ReduceDubledHolidayAdditionalPayment && UnauthorizedAbsenceReduceMinimalPayment == other.UnauthorizedAbsenceReduceMinimalPayment && PrintTimesheetAmounts == other.PrintTimesheetAmounts && PrintTimesheetLeaveApplications == other.PrintTimesheetLeaveApplications && DispalyTimeSpanInDecimalFormat == other.DispalyTimeSpanInDecimalFormat && NotPaidLeaveAlywasReducePayment == other.NotPaidLeaveAlywasReducePayment && ShowAmountsCoveredByLumpsum == other.ShowAmountsCoveredByLumpsum && CalculationRounding == other.CalculationRounding && PlannedHoursRounding == other.PlannedHoursRounding && HolidayStartTime == other.HolidayStartTime && NightTimeStartHour == other.NightTimeStartHour && WorkTimeLimitIntervalStartTime == other.WorkTimeLimitIntervalStartTime && ScheduleMode == other.ScheduleMode && StartDayFromSchedule == other.StartDayFromSchedule && WeekFreeDay == other.WeekFreeDay && ReturnWeekDaysBeforeOverhours == other.ReturnWeekDaysBeforeOverhours && PostponeNotReturnedOverhours == other.PostponeNotReturnedOverhours && UseScheduleFromEmptyDays == other.UseScheduleFromEmptyDays && RoundAllTimesheetEvents == other.RoundAllTimesheetEvents && AddDeductionForOvertimeAtRequest == other.AddDeductionForOvertimeAtRequest && OverhoursLimit == other.OverhoursLimit && MapOnlyMinimalBreaks == other.MapOnlyMinimalBreaks && IncludeBonusInOverhoursRate == other.IncludeBonusInOverhoursRate && IncludeEuAdditionInOverhoursRate == other.IncludeEuAdditionInOverhoursRate && IncludeEuWorkToPayInOverhoursRate == other.IncludeEuWorkToPayInOverhoursRate && ShortBreakMode == other.ShortBreakMode && AddFreeDayForHolidayOnSaturday == other.AddFreeDayForHolidayOnSaturday && ReduceBasePaymentOnLeaves == other.ReduceBasePaymentOnLeaves && MapActivitiesForMinimalWork == other.MapActivitiesForMinimalWork && SickLeaveMode == other.SickLeaveMode && LeaveMode == other.LeaveMode && ShortBreakType == other.ShortBreakType && PpkTaxMode == other.PpkTaxMode && AddRewardAToBonus == other.AddRewardAToBonus;
        }

        /// <summary>
        /// Requires the exact same runtime type, so an instance of a type derived from this class
        /// never equals a plain instance, even with identical fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TimesheetConfigurationEntity)obj);
        }

        /// <summary>
        /// Uses only the id, which keeps the hash consistent with Equals because equal instances
        /// must share an id; an instance should not change its id while it is a key in a hash-based
        /// collection.
        /// </summary>
        public override int GetHashCode()
        {
            return TimesheetConfigurationEntityId.GetHashCode();
        }
    }
}
