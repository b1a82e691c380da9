/*
 * Computes weekly overhours from timesheet amounts. GetWeekOverhoursSchedule builds the expected
 * hours from contract work-time fractions, holidays and civil-law schedule time. GetWeekOverhours
 * sums recorded time from the timesheet parts and subtracts a schedule the caller passes in, so
 * the schedule has to be obtained first. Both methods look up the timesheet part by each period's
 * start date, use it for every day of that period, and skip periods with no part.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Holidays;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetWeekOverhoursCalculator
    {
        private readonly TimesheetModel _timesheet;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public TimesheetWeekOverhoursCalculator(TimesheetModel timesheet, TimesheetConfiguration timesheetConfiguration, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _timesheet = timesheet;
            _unitOfWorkFactory = unitOfWorkFactory;
            _timesheetConfiguration = timesheetConfiguration;
        }

        /// <summary>
        /// Adds the daily work time and both free-time kinds, then subtracts additional, overtime
        /// and returned overtime time plus the schedule. There is no clamp, so the result can be
        /// negative. Example: 45 h work, 2 h overtime and a 40 h schedule give 3 h.
        /// </summary>
        public TimeSpan GetWeekOverhours(List<TimesheetAmounts> timesheetAmounts, TimeSpan weekOverhoursSchedule)
        {
            TimeSpan workTime = TimeSpan.Zero;
            TimeSpan additionalTime = TimeSpan.Zero;
            TimeSpan freeTimeForDutyTime = TimeSpan.Zero;
            TimeSpan freeTimeForOvertimeTime = TimeSpan.Zero;
            TimeSpan overtimeTime = TimeSpan.Zero;
            TimeSpan returnedOvertimeTime = TimeSpan.Zero;

            foreach (TimesheetAmounts timesheetAmount in timesheetAmounts)
            {
                // The part found for the period start serves all days of that period, so each
                // period is read as lying within a single part.
                TimesheetPartModel timesheetPartModel = _timesheet.GetPartForDay(timesheetAmount.PeriodStartDate);

                if (timesheetPartModel == null)
                {
                    continue;
                }

                for (var day = timesheetAmount.PeriodStartDate; day <= timesheetAmount.PeriodEndDate; day = day.AddDays(1))
                {
                    workTime = workTime + timesheetPartModel.GetEvent<WorkTimeTimesheetEvent>().TimesheetDateToValue[day].CellValue.Value;
                    additionalTime = additionalTime + timesheetPartModel.GetEvent<AdditionalTimeToWorkTimeChildEvent>().TimesheetDateToValue[day].CellValue.Value;
                    freeTimeForOvertimeTime = freeTimeForOvertimeTime + timesheetPartModel.GetEvent<FreeTimeForOvertimeTimesheetEvent>().TimesheetDateToValue[day].CellValue.Value;
                    freeTimeForDutyTime = freeTimeForDutyTime + timesheetPartModel.GetEvent<FreeTimeForDutyTimesheetEvent>().TimesheetDateToValue[day].CellValue.Value;
                    overtimeTime = overtimeTime + timesheetPartModel.GetEvent<OvertimeTimesheetEvent>().TimesheetDateToValue[day].CellValue.Value;
                    returnedOvertimeTime = returnedOvertimeTime + timesheetPartModel.GetEvent<ReturnedOvertimeTimesheetEvent>().TimesheetDateToValue[day].CellValue.Value;
                }
            }

            return workTime + freeTimeForOvertimeTime + freeTimeForDutyTime - additionalTime - overtimeTime - returnedOvertimeTime - weekOverhoursSchedule;
        }

        public TimeSpan GetWeekOverhoursSchedule(List<TimesheetAmounts> timesheetAmounts)
        {
            TimeSpan result = TimeSpan.Zero;
            TimeSpan missingTimeForHolidays = TimeSpan.Zero;
            TimeSpan civilLawWorkTime = TimeSpan.Zero;
            foreach (TimesheetAmounts timesheetAmount in timesheetAmounts)
            {

                // A WorkTime of exactly 1 uses a fixed 40-hour week; any other fraction uses the
                // contract's WeekWorkTimeHours.
                var weekHoursPattern = timesheetAmount.Contract.WorkTime.ToDouble() == 1 ? 40 : timesheetAmount.Contract.WeekWorkTimeHours;
                var timesheetPartModel = _timesheet.GetPartForDay(timesheetAmount.PeriodStartDate);

                // Civil-law and self-employment contracts add no scheduled hours here; their time
                // enters only through the civil-law loop below.
                if (timesheetAmount.Contract.Type.IsCivilLawAgreementOrSelfEmployment() || timesheetPartModel == null)
                {
                    continue;
                }
                
                // One working day is 8 hours scaled by the WorkTime fraction, with seconds trimmed
                // and rounding from the configuration; e.g. WorkTime 0.5 gives 4 h before
                // rounding.
                var entireDayWorkHours = TimeSpan.FromHours(timesheetAmount.Contract.WorkTime.ToDouble() * 8 ).TrimSeconds().RoundTo(_timesheetConfiguration.PlannedHoursRounding);
                int coveredWeeks = timesheetAmount.PeriodStartDate.CoveredWeeksInPeriod(timesheetAmount.PeriodEndDate);
                int missingDays = timesheetAmount.PeriodStartDate.DaysNotCoveredByWeek(timesheetAmount.PeriodEndDate);

                // Example: if CoveredWeeksInPeriod returns 1 and DaysNotCoveredByWeek returns 2 on
                // a full-time contract, the schedule grows by 40 h + 2 × 8 h = 56 h.
                result += TimeSpan.FromHours(coveredWeeks * weekHoursPattern);

                for (int i = 0; i < missingDays; i++)
                {
                    result += entireDayWorkHours;
                }

                for (var day = timesheetAmount.PeriodStartDate; day <= timesheetAmount.PeriodEndDate; day = day.AddDays(1))
                {
                    var actualScheduledWorkTime = timesheetPartModel.GetEvent<ActualScheduledWorkTimeTimesheetEvent>();
                    var plannedScheduledWorkTime = timesheetPartModel.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();

                    // A day with planned but no actual scheduled time deducts its planned hours.
                    // Only otherwise does a non-Sunday holiday deduct one full day, so no day is
                    // deducted twice.
                    if (plannedScheduledWorkTime.TimesheetDateToValue[day].CellValue.Value > TimeSpan.Zero && 
                        actualScheduledWorkTime.TimesheetDateToValue[day].CellValue.Value == TimeSpan.Zero)
                    {
                        missingTimeForHolidays += plannedScheduledWorkTime.TimesheetDateToValue[day].CellValue.Value;
                    }
                    else if (HolidayChecker.GetInstance(_unitOfWorkFactory).IsHoliday(day) && day.DayOfWeek != DayOfWeek.Sunday)
                    {
                        missingTimeForHolidays += entireDayWorkHours;
                    }
                }
            }

            // This loop covers every period that has a part, including the civil-law and
            // self-employment contracts skipped above.
            foreach (TimesheetAmounts timesheetAmount in timesheetAmounts)
            {
                TimesheetPartModel timesheetPartModel = _timesheet.GetPartForDay(timesheetAmount.PeriodStartDate);

                if (timesheetPartModel == null)
                {
                    continue;
                }

                for (var day = timesheetAmount.PeriodStartDate; day <= timesheetAmount.PeriodEndDate; day = day.AddDays(1))
                {
                    civilLawWorkTime = civilLawWorkTime + timesheetPartModel.GetEvent<CivilLawActualScheduleWorkTimeTimesheetEvent>().TimesheetDateToValue[day].CellValue.Value;
                }
            }

            // Clamped at zero so that holiday deductions never produce a negative schedule.
            result = result + civilLawWorkTime - missingTimeForHolidays;

            if (result < TimeSpan.Zero )
            {
                result = TimeSpan.Zero;
            }
            return result;
        }
    }
}
