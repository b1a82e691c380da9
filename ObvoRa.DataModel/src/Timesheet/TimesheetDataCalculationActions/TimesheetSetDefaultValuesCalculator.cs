/*
 * Resets a timesheet before the other calculators run on it. Unless every month of the period is
 * to be calculated, Process first wipes the events, amounts and trip figures of all parts after
 * the active one, reverts returned overtime from previous parts, and then hands over to the base
 * processing. For each part, BeforeProcessing clears current event values and calculated amounts
 * and stamps the calculation time and application version. For each day, ProcessDay resets an
 * unmodified day type and sets every registered event to its default. AfterProcessing then removes
 * leave day types that exceed the remaining working time.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Models.Versions;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Schedule;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetSetDefaultValuesCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly TimesheetEventsLocator _eventsLocator;

        private readonly IDriverContractReaderModel _contractReader;

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private readonly IAvailableVersionsModel _availableVersionsModel;

        private readonly TimesheetScheduleCache _scheduleCache;

        private readonly Containers.Driver.Driver _driver;

        public TimesheetSetDefaultValuesCalculator(
            IDriverContractReaderModel contractReader, 
            IUnitOfWorkFactory unitOfWorkFactory,
            IAvailableVersionsModel availableVersionsModel,
            Containers.Driver.Driver driver,
            TimesheetScheduleCache scheduleCache)
        {
            _eventsLocator = new TimesheetEventsLocator();
            _contractReader = contractReader;
            _unitOfWorkFactory = unitOfWorkFactory;
            _availableVersionsModel = availableVersionsModel;
            _driver = driver;
            _scheduleCache = scheduleCache;
        }

        protected override void Process(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            if (!configuration.CalculateAllMonthsForPeriod)
            {
                // Parts dated after the active part are cleared completely, with clearAll forcing
                // even a manually modified trip cost back to its reset value.
                foreach (var timesheetPart in timesheet.TimesheetParts.Where(x => x.MonthFirstDay > timesheet.ActiveTimesheetPart.MonthFirstDay).ToList())
                {
                    timesheetPart.ClearEvents();
                    timesheetPart.PartAmounts.Clear();
                    ClearTimesheetPart(timesheetPart, true);
                }

                timesheet.RevertOldReturnedOvertimeFromPreviousParts(timesheet.ActiveTimesheetPart, false);
            }

            base.Process(timesheet, configuration);
        }

        protected override void BeforeProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            timesheetPart.ClearEventsCurrentValues();
            ClearTimesheetPart(timesheetPart, false);
            // DateTime.Now is local time, unlike the UTC times that the start and end calculators
            // store.
            timesheetPart.CalculationDate = DateTime.Now;
            timesheetPart.ApplicationVersion = _availableVersionsModel.ApplicationVersion;
            timesheetPart.AddRewardAToBonus = configuration.AddRewardAToBonus;
            timesheetPart.GetEvent<PersonalScheduleTimesheetEvent>().PersonalScheduleTurnOn = false;
        }

        private void ClearTimesheetPart(TimesheetPartModel timesheetPart, bool clearAll)
        {
            timesheetPart.IsOutOfDate = false;
            timesheetPart.ForeignTripsAmount = null;
            timesheetPart.PolishTripsAmount = null;
            timesheetPart.EuropePartsSum = null;
            timesheetPart.EuropePartsPitSum = null;

            timesheetPart.AdditionAmount = null;
            timesheetPart.DeductionAmount = null;
            // A trip cost marked as modified survives a normal recalculation; only clearAll, or an
            // unmodified value, resets both the cost and its flag.
            if (!timesheetPart.IsTripCostsModified || clearAll)
            {
                timesheetPart.TripCosts = -1.0m;
                timesheetPart.IsTripCostsModified = false;
            }
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // A day type set by some modification source is kept; otherwise it returns to None.
            if (dayData.TypeModificationSource == TimesheetDayChange.None)
            {
               dayData.DayType = DriverDayType.None;
            }

            // Every event type known to the locator gets its default for this day, not only the
            // events this calculator computes.
            foreach (ITimesheetEvent timesheetEvent in _eventsLocator.GetAllRegisteredEvents())
            {
                var timesheetEventContainer = timesheetPart.GetEvent(timesheetEvent.GetType());
                timesheetEventContainer.SetDefaultValue(dayData);
            }
        }

        protected override void AfterProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            RemoveExcessLeaves(timesheetPart, configuration);
        }

        private void RemoveExcessLeaves(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            TimesheetFreeDaysFinder freeDaysFinder = new TimesheetFreeDaysFinder(_contractReader, _unitOfWorkFactory, _driver, _scheduleCache);

            var partLeftWorkTime = freeDaysFinder.CalculateWorkingHoursForTimesheetParts(timesheetPart.Timesheet, configuration);

            // Leave days are walked in the order the finder returns them, and the first day that
            // is not a leave day ends the whole pass. While working time remains, each leave day's
            // planned hours, rounded with PlannedHoursRounding, are subtracted from it. Once it is
            // used up, any further leave days lose their type and modification source. Example:
            // with 16 h left and three 8 h leave days, the first leaves 8 h, the second 0 h, and
            // the third is reset to None.
            foreach (var partDay in freeDaysFinder.GetAllPartsWorkTimeOrderedValues(timesheetPart.Timesheet, configuration))
            {
                if (!partDay.DaySettings.DayType.IsLeaveDayType())
                {
                    return;
                }

                if (partLeftWorkTime <= TimeSpan.Zero)
                {
                    partDay.DaySettings.DayType = DriverDayType.None;
                    partDay.DaySettings.TypeModificationSource = TimesheetDayChange.None;
                    continue;
                }

                var timesheetWorkingHour = new TimesheetWorkingHours(_contractReader, _unitOfWorkFactory, configuration);
                var expectedDayWorkingTime = timesheetWorkingHour.GetDayWorkingHours(partDay.DaySettings.DayDate).RoundTo(configuration.PlannedHoursRounding);
                partLeftWorkTime = partLeftWorkTime - expectedDayWorkingTime;
            }
        }
    }
}
