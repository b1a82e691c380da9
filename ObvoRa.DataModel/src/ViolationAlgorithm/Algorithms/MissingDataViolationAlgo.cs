/*
 * Flags days where a driver with unchanged, card-recorded driving has no matching start or end
 * place entry, and days containing long stretches of no data. Processs first takes this
 * algorithm's earlier start/end-place violations out of PostAlgorithmViolations and files them by
 * local date in a shared dictionary. It then walks each pair of consecutive daily rests to check
 * start and end places, and then scans each calendar day for no-data activities. That order
 * matters: the no-data pass turns a date that already holds a start/end entry into a combined
 * violation. All dictionary values are finally appended to Violations next to the per-check
 * manual-entry violations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Enums;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.ViolationsCharges;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
   
    public class MissingDataViolationAlgo : IPostViolationProcessAlgo,IDriverViolationAlgo
    {
        //start/end place
        private readonly TimeSpan _startPlaceHoursShift;
        /// <summary>
        /// Widens the window around the next daily rest's start in which an end place is accepted,
        /// on both sides; it also sets how early the end-place cursor may stop.
        /// </summary>
        private readonly TimeSpan _endPlaceHoursShift;
        /// <summary>
        /// When true, the end-place window stretches from before the next rest's start to after the
        /// next rest's end (capped by a border time) instead of centring on the rest start.
        /// </summary>
        private readonly bool _allowEndPlaceOnDailyRest;

        //nodata
        private readonly bool _showNoDataActivityViolation;
        /// <summary>
        /// No-data activities shorter than this are ignored when deciding whether a day is flagged.
        /// </summary>
        private readonly TimeSpan _minimalNoDataActivityCausingViolation;

        /// <summary>
        /// Keyed by local calendar date, so each date holds at most one start/end or no-data
        /// violation; shared by all three check methods and refilled on every Processs call.
        /// </summary>
        private Dictionary<DateTime, IDriverViolation> _existingViolations;
        /// <summary>
        /// Output list, recreated at the start of Processs; holds the manual-entry place violations
        /// plus, at the end, every dictionary entry.
        /// </summary>
        private List<IDriverViolation> _violation;

        public IEnumerable<EventCondition> AlgorithmConditions
        {
            get
            {
                yield return new DriverWorkPlace();
                yield return new TachographChartViolationsCondition();
            }
        }

        /// <summary>
        /// kontrola brany start/end medzi dvoma daily restami a kontrola dni bez dat (nodata)
        /// </summary>
        /// <param name="startPlaceHoursShift">Cas po konci daily rest v ktorom je pripustne zacat pracovisko</param>
        /// <param name="endPlaceHoursShift">Cas pred/po zaciatku daily rest v ktorom je pripustne skoncit pracovisko</param>
        /// <param name="allowEndPlaceOnDailyRest">True = endplace je pripustne dat aj pocas nasledujuceho daily restu</param>
        public MissingDataViolationAlgo(TimeSpan startPlaceHoursShift, TimeSpan endPlaceHoursShift, bool allowEndPlaceOnDailyRest,bool showNoDataActivityViolation,TimeSpan minimalNoDataActivityCausingViolation)
        {
            _startPlaceHoursShift = startPlaceHoursShift;
            _endPlaceHoursShift = endPlaceHoursShift;
            _allowEndPlaceOnDailyRest = allowEndPlaceOnDailyRest;
            _showNoDataActivityViolation = showNoDataActivityViolation;
            _minimalNoDataActivityCausingViolation = minimalNoDataActivityCausingViolation;
        }

        /// <summary>
        /// Stays null until Processs has run once.
        /// </summary>
        public IEnumerable<IDriverViolation> Violations => _violation;

        public IEnumerable<BaseEvent> AlgorithmEvents => null;
        
        /// <summary>
        /// Must be set before Processs; daily rests are taken from it.
        /// </summary>
        public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }
        /// <summary>
        /// Must be set before Processs, which removes this algorithm's previous violations from it.
        /// </summary>
        public List<IDriverViolation> PostAlgorithmViolations { get; set; }


        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            // ToDictionary below throws if two previous violations start on the same local date.
            _violation = new List<IDriverViolation>();

            // get orphan violations - violations with no start-end place or nodata

            _existingViolations =
                PostAlgorithmViolations.Where(
                                x => x is MissingDataStartEndPlaceViolation)
                                .ToDictionary(x => x.ViolationStartTime.ConvertToLocalTime().Date);
                                
                    
            // remove existing violations
            _existingViolations.Values.ForEach(x => PostAlgorithmViolations.Remove(x));

            // process violations
            ProcessStartEndPlaces(driverActivities,algorithmEventsOrdered);
            // Runs after the start/end pass so that it can find and upgrade entries that pass
            // created for the same date.
            ProcessNoDataActivities(driverActivities);

            // Add back changed (or unchanged) violations
            _violation.AddRange(_existingViolations.Values.ToList());
        }

        private void ProcessNoDataActivities(List<DriverActivity> driverActivities)
        {
            if (!_showNoDataActivityViolation)
                return;

            // Needs more than two activities with bounded ends, because the scan runs from the
            // local date on which the first activity ends to the local date on which the last one
            // starts.
            if (driverActivities.Count <= 2 ||
                    driverActivities.First().EndTime == DateTime.MaxValue ||
                    driverActivities.Last().StartTime == DateTime.MinValue)
            {
                return;
            }

            var fisrtDate = driverActivities.First().EndTime.ConvertToLocalTime().Date;
            var lastDate = driverActivities.Last().StartTime.ConvertToLocalTime().Date;

            // The last date is excluded: if the first activity ends on the 2nd and the last starts
            // on the 5th, days 2, 3 and 4 are checked.
            for (var date = fisrtDate; date < lastDate; date = date.AddDays(1))
            {

                // check nodata only on period which has amount change functionality
                if (date < ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                    continue;

				// Do not get violation on today day
				if (date > DrivingAnalizator.AnalizatorMaxDate)
					continue;

                var dayStart = date.ConvertToUniversalTime();
                // The day window closes at 23:59 local time, so the final minute of the day falls
                // outside it.
                var dayEnd = new DateTime(date.Year, date.Month, date.Day, 23, 59, 0).ConvertToUniversalTime();

                var dayActivities = driverActivities.SortedListGetEventsBetweenCutAtBorder(dayStart, dayEnd);
                
                // Short activities are filtered out first, so a day with only a 30-minute no-data
                // gap and a 1-hour minimum is skipped; an empty day is skipped too, since All on
                // an empty sequence is true.
                if (dayActivities.Where(x => x.Duration >= _minimalNoDataActivityCausingViolation)
                    .All(x => x.Type != DriverActivity.ActivityTypes.NoData))
                    continue;

                if (_existingViolations.ContainsKey(date))
                {
                    var violation = _existingViolations[date];
                    // A date that already has a start/end violation keeps its times and size but
                    // changes to the combined type.
                    _existingViolations[date] = new MissingDataStartEndPlaceNoDataViolation()
                    {
                        ViolationStartTime = violation.ViolationStartTime,
                        ViolationEndTime = violation.ViolationEndTime,
                        ViolationSize = violation.ViolationSize,
                    };
                }
                else
                {
                    // The size is the summed duration of every activity cut to the day window, not
                    // only the no-data ones.
                    _existingViolations[date] = new MissingDataNoDataViolation()
                    {
                        ViolationStartTime = dayStart,
                        ViolationEndTime = dayEnd,
                        ViolationSize = dayActivities.Aggregate(TimeSpan.Zero, (sum, activity) => sum + activity.Duration)
                    };
                }
            }
        }

        private void ProcessStartEndPlaces(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            // Matches only types whose direct base is DailyRestActivity, so DailyRestActivity
            // itself and deeper subclasses are left out.
            var dailyRestActivities =
                PostAlgorithmEventsOrdered.FindAll(i => i.GetType().BaseType == typeof(DailyRestActivity))
                    .Cast<DailyRestActivity>().OrderBy(x => x.StartTime).ToList();

            var places = algorithmEventsOrdered
                .FindAll(i => i.GetType() == typeof(DriverPlace) || i.GetType().IsSubclassOf(typeof(DriverPlace)))
                .Cast<DriverPlace>().OrderBy(x => x.StartTime).ToList();

            var startPlaces = places.Where(x => x.EntryType == DriverPlace.PlaceEntryType.Begin).ToList();
            var endPlaces = places.Where(x => x.EntryType == DriverPlace.PlaceEntryType.End).ToList();

            // Both cursors start at the first place of their kind and only move forward, which
            // works because places and rests are both sorted by start time.
            var startPlace = startPlaces.FirstOrDefault();
            var endPlace = endPlaces.FirstOrDefault();

            foreach (var discontDailyRest in dailyRestActivities)
            {
                var nextDailyRest = dailyRestActivities.GetNextEvent(discontDailyRest);

                // The last rest has no following rest and is skipped, so a final open-ended
                // working period is never checked.
                if (!BaseEvent.AreEqual(discontDailyRest, nextDailyRest) && nextDailyRest != null)
                {
                    var dailyRestEnd = discontDailyRest.EndTime;
                    var nextDailyRestEnd = nextDailyRest.EndTime;

                    // The working period runs from this rest's end to the next rest's end, cut at
                    // those borders, with no-data activities removed.
                    var betweenDaysActivities = driverActivities
                        .SortedListGetEventsBetweenCutAtBorder(dailyRestEnd, nextDailyRestEnd)
                        .Where(
                            x =>
                                x.Type != DriverActivity.ActivityTypes.NoData).ToList();

                    var manualEntriesShift = ManualEntriesAndRestShift(betweenDaysActivities);

                    // The cursor returned here is kept for the next iteration; once it becomes
                    // null it stays null for all later rests.
                    startPlace = GetDriverPlaceForDailyRest(startPlace, discontDailyRest, startPlaces);

                    CheckStartPlaceViolation(discontDailyRest, nextDailyRest, startPlace, manualEntriesShift, betweenDaysActivities);

                    endPlace = GetDriverPlaceForNextDailyRest(endPlace, nextDailyRest,endPlaces);

                    CheckEndPlaceViolation(discontDailyRest, nextDailyRest, endPlace, manualEntriesShift, betweenDaysActivities, driverActivities);
                }
            }
        }
        
        private void CheckStartPlaceViolation(BaseEvent dailyRest, BaseEvent nextDailyRest,
                                              DriverPlace startPlace, TimeSpan manualEntriesShift,
                                              List<DriverActivity> dayActivities)
        {
            // Rests ending before the first amounts-change date are never checked.
            if (dailyRest.EndTime < ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                return;

            // kontrola platnost sa robi len ak je na den potvrdena regulerna prevadzka
            // ak je den len ciastocne komplikovany a nic sa na ceskej karte nevypisalo tak sa negenereje chyba
            if (dayActivities.Any() &&
                dayActivities.Any(x => !x.Changed && x.Source == DriverActivity.SourceType.Normal &&
                                       x.Type == DriverActivity.ActivityTypes.Driving))
            {
                // Only the first driving activity is tested: it must come from the card in normal
                // form, have no tachograph chart and not be edited by the user, or no start
                // violation is raised.
                var firstDriving = dayActivities.FirstOrDefault(x => x.Type == DriverActivity.ActivityTypes.Driving);
                if (firstDriving != null && firstDriving.Source == DriverActivity.SourceType.Normal)
                {
                    if (!firstDriving.DriverTachographChartId.HasValue && !firstDriving.IsModifiedByUser)
                    {
                        // A start place must not lie before midnight of the rest's end date, or
                        // before the rest's start if that is later.
                        var borderStart = dailyRest.EndTime.Date.ConvertToUniversalTime();
                        if (dailyRest.StartTime > borderStart)
                            borderStart = dailyRest.StartTime;

                        var startPlaceStart = startPlace?.StartTime.Truncate();

                        // ak start place sedi s povolenym posunom tak to preskocime
                        if (startPlaceStart != null)
                        {
                            // Example: rest ends 06:00, start shift 2h, manual shift 30min; a
                            // start place up to 08:30 that is not before the border is accepted,
                            // while one at 09:00 leads to a violation.
                            if ((dailyRest.EndTime.Add(_startPlaceHoursShift) + manualEntriesShift >=
                                startPlaceStart.Value)
                                && borderStart <= startPlaceStart.Value)
                                return;
                        }

                        var violationStart = dailyRest.EndTime + manualEntriesShift;
                        // Stays MaxValue only if no next rest is passed; the caller always passes
                        // one.
                        var violationEnd = DateTime.MaxValue;

                        //pokial je dalsi event daily rest tak tam konci breaching
                        if (nextDailyRest != null)
                            violationEnd = nextDailyRest.StartTime;

                        // For a split rest the violation ends where the second part begins instead
                        // of where the whole rest begins.
                        var partialDailyRest = nextDailyRest as DailyPartialRegularRestActivity;
                        if (partialDailyRest != null)
                            violationEnd = partialDailyRest.SecondPartRestStartTime;
                       
                        // A date that already has an entry, including one from an earlier run,
                        // gets neither a new dictionary entry nor a manual-entry violation.
                        if (!_existingViolations.ContainsKey(violationStart.ConvertToLocalTime().Date))
                        {
                            _existingViolations[violationStart.ConvertToLocalTime().Date] = new MissingDataStartEndPlaceViolation()
                            {
                                ViolationStartTime = violationStart,
                                ViolationEndTime = violationEnd,
                                ViolationSize = violationEnd - violationStart
                            };

                            _violation.Add(new MissingManualEntryPlaceViolation()
                            {
                                ViolationStartTime = violationStart,
                                ViolationEndTime = violationEnd,
                                ViolationSize = violationEnd - violationStart
                            });
                        }
                    }
                }
            }
        }

        private void CheckEndPlaceViolation(DailyRestActivity dailyRest, DailyRestActivity nextDailyRest,
                                            DriverPlace endPlace, TimeSpan manualEntriesShift,
                                            List<DriverActivity> dayActivities,
                                            List<DriverActivity> driverActivities)
        { // kontrola platnost sa robi len ak je na den potvrdena regulerna prevadzka
          // ak je den len ciastocne komplikovany a nic sa na ceskej karte nevypisalo tak sa negenereje chyba

            if (dailyRest.EndTime < ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                return;

            // Same gate as the start check, but the last driving activity of the period is the one
            // that must be card-recorded, chart-free and unedited.
            if (dayActivities.Any() &&
            dayActivities.Any(x => !x.Changed && x.Source == DriverActivity.SourceType.Normal &&
                                    x.Type == DriverActivity.ActivityTypes.Driving))
            {
                var lastActivity = dayActivities.LastOrDefault(x => x.Type == DriverActivity.ActivityTypes.Driving);
                if (lastActivity != null && lastActivity.Source == DriverActivity.SourceType.Normal)
                {
                    if (!lastActivity.DriverTachographChartId.HasValue && !lastActivity.IsModifiedByUser)
                    {
                        // Without the daily-rest allowance this value matters only for the
                        // ferry/train check, since CheckEndPlaceCondition then ignores its third
                        // argument.
                        var dailyRestStart = nextDailyRest.EndTime;

                        if (_allowEndPlaceOnDailyRest)
                        {
                            if (dailyRest.EndTime < DateTime.MaxValue)
                            {
                                // The window end is capped at this rest's end plus the crew or
                                // single border time; crew rests are recognised by their two crew
                                // types.
                                var borderEnd = dailyRest.EndTime +
                                                (nextDailyRest is DailyCrewRegularRestActivity ||
                                                 nextDailyRest is DailyCrewIrregularRestActivity
                                                     ? DailyRestViolationCompute.CrewDailyRestBorderTime
                                                     : DailyRestViolationCompute.SingleDailyRestBorderTime);

                                if (dailyRestStart > borderEnd)
                                  dailyRestStart = borderEnd;
                            }
                        }

                        // The extra minute means the window end is already one minute past the cap
                        // before CheckEndPlaceCondition adds its own minute.
                        if (dailyRestStart < DateTime.MaxValue)
                            dailyRestStart = dailyRestStart.AddMinutes(1); // Have to be greater !!

                        var endPlaceTruncate = endPlace?.StartTime.Truncate();

                        var dailyRestBorderTime = nextDailyRest.StartTime;
                        var partialDailyRest = nextDailyRest as DailyPartialRegularRestActivity;
                        if (partialDailyRest != null)
                            dailyRestBorderTime = partialDailyRest.SecondPartRestStartTime;

                        // end coditions are satisfied
                        if (CheckEndPlaceCondition(endPlaceTruncate, dailyRestBorderTime, dailyRestStart))
                            return;


                        // ferry/train rest - end place may also lie at long driving or nodata inside the rest
                        if (nextDailyRest.IsFerryTrainRest)
                        {
                            // During a ferry/train rest, any driving or no-data stretch at least
                            // as long as a reduced daily rest also counts as a valid end-place
                            // window.
                            if (driverActivities
                                .SortedListGetEventsBetweenCutAtBorder(nextDailyRest.StartTime, nextDailyRest.EndTime)
                                .Where(
                                    x =>
                                        ((x.Type == DriverActivity.ActivityTypes.Driving) ||
                                         x.Type == DriverActivity.ActivityTypes.NoData) &&
                                        x.Duration >= DailyReducedRestActivity.DailyReducedRestTime)
                                .Any(x => CheckEndPlaceCondition(endPlaceTruncate, x.StartTime, x.EndTime)))
                                return;
                        }

                        var violationStart = dailyRest.EndTime + manualEntriesShift;
                        var violationEnd = dailyRestBorderTime;

                        // Unlike the start check, the manual-entry violation is added even when
                        // the date already holds a dictionary entry.
                        _violation.Add(new MissingManualEntryPlaceViolation()
                        {
                            ViolationStartTime = violationStart,
                            ViolationEndTime = violationEnd,
                            ViolationSize = violationEnd - violationStart
                        });

                        if (!_existingViolations.ContainsKey(violationStart.ConvertToLocalTime().Date))
                        {
                            _existingViolations[violationStart.ConvertToLocalTime().Date] =
                                new MissingDataStartEndPlaceViolation()
                                {
                                    ViolationStartTime = violationStart,
                                    ViolationEndTime = violationEnd,
                                    ViolationSize = violationEnd - violationStart
                                };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without an end place. Example without the allowance: next rest starts
        /// 18:00 with a 1h shift, so end places from 16:59 to 19:01 pass. With the allowance the
        /// upper bound moves to the third argument plus one minute and the shift.
        /// </summary>
        private bool CheckEndPlaceCondition(DateTime? endPlaceTruncate, DateTime nextDailyRestStartTime,DateTime nextDailyRestEndTime)
        {
            if (!endPlaceTruncate.HasValue)
                return false;

            if (_allowEndPlaceOnDailyRest)
            {
                if (nextDailyRestStartTime.AddMinutes(-1).Add(-_endPlaceHoursShift) <= endPlaceTruncate.Value)
                    if (nextDailyRestEndTime.AddMinutes(1).Add(_endPlaceHoursShift) >= endPlaceTruncate.Value)
                        return true;

                return false;
            }


            if (nextDailyRestStartTime.AddMinutes(-1).Add(-_endPlaceHoursShift) <= endPlaceTruncate.Value)
                if (nextDailyRestStartTime.AddMinutes(1).Add(_endPlaceHoursShift) >= endPlaceTruncate.Value)
                    return true;

            return false;
        }

        /// <summary>
        /// Moves the start-place cursor to the first place that starts at or after this rest's
        /// start, clipped to the rest end date's midnight; returns null when the list is used up.
        /// </summary>
        private DriverPlace GetDriverPlaceForDailyRest(DriverPlace current, BaseEvent dailyRest, List<DriverPlace> places)
        {
            var day = dailyRest.EndTime.Date.ConvertToUniversalTime();

            var dailyRestStart = dailyRest.StartTime < day ? day : dailyRest.StartTime;

            // A null cursor gives index -1, the loop never runs, and null is returned.
            var currentIndex = places.IndexOf(current);
            while (current != null && current.StartTime < dailyRestStart)
            {
                currentIndex++;
                current = currentIndex < places.Count ? places[currentIndex] : null;

                if (current == null)
                    return null;
            }

            return current;
        }

        /// <summary>
        /// Moves the end-place cursor to the first place that is not earlier than the lower bound
        /// CheckEndPlaceCondition uses. Example: next rest starts 18:00 with a 1h shift, so places
        /// before 16:59 are skipped.
        /// </summary>
        private DriverPlace GetDriverPlaceForNextDailyRest(DriverPlace current, BaseEvent nextDailyRest, List<DriverPlace> places)
        {
            var dailyRestStart = nextDailyRest.StartTime.AddMinutes(-1);

            var partialNextDailyRest = nextDailyRest as DailyPartialRegularRestActivity;
            if (partialNextDailyRest != null)
                dailyRestStart = partialNextDailyRest.SecondPartRestStartTime.AddMinutes(-1);

            dailyRestStart = dailyRestStart.Add(-_endPlaceHoursShift);

            var currentIndex = places.IndexOf(current);
            while (current != null && current.StartTime < dailyRestStart)
            {
                currentIndex++;
                current = currentIndex < places.Count ? places[currentIndex] : null;

                if (current == null)
                    return null;
            }

            return current;
        }

        /// <summary>
        /// Sums leading activities: card-recorded driving counts only until the first manual entry,
        /// manual entries always count, and any other activity stops the sum. Example: card driving
        /// 20min, manual 40min, card driving 1h gives 60min. An empty list gives zero.
        /// </summary>
        private TimeSpan ManualEntriesAndRestShift(List<DriverActivity> activities)
        {
            var result = TimeSpan.Zero;

            var driverCardNotEntrySet = false;
            foreach (var activity in activities)
            {
                if (!activity.ManualEntry && (driverCardNotEntrySet || activity.Type != DriverActivity.ActivityTypes.Driving))
                    return result;

                if (activity.ManualEntry)
                    driverCardNotEntrySet = true;

                result += activity.Duration;
            }

            return result;
        }
    }
}
