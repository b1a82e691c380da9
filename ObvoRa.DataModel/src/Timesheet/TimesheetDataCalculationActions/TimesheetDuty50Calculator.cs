/*
 * Computes the daily duty value stored in Duty50TimesheetEvent from crew availability time. A day
 * is processed only when it has a non-rest activity list and an active contract. A civil law
 * agreement or self-employment contract counts only if CalculateDutyInCivilLawAgreement is set.
 * CalculateBreaksForDay sums the unsettled crew availability activities, marks them as settled by
 * the duty event and adds the value already stored for the date. ProcessDay writes that sum, or
 * zero when the sum is not positive.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetDuty50Calculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetDuty50Calculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (dayData.DayActivitiesWithoutRests == null)
            {
                return false;
            }

            DriverContract contract = _contractReader.FindActiveContract(dayData.DayDate);
            // Example: a self-employment contract with CalculateDutyInCivilLawAgreement false
            // skips the day, while the same contract with the flag true is processed like any
            // other contract.
            if (contract == null || (contract.Type.IsCivilLawAgreementOrSelfEmployment() && !contract.CalculateDutyInCivilLawAgreement))
            {
                return false;
            }

            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            Duty50TimesheetEvent duty50Event = timesheetPart.GetEvent<Duty50TimesheetEvent>();

            TimeSpan breaksForDay = CalculateBreaksForDay(timesheetPart, dayData);

            // A zero or negative total is written as an explicit zero duration rather than as the
            // raw value.
            if (breaksForDay == new TimeSpan() || breaksForDay <= TimeSpan.Zero)
            {
                duty50Event.RefreshValue(dayData, new TimeSpan());
                return;
            }

            duty50Event.RefreshValue(dayData, breaksForDay);
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<Duty50TimesheetEvent>().RefreshValue(dayData, new TimeSpan());
        }

        private TimeSpan CalculateBreaksForDay(TimesheetPartModel timesheetPart, TimesheetExtendedDaySettings dayData)
        {
            Duty50TimesheetEvent duty50Event = timesheetPart.GetEvent<Duty50TimesheetEvent>();
            // Only availability entries flagged as Crew and not yet settled by another event count
            // here; availability without Crew and all driving entries are left untouched.
            var availibilityActivities = dayData.DayActivitiesWithoutRests.Where(activity => 
                activity.Type == DriverActivity.ActivityTypes.Availability 
                && activity.Crew
                && activity.SettledByEventType == null).ToList();

            TimeSpan duty50ForActivities = new TimeSpan(availibilityActivities.Sum(x => x.Duration.Ticks));

            // Marking after summing keeps these activities from being counted again by any pass
            // that filters on an unset SettledByEventType. Example: crew availability of 1 h and
            // 45 min, plus 15 min already in the cell, yields 2 h.
            availibilityActivities.ForEach(x => x.SettledByEventType = duty50Event.GetType());

            if (duty50Event.TimesheetDateToValue.ContainsKey(dayData.DayDate))
            {
                duty50ForActivities += duty50Event.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            }

            return duty50ForActivities;
        }
    }
}
