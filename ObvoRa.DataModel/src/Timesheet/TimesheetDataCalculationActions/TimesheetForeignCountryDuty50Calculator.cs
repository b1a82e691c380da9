/*
 * For each day, adds the time of activities settled by the Duty50 event to each foreign country
 * item's Duty50 cell, counting each activity against every visit of that item that it overlaps.
 * Visits are read as they already stand on the items, and nothing here rebuilds them.
 */
using System.Linq;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetForeignCountryDuty50Calculator : TimesheetDayBasedCalculatorBase
    {

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            if (dayData.DayActivitiesWithoutRests == null || !dayData.DayActivitiesWithoutRests.Any())
            {
                return;
            }

            var duty50Event = timesheetPart.GetEvent<Duty50TimesheetEvent>();

            // Activities are matched by the exact runtime type of the event instance.
            var duty50Activities = dayData.DayActivitiesWithoutRests.Where(x => x.SettledByEventType == duty50Event.GetType()).ToList();

            foreach (var eventItem in timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>().ForeignCountryWorkTimeItems)
            {
                foreach (var visit in eventItem.CountryVisits)
                {
                    foreach (var duty50Activity in duty50Activities)
                    {
                        // Visits with no overlap are skipped; for the others, the activity's clone
                        // trimmed to the visit supplies the duration.
                        if (visit.EnterDate > duty50Activity.EndTime || visit.LeaveDate <= duty50Activity.StartTime)
                        {
                            continue;
                        }

                        var duty50ActivityCropedToVisit = duty50Activity.GetTrimmedClone(visit);

                        // The Duty50 cell for DayDate is indexed directly, so it must already
                        // exist.
                        eventItem.Duty50ChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += duty50ActivityCropedToVisit.EndTime - duty50ActivityCropedToVisit.StartTime;
                    }
                }
            }
        }
    }
}
