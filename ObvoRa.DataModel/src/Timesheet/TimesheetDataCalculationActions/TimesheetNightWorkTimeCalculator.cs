/*
 * Computes each day's night work time for days whose active contract is not a civil law agreement
 * or self-employment. BeforeProcessing copies the configured night start and end hours and minutes
 * into the protected fields that the four Sum helpers read, so it has to run before any day is
 * processed. For every working activity of the day, SumNightActivities adds its overlap with four
 * windows: the day's morning, the day's evening up to midnight, the next morning, and the next
 * evening up to the following midnight. The day's total is rounded with CalculationRounding and
 * stored in NightWorkTimeEvent.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetNightWorkTimeCalculator : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// Clock parts of the night window, filled by BeforeProcessing: the start fields mark when
        /// night begins in the evening, and the end fields mark when it ends in the morning.
        /// </summary>
        protected int NightHourStart;
        protected int NightHourMinutesStart;
        protected int NightHourEnd;
        protected int NightHourMinutesEnd;

        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetNightWorkTimeCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            var contract = _contractReader.FindActiveContract(dayData.DayDate);
            if (contract == null || contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }
            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            NightWorkTimeEvent nightWorkTimeEvent = timesheetPart.GetEvent<NightWorkTimeEvent>();

            TimeSpan allNightTime = new TimeSpan();
            foreach (var activity in dayData.WorkingDayActivities)
            {
                allNightTime += SumNightActivities(activity, dayData.DayDate);
            }

            // Rounding is applied once to the day's total, not to each activity.
            TimeSpan roundedClosedTime = allNightTime.RoundTo(configuration.CalculationRounding);

            nightWorkTimeEvent.RefreshValue(dayData, roundedClosedTime);
        }

        protected override void BeforeProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            NightHourStart = configuration.NightTimeStartHour.Hours;
            NightHourMinutesStart = configuration.NightTimeStartHour.Minutes;
            NightHourEnd = configuration.NightTimeEndHour.Hours;
            NightHourMinutesEnd = configuration.NightTimeEndHour.Minutes;
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<NightWorkTimeEvent>().RefreshValue(dayData, new TimeSpan());
        }

        protected TimeSpan SumNightActivities(TimesheetCalculatorDriverActivity activity, DateTime dayDate)
        {
            // Example, with a 22:00 to 06:00 window and no zone offset: an activity from 21:00 to
            // 01:00 the next day gives 0 from the morning, 2 h from the evening (22:00 to
            // midnight), 1 h from the next morning (midnight to 01:00) and 0 from the next
            // evening, 3 h in all.
            return SumActivitiesFromMorning(activity, dayDate) +
                       SumActivitiesFromNight(activity, dayDate) +
                       SumActivitiesFromMorningNextDay(activity, dayDate) +
                       SumActivitiesFromNightNextDay(activity, dayDate);
        }

        /// <summary>
        /// Overlap of the activity with the part of the day before the night end time: an activity
        /// starting after that time gives zero, and one ending before it counts in full.
        /// </summary>
        private TimeSpan SumActivitiesFromMorning(TimesheetCalculatorDriverActivity activity, DateTime dayDate)
        {
            DateTime morning = new DateTime(dayDate.Year, dayDate.Month, dayDate.Day, NightHourEnd, NightHourMinutesEnd, 0);
            morning = morning.ConvertToUniversalTime();

            DateTime startActivityTime = activity.StartTime;
            DateTime endActivityTime = activity.EndTime;

            if (startActivityTime <= morning)
            {
                if (endActivityTime > morning)
                {
                    return (morning - startActivityTime);
                }

                return (endActivityTime - startActivityTime);
            }

            return new TimeSpan();
        }

        private TimeSpan SumActivitiesFromNight(TimesheetCalculatorDriverActivity activity, DateTime dayDate)
        {
            DateTime night = new DateTime(dayDate.Year, dayDate.Month, dayDate.Day, NightHourStart, NightHourMinutesStart, 0);
            night = night.ConvertToUniversalTime();

            DateTime startActivityTime = activity.StartTime;
            DateTime endActivityTime = activity.EndTime;

            // The end is clipped at the next midnight, so time after it is left to
            // SumActivitiesFromMorningNextDay.
            if (endActivityTime >= night && startActivityTime < dayDate.AddDays(1))
            {
                if (endActivityTime > dayDate.AddDays(1))
                {
                    endActivityTime = dayDate.AddDays(1);
                }

                if (startActivityTime < night)
                {
                    return (endActivityTime - night);
                }

                return (endActivityTime - startActivityTime);
            }

            return new TimeSpan();
        }

        /// <summary>
        /// Overlap with the next day's morning window, from the next midnight up to the night end
        /// time. The start is moved to midnight so the evening part already counted by
        /// SumActivitiesFromNight is not counted again.
        /// </summary>
        private TimeSpan SumActivitiesFromMorningNextDay(TimesheetCalculatorDriverActivity activity, DateTime dayDate)
        {
            // As for the same-day morning, the boundary is NightHourEnd with its minutes.
            DateTime morningNextDay = new DateTime(dayDate.AddDays(1).Year, dayDate.AddDays(1).Month, dayDate.AddDays(1).Day, NightHourEnd, NightHourMinutesEnd, 0);
            morningNextDay = morningNextDay.ConvertToUniversalTime();

            DateTime startActivityTime = activity.StartTime;
            DateTime endActivityTime = activity.EndTime;

            if (startActivityTime <= morningNextDay && endActivityTime > dayDate.AddDays(1))
            {
                if (startActivityTime < dayDate.AddDays(1))
                {
                    startActivityTime = dayDate.AddDays(1);
                }

                if (endActivityTime > morningNextDay)
                {
                    return (morningNextDay - startActivityTime);
                }

                return (endActivityTime - startActivityTime);
            }

            return new TimeSpan();
        }

        private TimeSpan SumActivitiesFromNightNextDay(TimesheetCalculatorDriverActivity activity, DateTime dayDate)
        {
            // The start hour is again taken with its minutes.
            DateTime nightNextDay = new DateTime(dayDate.AddDays(1).Year, dayDate.AddDays(1).Month, dayDate.AddDays(1).Day, NightHourStart, NightHourMinutesStart, 0);
            nightNextDay = nightNextDay.ConvertToUniversalTime();
            DateTime startActivityTime = activity.StartTime;
            DateTime endActivityTime = activity.EndTime;

            // Overlap with the next day's evening window, clipped at the midnight two days after
            // dayDate; an activity ending before the next night start contributes nothing.
            if (endActivityTime >= nightNextDay)
            {
                if (endActivityTime > dayDate.AddDays(2))
                {
                    endActivityTime = dayDate.AddDays(2);
                }

                if (startActivityTime < nightNextDay)
                {
                    return (endActivityTime - nightNextDay);
                }

                return (endActivityTime - startActivityTime);
            }

            return new TimeSpan();
        }
    }
}
