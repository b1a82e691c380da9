/*
 * Splits each day's non-rest activities around recorded break events and moves the split-off break
 * time into the timesheet event chosen by the breaks mapping. For each qualifying day, ProcessDay
 * computes a break limit and walks the day's activities in order. Each activity that gets split is
 * replaced in the day by its non-break pieces and its break pieces. Break pieces are then settled,
 * up to the remaining limit, by ProcessBreak. Settling subtracts a piece's duration from the event
 * that settled it before and adds it to the destination event, so moving time between events is a
 * transfer rather than double counting. The limit carries over from one activity to the next, and
 * it is unbounded unless only minimal breaks are mapped.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetBreaksCalculator : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// Gives the active contract for a date, which decides whether a day is processed at all.
        /// </summary>
        private readonly IDriverContractReaderModel _contractReader;
        /// <summary>
        /// Supplies the two work-break configuration values read in GetBreakLimitForDay.
        /// </summary>
        private readonly IModelCreator _modelCreator;

        public TimesheetBreaksCalculator(IDriverContractReaderModel contractReader, IModelCreator modelCreator)
        {
            _contractReader = contractReader;
            _modelCreator = modelCreator;
        }

        /// <summary>
        /// Skips days with no activity list, with no active contract, or whose contract type gives
        /// IsCivilLawAgreementOrSelfEmployment as true.
        /// </summary>
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (dayData.DayActivitiesWithoutRests is null)
            {
                return false;
            }

            DriverContract contract = _contractReader.FindActiveContract(dayData.DayDate);

            if (contract is null || contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }

            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            TimeSpan breakLimitForDay = GetBreakLimitForDay(dayData, timesheetPart, configuration);

            // A copy is iterated because ProcessBreaksFromActivity removes and adds activities in
            // the day's list.
            foreach (TimesheetCalculatorDriverActivity activity in dayData.DayActivitiesWithoutRests.ToList())
            {
                if (breakLimitForDay <= TimeSpan.Zero)
                {
                    break;
                }

                // Zero-length activities, and activities already settled as short breaks, are not
                // split. Their duration still counts against the limit, so short breaks already
                // taken reduce what may be mapped here.
                if (activity.Duration == TimeSpan.Zero || activity.SettledByEventType == typeof(ShortBreaksTimesheetChildEvent))
                {
                    breakLimitForDay -= activity.Duration;
                    continue;
                }

                // The limit returned here is what is left after this activity's break pieces were
                // settled, and it is passed on to the next activity.
                breakLimitForDay = ProcessBreaksFromActivity(timesheetPart, dayData, activity, configuration, breakLimitForDay);
            }
        }

        /// <summary>
        /// Public so a single break piece can be settled directly. The piece's duration is moved
        /// into the event picked by configuration.BreaksMapping.
        /// </summary>
        public void ProcessBreak(TimesheetPartModel timesheetPart, TimesheetExtendedDaySettings day, TimesheetCalculatorDriverActivity breakPartActivity, TimesheetConfiguration configuration)
        {
            ITimesheetEventWithValues<TimeSpan> destinationEvent = GetDestinationEvent(configuration.BreaksMapping, timesheetPart);

            // Breaks mapped to Duty50 or Duty100 are settled only on days with at least one
            // Driving activity. Otherwise the piece stays unsettled and keeps its previous
            // IsWorkingTimeActivity value.
            if ((destinationEvent is Duty50TimesheetEvent || destinationEvent is Duty100TimesheetEvent)
                && (day.DayActivitiesWithoutRests is null || day.DayActivitiesWithoutRests.All(x => !(x.Type == DriverActivity.ActivityTypes.Driving))))
            {
                return;
            }

            breakPartActivity.IsWorkingTimeActivity = IsMapingEventWorkingEvent(configuration.BreaksMapping);
            // This must run before the destination value is read below. If the piece was already
            // settled by the same event, the subtraction and the addition cancel, so the net
            // change is zero.
            SettleActivityAsBreak(breakPartActivity, day, destinationEvent, timesheetPart);

            destinationEvent.RefreshValue(day, destinationEvent.TimesheetDateToValue[day.DayDate].CellValue.Value + breakPartActivity.Duration);
        }

        /// <summary>
        /// Returns TimeSpan.MaxValue when every break may be mapped. Otherwise it returns the
        /// required break duration that DriverWorkBreakModel computes from the day's Driving and
        /// Work values, the source events of the day's breaks, and the last rest that has a source
        /// event.
        /// </summary>
        private TimeSpan GetBreakLimitForDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            if (!configuration.MapOnlyMinimalBreaks)
            {
                return TimeSpan.MaxValue;
            }

            bool requireValidCrewOnAvailabilityBreak = _modelCreator.Create<RequireValidCrewOnAvailabilityBreakConfiguration>().Value;
            bool allowWorkBreakInDaysWithDriving = _modelCreator.Create<AllowWorkBreakInDaysWithDrivingConfiguration>().Value;
            var minimalBreaks = new DriverWorkBreakModel() { AllowWorkBreakInDaysWithDriving = allowWorkBreakInDaysWithDriving, RequireValidCrewOnAvailabilityBreak = requireValidCrewOnAvailabilityBreak };
            TimeSpan daydrivingTime = timesheetPart.GetEvent<DrivingTimesheetChildEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            TimeSpan dayWorkTime = timesheetPart.GetEvent<WorkTimesheetChildEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            return minimalBreaks.GetRequiredBreakDuration(daydrivingTime, dayWorkTime, dayData.DayBreaksEvents.Where(x => x.SourceEvent != null).Select(x => x.SourceEvent).ToList(), dayData.DayRestsEvents.LastOrDefault(x => x.SourceEvent != null)?.SourceEvent);
        }

        /// <summary>
        /// Only a mapping to Work marks settled break pieces as working time. Duty50 and Duty100 do
        /// not.
        /// </summary>
        private bool IsMapingEventWorkingEvent(BreaksMappingDestination mapping)
        {
            if (mapping == BreaksMappingDestination.Work)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Any mapping value other than Duty50 or Duty100 falls back to the Work child event.
        /// </summary>
        private ITimesheetEventWithValues<TimeSpan> GetDestinationEvent(BreaksMappingDestination mapping, TimesheetPartModel timesheetPart)
        {
            if (mapping == BreaksMappingDestination.Duty50)
            {
                return timesheetPart.GetEvent<Duty50TimesheetEvent>();
            }

            if (mapping == BreaksMappingDestination.Duty100)
            {
                return timesheetPart.GetEvent<Duty100TimesheetEvent>();
            }

            return timesheetPart.GetEvent<WorkTimesheetChildEvent>();
        }

        /// <summary>
        /// Availability-based splitting is tried only when no break events match the activity
        /// directly. The original activity is replaced by its pieces in start order.
        /// </summary>
        private TimeSpan ProcessBreaksFromActivity(TimesheetPartModel timesheetPart, TimesheetExtendedDaySettings day, TimesheetCalculatorDriverActivity activity, TimesheetConfiguration configuration, TimeSpan breakLimitForDay)
        {
            List<TimesheetCalculatorBreak> breakEvents = GetBreakEventsForActivity(activity, day);
            if (!breakEvents.Any())
            {
                breakEvents = GetBreakEventsForAvailabilityActivity(activity, day);
            }
            List<TimesheetCalculatorDriverActivity> activityWithoutBreak = GetActivityWithoutBreak(activity, breakEvents);
            List<TimesheetCalculatorDriverActivity> breakActivities = GetBreakActivities(activity, breakEvents);
            day.DayActivitiesWithoutRests.Remove(activity);
            var allActivities = new List<TimesheetCalculatorDriverActivity>(activityWithoutBreak);
            allActivities.AddRange(breakActivities);
            foreach (TimesheetCalculatorDriverActivity item in allActivities.OrderBy(x => x.StartTime))
            {
                day.AddDayActivity(item);
            }
            // For example, with 10 min of limit left and a 15 min break piece, the piece is cut to
            // 10 min. A clone covering the remaining 5 min is added unsettled, and the limit drops
            // to zero, so any later pieces are skipped.
            foreach (TimesheetCalculatorDriverActivity breakActivity in breakActivities)
            {
                // Once the limit is used up, break pieces are not settled; the piece stays in the
                // day as added above.
                if (breakLimitForDay <= TimeSpan.Zero)
                {
                    continue;
                }

                if (breakLimitForDay < breakActivity.Duration)
                {
                    TimesheetCalculatorDriverActivity workingEvent = breakActivity.Clone();

                    breakActivity.EndTime = breakActivity.StartTime + breakLimitForDay.Duration();
                    workingEvent.StartTime = breakActivity.EndTime;

                    day.AddDayActivity(workingEvent);
                }

                breakLimitForDay -= breakActivity.Duration;

                ProcessBreak(timesheetPart, day, breakActivity, configuration);
            }

            // The list is re-sorted because the trimmed-off remainder clones are appended at the
            // end.
            day.DayActivitiesWithoutRests = day.DayActivitiesWithoutRests.OrderBy(x => x.StartTime).ToList();
            return breakLimitForDay;
        }

        /// <summary>
        /// Each break piece is a clone of the activity clipped to where it overlaps the break. A
        /// side is left unclipped when the break reaches past the activity on that side.
        /// </summary>
        private List<TimesheetCalculatorDriverActivity> GetBreakActivities(TimesheetCalculatorDriverActivity activity, List<TimesheetCalculatorBreak> breakEvents)
        {
            List<TimesheetCalculatorDriverActivity> resultActivities = new List<TimesheetCalculatorDriverActivity>();
            foreach (TimesheetCalculatorBreak breakEvent in breakEvents)
            {
                TimesheetCalculatorDriverActivity activityToProcess = activity.Clone();
                if (activity.StartTime <= breakEvent.StartTime)
                {
                    activityToProcess.StartTime = breakEvent.StartTime;
                }

                if (activity.EndTime >= breakEvent.EndTime)
                {
                    activityToProcess.EndTime = breakEvent.EndTime;
                }

                resultActivities.Add(activityToProcess);
            }

            return resultActivities;
        }

        /// <summary>
        /// Each break is applied in turn to every piece left by the previous breaks, so several
        /// breaks can cut one activity into many parts.
        /// </summary>
        private List<TimesheetCalculatorDriverActivity> GetActivityWithoutBreak(TimesheetCalculatorDriverActivity activity, List<TimesheetCalculatorBreak> breakEvents)
        {
            List<TimesheetCalculatorDriverActivity> itemsWithoutBreaks = new List<TimesheetCalculatorDriverActivity> { activity };
            foreach (TimesheetCalculatorBreak breakEvent in breakEvents)
            {
                List<TimesheetCalculatorDriverActivity> activityWithoutBreaks = new List<TimesheetCalculatorDriverActivity>();
                foreach (TimesheetCalculatorDriverActivity item in itemsWithoutBreaks)
                {
                    activityWithoutBreaks.AddRange(breakEvent.RemoveBreakPartFromActivity(item));
                }

                itemsWithoutBreaks = activityWithoutBreaks;
            }

            return itemsWithoutBreaks;
        }

        /// <summary>
        /// Only activities whose OriginalType is the enum default or NoData take breaks directly.
        /// Breaks that lie wholly before or wholly after the activity are skipped.
        /// </summary>
        private List<TimesheetCalculatorBreak> GetBreakEventsForActivity(TimesheetCalculatorDriverActivity activity, TimesheetExtendedDaySettings dayData)
        {
            List<TimesheetCalculatorBreak> breakList = new List<TimesheetCalculatorBreak>();

            if (activity.OriginalType != default(DriverActivity.ActivityTypes) && activity.OriginalType != DriverActivity.ActivityTypes.NoData)
            {
                return breakList;
            }

            foreach (TimesheetCalculatorBreak breakEvent in dayData.DayBreaksEvents)
            {
                if (
                    breakEvent.StartTime < activity.StartTime && breakEvent.EndTime <= activity.StartTime
                    || breakEvent.StartTime >= activity.EndTime && breakEvent.EndTime > activity.EndTime
                    )
                {
                    continue;
                }

                breakList.Add(breakEvent);
            }

            return breakList;
        }

        /// <summary>
        /// Applies only to Availability activities with Crew set. From the first overlapping break
        /// that leaves room, it builds one synthetic break of FirstPartialBreakTime that starts at
        /// the later of the break start and the activity start.
        /// </summary>
        private List<TimesheetCalculatorBreak> GetBreakEventsForAvailabilityActivity(TimesheetCalculatorDriverActivity activity, TimesheetExtendedDaySettings dayData)
        {
            List<TimesheetCalculatorBreak> breakList = new List<TimesheetCalculatorBreak>();

            if (
                activity.OriginalType != DriverActivity.ActivityTypes.Availability
                || !activity.Crew
            )
            {
                return breakList;
            }

            foreach (TimesheetCalculatorBreak breakEvent in dayData.DayBreaksEvents)
            {
                if (
                    breakEvent.StartTime < activity.StartTime && breakEvent.EndTime <= activity.StartTime
                    || breakEvent.StartTime >= activity.EndTime && breakEvent.EndTime > activity.EndTime
                    )
                {
                    continue;
                }

                DateTime breakStartForEvent = breakEvent.StartTime >= activity.StartTime
                    ? breakEvent.StartTime
                    : activity.StartTime;

                // The synthetic break must end within the activity. If it would not, the next
                // break event is tried.
                if (breakStartForEvent + FirstPartialBreakActivity.FirstPartialBreakTime > activity.EndTime)
                {
                    continue;
                }

                breakList.Add(new TimesheetCalculatorBreak()
                {
                    StartTime = breakStartForEvent,
                    EndTime = breakStartForEvent + FirstPartialBreakActivity.FirstPartialBreakTime
                });
                // At most one synthetic break is returned per availability activity.
                return breakList;
            }

            return breakList;
        }

        /// <summary>
        /// When the activity was settled earlier, its duration is taken out of that event's value
        /// for the day before the new settling event type is recorded.
        /// </summary>
        private void SettleActivityAsBreak(TimesheetCalculatorDriverActivity activityToSettle, TimesheetExtendedDaySettings day, ITimesheetEvent destinationEvent, TimesheetPartModel timesheetPart)
        {
            Type oldEventType = activityToSettle.SettledByEventType;
            if (oldEventType != null)
            {
                if ((timesheetPart.GetEvent(oldEventType) is ITimesheetEventWithValues<TimeSpan> oldEvent))
                {
                    oldEvent.TimesheetDateToValue[day.DayDate].CellValue.Value -= activityToSettle.Duration;
                }
            }

            activityToSettle.SettledByEventType = destinationEvent.GetType();
        }
    }
}
