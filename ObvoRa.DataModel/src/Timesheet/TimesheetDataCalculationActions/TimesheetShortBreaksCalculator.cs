/*
 * Places up to three short breaks into each working day of a driver's timesheet and records their
 * total in the short-break event. ProcessDay sums driving and work time. It collects candidate
 * activities and daily rests, then orders them so that those where a break fits outside night time
 * come first. It then calls FindShortBreak once for the first break, and again when the day is
 * long enough. ProcessShortBreak carves a break of FirstPartialBreakTime off one end of the chosen
 * activity and shortens that activity in place. It also moves the carved time from its previous
 * event to the short-break event. Because activities are trimmed in place, each later call sees
 * the shortened durations left by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using DriverActivity = ObvoRa.DataModel.Containers.DriverActivity.DriverActivity;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetShortBreaksCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetShortBreaksCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var shortBreakEvent = timesheetPart.GetEvent<ShortBreaksTimesheetChildEvent>();
            // Every processed day gets a short-break entry, zero by default, before any early
            // return, so later lookups by date find a value.
            if (!shortBreakEvent.TimesheetDateToValue.ContainsKey(dayData.DayDate))
                shortBreakEvent.RefreshValue(dayData, new TimeSpan());

            if (dayData.DayActivitiesWithoutRests == null)
                return;

            DriverContract activeContract = _contractReader.FindActiveContract(dayData.DayDate);
            // Days without an active contract, or whose contract type is civil-law agreement or
            // self-employment, keep the zero value.
            if (activeContract == null || activeContract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return;
            }

            TimeSpan workTime = dayData
                .DayActivitiesWithoutRests
                .Where(x => x.Type == DriverActivity.ActivityTypes.Driving ||
                            x.Type == DriverActivity.ActivityTypes.Work)
                .Aggregate(new TimeSpan(), (sum, activity) => sum + activity.Duration);

            // In ByActivities mode a day with under 6h of driving plus work gets no break at all.
            if (configuration.ShortBreakMode == ShortBreakMode.ByActivities && workTime < new TimeSpan(6, 0, 0))
            {
                return;
            }

            // The dictionary indexer requires a planned-schedule value for this date to exist,
            // even in ByActivities mode where it is not used.
            TimeSpan plannedScheduledWorkTime = timesheetPart
                .GetEvent<PlannedScheduledWorkTimeTimesheetEvent>()
                .TimesheetDateToValue[dayData.DayDate]
                .CellValue
                .Value;

            var fitOnEmptyActivities = FitShortBreakOnActivityWithoutEvent(dayData);
            // Candidates are the non-rest activities plus one synthetic Rest activity per daily
            // rest, flagged IsDailyRestActivity. Only those lasting at least 15 minutes with
            // original type Driving, NoData, or crew Availability are kept.
            List<TimesheetCalculatorDriverActivity> activitiesInNoNightWorkOrder = dayData.DayActivitiesWithoutRests
                .ToList()
                .Concat(dayData.DayRestsEvents
                    .Select((TimesheetCalculatorDayRest x) =>
                        new TimesheetCalculatorDriverActivity(DriverActivity.ActivityTypes.Rest, x.StartTime, x.EndTime)
                    {
                        IsDailyRestActivity = true
                    }))
                .ToList()
                .Where(x => x.Duration >= new TimeSpan(0, 15, 0) && (x.OriginalType == DriverActivity.ActivityTypes.Driving || x.OriginalType == DriverActivity.ActivityTypes.NoData || (x.OriginalType == DriverActivity.ActivityTypes.Availability && x.Crew)))
                .OrderByDescending(x => CanFitShortBreakNotInNightTime(x, dayData, configuration))
                .ThenByDescending(x => IsActivityWithoutEvent(fitOnEmptyActivities, x, dayData))
                .ToList();
            // The first break is sought before the NoShortBreaks check, so that setting only
            // prevents the second and third breaks.
            FindShortBreak(true, activitiesInNoNightWorkOrder, timesheetPart, dayData, configuration);
            if (configuration.ShortBreakType == ShortBreakType.NoShortBreaks)
            {
                return;
            }

            // A second break is added above 9h, counted from driving plus work time in
            // ByActivities mode or from planned schedule time in BySchedule mode.
            if (configuration.ShortBreakMode == ShortBreakMode.ByActivities
                && workTime > new TimeSpan(9, 0, 0)
                || configuration.ShortBreakMode == ShortBreakMode.BySchedule
                && plannedScheduledWorkTime > new TimeSpan(9, 0, 0))
            {
                FindShortBreak(false, activitiesInNoNightWorkOrder, timesheetPart, dayData, configuration);
            }

            // A third break exists only in ByActivities mode, above 16h of driving plus work.
            if (configuration.ShortBreakMode == ShortBreakMode.ByActivities
                && workTime > new TimeSpan(16, 0, 0))
            {
                FindShortBreak(false, activitiesInNoNightWorkOrder, timesheetPart, dayData, configuration);
            }
        }

        private void FindShortBreak(
            bool isFirstBreak,
            List<TimesheetCalculatorDriverActivity> activitiesInNoNightWorkOrder,
            TimesheetPartModel timesheetPart,
            TimesheetExtendedDaySettings dayData,
            TimesheetConfiguration configuration)
        {
            // Driving and NoData candidates take priority over crew Availability; within each
            // group the precomputed list order decides.
            TimesheetCalculatorDriverActivity breakPartActivity =
                activitiesInNoNightWorkOrder.FirstOrDefault(x => x.Duration >= new TimeSpan(0, 15, 0) && (x.OriginalType == DriverActivity.ActivityTypes.Driving || x.OriginalType == DriverActivity.ActivityTypes.NoData));
            if (breakPartActivity == null)
                breakPartActivity = activitiesInNoNightWorkOrder.FirstOrDefault(x => x.Duration >= new TimeSpan(0, 15, 0) && (x.OriginalType == DriverActivity.ActivityTypes.Availability && x.Crew));

            if (breakPartActivity != null)
                ProcessShortBreak(isFirstBreak, timesheetPart, dayData, breakPartActivity, configuration);
        }

        private void ProcessShortBreak(bool isFirstBreak, TimesheetPartModel timesheetPart, TimesheetExtendedDaySettings day, TimesheetCalculatorDriverActivity breakPartActivity, TimesheetConfiguration configuration)
        {
            var shortBreakEvent = timesheetPart.GetEvent<ShortBreaksTimesheetChildEvent>();
            // The first break is skipped when the day already holds a non-zero short-break value.
            if (isFirstBreak && shortBreakEvent.TimesheetDateToValue.ContainsKey(day.DayDate) && shortBreakEvent.TimesheetDateToValue[day.DayDate].CellValue.Value != TimeSpan.Zero)
                return;

            if (!day.DayType.IsDayWithWorkDayType())
                return;

            // Work is done on a clone, so the original candidate can be trimmed separately below.
            TimesheetCalculatorDriverActivity shortBreakActivity = breakPartActivity.Clone();

            if (day.DayStartDate != null)
            {
                if (shortBreakActivity.EndTime > day.DayStartDate.Value.ConvertToLocalTime().AddDays(1).ProcessInvalidLocalDate().ConvertToUniversalTime())
                {
                    //Przypisanie do pierwszego dnia w połowie przerwy, gdy wychodzi poza ten dzień.
                    shortBreakActivity.EndTime = day.DayStartDate.Value.ConvertToLocalTime().AddDays(1).ProcessInvalidLocalDate().ConvertToUniversalTime();
                }
            }

            // Adjusting shortBreakActivity time.
            ShortBreakInDayTimePosition shortBreakInDayTimePosition = CanFitShortBreakNotInNightTime(shortBreakActivity, day, configuration);
            // NotFit is handled the same way as LeftSide, so the break always sits at one end of
            // the activity.
            if (shortBreakInDayTimePosition == ShortBreakInDayTimePosition.RightSide) // Fit on left side of night time
            {
                shortBreakActivity.StartTime = shortBreakActivity.EndTime - FirstPartialBreakActivity.FirstPartialBreakTime;
            }
            else // LeftSize
            {
                // With break length T, an activity 10:00–11:00 on the left side gives a break
                // 10:00–10:00+T.
                shortBreakActivity.EndTime = shortBreakActivity.StartTime + FirstPartialBreakActivity.FirstPartialBreakTime;
            }

            TimeSpan shortBreakTime;
            // A daily-rest break is not inserted as an activity; it only changes the event values
            // further down.
            if (!shortBreakActivity.IsDailyRestActivity)
            {
                // Creation new activity.
                shortBreakActivity.IsWorkingTimeActivity = true;
                // The break is moved off whatever event the clone carries as its settling type
                // before being assigned to the short-break event.
                SettleActivityAsBreak(shortBreakActivity, day, shortBreakEvent, timesheetPart);
                // Inserting at the original's index places the break directly before the trimmed
                // activity in the day list. Appending is used when the original is not in that
                // list, as with synthetic daily rests.
                int breakPartActivityIndex = day.DayActivitiesWithoutRests.IndexOf(breakPartActivity);
                if (breakPartActivityIndex >= 0)
                    day.InsertDayActivity(breakPartActivityIndex, shortBreakActivity);
                else
                    day.AddDayActivity(shortBreakActivity);
            }

            // Adjust break activity
            if (shortBreakInDayTimePosition == ShortBreakInDayTimePosition.RightSide)
                breakPartActivity.EndTime = breakPartActivity.EndTime - FirstPartialBreakActivity.FirstPartialBreakTime;
            else
                breakPartActivity.StartTime = breakPartActivity.StartTime + FirstPartialBreakActivity.FirstPartialBreakTime;

            // Count shortBreakTime.
            shortBreakTime = shortBreakActivity.Duration;
            // Later breaks add to the stored value, while the first break replaces it.
            if (!isFirstBreak && shortBreakEvent.TimesheetDateToValue.ContainsKey(day.DayDate))
            {
                shortBreakTime += shortBreakEvent.TimesheetDateToValue[day.DayDate].CellValue.Value;
            }

            // Add shortBreakable time.
            if (shortBreakActivity.IsDailyRestActivity)
            {
                // A break taken from daily rest lies outside scheduled work, so its length is also
                // written as a negative work-time reduction.
                day.IsShortBreakAboveSchedule = true;
                timesheetPart.GetEvent<WorkTimeReductionChildEvent>()
                             .RefreshValue(day, -shortBreakTime);
            }

            shortBreakEvent.RefreshValue(day, shortBreakTime);
        }

        /// <summary>
        /// Subtracts the activity's duration from the event that previously claimed it for this
        /// day, then reassigns the activity to the destination event. The indexer requires the
        /// previous event to have an entry for the day date.
        /// </summary>
        private void SettleActivityAsBreak(
            TimesheetCalculatorDriverActivity activityToSettle,
            [NotNull] TimesheetExtendedDaySettings day,
            [NotNull] ITimesheetEvent destinationEvent,
            [NotNull] TimesheetPartModel timesheetPart)
        {
            // Remove value added by event used on this activity to settlement.
            Type eventType = activityToSettle.SettledByEventType;
            if (eventType != null)
            {
                var eventWithValues = timesheetPart.GetEvent(eventType) as ITimesheetEventWithValues<TimeSpan>;
                if (eventWithValues != null)
                    eventWithValues.TimesheetDateToValue[day.DayDate].CellValue.Value -= activityToSettle.Duration;
            }

            // Fit to event
            activityToSettle.SettledByEventType = destinationEvent.GetType();
        }

        /// <summary>
        /// Builds day-date times from configuration: nightTimeEnd uses NightTimeStartHour on the
        /// day date, and nightTimeStart uses NightTimeEndHour on the next day. The result says at
        /// which end of the activity a break of FirstPartialBreakTime can lie outside that
        /// interval.
        /// </summary>
        private ShortBreakInDayTimePosition CanFitShortBreakNotInNightTime(
            [NotNull] TimesheetCalculatorDriverActivity activity,
            [NotNull] TimesheetExtendedDaySettings day,
            [NotNull] TimesheetConfiguration configuration)
        {
            DateTime nightTimeEnd = new DateTime(
                day.DayDate.Year,
                day.DayDate.Month,
                day.DayDate.Day,
                configuration.NightTimeStartHour.Hours,
                configuration.NightTimeStartHour.Minutes,
                0);
            DateTime nightTimeStart = new DateTime(
                day.DayDate.Year,
                day.DayDate.Month,
                day.DayDate.Day,
                configuration.NightTimeEndHour.Hours,
                configuration.NightTimeEndHour.Minutes,
                0).AddDays(1);

            // NotFit when the latest possible break would end by the NightTimeEndHour time on the
            // day date itself.
            if (activity.EndTime - FirstPartialBreakActivity.FirstPartialBreakTime <= nightTimeStart.AddDays(-1).ConvertToUniversalTime())
                return ShortBreakInDayTimePosition.NotFit;
            // NotFit when the earliest possible break would start no earlier than the
            // NightTimeStartHour time on the next day.
            if (activity.StartTime + FirstPartialBreakActivity.FirstPartialBreakTime >= nightTimeEnd.AddDays(1).ConvertToUniversalTime())
                return ShortBreakInDayTimePosition.NotFit;

            // NotFit when both ends of the activity leave room only inside the night interval
            // between those two times.
            if(activity.StartTime + FirstPartialBreakActivity.FirstPartialBreakTime >= nightTimeEnd.ConvertToUniversalTime()
                && activity.EndTime - FirstPartialBreakActivity.FirstPartialBreakTime <= nightTimeStart.ConvertToUniversalTime())
                return ShortBreakInDayTimePosition.NotFit;

            // If the start side only reaches into night time, the break goes at the activity's end
            // (RightSide); otherwise it goes at the start.
            if (activity.StartTime + FirstPartialBreakActivity.FirstPartialBreakTime >= nightTimeEnd.ConvertToUniversalTime())
                return ShortBreakInDayTimePosition.RightSide;

            return ShortBreakInDayTimePosition.LeftSide;
        }

        private bool IsActivityWithoutEvent(
            bool fitShortBreakOnActivityWithoutEvent,
            TimesheetCalculatorDriverActivity activity,
            TimesheetExtendedDaySettings day)
        {
            // When the rule does not apply, every activity ranks equally in this sort key.
            if (!fitShortBreakOnActivityWithoutEvent)
                return true;

            // True only if no break event of the day is contained, as judged by the static
            // Contains helper, within the activity's time span.
            return day.DayBreaksEvents.All(x =>
                !TimesheetCalculatorDriverActivity.Contains(activity.StartTime, activity.EndTime, x.StartTime, x.EndTime));
        }

        private bool FitShortBreakOnActivityWithoutEvent(
            TimesheetExtendedDaySettings day)
        {
            // True when the break events ending before DayEndDate add up to exactly
            // FirstPartialBreakTime. In that case candidates free of break events are preferred.
            return day.DayBreaksEvents.Where(x => x.EndTime < day.DayEndDate).Aggregate(new TimeSpan(),(sum, value)=> value.Duration + sum) ==
                FirstPartialBreakActivity.FirstPartialBreakTime;
        }


        private enum ShortBreakInDayTimePosition
        {
            NotFit,
            LeftSide,
            RightSide
        }
    }
}
