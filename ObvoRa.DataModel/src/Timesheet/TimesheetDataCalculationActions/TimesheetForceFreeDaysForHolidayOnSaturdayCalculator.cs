/*
 * Runs only on the last part of a driver's timesheet. Across all parts, it counts days under a
 * contract that is not civil-law or self-employment which both a WeekFreeDayChecker built from the
 * configuration and the HolidayChecker report as holidays, minus days already of a
 * free-day-reducing-schedule type. For each day still owed, one working day of the last part
 * becomes a free day: Xw, or for a paid sick day, the reducing-schedule type mapped from it.
 * Candidates are ranked paid sick days first, then by TypeModificationSource, then by least work
 * and driving time.
 */
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using TimesheetConfiguration = ObvoRa.DataModel.Timesheet.Configuration.TimesheetConfiguration;
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Holidays;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    /// <summary>
    /// This action set 'Free day' for all drivers working on Saturdays which has a holiday in the same week and are working on Saturday.
    /// It is executed only for the last driver timesheet part.
    /// </summary>
    public class TimesheetForceFreeDaysForHolidayOnSaturdayCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Holds the number of days still to convert. It is reset on each qualifying call and
        /// shared by the counting and converting loops.
        /// </summary>
        private int _holidaysOnSaturdayToSetCounter;


        public TimesheetForceFreeDaysForHolidayOnSaturdayCalculator(IDriverContractReaderModel contractReader,
                                                                    IUnitOfWorkFactory unitOfWorkFactory)
        {
            _contractReader = contractReader;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        protected override void ProcessPart(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // Earlier parts return at once, so the whole timesheet is counted and changed only
            // once.
            if (timesheetPart != timesheetPart.Timesheet.TimesheetParts.Last())
                return;

            _holidaysOnSaturdayToSetCounter = 0;
            foreach (TimesheetPartModel part in timesheetPart.Timesheet.TimesheetParts)
            {
                foreach (TimesheetExtendedDaySettings day in part.TimesheetPartDays)
                {
                    DriverContract activeContract = _contractReader.FindActiveContract(day.DayDate);
                    if (activeContract == null || activeContract.Type.IsCivilLawAgreementOrSelfEmployment())
                        continue;

                    var weekFreeDayChecker = new WeekFreeDayChecker(configuration);
                    if (weekFreeDayChecker.IsHoliday(day.DayDate) && HolidayChecker.GetInstance(_unitOfWorkFactory).IsHoliday(day.DayDate))
                        _holidaysOnSaturdayToSetCounter++;

                    if (day.DayType.IsFreeDayReducingScheduleDayType())
                        _holidaysOnSaturdayToSetCounter--;

                }
            }
            // A zero or negative balance means enough free days already exist.
            if (_holidaysOnSaturdayToSetCounter <= 0)
                return;

            // OrderByDescending on a bool puts true first, so paid sick days come before other
            // days. Among equals, the lowest modification source value and then the least work are
            // taken first.
            foreach (TimesheetExtendedDaySettings day in timesheetPart.TimesheetPartDays
                                                .Where(x => (x.IsWorkingDay || x.DayType.IsPaidSickDayType()) && !x.DayType.IsFreeDayReducingScheduleDayType())
                                                .OrderByDescending(x => x.DayType.IsPaidSickDayType())
                                                .ThenBy(x => x.TypeModificationSource)
                                                .ThenBy(x => SumDayWork(x.DayActivitiesWithoutRests)))
            {
                if (_holidaysOnSaturdayToSetCounter <= 0)
                    return;

                DriverContract activeContract = _contractReader.FindActiveContract(day.DayDate);
                if (activeContract != null && !activeContract.Type.IsCivilLawAgreementOrSelfEmployment())
                {
                    // Paid sick days that are not working days are ranked but not converted, and
                    // they do not use up the count.
                    if (day.IsWorkingDay)
                    {
                        day.DayType = day.DayType.IsPaidSickDayType() ? day.DayType.MapSickLeaveToReducingSchedule() : Containers.Driver.DriverDayType.Xw;
                        _holidaysOnSaturdayToSetCounter--;
                    }
                }
            }
        }

        private TimeSpan SumDayWork(IEnumerable<TimesheetCalculatorDriverActivity> activities)
        {
            // Only work and driving activities count, and a null or empty list sums to zero.
            if (activities == null || !activities.Any())
                return TimeSpan.Zero;
            
            return activities.Where(x => x.Type == Containers.DriverActivity.DriverActivity.ActivityTypes.Work || x.Type == Containers.DriverActivity.DriverActivity.ActivityTypes.Driving)
                .Aggregate(TimeSpan.Zero, (sum, activity) => activity.Duration + sum);
        }
    }
}
