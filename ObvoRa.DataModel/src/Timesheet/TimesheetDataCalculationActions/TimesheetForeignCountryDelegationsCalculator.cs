/*
 * Splits a driver's month of activity by country and adds the foreign parts to per-country
 * timesheet items: work, driving and availability per day (availability for France only), plus a
 * France amplitude figure per day. BeforeProcessing loads the month's country changes, resets a
 * shared cursor into that list and rebuilds the visits of every confirmed country item. For each
 * qualifying day, ProcessDay passes the day's activities to ProcessActivity, which cuts them at
 * each country's calculation start date and at border crossings before crediting each piece, and
 * then computes amplitude from the France visits. The cursor only moves forward, so activities
 * must be handled in ascending start time. Per-country configuration reads are cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetForeignCountryDelegationsCalculator : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// Caches, per country, whether amounts are calculated for it; cleared in BeforeProcessing
        /// so each part reads the setting again.
        /// </summary>
        private readonly Dictionary<Country, bool> _countryToIsCalculateAmountsForCountrySetDictionary;
        /// <summary>
        /// Caches each country's configured calculation start date; callers treat a null date as no
        /// lower bound. Unlike the flag cache it is never cleared, so values are read once for the
        /// lifetime of this instance.
        /// </summary>
        private readonly Dictionary<Country, DateTime?> _countryToCalculationStartsFromDictionary;
        private readonly ITripCountryChangesFinder _tripCountryChangeFinder;
        /// <summary>
        /// Country changes for the month; consecutive entries bound a stay in one country, and the
        /// cursor code below assumes they are sorted by ChangeTime.
        /// </summary>
        private List<TripCountryChange> _countryChanges;
        private Country _homeland;
        private Country _france;
        /// <summary>
        /// Forward-only cursor into _countryChanges, shared by GetCurrentNotTransitCountry,
        /// IsCountryChangeSplitsActivity and SplitActivityByCountryChange; reset to 0 only in
        /// GetAllCountryChanges.
        /// </summary>
        private int _currentCountryIndex;

        private readonly IDriverContractReaderModel _contractReader;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly ICountriesDictionary _countriesDictionary;
        private readonly Driver _driver;

        public TimesheetForeignCountryDelegationsCalculator(IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel contractReader, ICountriesDictionary countriesDictionary, ITripCountryChangesFinder tripCountryChangeFinder, Driver driver)
        {
            _contractReader = contractReader;
            _unitOfWorkFactory = unitOfWorkFactory;
            _countriesDictionary = countriesDictionary;
            _tripCountryChangeFinder = tripCountryChangeFinder;
            _driver = driver;
            _countryToIsCalculateAmountsForCountrySetDictionary = new Dictionary<Country, bool>();
            _countryToCalculationStartsFromDictionary = new Dictionary<Country, DateTime?>();
            _countryChanges = new List<TripCountryChange>();
        }

        protected override void BeforeProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            _homeland = _countriesDictionary.Homeland;
            // ProcessAmplitude checks this for null and skips amplitude when no country is found
            // for the code.
            _france = _countriesDictionary.GetCountryByCode(NationalityCodesConverter.FranceCountryCode);
            _countryToIsCalculateAmountsForCountrySetDictionary.Clear();

            // Must run before the loop below, because RefreshCountryVisits builds visits from the
            // change list this call loads.
            GetAllCountryChanges(timesheetPart);

            // Only confirmed items get their visits rebuilt here; items created later during
            // processing get theirs through InitEventDefaultDays.
            foreach (var eventItem in timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>().ForeignCountryConfirmedItems)
            {
                RefreshCountryVisits(eventItem, timesheetPart);
            }
        }

        /// <summary>
        /// A day is processed only when it has an activity list, is a work-type day, and has an
        /// active contract on that date that does not opt out of the foreign minimal amount
        /// calculation.
        /// </summary>
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (dayData.DayActivitiesWithoutRests == null)
            {
                return false;
            }
            if (!dayData.DayType.IsDayWithWorkDayType())
            {
                return false;
            }

            DriverContract contract = _contractReader.FindActiveContract(dayData.DayDate);

            if (contract == null)
            {
                return false;
            }

            if (contract.SkipForeignMinimalAmountCalculation)
            {
                return false;
            }
            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // Iterates a snapshot because ProcessActivity splits activities and inserts the second
            // halves into the day's list; those pieces are handled through recursion instead, so
            // the snapshot avoids changing the list mid-enumeration and counting them twice.
            foreach (var activity in dayData.DayActivitiesWithoutRests.ToList())
            {
                ProcessActivity(dayData, activity, timesheetPart);
            }

            // Amplitude runs after the activities so that a France item created by
            // AttachActivityToEvent on this day already exists when it is checked.
            ProcessAmplitude(dayData, timesheetPart);
        }

        /// <summary>
        /// Amplitude is the time spent in France within the day's bounds, minus rests. Each France
        /// visit touching the day is clipped to DayStartDate..DayEndDate and to France's
        /// calculation start; its length is added to the day's cell, then overlapping rests are
        /// subtracted. Example: a visit from 06:00 to 20:00 on a day running 08:00–18:00 adds 10h,
        /// and a rest from 12:00 to 13:00 inside it leaves 9h.
        /// </summary>
        private void ProcessAmplitude(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            var eventContainer = timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>();

            // Uses ExistsItemForCountry rather than GetOrCreate, so no France item is created for
            // amplitude alone.
            if (_france == null || !eventContainer.ExistsItemForCountry(_france))
            {
                return;
            }

            var eventItem = eventContainer.GetItemForCountry(_france);

            InitEventDefaultDays(timesheetPart, eventItem);

            List<ForeignCountryWorkTimeTimesheetEvent.CountryVisit> visitsForDay = GetCountryVisitsForDay(dayData, eventItem);

            var startCalculationTimince = GetCalculationStartTime(_france);

            foreach (var visit in visitsForDay)
            {
                var cutedVisitStartTime = visit.EnterDate;
                var cutedVisitLeaveTime = visit.LeaveDate;

                // A null day bound leaves that side of the visit unclipped.
                if (dayData.DayStartDate != null && cutedVisitStartTime < dayData.DayStartDate)
                {
                    cutedVisitStartTime = (DateTime) dayData.DayStartDate;
                }

                if (dayData.DayEndDate != null && cutedVisitLeaveTime > dayData.DayEndDate)
                {
                    cutedVisitLeaveTime = (DateTime) dayData.DayEndDate;
                }
                // Visits ending at or before the calculation start are skipped entirely, and
                // visits straddling it count only from that point.
                if (startCalculationTimince != null)
                {
                    var startCalculationTimeInUtc = ((DateTime) startCalculationTimince).ConvertToUniversalTime();
                    if (cutedVisitLeaveTime <= startCalculationTimeInUtc)
                    {
                        continue;
                    }
                    if (cutedVisitStartTime < startCalculationTimeInUtc)
                    {
                        cutedVisitStartTime = startCalculationTimeInUtc;
                    }
                }

                eventItem.AmplitudeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += cutedVisitLeaveTime - cutedVisitStartTime;

                // Rests are subtracted per clipped visit, over the same interval that was just
                // added.
                RemoveDayRestsFromAmplitude(dayData, cutedVisitStartTime, cutedVisitLeaveTime, eventItem.AmplitudeEvent.TimesheetDateToValue[dayData.DayDate]);
            }
        }

        /// <summary>
        /// Subtracts from the cell the part of each rest that overlaps
        /// amplitudeStartDate..amplitudeEndDate. Rests flagged as a first part are ignored, and
        /// nothing happens when the cell already holds zero. Example: for an interval of
        /// 08:00–18:00, a rest from 17:00 to 19:00 subtracts 1h.
        /// </summary>
        private void RemoveDayRestsFromAmplitude(TimesheetExtendedDaySettings dayData, DateTime amplitudeStartDate, DateTime amplitudeEndDate, ITimesheetCell<TimeSpan> amplitudeCell)
        {
            if (dayData.DayRestsEvents == null || amplitudeCell.CellValue.Value == TimeSpan.Zero)
            {
                return;
            }

            foreach (var dayRest in dayData.DayRestsEvents)
            {
                if (dayRest.IsRestFirstPart)
                {
                    continue;
                }

                // Rests wholly before or wholly after the interval are skipped; touching an end
                // counts as outside.
                if (dayRest.StartTime <= amplitudeStartDate && dayRest.EndTime <= amplitudeStartDate)
                {
                    continue;
                }

                if (dayRest.StartTime >= amplitudeEndDate && dayRest.EndTime >= amplitudeEndDate)
                {
                    continue;
                }

                var cutedRestStart = dayRest.StartTime;
                var cutedRestEnd = dayRest.EndTime;

                if (cutedRestStart < amplitudeStartDate)
                {
                    cutedRestStart = amplitudeStartDate;
                }

                if (cutedRestEnd > amplitudeEndDate)
                {
                    cutedRestEnd = amplitudeEndDate;
                }

                amplitudeCell.CellValue.Value -= cutedRestEnd - cutedRestStart;
            }

        }

        /// <summary>
        /// Credits one activity to the non-transit country where it starts, first cutting it so
        /// that no piece crosses that country's calculation start or a border. A null activity is
        /// ignored, and activities already settled by another event type are left alone. Example:
        /// 10:00–14:00 with a crossing at 12:00 credits 10:00–12:00 to the first country, then
        /// recurses on 12:00–14:00, which the cursor resolves to the next country.
        /// </summary>
        private void ProcessActivity(TimesheetExtendedDaySettings dayData, TimesheetCalculatorDriverActivity activity, TimesheetPartModel timesheetPart)
        {
            if (activity == null || activity.SettledByEventType != null)
            {
                return;
            }

            // The country is taken at the activity's start; null means a transit stretch, which
            // AttachActivityToEvent ignores.
            Country activityCountry = GetCurrentNotTransitCountry(activity.StartTime);
            DateTime? calculationStartTimince = GetCalculationStartTime(activityCountry);
            if (calculationStartTimince != null && activity.EndTime <= ((DateTime) calculationStartTimince).ConvertToUniversalTime())
            {
                return;
            }

            // When the start date falls strictly inside the activity, both halves are reprocessed:
            // the first now ends at the start date and is dropped by the check above, and the
            // second begins at it.
            if (calculationStartTimince != null && ((DateTime) calculationStartTimince).ConvertToUniversalTime() < activity.EndTime && ((DateTime) calculationStartTimince).ConvertToUniversalTime() > activity.StartTime)
            {
                var splitedDayActivity = SplitActivityByCalculationStartTime(dayData, activity, ((DateTime)calculationStartTimince).ConvertToUniversalTime());

                ProcessActivity(dayData, splitedDayActivity.ActivityBeforeSplit, timesheetPart);
                ProcessActivity(dayData, splitedDayActivity.ActivityAfterSplit, timesheetPart);

                return;
            }


            // Only the first crossing is cut here; the remainder goes back through
            // ProcessActivity, so an activity spanning several crossings is split once per
            // crossing.
            if (IsCountryChangeSplitsActivity(activity))
            {

                var splitedDayActivity = SplitActivityByCountryChange(dayData, activity);

                AttachActivityToEvent(dayData, splitedDayActivity.ActivityBeforeSplit, timesheetPart, activityCountry);

                ProcessActivity(dayData, splitedDayActivity.ActivityAfterSplit, timesheetPart);

                return;
            }

            AttachActivityToEvent(dayData, activity, timesheetPart, activityCountry);
        }

        /// <summary>
        /// Nothing is added for transit (null), for the homeland, or for countries without amount
        /// calculation set. Work and driving go to their child cells for any other country,
        /// availability goes only to France, and other activity types add nothing.
        /// </summary>
        private void AttachActivityToEvent(TimesheetExtendedDaySettings dayData, TimesheetCalculatorDriverActivity activity, TimesheetPartModel timesheetPart, Country country)
        {
            if (country == null || country.Equals(_homeland) || !IsCalculateAmountsForCountrySet(country))
            {
                return;
            }

            var eventContainer = timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>();

            var eventItem = eventContainer.GetOrCreateItemForCountry(country);
            // Ensures the day cells exist before they are indexed by DayDate below.
            InitEventDefaultDays(timesheetPart, eventItem);

            if (activity.OriginalType == DriverActivity.ActivityTypes.Work)
            {
                eventItem.WorkChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += activity.Duration;
            }
            else
            {
                if (activity.OriginalType == DriverActivity.ActivityTypes.Driving)
                {
                    eventItem.DrivingChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += activity.Duration;
                }
                else
                {
                    //Dyspo liczymy tylko do Francji

                    if (activity.OriginalType == DriverActivity.ActivityTypes.Availability && country.NationId == NationalityCodesConverter.FranceCountryCode)
                    {
                        eventItem.AvailabilityChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += activity.Duration;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the flag from storage once per country and keeps it until the next
        /// BeforeProcessing.
        /// </summary>
        private bool IsCalculateAmountsForCountrySet(Country country)
        {
            if (!_countryToIsCalculateAmountsForCountrySetDictionary.ContainsKey(country))
            {
                using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var configurationStorage = new MinimalCountryRateConfigurationStorage(unitOfWork);
                    _countryToIsCalculateAmountsForCountrySetDictionary[country] = configurationStorage.IsCalculateAmountsForCountrySet(country);
                }
            }
            return _countryToIsCalculateAmountsForCountrySetDictionary[country];
        }

        private DateTime? GetCalculationStartTime(Country country)
        {
            if (country == null)
            {
                return null;
            }
            if (!_countryToCalculationStartsFromDictionary.ContainsKey(country))
            {
                using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var configurationStorage = new MinimalCountryRateConfigurationStorage(unitOfWork);
                    _countryToCalculationStartsFromDictionary[country] = configurationStorage.GetCalculationStartDate(country);
                }
            }
            return _countryToCalculationStartsFromDictionary[country];
        }

        /// <summary>
        /// Rebuilds the item's visits from consecutive change pairs, where entry i is the stay from
        /// its ChangeTime to the ChangeTime of entry i+1. Pairs that are transit, belong to another
        /// country or lie outside the part's range are skipped, and kept visits are not clipped to
        /// the range. The last change has no successor and yields no visit. Example: France at
        /// 08:00 followed by Germany at 15:00 gives a France visit from 08:00 to 15:00.
        /// </summary>
        private void RefreshCountryVisits(ForeignCountryWorkTimeTimesheetEvent eventToRefresh, TimesheetPartModel timesheetPart)
        {
            // Without explicit part bounds, the range is the whole month in UTC.
            DateTime startTime = timesheetPart.PartStartTime ?? timesheetPart.MonthFirstDay.ConvertToUniversalTime();
            DateTime endTime = timesheetPart.PartEndTime ?? timesheetPart.MonthFirstDay.AddMonths(1).ConvertToUniversalTime();

            eventToRefresh.CountryVisits.Clear();

            for (int i = 0; i < _countryChanges.Count - 1; i++)
            {
                if (_countryChanges[i].IsTransit)
                {
                    continue;
                }
                if (_countryChanges[i].ChangeTime >= endTime || _countryChanges[i + 1].ChangeTime <= startTime)
                {
                    continue;
                }

                if (_countryChanges[i].Country == null || !_countryChanges[i].Country.Equals(eventToRefresh.Country))
                {
                    continue;
                }

                eventToRefresh.CountryVisits.Add(new ForeignCountryWorkTimeTimesheetEvent.CountryVisit
                {
                    EnterDate = _countryChanges[i].ChangeTime,
                    LeaveDate = _countryChanges[i + 1].ChangeTime,
                    Country = _countryChanges[i].Country,
                    TargetCountry = _countryChanges[i].TargetCountry,
                    Source = _countryChanges[i].Source
                });
            }
        }

        /// <summary>
        /// Runs only for an item that has no day values yet, so later calls for the same item do
        /// nothing. It fills default cells for the item and its work, driving, availability,
        /// overhours, amplitude and holiday children, then builds the item's visits.
        /// </summary>
        private void InitEventDefaultDays(TimesheetPartModel timesheetPart, ForeignCountryWorkTimeTimesheetEvent eventToInit)
        {
            if (eventToInit.TimesheetDateToValue.Count > 0)
            {
                return;
            }
            foreach (var day in timesheetPart.TimesheetPartDays)
            {
                eventToInit.SetDefaultValue(day);
                eventToInit.WorkChildEvent.SetDefaultValue(day);
                eventToInit.DrivingChildEvent.SetDefaultValue(day);
                eventToInit.AvailabilityChildEvent.SetDefaultValue(day);
                eventToInit.OverhoursChildEvent.SetDefaultValue(day);
                eventToInit.AmplitudeEvent.SetDefaultValue(day);
                eventToInit.MinimalHolidayWorkChildEvent.SetDefaultValue(day);
            }

            RefreshCountryVisits(eventToInit, timesheetPart);
        }

        /// <summary>
        /// Moves the cursor forward to the last change at or before date and returns its country,
        /// or null for transit. A date before the change at the cursor, including one before the
        /// first change or with an empty list, falls back to the homeland, so calls must come in
        /// ascending time order.
        /// </summary>
        private Country GetCurrentNotTransitCountry(DateTime date)
        {
            while (_currentCountryIndex < _countryChanges.Count && _countryChanges[_currentCountryIndex].ChangeTime <= date)
            {
                if (_currentCountryIndex + 1 == _countryChanges.Count || _countryChanges[_currentCountryIndex + 1].ChangeTime > date)
                {
                    if (_countryChanges[_currentCountryIndex].IsTransit)
                    {
                        return null;
                    }
                    return _countryChanges[_currentCountryIndex].Country;
                }
                
                _currentCountryIndex++;
            }

            return _homeland;
        }

        /// <summary>
        /// Collects visits that are in progress at the day's start or begin inside the day, and
        /// stops at the first visit entering at or after the day's end, which relies on visits
        /// being in chronological order. With a null DayStartDate every lifted comparison is false
        /// and the result is empty.
        /// </summary>
        private List<ForeignCountryWorkTimeTimesheetEvent.CountryVisit> GetCountryVisitsForDay(TimesheetExtendedDaySettings dayData, ForeignCountryWorkTimeTimesheetEvent foreignCountryEvent)
        {
            var visitsForDay = new List<ForeignCountryWorkTimeTimesheetEvent.CountryVisit>();

            foreach (var visit in foreignCountryEvent.CountryVisits)
            {
                if (visit.EnterDate <= dayData.DayStartDate && visit.LeaveDate > dayData.DayStartDate ||
                    visit.EnterDate >= dayData.DayStartDate && visit.EnterDate < dayData.DayEndDate)
                {
                    visitsForDay.Add(visit);
                }

                if (visit.EnterDate >= dayData.DayEndDate)
                {
                    return visitsForDay;
                }
            }

            return visitsForDay;
        }

        /// <summary>
        /// Looks ahead from the cursor, without moving it, for the first change after the
        /// activity's start. Returns true only when that change falls strictly inside the activity,
        /// so a change exactly at the start or end causes no split.
        /// </summary>
        private bool IsCountryChangeSplitsActivity(TimesheetCalculatorDriverActivity activity)
        {
            if (_countryChanges.Count == 0)
            {
                return false;
            }

            int changeIndex = _currentCountryIndex;
            while (changeIndex < _countryChanges.Count && _countryChanges[changeIndex].ChangeTime <= activity.StartTime)
            {
                changeIndex++;
            }

            if (changeIndex == _countryChanges.Count)
            {
                return false;
            }

            DateTime changeTime = _countryChanges[changeIndex].ChangeTime;
            if (changeTime > activity.StartTime && changeTime < activity.EndTime)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Repeats the same lookahead. When the change lies before the end, it shortens the
        /// original to end at the change and inserts a clone starting there directly after it in
        /// the day's list. When there is no split, ActivityAfterSplit stays null.
        /// </summary>
        private SplitedActivity SplitActivityByCountryChange(TimesheetExtendedDaySettings dayData, TimesheetCalculatorDriverActivity activityToSplit)
        {
            var result = new SplitedActivity
            {
                ActivityBeforeSplit = activityToSplit
            };

            if (_countryChanges.Count == 0)
            {
                return result;
            }

            int changeIndex = _currentCountryIndex;
            while (changeIndex < _countryChanges.Count && _countryChanges[changeIndex].ChangeTime <= activityToSplit.StartTime)
            {
                changeIndex++;
            }

            if (changeIndex == _countryChanges.Count)
            {
                return result;
            }

            DateTime changeTime = _countryChanges[changeIndex].ChangeTime;
            if (changeTime >= activityToSplit.EndTime)
            {
                return result;
            }

            // Inserting at index + 1 keeps the day's list in time order, since the clone starts
            // where the original now ends.
            var index = dayData.DayActivitiesWithoutRests.IndexOf(activityToSplit);

            var splitActivity = activityToSplit.Clone();
            activityToSplit.EndTime = changeTime;
            splitActivity.StartTime = activityToSplit.EndTime;
            dayData.InsertDayActivity(index + 1, splitActivity);


            result.ActivityAfterSplit = splitActivity;

            return result;
        }

        /// <summary>
        /// Splits unconditionally at calculationStartTimeInUtc; the only caller does this when that
        /// time lies strictly inside the activity, so both halves are non-empty.
        /// </summary>
        private SplitedActivity SplitActivityByCalculationStartTime(TimesheetExtendedDaySettings dayData, TimesheetCalculatorDriverActivity activityToSplit, DateTime calculationStartTimeInUtc)
        {
            var result = new SplitedActivity
            {
                ActivityBeforeSplit = activityToSplit
            };

            var index = dayData.DayActivitiesWithoutRests.IndexOf(activityToSplit);

            var splitActivity = activityToSplit.Clone();
            activityToSplit.EndTime = calculationStartTimeInUtc;
            splitActivity.StartTime = activityToSplit.EndTime;
            dayData.InsertDayActivity(index + 1, splitActivity);


            result.ActivityAfterSplit = splitActivity;

            return result;
        }

        /// <summary>
        /// Resets the cursor together with the list, so lookups start again from the first change;
        /// the query covers the month plus one extra day past its end.
        /// </summary>
        private void GetAllCountryChanges(TimesheetPartModel timesheetPart)
        {
            _currentCountryIndex = 0;
            _countryChanges = _tripCountryChangeFinder.FindAllCountryChangesWithMinimalConfigurationInRange(_driver, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.AddMonths(1).AddDays(1));
        }

        /// <summary>
        /// Holds the two halves of a split; ActivityAfterSplit is null when no split was made.
        /// </summary>
        private class SplitedActivity
        {
            public TimesheetCalculatorDriverActivity ActivityBeforeSplit { get; set; }
            public TimesheetCalculatorDriverActivity ActivityAfterSplit { get; set; }
        }
    }
}
