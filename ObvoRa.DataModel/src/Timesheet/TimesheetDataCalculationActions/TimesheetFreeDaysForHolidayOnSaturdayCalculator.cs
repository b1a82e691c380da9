/*
 * Turns unworked days into free days to make up for public holidays falling on the configured
 * weekly free day. Process reads the driver's stored calendar days, then computes two counters of
 * owed days: one over all timesheet parts and one over the parts in the current calculation
 * period, each minus reducing free days already present. The overridden ProcessPart visits paid
 * sick days first, then the rest by date. Each qualifying empty day is retyped and decrements both
 * counters, so conversions stop when either counter reaches zero. Nothing runs unless
 * AddFreeDayForHolidayOnSaturday is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetFreeDaysForHolidayOnSaturdayCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Days still owed across all parts of the timesheet, shared by ShouldProcessDay and
        /// ProcessDay.
        /// </summary>
        private int _holidaysOnSaturdayToSetCounter;
        /// <summary>
        /// Days still owed within the parts being calculated, also decremented on every conversion.
        /// </summary>
        private int _holidaysOnSaturdayToSetInCurrentPeriodCounter;

        public TimesheetFreeDaysForHolidayOnSaturdayCalculator(IDriverContractReaderModel contractReader, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _contractReader = contractReader;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        protected override void Process(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            if (!configuration.AddFreeDayForHolidayOnSaturday) return;

            // ToDictionary throws if two stored days share a DayLocalDate.
            Dictionary<DateTime, DriverDay> driverDays = GetDaysFromCalendar(timesheet.Driver).ToDictionary(x => x.DayLocalDate);

            _holidaysOnSaturdayToSetCounter = GetCounterForParts(timesheet.TimesheetParts, timesheet, configuration, driverDays);

            _holidaysOnSaturdayToSetInCurrentPeriodCounter = GetCounterForParts(GetPartsToCalculate(timesheet, configuration),
                timesheet, configuration, driverDays);

            base.Process(timesheet, configuration);
        }

        private int GetCounterForParts(List<TimesheetPartModel> timesheetParts, TimesheetModel timesheet, TimesheetConfiguration configuration,
            Dictionary<DateTime, DriverDay> driverDays)
        {
            int counter = 0;

            foreach (TimesheetPartModel part in timesheetParts)
            {
                // Counts days under an employment contract, not civil law or self-employment, that
                // are both the configured weekly free day and a public holiday.
                for (DateTime day = part.MonthFirstDay; day <= part.MonthFirstDay.ToMonthLastDay(); day = day.AddDays(1))
                {
                    DriverContract contract = _contractReader.FindActiveContract(day);

                    if (contract != null && !contract.Type.IsCivilLawAgreementOrSelfEmployment()
                        && new WeekFreeDayChecker(configuration).IsHoliday(day)
                        && HolidayChecker.GetInstance(_unitOfWorkFactory).IsHoliday(day))
                    {
                        counter += 1;
                    }
                }
                for (DateTime day = part.MonthFirstDay; day <= part.MonthFirstDay.ToMonthLastDay(); day = day.AddDays(1))
                {
                    // The index day.Day - 1 assumes the part's days start on the month's first
                    // day, and the Count check keeps a short list from being indexed past its end.
                    if (part.TimesheetPartDays.Count() >= day.Day &&
                        part.TimesheetPartDays[day.Day - 1].DayType.IsFreeDayReducingScheduleDayType())
                    {
                        counter -= 1;
                    }
                    else if (!configuration.CalculateAllMonthsForPeriod &&
                        timesheet.ActiveTimesheetPart.MonthFirstDay.ToMonthLastDay() < day)
                    {
                        if (part.TimesheetPartDays.Count() < day.Day || part.TimesheetPartDays[day.Day - 1].TypeModificationSource != TimesheetDayChange.RolledOver)
                        {
                            if (driverDays.ContainsKey(day) && driverDays[day].DayType.IsFreeDayReducingScheduleDayType())
                            {
                                counter -= 1;
                            }
                        }
                    }
                }
            }
            return counter;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // Stops once either counter is used up; for example, one holiday owed and one reducing
            // free day already set gives 0.
            if (_holidaysOnSaturdayToSetCounter <= 0 || _holidaysOnSaturdayToSetInCurrentPeriodCounter <= 0) return false;

            DriverContract contract = _contractReader.FindActiveContract(dayData.DayDate);

            if (contract == null || contract.Type.IsCivilLawAgreementOrSelfEmployment()) return false;

            // Paid sick days always pass, and other days must be working days with no type change
            // source and type None.
            if (!dayData.DayType.IsPaidSickDayType() && (!dayData.IsWorkingDay || dayData.TypeModificationSource != TimesheetDayChange.None
                || dayData.DayType != DriverDayType.None)) return false;

            return true;
        }

        protected override void ProcessPart(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            BeforeProcessing(timesheetPart, configuration);

            // Paid sick days come first, so they take the owed days before ordinary working days
            // do.
            foreach (TimesheetExtendedDaySettings dayData in timesheetPart.TimesheetPartDays.OrderByDescending(x => x.DayType.IsPaidSickDayType()).ThenBy(x => x.DayDate))
            {
                if (!ShouldProcessDay(dayData, timesheetPart))
                {
                    SetDefaultValue(dayData, timesheetPart);
                    continue;
                }

                ProcessDay(dayData, timesheetPart, configuration);
            }

            AfterProcessing(timesheetPart, configuration);
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetConfiguration configuration)
        {
            // A day is converted only if it is a working day with no activities other than rest or
            // no-data.
            if (dayData.IsWorkingDay && ((dayData.DayActivitiesWithoutRests == null) || !dayData.DayActivitiesWithoutRests.Any(x => x.Type != DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes.Rest && x.Type != DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes.NoData)))
            {
                // Sick leave types map to their reducing form, and any other day becomes Wo.
                dayData.DayType = dayData.DayType.IsPaidSickDayType() ? dayData.DayType.MapSickLeaveToReducingSchedule() : DriverDayType.Wo;
                _holidaysOnSaturdayToSetCounter -= 1;
                _holidaysOnSaturdayToSetInCurrentPeriodCounter -= 1;
            }
        }

        /// <summary>
        /// Reads every stored day of the driver inside a unit of work for the current thread, which
        /// is disposed after the read.
        /// </summary>
        private List<DriverDay> GetDaysFromCalendar(Containers.Driver.Driver driver)
        {
            DriverDaysStorage driverDaysStorage;

            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                driverDaysStorage = new DriverDaysStorage(unitOfWork, driver);
                return driverDaysStorage.GetDriverDays();
            }
        }
    }
}
