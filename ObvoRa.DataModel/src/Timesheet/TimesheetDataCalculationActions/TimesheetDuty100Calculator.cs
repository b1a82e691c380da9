/*
 * Sums a day's availability activities that are neither crew activities nor already claimed by an
 * event, adds the total to the Duty100TimesheetEvent, and marks each of them as settled by that
 * event. A day is skipped when it has no activity list or no active contract. It is also skipped
 * for a civil-law or self-employment contract without CalculateDutyInCivilLawAgreement set. The
 * settled marks let later calculators find these activities and keep them from being counted
 * twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aladdin.HASP.Envelope;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Containers.DriverActivity;
using TimesheetConfiguration = ObvoRa.DataModel.Timesheet.Configuration.TimesheetConfiguration;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetDuty100Calculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetDuty100Calculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (dayData.DayActivitiesWithoutRests == null)
                return false;

            Containers.Driver.DriverContract contract = _contractReader.FindActiveContract(dayData.DayDate);
            // Because && binds tighter than ||, a civil-law or self-employment contract is skipped
            // only when duty calculation is not enabled on it.
            if (contract == null || contract.Type.IsCivilLawAgreementOrSelfEmployment() && !contract.CalculateDutyInCivilLawAgreement)
                return false;

            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var duty100Event = timesheetPart.GetEvent<Duty100TimesheetEvent>();

            List<TimesheetCalculatorDriverActivity> activitiesToAdd = GetActivitiesForEvent(timesheetPart, dayData);

            // With no matching activities, the event keeps whatever value it already holds.
            if (activitiesToAdd.Count == 0)
                return;

            activitiesToAdd.ForEach(x => x.SettledByEventType = duty100Event.GetType());
            TimeSpan dutiesTimeSpan = new TimeSpan(activitiesToAdd.Sum(x => x.Duration.Ticks));
            // The new total is added to any value already stored for the day rather than replacing
            // it. For example, two 30-minute availabilities on top of an existing 1h give 2h.
            if (duty100Event.TimesheetDateToValue.ContainsKey(dayData.DayDate))
            {
                dutiesTimeSpan += duty100Event.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            }
            duty100Event.RefreshValue(dayData, dutiesTimeSpan);
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<Duty100TimesheetEvent>().RefreshValue(dayData, default);
        }

        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0)]
        private List<TimesheetCalculatorDriverActivity> GetActivitiesForEvent(TimesheetPartModel timesheetPart, TimesheetExtendedDaySettings dayData)
        {
            return dayData.DayActivitiesWithoutRests.Where(activity => activity.Type == DriverActivity.ActivityTypes.Availability && !activity.Crew && activity.SettledByEventType == null).ToList();
        }
    }
}
