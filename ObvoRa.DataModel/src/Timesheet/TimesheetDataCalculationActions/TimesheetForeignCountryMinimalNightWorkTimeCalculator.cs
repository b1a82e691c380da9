/*
 * Adds, for each foreign country visit, the night part of the day's activities to that country's
 * minimal night work cell for the day. The night window is set before each visit. Belgium and
 * Austria use fixed hours, and any other country, or no country, uses the configured night hours.
 * Each overlapping activity is trimmed against the visit, and its night time is summed by the
 * inherited calculation.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetForeignCountryMinimalNightWorkTimeCalculator : TimesheetNightWorkTimeCalculator
    {
        public TimesheetForeignCountryMinimalNightWorkTimeCalculator(IDriverContractReaderModel contractReader) : base(contractReader)
        {
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var @event = timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>();

            foreach (var foreignCountry in @event.ForeignCountryWorkTimeItems)
            {
                foreach (var countryVisit in foreignCountry.CountryVisits)
                {
                    // NightHourStart and NightHourEnd are instance state from the base class, so
                    // each visit sets its own window before its activities are summed.
                    SetNightWorkHoursForCountry(countryVisit.Country, configuration);

                    TimeSpan valueForDay = new TimeSpan();

                    foreach (var activityOccurence in dayData.WorkingDayActivities)
                    {
                        // Skips activities that end before the entry or start at or after the
                        // leave time.
                        if (countryVisit.EnterDate > activityOccurence.EndTime || countryVisit.LeaveDate <= activityOccurence.StartTime)
                        {
                            continue;
                        }
                        valueForDay += SumNightActivities(activityOccurence.GetTrimmedClone(countryVisit), dayData.DayDate);
                    }

                    // Adds to the cell rather than replacing it, so several visits recorded for
                    // one country on a day accumulate.
                    foreignCountry.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += valueForDay;
                }
            }
        }

        private void SetNightWorkHoursForCountry(Country country, TimesheetConfiguration configuration)
        {
            // A visit with no country uses the configured hours. Only the hour component is taken,
            // so 22:30 becomes 22.
            if (country == null)
            {
                NightHourStart = configuration.NightTimeStartHour.Hours;
                NightHourEnd = configuration.NightTimeEndHour.Hours;
                return;
            }

            if (country.NationId == NationalityCodesConverter.BelgiumCountryCode)
            {
                NightHourStart = 20;
                NightHourEnd = 6;
                return;
            }

            if (country.NationId == NationalityCodesConverter.AustriaCountryCode)
            {
                NightHourStart = 0;
                NightHourEnd = 5;
                return;
            }

            NightHourStart = configuration.NightTimeStartHour.Hours;
            NightHourEnd = configuration.NightTimeEndHour.Hours;
        }

        /// <summary>
        /// Empty override: this calculator resets no cell before ProcessDay adds to it.
        /// </summary>
        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
        }
    }
}
