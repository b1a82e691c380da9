/*
 * Adds night work time to each foreign country visit of a timesheet part, one day at a time. For
 * every visit of every foreign country event, it clips the day's working activities to the visit
 * window, sums their night parts through the inherited SumNightActivities, and adds the total to
 * that event's night work cell for the day. SetDefaultValue is left empty here, so days not passed
 * to ProcessDay get no value written by this class.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetForeignCountryNightWorkTimeCalculator : TimesheetNightWorkTimeCalculator
    {
        public TimesheetForeignCountryNightWorkTimeCalculator(IDriverContractReaderModel contractReader)
            : base(contractReader)
        {
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetConfiguration configuration)
        {
            foreach (ForeignCountryWorkTimeTimesheetEvent foreignCountryEvent in timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>().ForeignCountryWorkTimeItems)
            {
                foreach (ForeignCountryWorkTimeTimesheetEvent.CountryVisit countryVisit in foreignCountryEvent.CountryVisits)
                {
                    TimeSpan count = new TimeSpan();

                    foreach (TimesheetCalculatorDriverActivity activity in dayData.WorkingDayActivities)
                    {
                        //if working day activity isn't between the enter and the leave day.
                        if ((countryVisit.EnterDate > activity.EndTime) || (countryVisit.LeaveDate <= activity.StartTime)) continue;

                        count += SumNightActivities(activity.GetTrimmedClone(countryVisit), dayData.DayDate);
                    }

                    // The value is added with +=, so several visits on one day accumulate, and the
                    // cell for DayDate must already exist in the dictionary.
                    foreignCountryEvent.NightWorkTimesheetChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += count;
                }
            }
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
        }
    }
}
