/*
 * Records time worked in France on days that SundayChecker reports as holidays, in the France
 * item's minimal holiday work cell. For each such day the cell is first reset to zero. Then every
 * holiday activity passed in by the base is checked against each recorded France visit, and the
 * length of its trimmed clone is added. Nothing is written if the countries dictionary has no
 * France entry or the part has no item for France.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetMinimalHolidayWorkTimeCalculator : TimesheetHolidayWorkTimeCalculator
    {
        /// <summary>
        /// Used on each call to look up the France entry.
        /// </summary>
        private readonly ICountriesDictionary _countriesDictionary;

        public TimesheetMinimalHolidayWorkTimeCalculator(IDriverContractReaderModel contractReader,
            IUnitOfWorkFactory unitOfWorkFactory, ICountriesDictionary countriesDictionary, IDriverActivityForActiveVehicleValidator activeVehicleValidator)
            : base(contractReader, unitOfWorkFactory, activeVehicleValidator)
        {
            _countriesDictionary = countriesDictionary;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // Only days accepted by SundayChecker are processed; every other day is skipped
            // entirely.
            var holidayChecker = new SundayChecker();
            if (!holidayChecker.IsHoliday(dayData.DayDate))
                return false;

            return true;
        }

        /// <summary>
        /// Zeroes the France holiday cell for the day; does nothing when France or its item is
        /// missing.
        /// </summary>
        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            var franceCountry = _countriesDictionary.GetCountryByCode(NationalityCodesConverter.FranceCountryCode);
            if (franceCountry == null)
            {
                return;
            }

            var foreignCountryEvent = timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>().GetItemForCountry(franceCountry);
            if (foreignCountryEvent == null)
            {
                return;
            }

            foreignCountryEvent.MinimalHolidayWorkChildEvent.RefreshValue(dayData, new TimeSpan());
        }

        protected override void ProcessAllHolidayActivitiesForDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, IList<TimesheetCalculatorDriverActivity> holidayActivities, TimesheetConfiguration configuration)
        {
            var countryVisitedOnHoliday = _countriesDictionary.GetCountryByCode(NationalityCodesConverter.FranceCountryCode);

            if (countryVisitedOnHoliday == null)
            {
                return;
            }

            var foreignCountryEvent = timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>().GetItemForCountry(countryVisitedOnHoliday);

            if (foreignCountryEvent == null)
            {
                return;
            }
            // Reset before accumulating, so running the same day again does not add its activities
            // twice.
            foreignCountryEvent.MinimalHolidayWorkChildEvent.RefreshValue(dayData, new TimeSpan());

            // Every activity is checked against every visit, so an activity overlapping two visits
            // contributes once for each.
            foreach (var countryVisit in foreignCountryEvent.CountryVisits)
            {
                foreach (var driverActivity in holidayActivities)
                {
                    ProcessHolidayActivityForCountry(dayData, countryVisit, foreignCountryEvent, driverActivity);
                }
            }
        }

        private void ProcessHolidayActivityForCountry(TimesheetExtendedDaySettings dayData,
            ForeignCountryWorkTimeTimesheetEvent.CountryVisit countryVisit,
            ForeignCountryWorkTimeTimesheetEvent foreignCountryEvent, TimesheetCalculatorDriverActivity activity)
        {
            // No overlap: the activity ends before the entry or starts at or after the leave time.
            if (countryVisit.EnterDate > activity.EndTime || countryVisit.LeaveDate <= activity.StartTime)
            {
                return;
            }

            var trimmedActivity = activity.GetTrimmedClone(countryVisit);

            // Adds the length of the activity clone trimmed by the visit.
            foreignCountryEvent.MinimalHolidayWorkChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += (trimmedActivity.EndTime - trimmedActivity.StartTime);
        }
    }
}
