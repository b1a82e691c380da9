/*
 * For each day, adds the time of activities settled by the Duty100 event to each foreign country
 * item's Duty100 cell, counting each activity against every visit of that item that it overlaps.
 * Visits are read as they already stand on the items, and nothing here rebuilds them.
 */
using System.Linq;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetForeignCountryDuty100Calculator : TimesheetDayBasedCalculatorBase
    {
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            if (dayData.DayActivitiesWithoutRests == null || !dayData.DayActivitiesWithoutRests.Any())
            {
                return;
            }

            var duty100Event = timesheetPart.GetEvent<Duty100TimesheetEvent>();

            // Activities are matched by the exact runtime type of the event instance.
            var duty100Activities = dayData.DayActivitiesWithoutRests.Where(x => x.SettledByEventType == duty100Event.GetType()).ToList();

            foreach (var eventItem in timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>().ForeignCountryWorkTimeItems)
            {
                foreach (var visit in eventItem.CountryVisits)
                {
                    foreach (var duty100Activity in duty100Activities)
                    {
                        // Visits with no overlap are skipped; for the others, the activity's clone
                        // trimmed to the visit supplies the duration.
                        if (visit.EnterDate > duty100Activity.EndTime || visit.LeaveDate <= duty100Activity.StartTime)
                        {
                            continue;
                        }

                        var duty100ActivityCropedToVisit = duty100Activity.GetTrimmedClone(visit);

                        // The Duty100 cell for DayDate is indexed directly, so it must already
                        // exist.
                        eventItem.Duty100ChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += duty100ActivityCropedToVisit.EndTime - duty100ActivityCropedToVisit.StartTime;
                    }
                }
            }
        }
    }
}
