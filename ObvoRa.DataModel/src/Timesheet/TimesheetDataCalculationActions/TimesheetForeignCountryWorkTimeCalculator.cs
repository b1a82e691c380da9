/*
 * Sets the calculated work time of each foreign country event and applies an amplitude check to
 * France only. ProcessPart first copies every event's daily work time into its calculated work
 * time event and marks the source as Events. For France it then compares the month's work time
 * total with its amplitude total. When work time is under 75% of amplitude, the calculated values
 * are rebuilt from the amplitude, reduced either to 75% of it or by a fixed 63 hours, and spread
 * over the days in proportion to each day's amplitude.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetForeignCountryWorkTimeCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly ICountriesDictionary _countriesDictionary;

        public TimesheetForeignCountryWorkTimeCalculator(ICountriesDictionary countriesDictionary)
        {
            _countriesDictionary = countriesDictionary;
        }

        protected override void ProcessPart(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // Runs first so that every event, France included, has calculated values even when the
            // checks below return early or change nothing.
            CopyForeignWorkTimeForTimesheetPart(timesheetPart);

            // France is the only country checked against the amplitude rule below.
            var franceCountry = _countriesDictionary.GetCountryByCode(NationalityCodesConverter.FranceCountryCode);

            ForeignCountryContainerTimesheetEvent foreignWorkTimeEvent = timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>();

            if (franceCountry == null || !foreignWorkTimeEvent.ExistsItemForCountry(franceCountry)) return;
            ForeignCountryWorkTimeTimesheetEvent franceEvent = foreignWorkTimeEvent.GetItemForCountry(franceCountry);

            TimeSpan calculatedWorkTimeTotal = franceEvent.TimesheetDateToValue.Values
                .Select(x => x.CellValue.Value).Aggregate((sum, value) => sum + value);
            TimeSpan amplitudeWorkTimeTotal = franceEvent.AmplitudeEvent.TimesheetDateToValue.Values
                .Select(x => x.CellValue.Value).Aggregate((sum, value) => sum + value);

            // Both branches need work time below 75% of amplitude A, and 0.75A >= A - 63h holds
            // exactly when A is at most 252h. Example: A of 200h with 140h of work gives
            // AmplitudePart, reducing to 150h; A of 300h with 200h of work gives ReducedAmplitude,
            // 300h - 63h = 237h.
            if (calculatedWorkTimeTotal < amplitudeWorkTimeTotal)
            {
                if (calculatedWorkTimeTotal.Ticks < amplitudeWorkTimeTotal.Ticks * 0.75)
                {
                    if (amplitudeWorkTimeTotal.Ticks * 0.75 >= (amplitudeWorkTimeTotal - new TimeSpan(63, 0, 0)).Ticks)
                    {
                        SetWorkTimeAsAmplitudePart(franceEvent);
                        return;
                    }
                }
                if (calculatedWorkTimeTotal.Ticks < amplitudeWorkTimeTotal.Ticks * 0.75)
                {
                    if (amplitudeWorkTimeTotal.Ticks * 0.75 < (amplitudeWorkTimeTotal - new TimeSpan(63, 0, 0)).Ticks)
                    {
                        SetWorkTimeAsReducedAmplitude(franceEvent);
                    }
                }
            }
        }

        private void CopyForeignWorkTimeForTimesheetPart(TimesheetPartModel timesheetPart)
        {
            foreach (var foreignWorkTimeEvent in timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>().ForeignCountryWorkTimeItems)
            {
                foreignWorkTimeEvent.CalculatedWorkTimeEvent.WorkTimeSource = TimesheeteEventForeignWorkTimeSourceType.Events;
                foreach (var workTime in foreignWorkTimeEvent.TimesheetDateToValue.Values)
                {
                    foreignWorkTimeEvent.CalculatedWorkTimeEvent.RefreshValue(workTime.DaySettings, workTime.CellValue.Value);
                }
            }
        }

        private void SetWorkTimeAsAmplitudePart(ForeignCountryWorkTimeTimesheetEvent foreignWorkEvent)
        {
            foreignWorkEvent.CalculatedWorkTimeEvent.WorkTimeSource = TimesheeteEventForeignWorkTimeSourceType.AmplitudePart;
            TimeSpan amplitudeWorkTimeTotal = foreignWorkEvent.AmplitudeEvent.TimesheetDateToValue.Values.Aggregate(TimeSpan.Zero,
                (sum, value) => sum + value.CellValue.Value);
            // Despite its name, this holds 75% of the amplitude total, and the amount passed on to
            // be removed is the remaining 25%, for example 50h of a 200h amplitude.
            TimeSpan minutesToReduce = new TimeSpan((long)(amplitudeWorkTimeTotal.Ticks * 0.75)).TrimSeconds();
            CopyReducedAmplitudeTime(foreignWorkEvent, amplitudeWorkTimeTotal - minutesToReduce);
        }

        private void SetWorkTimeAsReducedAmplitude(ForeignCountryWorkTimeTimesheetEvent foreignWorkEvent)
        {
            foreignWorkEvent.CalculatedWorkTimeEvent.WorkTimeSource = TimesheeteEventForeignWorkTimeSourceType.ReducedAmplitude;
            TimeSpan minutesToReduce = new TimeSpan(0, 63 * 60, 0);
            CopyReducedAmplitudeTime(foreignWorkEvent, minutesToReduce);
        }

        /// <summary>
        /// Overwrites the calculated work time with the amplitude minus minutesToReduce, spread
        /// across days in two passes.
        /// </summary>
        private void CopyReducedAmplitudeTime(ForeignCountryWorkTimeTimesheetEvent foreignWorkEvent, TimeSpan minutesToReduce)
        {
            var minutesLeftToReduce = minutesToReduce;
            TimeSpan amplitudeWorkTimeTotal = foreignWorkEvent.AmplitudeEvent.TimesheetDateToValue.Values.Aggregate(TimeSpan.Zero,
                (sum, value) => sum + value.CellValue.Value);
            foreach (ITimesheetCell<TimeSpan> amplitudeCell in foreignWorkEvent.AmplitudeEvent.TimesheetDateToValue.Values)
            {
                // Once the reduction is used up, the remaining days keep their full amplitude.
                if (minutesLeftToReduce <= TimeSpan.Zero)
                {
                    foreignWorkEvent.CalculatedWorkTimeEvent.RefreshValue(amplitudeCell.DaySettings, amplitudeCell.CellValue.Value);
                    continue;
                }
                // Each day's share is proportional to its amplitude: with 10h total and 2.5h to
                // remove, a 4h day loses 1h, trimmed by TrimSeconds and never more than the day's
                // own amplitude.
                var timeToReduceFromDay = new TimeSpan((long)((double)amplitudeCell.CellValue.Value.Ticks / amplitudeWorkTimeTotal.Ticks * minutesToReduce.Ticks)).TrimSeconds();
                if (timeToReduceFromDay > amplitudeCell.CellValue.Value)
                    timeToReduceFromDay = amplitudeCell.CellValue.Value;
                foreignWorkEvent.CalculatedWorkTimeEvent.RefreshValue(amplitudeCell.DaySettings,
                    amplitudeCell.CellValue.Value - timeToReduceFromDay);
                minutesLeftToReduce -= timeToReduceFromDay;
            }
            // Trimming can leave a remainder, which is taken one minute per pass from each
            // calculated cell holding at least a minute. The flag means another pass is useful; it
            // turns false when a whole pass removed nothing, and that ends the loop.
            bool stopLoop = true;
            while (minutesLeftToReduce > TimeSpan.Zero && stopLoop)
            {
                stopLoop = false;
                foreach (ITimesheetCell<TimeSpan> calculatedCell in foreignWorkEvent.CalculatedWorkTimeEvent.TimesheetDateToValue.Values)
                {
                    if (minutesLeftToReduce <= TimeSpan.Zero) return;

                    if (calculatedCell.CellValue.Value >= new TimeSpan(0, 1, 0))
                    {
                        foreignWorkEvent.CalculatedWorkTimeEvent.RefreshValue(calculatedCell.DaySettings,
                        calculatedCell.CellValue.Value - new TimeSpan(0, 1, 0));
                        minutesLeftToReduce -= new TimeSpan(0, 1, 0);
                        stopLoop = true;
                    }
                }
            }
        }
    }
}
