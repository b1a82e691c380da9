/*
 * Finds stretches of driving that run longer than the permitted time without a qualifying break.
 * GetViolations builds break events from the activities using the four break conditions and passes
 * them to Processs. Processs splits the timeline into periods bounded by daily rests taken from
 * PostAlgorithmEventsOrdered, so that list must be set before the call. For each period it totals
 * driving and work time and asks a DriverWorkBreakModel whether breaks apply. If they do, it walks
 * the valid breaks in order, sums the driving since the last counted break and turns any excess
 * into a violation through ChcekViolation. Results are rebuilt on every call and exposed through
 * Violations and AlgorithmEvents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aladdin.HASP.Envelope;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class DrivingWithoutBreakViolationAlgo : IPostViolationProcessAlgo, IDriverViolationAlgo, IDrivingCalculationMethodSensitiveAlgo
    {
        /// <summary>
        /// Conditions handed to DivingEventsFinder in GetViolations; each read of the property
        /// yields new instances in this fixed order.
        /// </summary>
        public IEnumerable<EventConditions.Abstracts.EventCondition> AlgorithmConditions
        {
            get
            {
                yield return new LongBreak();
                yield return new PartialBreak();
                yield return new WorkBreak();
                yield return new WorkPartialBreak();
            }
        }

        /// <summary>
        /// Both lists are replaced at the start of every Processs call, so Violations and
        /// AlgorithmEvents return null until the first run.
        /// </summary>
        private List<IDriverViolation> _violation;
        private List<BaseEvent> _algorithmEvents;

        public bool RequireValidCrewOnAvailabilityBreak { get; set; }
        public bool AllowWorkBreakInDaysWithDriving        { get; set; }
        private readonly ICovid19TimeExtensionModel _covid19TimeExtensionModel;

        public  static readonly TimeSpan MaxDrivingWithoutBreak             = new TimeSpan(4, 30, 0);
        public  static readonly TimeSpan MaxCovid19ExtendedDrivingWithoutBreak = new TimeSpan(5, 30, 0);
        /// <summary>
        /// Decides which activities Processs counts as driving; a setter can swap the rule before
        /// processing.
        /// </summary>
        private IDrivingCalculationMethod _drivingCalculationMethod = new StandardDrivingCalculationMethod();
        public IDrivingCalculationMethod DrivingCalculationMethod
        {
            get => _drivingCalculationMethod;
            set => _drivingCalculationMethod = value;
        }

        public DrivingWithoutBreakViolationAlgo(ICovid19TimeExtensionModel covid19TimeExtensionModel)
        {
            _covid19TimeExtensionModel = covid19TimeExtensionModel;
        }

        public IEnumerable<IDriverViolation> Violations => _violation;

        public IEnumerable<BaseEvent> AlgorithmEvents => _algorithmEvents;
        public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }
        public List<IDriverViolation> PostAlgorithmViolations { get; set; }

        /// <summary>
        /// Needs PostAlgorithmEventsOrdered set first, because Processs reads the daily rests from
        /// it.
        /// </summary>
        public IEnumerable<IDriverViolation> GetViolations(IEnumerable<DriverActivity> driverActivities)
        {
            var divingEventsFinder  = new DivingEventsFinder(AlgorithmConditions.ToList());
            var algorithmEventsOrdered = divingEventsFinder.GetEvents(driverActivities);

            Processs(driverActivities.ToList(), algorithmEventsOrdered);
            return Violations;
        }

        /// <summary>
        /// The extended limit applies only when the model reports the given day inside the
        /// extension period.
        /// </summary>
        public TimeSpan GetMaxDrivingWithoutBreakForDay(DateTime dayDate)
        {
            if (!_covid19TimeExtensionModel.IsDayInConvid19ExtensionPeriod(dayDate, false))
            {
                return MaxDrivingWithoutBreak;
            }
            else
            {
                return MaxCovid19ExtendedDrivingWithoutBreak;
            }

        }

        /// <summary>
        /// Results come from the lists reset here; earlier results are discarded on each call.
        /// </summary>
        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0, Frequency = default(EnvelopeMethodProtectionFrequency))]
        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();
            _algorithmEvents = new List<BaseEvent>();

            // Types are matched exactly, so subclasses of the four break types are left out;
            // BreakTypeOrderIndex fixes the order of breaks that start at the same moment.
            var breakList = algorithmEventsOrdered.FindAll(i =>
                                                               i.GetType() == typeof(LongBreakActivity)    ||
                                                               i.GetType() == typeof(PartialBreakActivity) ||
                                                               i.GetType() == typeof(WorkBreakActivity)    ||
                                                               i.GetType() == typeof(WorkPartialBreakActivity))
                            .Cast<BreakEvent>()
                            .OrderBy(i => i.StartTime)
                            .ThenBy(i => i.BreakTypeOrderIndex)
                            .ToList();

            // Driving and work events are sorted by start and then end so they can be searched
            // with SortedListGetEventsBetween.
            var drivingEvents = driverActivities
                                .Where(i => _drivingCalculationMethod.IsDriving(i))
                                .OrderBy(i => i.StartTime)
                                .ThenBy(i => i.EndTime)
                                .ToList<BaseEvent>();

            var workingEvents = driverActivities
                                .Where(i => i.Type == DriverActivity.ActivityTypes.Work)
                                .OrderBy(i => i.StartTime)
                                .ThenBy(i => i.EndTime)
                                .ToList<BaseEvent>();

            
            // Only events whose direct base type is DailyRestActivity are kept, so a plain
            // DailyRestActivity or a deeper subclass is not treated as a day end.
            var dayEnds = PostAlgorithmEventsOrdered.FindAll(i => i.GetType().BaseType == typeof(DailyRestActivity))
                                                    .OrderBy(i => i.StartTime)
                                                    .Cast<DailyRestActivity>()
                                                    .ToList();

            // Can happen that there are no DailyRest events, than we need to check the whole file
            var allDayLong = new DriverWorkBreakModel()
                             {
                                 AllowWorkBreakInDaysWithDriving = AllowWorkBreakInDaysWithDriving,
                                 RequireValidCrewOnAvailabilityBreak = RequireValidCrewOnAvailabilityBreak,
                             };
            // The loop is iterating dayEnds, every iteration has two variables:
            // dayEnd (start) and nextDayEnd (end)
          
            for (int i = -1; i < dayEnds.Count; i++)
            {
                // Index -1 opens the period before the first rest and the last index closes the
                // one after the last rest; with rests R0 and R1 the periods are start–R0, R0–R1
                // and R1–end.
                var dayEnd = (i < 0) ? null : dayEnds[i];
                var nextDayEnd = (i+1 < dayEnds.Count) ? dayEnds[i+1] : null;

                // The period runs until the most significant part of the next rest begins, or has
                // no upper bound after the last rest.
                var dayEndTime = (nextDayEnd != null)? nextDayEnd.MostSignificantPartStartTime: DateTime.MaxValue;

                // Start of the period; DateTime.MinValue when there is no earlier rest.
                var breakEnd = dayEnd?.MostSignificantPartEndTime ?? DateTime.MinValue;
                // A zero-length long break at the period start acts as the first previous break,
                // so the first stretch is measured from the end of the rest.
                BreakEvent beforeBreak = new LongBreakActivity()
                                  {
                                      StartTime = breakEnd,
                                      EndTime = breakEnd,
                                  };

                // Breaks are taken by their start time, so a break starting in this period but
                // ending after dayEndTime is still included here.
                var GetBreakEvents = breakList.SortedListGetEventsBetween(dayEnd?.MostSignificantPartEndTime, dayEndTime, SearchMode.StartTimeBased);
                var breakEventsCount = GetBreakEvents.Count;
                var drivingTimeBeteweenBreaks = GetDrivingTimeBeteweenBreaks(breakEnd, dayEndTime, drivingEvents);
                // The same helper collects work events, so workTime sums work in the period the
                // same way drivingTime sums driving.
                var workTimeBeteweenBreaks = GetDrivingTimeBeteweenBreaks(breakEnd, dayEndTime, workingEvents);
                var drivingTime = drivingTimeBeteweenBreaks.Aggregate(TimeSpan.Zero,(sum, value) => value.Duration + sum );
                var workTime = workTimeBeteweenBreaks.Aggregate(TimeSpan.Zero,(sum, value) => value.Duration + sum );

                // Only breaks that end by dayEndTime are given to the model when it decides
                // whether a full break is needed.
                if (allDayLong.GetRequiredBreakDuration(drivingTime, workTime, GetBreakEvents.Where(x=>x.EndTime <= dayEndTime).ToList(), nextDayEnd) < LongBreakActivity.LongBreakTime && 
                    !allDayLong.IsRestWithDriving(GetBreakEvents.Where(x=>x.EndTime <= dayEndTime).ToList(), drivingTime,nextDayEnd))
                {
                    // In this branch no driving stretches are checked; at most the first work
                    // break or partial work break is recorded as an algorithm event.
                    if (allDayLong.CheckWorkInDayForBreak(workTime, drivingTime))
                    { 
                        var workEndActivity = GetBreakEvents.FirstOrDefault(x => x is WorkBreakActivity || x is WorkPartialBreakActivity);
                        if (workEndActivity != null)
                        {
                            _algorithmEvents.Add(workEndActivity);
                        }
                    }
                }
                else
                { 
                    //We iterate this loop one row further than required to also look at the driving time which ends not
                    //on the end of a break but on the End of the Reporting Day itself.  This is totally legal (thus <=)
                    for (int innerIndex = 0; innerIndex <= breakEventsCount; innerIndex++)
                    {
                        // The extra pass with a null break measures the driving after the last
                        // counted break up to the end of the period.
                        var breakEvent = (innerIndex < breakEventsCount) ? GetBreakEvents[innerIndex] : null;
                        // if the break event is not valid due to a missing crew for availabilty
                        // or it is a work break we just continue, we basically skip the row
                        if (breakEvent != null && (!breakEvent.IsValidBreak(dayEnds, RequireValidCrewOnAvailabilityBreak) || breakEvent is WorkBreakActivity || breakEvent is WorkPartialBreakActivity))
                        {
                            // A skipped break does not move beforeBreak, so driving on both sides
                            // of it is summed into one stretch.
                            continue;
                        }

                        // A break lying wholly inside the previous counted break adds nothing;
                        // with a previous break of 10:00–10:45, one of 10:15–10:30 is skipped.
                        if (AreCoveredBreaks(beforeBreak, breakEvent))
                        {
                            continue;
                        }
                        var startTime = beforeBreak.EndTime;
                        // The trailing stretch ends at the next rest's EndTime, not at the start
                        // of its most significant part, or has no bound after the last rest.
                        var endTime = breakEvent?.EndTime ?? nextDayEnd?.EndTime ?? DateTime.MaxValue;

                        //get driving times between that specific break
                        var drivingTimeBetweenBreaks = GetDrivingTimeBeteweenBreaks(startTime, endTime, drivingEvents);
                        //get summarized driving time between that specific break
                        var totalDrivingTimeBetweenBreaks = drivingTimeBetweenBreaks.Sum(i => i.Duration.Ticks);

                        // With no driving the times fall back to DateTime.MinValue and the total
                        // is zero, which never exceeds either limit, so no violation is added.
                        var violationStartTime = drivingTimeBetweenBreaks.Any() ? drivingTimeBetweenBreaks.Min(i => i.StartTime) : DateTime.MinValue;
                        var violationEndTime   = drivingTimeBetweenBreaks.Any() ? drivingTimeBetweenBreaks.Max(i => i.EndTime) : DateTime.MinValue;

                        var violation = ChcekViolation(violationStartTime, violationEndTime, new TimeSpan(totalDrivingTimeBetweenBreaks));
                        if (violation != null)
                        {
                            _violation.Add(violation);
                        }

                        // Only breaks that pass the checks above advance beforeBreak and are
                        // recorded as algorithm events.
                        if (breakEvent != null)
                        {
                            _algorithmEvents.Add(breakEvent);
                            beforeBreak = breakEvent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the events the search finds between the two times, or a new empty list when
        /// there are none.
        /// </summary>
        public List<BaseEvent> GetDrivingTimeBeteweenBreaks(DateTime breakEnd, DateTime? nextBreakEnd, List<BaseEvent> drivingActivitiesSorted)
        {
            var drivingActivityEvents = drivingActivitiesSorted.SortedListGetEventsBetween(
                                                                                           breakEnd,
                                                                                           nextBreakEnd,
                                                                                           SearchMode.StartTimeBased);
            if (!drivingActivityEvents.Any())
            {
                return new List<BaseEvent>();
            }
            return drivingActivityEvents;
        }

        /// <summary>
        /// True only when both breaks exist and the first fully encloses the second; a null second
        /// break gives false, so the trailing pass is never skipped.
        /// </summary>
        private  bool AreCoveredBreaks(BreakEvent firstBreak, BreakEvent secondBreak)
        {
            if (firstBreak != null && secondBreak != null && 
                firstBreak.StartTime <= secondBreak.StartTime && firstBreak.EndTime >= secondBreak.EndTime)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The limit is chosen from the local date of the stretch start; 5:00 of driving on a day
        /// with the 4:30 limit gives a violation of size 0:30, and 4:30 or less gives null.
        /// </summary>
        protected IDriverViolation ChcekViolation(DateTime violationStartTime, DateTime violationEndTime, TimeSpan drivingTime)
        {
            var localViolationStartTimeToCheckDate = violationStartTime.ConvertToLocalTime();

            var timePermitted = GetMaxDrivingWithoutBreakForDay(localViolationStartTimeToCheckDate);

            if (drivingTime > timePermitted)
            {
                return new DrivingWithoutBreakViolation()
                       {
                           ViolationStartTime = violationStartTime,
                           ViolationEndTime = violationEndTime,
                           ViolationSize = drivingTime - timePermitted,
                       };
            }
            return null;
        }
    }
}
