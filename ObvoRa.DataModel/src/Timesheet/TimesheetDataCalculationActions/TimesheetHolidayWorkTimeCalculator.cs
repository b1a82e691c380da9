/*
 * Computes how much driving and work time falls inside a one-day holiday window and stores it as
 * the day's holiday work time. The base class decides per day through ShouldProcessDay: the day
 * must be a holiday, carry a workday type, and have an active contract that is not a civil-law or
 * self-employment type. ProcessDay then skips days with planned schedule, builds the window, and
 * collects the activities clipped to it. ProcessAllHolidayActivitiesForDay sums and optionally
 * rounds them. SetDefaultValue writes zero into the same HolildayWorkTimeTimesheetEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetHolidayWorkTimeCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IDriverActivityForActiveVehicleValidator _activeVehicleValidator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TimesheetHolidayWorkTimeCalculator(IDriverContractReaderModel contractReader, IUnitOfWorkFactory unitOfWorkFactory, IDriverActivityForActiveVehicleValidator activeVehicleValidator)
        {
            _activeVehicleValidator = activeVehicleValidator;
            _contractReader = contractReader;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // Holiday work is only counted on days with no planned scheduled work time; any
            // positive planned value leaves the holiday cell untouched by this method.
            if (timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.Value > TimeSpan.Zero)
            {
                return;
            }

            // The window starts at HolidayStartTime after the converted start of the day and ends
            // at the same offset on the next day. For example, with HolidayStartTime 06:00 it runs
            // from 06:00 on the day to 06:00 the following day, both taken after
            // ConvertToUniversalTime.
            var holidayStartDateTime = dayData.DayDate.ConvertToUniversalTime().Add(configuration.HolidayStartTime);
            var holidayEndDateTime = dayData.DayDate.AddDays(1).ConvertToUniversalTime().Add(configuration.HolidayStartTime);
            IList<TimesheetCalculatorDriverActivity> positiveActivitiesWhichEndsTooDeep = GetAllWorkingActivitiesInHolidayInterval(holidayStartDateTime, holidayEndDateTime, dayData, timesheetPart);

            ProcessAllHolidayActivitiesForDay(dayData, timesheetPart, positiveActivitiesWhichEndsTooDeep, configuration);
        }

        /// <summary>
        /// Virtual, so a subclass can change how the collected activities become the cell value.
        /// </summary>
        protected virtual void ProcessAllHolidayActivitiesForDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, IList<TimesheetCalculatorDriverActivity> holidayActivities, TimesheetConfiguration configuration)
        {
            var holidayWorkEvent = timesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>();
            // Durations are summed in ticks, so 2:30 and 0:45 give 3:15. An empty list gives zero.
            var todalWorkTime = new TimeSpan(holidayActivities.Sum(i => i.Duration.Ticks));

            if (configuration.RoundAllTimesheetEvents)
            {
                // Rounding is applied to the total, not to each activity.
                todalWorkTime = todalWorkTime.RoundTo(configuration.CalculationRounding);
            }

            holidayWorkEvent.RefreshValue(dayData, todalWorkTime);
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // The holiday check comes first, so contract lookups run only for holiday dates.
            if (!HolidayChecker.GetInstance(_unitOfWorkFactory).IsHoliday(dayData.DayDate))
            {
                return false;
            }

            if (!dayData.DayType.IsDayWithWorkDayType())
            {
                return false;
            }

            var driverContract = _contractReader.FindActiveContract(dayData.DayDate);
            // A missing contract also excludes the day.
            if (driverContract == null || driverContract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }

            return true;
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // Resets the holiday work cell for the day to zero.
            timesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>().RefreshValue(dayData, new TimeSpan());
        }

        private IList<TimesheetCalculatorDriverActivity> GetAllWorkingActivitiesInHolidayInterval(DateTime startDate, DateTime endDate, TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            var activityList = ActivitiesInPeriod.SortedListGetEventsBetweenCovering(startDate, endDate);
            var result = new List<TimesheetCalculatorDriverActivity>();

            // The early break means activities after the first one starting past the window are
            // never examined, so the list is expected in start-time order.
            foreach (DriverActivity activity in activityList)
            {
                if (activity.StartTime > endDate)
                {
                    break;
                }

                // Only Driving and Work activities count; all other activity types are skipped.
                if (!(activity.Type == DriverActivity.ActivityTypes.Driving || activity.Type == DriverActivity.ActivityTypes.Work))
                {
                    continue;
                }

                // The activity must belong to an active vehicle and pass the Contains check
                // against the window before it is copied and trimmed to the window bounds.
                var valid = _activeVehicleValidator.IsActivityForActiveVehicle(activity)
                            && TimesheetCalculatorDriverActivity.Contains(activity.StartTime, activity.EndTime, startDate, endDate);

                if (valid)
                {
                    var holidayActiviitesnWithinRange = new TimesheetCalculatorDriverActivity(activity);
                    holidayActiviitesnWithinRange.TrimToSection(startDate, endDate);

                    result.Add(holidayActiviitesnWithinRange);
                }
            }

            var beforeRevertedShortBreak = timesheetPart.GetEvent<ShortBreaksTimesheetChildEvent>();

            // The first non-rest day activity whose SettledByEventType equals the short-break
            // event's type is also counted as holiday work when it passes the same Contains check.
            // An activity unmarked by TimesheetRevertShortBreakCalculator no longer matches here.
            TimesheetCalculatorDriverActivity shortBreaks = dayData.DayActivitiesWithoutRests?.FirstOrDefault(x => x.SettledByEventType == beforeRevertedShortBreak.GetType());
            if (shortBreaks != null && TimesheetCalculatorDriverActivity.Contains(shortBreaks.StartTime, shortBreaks.EndTime, startDate, endDate))
            {
                var activiiesnWithinRange = shortBreaks.Clone();
                activiiesnWithinRange.TrimToSection(startDate, endDate);
                result.Add(activiiesnWithinRange);
            }

            return result;
        }
    }
}
