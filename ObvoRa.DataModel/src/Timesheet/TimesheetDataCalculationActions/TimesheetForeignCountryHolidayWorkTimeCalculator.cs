/*
 * Credits driver activity on holidays to the foreign-country work-on-holiday figures of a
 * timesheet part. The holiday step acts only when the holiday event reports the day's holiday work
 * time as not returned against the planned schedule. For every foreign work-time item, each
 * country visit is paired with each holiday activity. The part of the activity that overlaps the
 * visit is added to that item's work-on-holiday cell for the day.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetForeignCountryHolidayWorkTimeCalculator : TimesheetHolidayWorkTimeCalculator
    {
        public TimesheetForeignCountryHolidayWorkTimeCalculator(IDriverContractReaderModel contractReader, IUnitOfWorkFactory unitOfWorkFactory, IDriverActivityForActiveVehicleValidator activeVehicleValidator) : base(contractReader, unitOfWorkFactory, activeVehicleValidator)
        {
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            base.ProcessDay(dayData, timesheetPart, configuration);
        }

        protected override void ProcessAllHolidayActivitiesForDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, IList<TimesheetCalculatorDriverActivity> holidayActivities, TimesheetConfiguration configuration)
        {
            // When this check is false, the day adds nothing to any foreign-country cell.
            if(!timesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>().IsNotReturnedHolidayWorkTime(dayData.DayDate, timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>()))
            {
                return;
            }

            var foreignCountryEvent = timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>();

            // Because of this nesting, an activity that overlaps several visits is credited once
            // for each visit it overlaps.
            foreach (var intenationalWorkTimeEvent in foreignCountryEvent.ForeignCountryWorkTimeItems)
            {
                foreach (var countryVisit in intenationalWorkTimeEvent.CountryVisits)
                {
                    foreach (var holidayActivity in holidayActivities)
                    {
                        ProcessHolidayActivityForCountry(dayData, countryVisit, intenationalWorkTimeEvent, holidayActivity);
                    }
                }
            }
        }

        /// <summary>
        /// An empty override, so this calculator sets no default value for the day.
        /// </summary>
        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            
        }

        private void ProcessHolidayActivityForCountry(TimesheetExtendedDaySettings dayData, ForeignCountryWorkTimeTimesheetEvent.CountryVisit countryVisit, ForeignCountryWorkTimeTimesheetEvent foreignCountryEvent, TimesheetCalculatorDriverActivity activity)
        {
            // Skips pairs with no overlap: a visit entered after the activity ends, or left at or
            // before it starts. A visit entered exactly at the activity's end still passes.
            if (countryVisit.EnterDate > activity.EndTime || countryVisit.LeaveDate <= activity.StartTime)
            {
                return;
            }

            var workTime = activity.GetTrimmedClone(countryVisit);

            // Adds the trimmed clone's length (end minus start) to the day's cell, accumulating
            // across visits and activities.
            foreignCountryEvent.WorkOnHolidayChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += workTime.EndTime - workTime.StartTime;
        }
    }
}
