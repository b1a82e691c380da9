/*
 * Turns a flat list of trip events into dated TMS periods for each trip. GetTmsData sorts the
 * events by date and splits them into trips at Begin and Finish events. When only one end of a TMS
 * document falls inside a trip, it copies the other end in from outside. It then pairs loading
 * with unloading per document number to build the base periods. Each trip's list then passes
 * through a fixed chain of private methods that edit it in place: they reclassify cross-trade
 * conflicts, add transit and Polish-transit periods, add empty legs, and split cabotage and
 * cross-trade periods around transit periods. Each step sees what earlier steps added, so the call
 * order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Tms;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Context;

namespace ObvoRa.DataModel.Trips
{
    /// <summary>
    /// Holds no state besides the constant; every method works only on the lists passed to it and
    /// the entries it creates.
    /// </summary>
    public class TmsDataGenerator
    {
        /// <summary>
        /// Compared with the NationId of the country on Begin and ChangeCountry events. A country
        /// with this id never becomes a Transit period, is the only country that yields
        /// PolishTransit periods, and stops the backward search for empty cabotage and cross-trade
        /// legs.
        /// </summary>
        private const int PolishNationId = 40;

        #region Methods

        /// <summary>
        /// Returns an empty list for null or empty input; otherwise returns the periods of every
        /// qualifying trip, concatenated in trip order.
        /// </summary>
        public List<TmsData> GetTmsData(List<TripItem> allTripItems)
        {
            if (allTripItems == null || allTripItems.Count == 0)
            {
                return new List<TmsData>();
            }

            // OrderBy is stable, so events with equal dates keep their input order; a null
            // EventDate sorts before any date.
            var allSortedListGroupedItems = allTripItems.OrderBy(t => t.EventDate).ToList();
            // The first trip is opened with the earliest item whatever its event, so items before
            // the first Begin form an open leading trip.
            var trips = new List<List<TripItem>>();
            List<TripItem> currentTrip = new List<TripItem>();
            trips.Add(currentTrip);
            var firstItem = allSortedListGroupedItems[0];
            currentTrip.Add(firstItem);

            // Starts at 1 because the first item is already placed.
            for (var i = 1; i < allSortedListGroupedItems.Count; i++)
            {
                var current = allSortedListGroupedItems[i];
                // A Begin always opens a new trip, even if the current one has no Finish yet; the
                // Begin is that trip's first element.
                if (current.TripEvent == TripEventEnum.Begin)
                {
                    currentTrip = new List<TripItem>();
                    trips.Add(currentTrip);
                    currentTrip.Add(current);
                }
                else
                {
                    currentTrip.Add(current);
                }

                // The Finish stays in the trip it closes, and an empty list is opened for what
                // follows. Example: Begin, Loading, Finish, Begin gives [Begin, Loading, Finish],
                // [], [Begin]. The empty list is left in trips and later skipped because it has no
                // TMS item.
                if (current.TripEvent == TripEventEnum.Finish)
                {
                    currentTrip = new List<TripItem>();
                    trips.Add(currentTrip);
                }
            }

            // Second pass: for each TMS event whose opposite event of the same document is not in
            // this trip, a date-clamped copy of that event is appended, so pairing can find both
            // ends.
            foreach (var tripEvents in trips)
            {
                if (tripEvents.Any(t => t.IsTms))
                {
                    // The bound is read once from the starting Count, so copies appended at the
                    // end during this loop are never visited.
                    for (int i = tripEvents.Count - 1; i >= 0; i--)
                    {
                        TripItem tms = tripEvents[i];

                        if (tms.IsTms)
                        {
                            // Looks inside the trip first and falls back to the whole sorted list
                            // only when nothing matches; there FirstOrDefault takes the earliest
                            // match by date.
                            TripItem firstOfBilateral = tripEvents.FirstOrDefault(d => d.DocNumber == tms.DocNumber && d.TripEvent != tms.TripEvent);

                            if (firstOfBilateral == null)
                            {
                                firstOfBilateral = allSortedListGroupedItems.FirstOrDefault(d => d.DocNumber == tms.DocNumber && d.TripEvent != tms.TripEvent);
                                if (firstOfBilateral != null)
                                {
                                    var bilateral = firstOfBilateral.Clone() as TripItem;
                                    // The copy's date is clamped into the trip's Begin..Finish
                                    // window. Example: Begin 10:00, Finish 20:00, partner
                                    // unloading at 22:00 gives a copy dated 20:00; a partner
                                    // loading at 08:00 gives 10:00. Lifted comparisons with a null
                                    // date are false, so no clamping happens then.
                                    var eventDate = firstOfBilateral.EventDate;
                                    var tripStart = tripEvents.FirstOrDefault(d => d.TripEvent == TripEventEnum.Begin);
                                    if (tripStart != null && bilateral.EventDate < tripStart.EventDate)
                                    {
                                        eventDate = tripStart.EventDate;
                                    }

                                    var tripEnd = tripEvents.FirstOrDefault(d => d.TripEvent == TripEventEnum.Finish);
                                    if (tripEnd != null && bilateral.EventDate > tripEnd.EventDate)
                                    {
                                        eventDate = tripEnd.EventDate;
                                    }

                                    // A new item is built from the listed properties, with only
                                    // EventDate replaced by the clamped value.
                                    tripEvents.Add(new TripItem
                                    {
                                        DocNumber = firstOfBilateral.DocNumber,
                                        Id = firstOfBilateral.Id,
                                        Trip = firstOfBilateral.Trip,
                                        UniqueId = firstOfBilateral.UniqueId,
                                        TripEvent = firstOfBilateral.TripEvent,
                                        Vehicle = firstOfBilateral.Vehicle,
                                        VehicleType = firstOfBilateral.VehicleType,
                                        EventDate = eventDate,
                                        IsEmptyLoad = firstOfBilateral.IsEmptyLoad,
                                        TmsType = firstOfBilateral.TmsType,
                                        TmsCountry = firstOfBilateral.TmsCountry,
                                        DestinationCountry = firstOfBilateral.DestinationCountry,
                                        TmsSecondDate = firstOfBilateral.TmsSecondDate,
                                        TmsSecondCountry = firstOfBilateral.TmsSecondCountry,
                                    });
                                }
                            }
                        }
                    }
                }
            }

            var allTmsData = new List<TmsData>();

            foreach (var trip in trips)
            {
                // Trips without any TMS event, including the empty lists opened after a Finish,
                // produce no periods.
                if (trip.Any(t => t.IsTms))
                {
                    // Skips a trip that has neither a Begin nor a Finish, such as trailing items
                    // after the last Finish.
                    if (!trip.Any(t => t.TripEvent == TripEventEnum.Begin) && !trip.Any(t => t.TripEvent == TripEventEnum.Finish))
                    {
                        continue;
                    }

                    var tmsData = new List<TmsData>();
                    // Sorted again because the copies from the second pass were appended at the
                    // end regardless of date.
                    var tripItemsMixed = trip.OrderBy(d => d.EventDate).ToList();

                    // One group per TMS document number; groups come in order of each document's
                    // first event by date.
                    var billateralGroups =
                        tripItemsMixed.Where(d => d.IsTms)
                            .GroupBy(d => d.DocNumber)
                            .ToList();

                    // Only cross-trade documents with exactly two TMS events in this trip count.
                    // They are the spans that CrossTradeEU legs are checked against.
                    var crossTradeGroups =
                        tripItemsMixed.Where(d => d.IsTms &&
                                                  (d.TmsType == TmsRouteType.CrossTrade ||
                                                   d.TmsType == TmsRouteType.CrossTradeRight ||
                                                   d.TmsType == TmsRouteType.CrossTradeLeft))
                            .GroupBy(d => d.DocNumber)
                            .Where(g => g.Count() == 2)
                            .ToList();

                    foreach (var billateral in billateralGroups)
                    {
                        // previous tracks the latest Loading, or the group's first item if no
                        // Loading has been seen.
                        var items = billateral.OrderBy(i => i.EventDate).ToList();

                        var previous = items[0];
                        for (int j = 1; j < items.Count; j++)
                        {
                            // Only a first item that is an Unloading reaches this branch; the next
                            // item then takes its place, so an Unloading is never used as a start.
                            if (previous.TripEvent == TripEventEnum.Unloading)
                            {
                                previous = items[j];
                                continue;
                            }

                            TripItem current = items[j];

                            // A period is emitted only when an Unloading follows a dated start.
                            // previous is not advanced after an Unloading, so Loading 08:00,
                            // Unloading 12:00, Unloading 15:00 yields 08–12 and 08–15.
                            // current.EventDate.Value throws if the Unloading has no date.
                            if (previous.EventDate != null && current.TripEvent == TripEventEnum.Unloading)
                            {
                                var startDate = previous.EventDate.Value;
                                var endDate = current.EventDate.Value;

                                // Non-EU types are kept as they are. A CrossTradeEU leg becomes
                                // CrossTradeWrong when the trip has no two-event cross-trade
                                // document; otherwise it is split against those documents below.
                                if (crossTradeGroups.Count == 0 || current.TmsType != TmsRouteType.CrossTradeEU)
                                {
                                    tmsData.Add(new TmsData
                                    {
                                        Identifier = current.DocNumber,
                                        LoadingDate = startDate,
                                        UnloadingDate = endDate,
                                        DisplayedLoadingDate = startDate,
                                        DisplayedUnloadingDate = endDate,
                                        Type = current.TmsType == TmsRouteType.CrossTradeEU ? TmsRouteType.CrossTradeWrong : current.TmsType,
                                        IsEmptyLoad = previous.IsEmptyLoad,
                                        LoadingCountry = previous.DestinationCountry?.Name,
                                        UnloadingCountry = current.DestinationCountry?.Name
                                    });
                                }
                                else
                                {
                                    // Adds CrossTradeConflict pieces where the EU leg overlaps a
                                    // cross-trade document, and CrossTradeWrong pieces for the
                                    // rest.
                                    DetermineGoodAndWrongCrossTradePeriods(crossTradeGroups, tmsData, previous, current, startDate, endDate);
                                }
                            }

                            // Any later Loading of the same document becomes the new start for the
                            // following unloadings.
                            if (items[j].TripEvent == TripEventEnum.Loading)
                            {
                                previous = items[j];
                            }
                        }
                    }

                    // Sorted by displayed dates once here; the methods below append without
                    // sorting again.
                    tmsData = tmsData.OrderBy(a => a.DisplayedLoadingDate)
                        .ThenBy(a => a.DisplayedUnloadingDate).ToList();

                    // From here each method mutates tmsData in place. The empty-leg methods test
                    // coverage against the Transit periods added just before them. The two Remove
                    // methods split periods using the Transit and PolishTransit entries added
                    // earlier. DetermineEmptyPeriods runs last, so its coverage check sees every
                    // other entry.
                    DetermineWrongCrossTradePeriodsWithinBillateral(tmsData);

                    DetermineTransitPeriods(tmsData, trip);

                    DetermineEmptyCabotagePeriods(tmsData, trip);

                    DetermineEmptyCrossTradePeriods(tmsData, trip);

                    DeterminePolishPeriods(tmsData, trip);

                    // Runs after DetermineEmptyCabotagePeriods, so CabotageEmpty legs are split
                    // too.
                    RemoveCabotageInsideTransitPeriods(tmsData, trip);

                    RemoveCrossTradeInsideTransitPeriods(tmsData, trip);

                    // Runs after all other methods have added entries, so any of them can count as
                    // coverage for a bilateral loading.
                    DetermineEmptyPeriods(tmsData, trip);

                    allTmsData.AddRange(tmsData);
                }
            }

            return allTmsData;
        }

        /// <summary>
        /// The first argument receives the caller's two-event cross-trade groups. The EU leg
        /// [groupStart, groupEnd] is cut against each document's span: covered pieces become
        /// CrossTradeConflict entries linked to that document, and uncovered pieces become
        /// CrossTradeWrong. Every entry keeps the whole leg in LoadingDate/UnloadingDate and the
        /// piece in its Displayed dates.
        /// </summary>
        private static void DetermineGoodAndWrongCrossTradePeriods(
            List<IGrouping<string, TripItem>> billateralGroups, List<TmsData> tmsData,
            TripItem previous, TripItem current, DateTime groupStart, DateTime groupEnd)
        {
            List<TmsDateRange> conflictingDateRanges = new List<TmsDateRange>();
            // Starts with the whole leg as one unclaimed range.
            List<TmsDateRange> nonConflictingDateRanges = new List<TmsDateRange>() { new TmsDateRange(groupStart, groupEnd) };

            // Each group holds two events taken from the date-sorted trip list, so First is the
            // earlier event and Last the later one.
            foreach (var tmsDataList in billateralGroups)
            {
                var firstTms = tmsDataList.First();
                var lastTms = tmsDataList.Last();
                var loadingDate = tmsDataList.First().EventDate.Value;
                var unloadingDate = tmsDataList.Last().EventDate.Value;

                // One associated record per document, shared by every conflict piece cut for that
                // document.
                var associated = new List<TmsData>
                {
                    new TmsData
                    {
                        Identifier = firstTms.DocNumber,
                        LoadingDate = loadingDate,
                        UnloadingDate = unloadingDate,
                        DisplayedLoadingDate = loadingDate,
                        DisplayedUnloadingDate = unloadingDate,
                        Type = lastTms.TmsType,
                        IsEmptyLoad = firstTms.IsEmptyLoad,
                        LoadingCountry = firstTms.DestinationCountry?.Name,
                        UnloadingCountry = lastTms.DestinationCountry?.Name,
                    },
                };

                var newNonConflictingList = new List<TmsDateRange>();
                // Only ranges not yet claimed are tested; new leftovers go into a separate list,
                // so the source list is not changed during enumeration.
                foreach (var range in nonConflictingDateRanges.Where(r => !r.IsVisited))
                {
                    var start = range.DateFrom;
                    var end = range.DateTo;
                    range.IsVisited = true;
                    var isOverlayed = false;

                    // The overlap test is strict, so spans that only touch do not conflict.
                    // Example: range 10–20 with document 12–15 takes the last branch, giving
                    // conflict 12–15 and leftovers 10–12 and 15–20.
                    if (unloadingDate > start && loadingDate < end)
                    {
                        isOverlayed = true;
                        // The four branches cover the document containing the range, clipping its
                        // start, clipping its end, or lying strictly inside it; each leftover side
                        // becomes a new unclaimed range.
                        if (start >= loadingDate && end <= unloadingDate)
                        {
                            //perfect match
                            conflictingDateRanges.Add(new TmsDateRange(start, end, associated));
                        }
                        else if (start < loadingDate && end <= unloadingDate)
                        {
                            //matches partially
                            conflictingDateRanges.Add(new TmsDateRange(loadingDate, end, associated));
                            newNonConflictingList.Add(new TmsDateRange(start, loadingDate));
                        }
                        else if (start >= loadingDate && end > unloadingDate)
                        {
                            //matches partially
                            conflictingDateRanges.Add(new TmsDateRange(start, unloadingDate, associated));
                            newNonConflictingList.Add(new TmsDateRange(unloadingDate, end));
                        }
                        else if (start < loadingDate && end > unloadingDate)
                        {
                            //matches partially
                            conflictingDateRanges.Add(new TmsDateRange(loadingDate, unloadingDate, associated));
                            newNonConflictingList.Add(new TmsDateRange(start, loadingDate));
                            newNonConflictingList.Add(new TmsDateRange(unloadingDate, end));
                        }
                    }

                    // A range that overlapped is retired because its leftovers replace it. One
                    // that did not overlap is cleared so the next document can test it.
                    range.IsVisited = isOverlayed;
                }

                // Leftovers are added after the loop, so a piece cut by one document is tested
                // only against later documents.
                nonConflictingDateRanges.AddRange(newNonConflictingList);
            }

            //Keep both lists sorted
            conflictingDateRanges = conflictingDateRanges.OrderBy(r => r.DateFrom).ToList();
            // Retired ranges were replaced by their pieces; what remains unclaimed is the part of
            // the leg no cross-trade document covers.
            nonConflictingDateRanges =
                nonConflictingDateRanges.Where(r => !r.IsVisited)
                    .OrderBy(r => r.DateFrom)
                    .ToList();

            // One CrossTradeConflict entry per covered piece, identified by the EU leg's document
            // and carrying the covering document in AssociatedTms.
            for (int r = 0; r < conflictingDateRanges.Count; r++)
            {
                TmsDateRange range = conflictingDateRanges[r];

                tmsData.Add(new TmsData
                {
                    Identifier = current.DocNumber,
                    LoadingDate = groupStart,
                    UnloadingDate = groupEnd,
                    DisplayedLoadingDate = range.DateFrom,
                    DisplayedUnloadingDate = range.DateTo,
                    Type = TmsRouteType.CrossTradeConflict,
                    LoadingCountry = previous.DestinationCountry?.Name,
                    UnloadingCountry = current.DestinationCountry?.Name,
                    AssociatedTms = range.AssociatedTms,
                    IsEmptyLoad = previous.IsEmptyLoad
                });
            }

            // These ranges come from the two-argument constructor, so AssociatedTms is null for
            // every CrossTradeWrong entry.
            foreach (var range in nonConflictingDateRanges)
            {
                tmsData.Add(new TmsData
                {
                    Identifier = current.DocNumber,
                    LoadingDate = groupStart,
                    UnloadingDate = groupEnd,
                    DisplayedLoadingDate = range.DateFrom,
                    DisplayedUnloadingDate = range.DateTo,
                    Type = TmsRouteType.CrossTradeWrong,
                    LoadingCountry = previous.DestinationCountry?.Name,
                    UnloadingCountry = current.DestinationCountry?.Name,
                    AssociatedTms = range.AssociatedTms,
                    IsEmptyLoad = previous.IsEmptyLoad
                });
            }
        }

        /// <summary>
        /// Walks CrossTradeConflict entries in list order and tracks runs of consecutive entries
        /// linked to the same document. An entry is examined only when it repeats the previous
        /// entry's document. It is demoted to CrossTradeWrong unless an earlier CrossTradeLeft
        /// period exists that is linked to no conflict; even then, only the first repeat of a run
        /// keeps its conflict.
        /// </summary>
        private static void DetermineWrongCrossTradePeriodsWithinBillateral(List<TmsData> tmsData)
        {
            string groupId = string.Empty;
            bool isFirst = false;

            // Only the Type and AssociatedTms of entries change here, never the list itself, so
            // the lazy Where can run over tmsData during the loop.
            foreach (var currentTms in tmsData.Where(t => t.Type == TmsRouteType.CrossTradeConflict))
            {
                if (currentTms.AssociatedTms != null && currentTms.AssociatedTms.Count > 0)
                {
                    string newGroupId = currentTms.AssociatedTms.First().Identifier;

                    // Example: conflicts C1, C2 and C3 all linked to document X, plus an earlier
                    // unlinked CrossTradeLeft period. C1 starts the run and is not examined, C2 is
                    // kept and sets isFirst, and C3 is demoted.
                    if (newGroupId == groupId)
                    {
                        // Takes the CrossTradeLeft period with the earliest unloading among those
                        // ending before this leg starts; LoadingDate here is the whole leg's
                        // start, shared by all its pieces.
                        var precedingBillateral =
                            tmsData.Where(
                                t =>
                                    t.Type == TmsRouteType.CrossTradeLeft &&
                                    t.UnloadingDate < currentTms.LoadingDate)
                                .OrderBy(t => t.UnloadingDate)
                                .FirstOrDefault();

                        if (precedingBillateral != null)
                        {
                            // Sees types as they stand at this point, including demotions already
                            // made earlier in this loop.
                            bool isBillateralEU =
                                tmsData.Any(
                                    c =>
                                        c.Type == TmsRouteType.CrossTradeConflict &&
                                        c.AssociatedTms?.Count(
                                            at => at.Identifier == precedingBillateral.Identifier) > 0);

                            if (!isBillateralEU)
                            {
                                if (isFirst)
                                {
                                    currentTms.Type = TmsRouteType.CrossTradeWrong;
                                    currentTms.AssociatedTms = null;
                                }

                                isFirst = true;
                            }
                            else
                            {
                                currentTms.Type = TmsRouteType.CrossTradeWrong;
                                currentTms.AssociatedTms = null;
                            }
                        }
                        else
                        {
                            currentTms.Type = TmsRouteType.CrossTradeWrong;
                            currentTms.AssociatedTms = null;
                        }
                    }

                    // A new linked document starts a new run, so its first repeat may keep its
                    // conflict again.
                    if (newGroupId != groupId)
                    {
                        isFirst = false;
                    }

                    groupId = newGroupId;
                }
            }
        }

        /// <summary>
        /// Adds Transit periods for stays in non-Polish countries. Candidates run from each Begin
        /// or ChangeCountry event to the next Begin, ChangeCountry or Finish. A candidate is
        /// dropped when a TMS event falls strictly inside it, or when periods straddling its start
        /// were loaded in that same country. Each Transit period lists the TMS documents whose span
        /// encloses it.
        /// </summary>
        private void DetermineTransitPeriods(List<TmsData> tmsData, List<TripItem> tripItems)
        {
            // Sorting by date is what makes "the next border event" well defined in the loop
            // below.
            var sortedTripItems = tripItems.Where(d => d.TripEvent == TripEventEnum.ChangeCountry || d.TripEvent == TripEventEnum.Finish || d.TripEvent == TripEventEnum.Begin).OrderBy(d => d.EventDate).ToList();

            TripItem previous = null;
            if (sortedTripItems.Count > 0)
            {
                previous = sortedTripItems.FirstOrDefault();
            }

            var allBreakPoints = new List<TmsTransitDateRange>();
            // previous advances on every step, even when it had no date, so each candidate spans
            // exactly two consecutive events.
            for (int i = 1; i < sortedTripItems.Count; i++)
            {
                if (previous.EventDate != null)
                {
                    if (previous.TripEvent == TripEventEnum.ChangeCountry || previous.TripEvent == TripEventEnum.Begin)
                    {
                        var isSameCountry = false;
                        // The same-country check applies only from a ChangeCountry to a
                        // ChangeCountry or Finish. A Begin always opens a candidate, and countries
                        // are compared by Id, so two null countries count as the same.
                        if (previous.TripEvent == TripEventEnum.ChangeCountry)
                        {
                            if (sortedTripItems[i].TripEvent == TripEventEnum.ChangeCountry ||
                                sortedTripItems[i].TripEvent == TripEventEnum.Finish)
                            {
                                isSameCountry = previous.DestinationCountry?.Id == sortedTripItems[i].DestinationCountry?.Id;
                            }
                        }

                        // A null country gives a null NationId, which differs from the Polish id,
                        // so such a stay can still become a candidate.
                        if (!isSameCountry && previous.DestinationCountry?.NationId != PolishNationId)
                        {
                            allBreakPoints.Add(new TmsTransitDateRange(previous.EventDate.Value, sortedTripItems[i].EventDate.Value, previous.DestinationCountry));
                        }
                    }
                }

                previous = sortedTripItems[i];
            }

            var breakPointsFiltered = new List<TmsTransitDateRange>();
            foreach (var potentialTransitPeriod in allBreakPoints)
            {
                // Bounds are strict, so TMS events exactly at the border times do not disqualify
                // the candidate.
                if (!tripItems.Any(t => t.IsTms && t.EventDate > potentialTransitPeriod.DateFrom && t.EventDate < potentialTransitPeriod.DateTo))
                {
                    // Periods that start before the candidate and end after its start. If every
                    // one of them was loaded in another country, the stay still counts as transit;
                    // if any was loaded in this country by name, the candidate is dropped.
                    var overlappingTms = tmsData.Where(d => d.LoadingDate < potentialTransitPeriod.DateFrom && d.UnloadingDate > potentialTransitPeriod.DateFrom).ToList();
                    if (overlappingTms.Count > 0)
                    {
                        if (overlappingTms.All(p => p.LoadingCountry != potentialTransitPeriod.TransitCountry?.Name))
                        {
                            breakPointsFiltered.Add(potentialTransitPeriod);
                        }
                    }
                    else
                    {
                        breakPointsFiltered.Add(potentialTransitPeriod);
                    }
                }
            }

            foreach (var transitPeriod in breakPointsFiltered)
            {
                // Because && binds tighter than ||, this matches a TMS event whose
                // EventDate..TmsSecondDate span encloses the period in either direction: second
                // date on or before DateFrom with EventDate on or after DateTo, or the reverse.
                var transitNationTms = tripItems.Where(t => t.IsTms && (t.EventDate >= transitPeriod.DateTo
                                                                && t.TmsSecondDate <= transitPeriod.DateFrom ||
                                                                 t.EventDate <= transitPeriod.DateFrom &&
                                                                 t.TmsSecondDate >= transitPeriod.DateTo)).OrderBy(t => t.EventDate).ToList();
                List<TmsData> assoc = new List<TmsData>();
                if (transitNationTms.Count > 0)
                {
                    for (int i = 0; i < transitNationTms.Count; i++)
                    {
                        var currentTms = transitNationTms[i];

                        // Both ends of a document can match; after sorting, only the earliest
                        // event per document number is recorded.
                        if (assoc.All(a => a.Identifier != currentTms.DocNumber))
                        {
                            assoc.Add(new TmsData
                            {
                                Identifier = currentTms.DocNumber,
                                DisplayedUnloadingDate = currentTms.TmsSecondDate,
                                DisplayedLoadingDate = currentTms.EventDate,
                                UnloadingDate = currentTms.TmsSecondDate,
                                LoadingDate = currentTms.EventDate,
                                Type = currentTms.TmsType,
                                TransitCountry = transitPeriod.TransitCountry?.Name,
                                UnloadingCountry = currentTms.TmsSecondCountry?.Name,
                                LoadingCountry = currentTms.DestinationCountry?.Name,
                                IsEmptyLoad = currentTms.IsEmptyLoad
                            });
                        }
                    }
                }

                // Transit entries carry no Identifier; they are found by type and dates.
                tmsData.Add(new TmsData
                {
                    DisplayedLoadingDate = transitPeriod.DateFrom,
                    DisplayedUnloadingDate = transitPeriod.DateTo,
                    LoadingDate = transitPeriod.DateFrom,
                    UnloadingDate = transitPeriod.DateTo,
                    Type = TmsRouteType.Transit,
                    TransitCountry = transitPeriod.TransitCountry?.Name,
                    AssociatedTms = assoc
                });
            }
        }

        /// <summary>
        /// Same pattern as DetermineTransitPeriods, but for stays in the Polish country only.
        /// Loading and Unloading events also end a candidate. It is dropped if a TMS event falls
        /// strictly inside it or any CrossTrade, CrossTradeRight or CrossTradeLeft period overlaps
        /// it.
        /// </summary>
        private void DeterminePolishPeriods(List<TmsData> tmsData, List<TripItem> tripItems)
        {
            var sortedTripItems = tripItems.Where(d => d.TripEvent == TripEventEnum.ChangeCountry || d.TripEvent == TripEventEnum.Begin || d.TripEvent == TripEventEnum.Loading || d.TripEvent == TripEventEnum.Unloading).OrderBy(d => d.EventDate).ToList();

            TripItem previous = null;
            if (sortedTripItems.Count > 0)
            {
                previous = sortedTripItems.FirstOrDefault();
            }

            var allBreakPoints = new List<TmsTransitDateRange>();
            for (int i = 1; i < sortedTripItems.Count; i++)
            {
                // The continue skips the update of previous, so the Begin stays current. Example:
                // Begin 08:00, Loading 08:00, ChangeCountry 11:00 gives one candidate from 08:00
                // to 11:00.
                if (previous.TripEvent == TripEventEnum.Begin && sortedTripItems[i].EventDate == previous.EventDate)
                {
                    continue;
                }

                if (previous.EventDate != null)
                {
                    if (previous.TripEvent == TripEventEnum.ChangeCountry || previous.TripEvent == TripEventEnum.Begin)
                    {
                        if (previous.DestinationCountry?.NationId == PolishNationId)
                        {
                            if (previous.TripEvent == TripEventEnum.ChangeCountry && sortedTripItems[i].TripEvent == TripEventEnum.ChangeCountry)
                            {
                                // Again previous is not advanced. Example: entering the country at
                                // 09:00, a ChangeCountry into the same country at 12:00, then
                                // Unloading at 14:00 gives one candidate 09:00–14:00.
                                if (previous.DestinationCountry?.Id == sortedTripItems[i].DestinationCountry?.Id)
                                {
                                    continue;
                                }
                            }

                            allBreakPoints.Add(new TmsTransitDateRange(previous.EventDate.Value, sortedTripItems[i].EventDate.Value, previous.DestinationCountry));
                        }
                    }
                }

                previous = sortedTripItems[i];
            }

            var breakPointsFiltered = new List<TmsTransitDateRange>();
            foreach (var potentialTransitPeriod in allBreakPoints)
            {
                // Both overlap tests are strict; touching at an endpoint does not drop the
                // candidate.
                if (!tripItems.Any(t => t.IsTms && t.EventDate > potentialTransitPeriod.DateFrom && t.EventDate < potentialTransitPeriod.DateTo) &&
                    !tmsData.Any(t =>
                    (t.Type == TmsRouteType.CrossTrade || t.Type == TmsRouteType.CrossTradeRight || t.Type == TmsRouteType.CrossTradeLeft) &&
                    t.UnloadingDate > potentialTransitPeriod.DateFrom && t.LoadingDate < potentialTransitPeriod.DateTo))
                {
                    breakPointsFiltered.Add(potentialTransitPeriod);
                }
            }

            foreach (var transitPeriod in breakPointsFiltered)
            {
                // Same enclosing-span selection as in DetermineTransitPeriods, with one record per
                // document.
                var transitNationTms = tripItems.Where(t => t.IsTms && (t.EventDate >= transitPeriod.DateTo
                                                                && t.TmsSecondDate <= transitPeriod.DateFrom ||
                                                                 t.EventDate <= transitPeriod.DateFrom &&
                                                                 t.TmsSecondDate >= transitPeriod.DateTo)).OrderBy(t => t.EventDate).ToList();
                List<TmsData> assoc = new List<TmsData>();
                if (transitNationTms.Count > 0)
                {
                    for (int i = 0; i < transitNationTms.Count; i++)
                    {
                        var currentTms = transitNationTms[i];

                        if (assoc.All(a => a.Identifier != currentTms.DocNumber))
                        {
                            assoc.Add(new TmsData
                            {
                                Identifier = currentTms.DocNumber,
                                DisplayedUnloadingDate = currentTms.TmsSecondDate,
                                DisplayedLoadingDate = currentTms.EventDate,
                                UnloadingDate = currentTms.TmsSecondDate,
                                LoadingDate = currentTms.EventDate,
                                Type = currentTms.TmsType,
                                TransitCountry = transitPeriod.TransitCountry?.Name,
                                UnloadingCountry = currentTms.TmsSecondCountry?.Name,
                                LoadingCountry = currentTms.DestinationCountry?.Name,
                                IsEmptyLoad = currentTms.IsEmptyLoad
                            });
                        }
                    }
                }

                tmsData.Add(new TmsData
                {
                    DisplayedLoadingDate = transitPeriod.DateFrom,
                    DisplayedUnloadingDate = transitPeriod.DateTo,
                    LoadingDate = transitPeriod.DateFrom,
                    UnloadingDate = transitPeriod.DateTo,
                    Type = TmsRouteType.PolishTransit,
                    TransitCountry = transitPeriod.TransitCountry?.Name,
                    AssociatedTms = assoc
                });
            }
        }

        /// <summary>
        /// Adds an empty approach leg before each Cabotage period whose loading time no other entry
        /// covers. It walks back from the loading through earlier Unloading, ChangeCountry and
        /// Begin events to find where the empty run began.
        /// </summary>
        private void DetermineEmptyCabotagePeriods(List<TmsData> tmsData, List<TripItem> tripItems)
        {
            // ToList takes a snapshot, because new entries are added to tmsData inside the loop.
            foreach (var cabotageItem in tmsData.Where(t => t.Type == TmsRouteType.Cabotage).ToList())
            {
                // The loading counts as covered when some entry starts before it and ends at or
                // after it; the cabotage entry itself never qualifies because it does not start
                // before itself.
                if (!tmsData.Any(o => o.UnloadingDate >= cabotageItem.LoadingDate && o.LoadingDate < cabotageItem.LoadingDate))
                {
                    List<TripItem> items = tripItems.Where(t => t.EventDate < cabotageItem.LoadingDate
                                                                && (t.TripEvent == TripEventEnum.Unloading ||
                                                                    t.TripEvent == TripEventEnum.ChangeCountry ||
                                                                    t.TripEvent == TripEventEnum.Begin))
                        .OrderBy(t => t.EventDate)
                        .ToList();

                    if (items.Count > 0)
                    {
                        TripItem breakPoint = null;
                        // Example: Unloading 06:00, ChangeCountry into the loading country 09:00,
                        // cabotage loading 11:00. The ChangeCountry matches, then the Unloading
                        // ends the walk, so the leg runs 06:00–11:00.
                        for (int i = items.Count - 1; i >= 0; i--)
                        {
                            if (items[i].TripEvent == TripEventEnum.Begin)
                            {
                                // Reaching a Begin in the Polish country ends the walk without
                                // moving breakPoint; a Begin elsewhere is taken and the walk goes
                                // on.
                                if (items[i].DestinationCountry?.NationId == PolishNationId)
                                {
                                    break;
                                }

                                breakPoint = items[i];
                            }

                            // The nearest crossing into a differently named country stops the
                            // walk. If that is the first event seen, breakPoint stays null and no
                            // leg is added.
                            if (items[i].TripEvent == TripEventEnum.ChangeCountry)
                            {
                                if (items[i].DestinationCountry.Name != cabotageItem.LoadingCountry)
                                {
                                    break;
                                }

                                breakPoint = items[i];
                            }

                            // The latest earlier Unloading is always the furthest point reached.
                            if (items[i].TripEvent == TripEventEnum.Unloading)
                            {
                                breakPoint = items[i];
                                break;
                            }
                        }

                        if (breakPoint != null)
                        {
                            tmsData.Add(new TmsData
                            {
                                Identifier = cabotageItem.Identifier,
                                DisplayedLoadingDate = breakPoint.EventDate,
                                DisplayedUnloadingDate = cabotageItem.LoadingDate,
                                LoadingDate = breakPoint.EventDate,
                                UnloadingDate = cabotageItem.LoadingDate,
                                Type = TmsRouteType.CabotageEmpty,
                                IsEmptyLoad = true
                            });
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Same backward walk as DetermineEmptyCabotagePeriods, applied to CrossTradeEU,
        /// CrossTradeConflict and CrossTradeWrong entries. A leg before a conflict piece is
        /// CrossTradeRightEmpty; a leg before any other of these is CrossTradeLeftEmpty.
        /// </summary>
        private void DetermineEmptyCrossTradePeriods(List<TmsData> tmsData, List<TripItem> tripItems)
        {
            foreach (var crossTradeItem in
                tmsData.Where(
                    t =>
                        t.Type == TmsRouteType.CrossTradeEU || t.Type == TmsRouteType.CrossTradeConflict ||
                        t.Type == TmsRouteType.CrossTradeWrong).ToList())
            {
                // Pieces of one leg share its LoadingDate, so once the first leg is added it
                // covers that date for the leg's other pieces, and they get no further leg.
                if (!tmsData.Any(o => o.UnloadingDate >= crossTradeItem.LoadingDate && o.LoadingDate < crossTradeItem.LoadingDate))
                {
                    List<TripItem> items = tripItems.Where(t => t.EventDate < crossTradeItem.LoadingDate
                                                                && (t.TripEvent == TripEventEnum.Unloading ||
                                                                    t.TripEvent == TripEventEnum.ChangeCountry ||
                                                                    t.TripEvent == TripEventEnum.Begin))
                        .OrderBy(t => t.EventDate)
                        .ToList();

                    if (items.Count > 0)
                    {
                        TripItem breakPoint = null;
                        for (int i = items.Count - 1; i >= 0; i--)
                        {
                            if (items[i].TripEvent == TripEventEnum.Begin)
                            {
                                if (items[i].DestinationCountry?.NationId == PolishNationId)
                                {
                                    break;
                                }

                                breakPoint = items[i];
                            }

                            // Every visited event moves breakPoint back, whatever its country. The
                            // walk therefore reaches the latest earlier Unloading, or the earliest
                            // event after a Polish Begin.
                            breakPoint = items[i];
                            if (items[i].TripEvent == TripEventEnum.Unloading)
                            {
                                break;
                            }
                        }

                        if (breakPoint != null)
                        {
                            tmsData.Add(new TmsData
                            {
                                Identifier = crossTradeItem.Identifier,
                                DisplayedLoadingDate = breakPoint.EventDate,
                                DisplayedUnloadingDate = crossTradeItem.LoadingDate,
                                LoadingDate = breakPoint.EventDate,
                                UnloadingDate = crossTradeItem.LoadingDate,
                                Type = crossTradeItem.Type == TmsRouteType.CrossTradeConflict ? TmsRouteType.CrossTradeRightEmpty : TmsRouteType.CrossTradeLeftEmpty,
                                IsEmptyLoad = true
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a BilateralEmpty leg before each uncovered cross-trade or bilateral loading. It
        /// reaches back to the latest earlier Unloading, or else to the earliest earlier
        /// ChangeCountry. It then adds a trailing leg from the last Unloading to the Finish.
        /// </summary>
        private void DetermineEmptyPeriods(List<TmsData> tmsData, List<TripItem> tripItems)
        {
            foreach (var bilateralItem in tmsData.Where(t => t.Type == TmsRouteType.CrossTrade || t.Type == TmsRouteType.CrossTradeNonEU || t.Type == TmsRouteType.CrossTradeRight || t.Type == TmsRouteType.CrossTradeLeft || t.Type == TmsRouteType.Bilateral).ToList())
            {
                // Coverage is tested against every entry added so far, including transit, Polish
                // and empty periods and the split pieces.
                if (!tmsData.Any(o => o.UnloadingDate >= bilateralItem.LoadingDate && o.LoadingDate < bilateralItem.LoadingDate))
                {
                    List<TripItem> items = tripItems.Where(t => t.EventDate < bilateralItem.LoadingDate
                                                                && (t.TripEvent == TripEventEnum.Unloading ||
                                                                    t.TripEvent == TripEventEnum.ChangeCountry))
                        .OrderBy(t => t.EventDate)
                        .ToList();

                    if (items.Count > 0)
                    {
                        TripItem breakPoint = null;
                        // Only Unloading and ChangeCountry events were selected, so the walk stops
                        // at the first Unloading from the end, or runs down to the earliest
                        // ChangeCountry.
                        for (int i = items.Count - 1; i >= 0; i--)
                        {
                            breakPoint = items[i];
                            if (items[i].TripEvent == TripEventEnum.Unloading || items[i].TripEvent == TripEventEnum.Begin)
                            {
                                break;
                            }
                        }

                        if (breakPoint != null)
                        {
                            tmsData.Add(new TmsData
                            {
                                DisplayedLoadingDate = breakPoint.EventDate,
                                DisplayedUnloadingDate = bilateralItem.LoadingDate,
                                LoadingDate = breakPoint.EventDate,
                                UnloadingDate = bilateralItem.LoadingDate,
                                Type = TmsRouteType.BilateralEmpty,
                                UnloadingCountry = bilateralItem.UnloadingCountry,
                                IsEmptyLoad = true
                            });
                        }
                    }
                }
            }

            // tripItems is in stored order, not date order, so LastOrDefault returns the last such
            // item by list position; copies appended in GetTmsData sit at the end.
            var lastUnloading = tripItems.LastOrDefault(t => t.TripEvent == TripEventEnum.Unloading);
            var tripEnd = tripItems.LastOrDefault(t => t.TripEvent == TripEventEnum.Finish);

            if (lastUnloading != null && tripEnd != null)
            {
                // Equal dates would give a zero-length leg, so none is added.
                if (lastUnloading.EventDate != tripEnd.EventDate)
                {
                    tmsData.Add(new TmsData
                    {
                        DisplayedLoadingDate = lastUnloading.EventDate,
                        DisplayedUnloadingDate = tripEnd.EventDate,
                        LoadingDate = lastUnloading.EventDate,
                        UnloadingDate = tripEnd.EventDate,
                        Type = TmsRouteType.BilateralEmpty,
                        IsEmptyLoad = true
                    });
                }
            }
        }

        /// <summary>
        /// Replaces each Cabotage or CabotageEmpty period that contains Transit or PolishTransit
        /// periods with the pieces between them. Each piece keeps the parent's LoadingDate and
        /// UnloadingDate and carries the gap in its Displayed dates.
        /// </summary>
        private void RemoveCabotageInsideTransitPeriods(List<TmsData> tmsData, List<TripItem> tripItems)
        {
            var nationTmsDatas = tmsData.Where(t => t.Type == TmsRouteType.Transit || t.Type == TmsRouteType.PolishTransit).ToList();
            var cabotageTmsDatas = tmsData.Where(t => t.Type == TmsRouteType.Cabotage || t.Type == TmsRouteType.CabotageEmpty).ToList();

            var newCabotageTmsDatas = new List<TmsData>();
            var toRemove = new List<TmsData>();
            foreach (var cabotagePeriod in cabotageTmsDatas)
            {
                // Only transit periods lying wholly inside the cabotage period split it; partial
                // overlaps are ignored.
                var boundedCabotagePeriods =
                    nationTmsDatas.Where(c => c.LoadingDate >= cabotagePeriod.LoadingDate && c.UnloadingDate <= cabotagePeriod.UnloadingDate).OrderBy(c => c.LoadingDate).ToList();

                if (boundedCabotagePeriods.Count > 0)
                {
                    toRemove.Add(cabotagePeriod);
                    for (int j = 0; j < boundedCabotagePeriods.Count; j++)
                    {
                        TmsData currentPeriod = boundedCabotagePeriods[j];
                        // nextDate is where the gap before the current transit period starts;
                        // prevDate is where the gap after the last one ends. Example: cabotage
                        // 08–20 with transits 10–12 and 14–16 gives pieces 08–10, 12–14 and 16–20.
                        DateTime? nextDate = j == 0 ? cabotagePeriod.LoadingDate : boundedCabotagePeriods[j - 1].UnloadingDate;
                        DateTime? prevDate = j == boundedCabotagePeriods.Count - 1 ? cabotagePeriod.UnloadingDate : boundedCabotagePeriods[j + 1].LoadingDate;

                        // Each transit period adds the gap before it, and the last one also adds
                        // the gap after it.
                        newCabotageTmsDatas.Add(new TmsData { Identifier = cabotagePeriod.Identifier, DisplayedLoadingDate = nextDate, DisplayedUnloadingDate = currentPeriod.LoadingDate, LoadingDate = cabotagePeriod.LoadingDate, UnloadingDate = cabotagePeriod.UnloadingDate, LoadingCountry = cabotagePeriod.LoadingCountry, UnloadingCountry = cabotagePeriod.UnloadingCountry, Type = cabotagePeriod.Type, IsEmptyLoad = cabotagePeriod.IsEmptyLoad });
                        if (j == boundedCabotagePeriods.Count - 1)
                        {
                            newCabotageTmsDatas.Add(new TmsData { Identifier = cabotagePeriod.Identifier, DisplayedLoadingDate = currentPeriod.UnloadingDate, DisplayedUnloadingDate = prevDate, LoadingDate = cabotagePeriod.LoadingDate, UnloadingDate = cabotagePeriod.UnloadingDate, LoadingCountry = cabotagePeriod.LoadingCountry, UnloadingCountry = cabotagePeriod.UnloadingCountry, Type = cabotagePeriod.Type, IsEmptyLoad = cabotagePeriod.IsEmptyLoad });
                        }
                    }
                }
            }

            foreach (var td in toRemove)
            {
                tmsData.Remove(td);
            }

            // The filter compares the copied whole-period dates, not the Displayed ones, so it
            // drops pieces only of a parent whose loading and unloading dates are equal.
            var newItemsFiltered = newCabotageTmsDatas.Where(c => c.LoadingDate != c.UnloadingDate).ToList();
            tmsData.AddRange(newItemsFiltered);
        }

        /// <summary>
        /// Same splitting as RemoveCabotageInsideTransitPeriods, applied to CrossTradeWrong and
        /// CrossTradeLeftEmpty periods.
        /// </summary>
        private void RemoveCrossTradeInsideTransitPeriods(List<TmsData> tmsData, List<TripItem> tripItems)
        {
            var nationTmsDatas = tmsData.Where(t => t.Type == TmsRouteType.Transit || t.Type == TmsRouteType.PolishTransit).ToList();
            var crossTradeTmsDatas = tmsData.Where(t => t.Type == TmsRouteType.CrossTradeWrong || t.Type == TmsRouteType.CrossTradeLeftEmpty).ToList();

            var newCrossTradeTmsDatas = new List<TmsData>();
            var toRemove = new List<TmsData>();
            foreach (var crossTradePeriod in crossTradeTmsDatas)
            {
                var boundedCrossTradePeriods =
                    nationTmsDatas.Where(c => c.LoadingDate >= crossTradePeriod.LoadingDate && c.UnloadingDate <= crossTradePeriod.UnloadingDate).OrderBy(c => c.LoadingDate).ToList();

                if (boundedCrossTradePeriods.Count > 0)
                {
                    toRemove.Add(crossTradePeriod);
                    for (int j = 0; j < boundedCrossTradePeriods.Count; j++)
                    {
                        TmsData currentPeriod = boundedCrossTradePeriods[j];
                        DateTime? nextDate = j == 0 ? crossTradePeriod.LoadingDate : boundedCrossTradePeriods[j - 1].UnloadingDate;
                        DateTime? prevDate = j == boundedCrossTradePeriods.Count - 1 ? crossTradePeriod.UnloadingDate : boundedCrossTradePeriods[j + 1].LoadingDate;

                        // Both gaps are added for every transit period. With transits 10–12 and
                        // 14–16 inside 08–20, this yields 08–10, 12–14, 12–14 and 16–20.
                        newCrossTradeTmsDatas.Add(new TmsData { Identifier = crossTradePeriod.Identifier, DisplayedLoadingDate = nextDate, DisplayedUnloadingDate = currentPeriod.LoadingDate, LoadingDate = crossTradePeriod.LoadingDate, UnloadingDate = crossTradePeriod.UnloadingDate, LoadingCountry = crossTradePeriod.LoadingCountry, UnloadingCountry = crossTradePeriod.UnloadingCountry, Type = crossTradePeriod.Type, IsEmptyLoad = crossTradePeriod.IsEmptyLoad });
                        newCrossTradeTmsDatas.Add(new TmsData { Identifier = crossTradePeriod.Identifier, DisplayedLoadingDate = currentPeriod.UnloadingDate, DisplayedUnloadingDate = prevDate, LoadingDate = crossTradePeriod.LoadingDate, UnloadingDate = crossTradePeriod.UnloadingDate, LoadingCountry = crossTradePeriod.LoadingCountry, UnloadingCountry = crossTradePeriod.UnloadingCountry, Type = crossTradePeriod.Type, IsEmptyLoad = crossTradePeriod.IsEmptyLoad });
                    }
                }
            }

            foreach (var td in toRemove)
            {
                tmsData.Remove(td);
            }

            // As above, the test uses the parent's whole-period dates.
            var newItemsFiltered =
                newCrossTradeTmsDatas.Where(c => c.LoadingDate != c.UnloadingDate).ToList();
            tmsData.AddRange(newItemsFiltered);
        }

        /// <summary>
        /// Interval used while cutting an EU leg against cross-trade documents.
        /// </summary>
        private class TmsDateRange : DateRange
        {
            /// <summary>
            /// True once a range has been consumed by an overlapping document; only unconsumed
            /// ranges remain as CrossTradeWrong pieces.
            /// </summary>
            public bool IsVisited { get; set; }

            /// <summary>
            /// Set only on conflict pieces: the covering document.
            /// </summary>
            public List<TmsData> AssociatedTms { get; set; }

            public TmsDateRange(DateTime start, DateTime end)
                : base(start, end)
            {
            }

            public TmsDateRange(DateTime start, DateTime end, List<TmsData> associatedTms)
                : base(start, end)
            {
                this.AssociatedTms = associatedTms;
            }
        }

        /// <summary>
        /// Candidate interval for transit and Polish-transit periods, tagged with the country of
        /// the event that opened it.
        /// </summary>
        private class TmsTransitDateRange : DateRange
        {
            /// <summary>
            /// Taken from the opening event's DestinationCountry and may be null; its Name is used
            /// for matching and display.
            /// </summary>
            public Country TransitCountry { get; set; }
            public TmsTransitDateRange(DateTime start, DateTime end)
                : base(start, end)
            {
            }
            public TmsTransitDateRange(DateTime start, DateTime end, Country transitCountry)
                : base(start, end)
            {
                this.TransitCountry = transitCountry;
            }
        }

        #endregion Methods
    }
}
