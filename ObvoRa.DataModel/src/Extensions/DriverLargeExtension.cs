/*
 * Combines two records of the same driver and trims or classifies a single record. Merge rewrites
 * the first record in place: it fills missing identity fields from the second record, unifies
 * driver cards that share a card number, and hands each activity, place, vehicle, event, fault and
 * GNSS list to a type-specific merge helper whose change flags are OR-ed into one result.
 * CutToDate builds a new record that keeps the same driver and filters five of the lists by a
 * start date. IsShadow reports whether those same five lists are all absent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using static ObvoRa.DataModel.Containers.Driver.DriverCardDownload;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

#pragma warning disable 1591

namespace ObvoRa.DataModel.Extensions
{

    public static class DriverLargeExtension
    {
        /// <summary>
        /// Merges two DriverLarge object: First with Second. Returns a new merged DriverLarge and
        /// a boolean indicating whether the merge ended with a fixing affect on the object. (e.g. merged
        /// object is different from the first object after merge)
        /// </summary>
        public static DriverLargeMerged Merge(this DriverLarge first, DriverLarge second)
        {
            // The result wraps the first object itself, not a copy, so every assignment below also
            // changes the caller's first record.
            DriverLargeMerged result= new DriverLargeMerged();
            result.DriverLarge = first;

            // Changed is fed only by the list merges below; filling driver fields or cards in
            // MergeDriverInDriverLarge never sets it.
            result.Changed = false;

            // Runs before the list merges, and none of them read the driver, so the order between
            // these steps does not change the outcome.
            result.DriverLarge.Driver = MergeDriverInDriverLarge(first.Driver, second.Driver);

            var driverActivities = DriverActivityMerge.Merge(first.DriverActivities, second.DriverActivities);
            result.DriverLarge.DriverActivities = driverActivities.MergedElements;
            result.Changed = result.Changed || driverActivities.IsObjectChangedAfterMerge;

            var cardActivities = NoChangeEventMerge.Merge(first.DriverCardActivities, second.DriverCardActivities);
            result.DriverLarge.DriverCardActivities = cardActivities.MergedElements;
            result.Changed = result.Changed || cardActivities.IsObjectChangedAfterMerge;

            var driverPlaces = NoChangeEventMerge.Merge(first.DriverPlaces, second.DriverPlaces);
            result.DriverLarge.DriverPlaces = driverPlaces.MergedElements;
            result.Changed = result.Changed || driverPlaces.IsObjectChangedAfterMerge;

            var driverOutOfScopes = NoChangeEventMerge.Merge(first.DriverOutOfScopes, second.DriverOutOfScopes);
            result.DriverLarge.DriverOutOfScopes = driverOutOfScopes.MergedElements;
            result.Changed = result.Changed || driverOutOfScopes.IsObjectChangedAfterMerge;

            var vehiclesUsed =
                VehiclesUsedMerge.Merge(first.VehiclesUsed, second.VehiclesUsed, true);
            result.DriverLarge.VehiclesUsed = vehiclesUsed.MergedElements;
            result.Changed = result.Changed || vehiclesUsed.IsObjectChangedAfterMerge;

            var vehicleEvents = VehicleEventMerge.Merge(first.Events, second.Events);
            result.DriverLarge.Events = vehicleEvents.MergedElements;
            result.Changed = result.Changed || vehicleEvents.IsObjectChangedAfterMerge;

            var vehicleFaults = VehicleFaultMerge.Merge(first.Faults, second.Faults);
            result.DriverLarge.Faults = vehicleFaults.MergedElements;
            result.Changed = result.Changed || vehicleFaults.IsObjectChangedAfterMerge;

            var gnssPlaceRecords = NoChangeEventMerge.Merge(first.GnssPlaceRecords, second.GnssPlaceRecords);
            result.DriverLarge.GnssPlaceRecords = gnssPlaceRecords.MergedElements;
            result.Changed = result.Changed || gnssPlaceRecords.IsObjectChangedAfterMerge;

            return result;
        }

        /// <summary>
        /// Merges two drivers: name, surname, card numbers, pesel, card issue country CODE
        /// </summary>
        public static Containers.Driver.Driver MergeDriverInDriverLarge(this Containers.Driver.Driver first, Containers.Driver.Driver second)
        {
            // Works on the first driver in place; the returned object is the same reference as
            // first.
            var result = first;

            // Name, surname and Pesel are copied as a group, and only when all three are null; if
            // any one is set, the other two are left unchanged.
            if ((result.Name == null && result.Surname == null && result.Pesel == null))
            {
                result.Name = second.Name;
                result.Surname = second.Surname;
                result.Pesel = second.Pesel;
               
            }
            if (result.WorkingStartTime == null)
            {
                result.WorkingStartTime = second.WorkingStartTime;
            }
            if (result.Birthday == null)
            {
                result.Birthday = second.Birthday;
            }
            // Issue dates are read before the cards are merged further down, so each side is
            // judged only by its own cards.
            var firstDriverMaxDate = GetMaximumCardIssueDate(first.DriverCards?.ToList());
            var secondDriverMaxDate = GetMaximumCardIssueDate(second.DriverCards?.ToList());
            // Example: if first's newest card was issued on day 10 and second's on day 20,
            // second's licence number wins even when first already has one. If either side has no
            // cards, only an empty first licence number triggers the copy.
            if (string.IsNullOrEmpty(result.DrivingLicenceNumber) ||
                (firstDriverMaxDate.HasValue && secondDriverMaxDate.HasValue && secondDriverMaxDate > firstDriverMaxDate))
            {
                result.DrivingLicenceNumber = second.DrivingLicenceNumber;
            }
            // The merged collection is first's own collection with second's cards added to it, or
            // a new one if first had none.
            result.DriverCards = MergeDriverCards(first.DriverCards, second.DriverCards);

            return result;
        }

        /// <summary>
        /// Cards are matched by CardNumber.Value. For every card from second that already exists,
        /// each matching card in the result takes the best value per field, computed from all
        /// matches plus the incoming card. Cards that do not match are appended as they are.
        /// Returns null only when both inputs are null.
        /// </summary>
        public static ObservableCollection<DriverCardDetails> MergeDriverCards(ObservableCollection<DriverCardDetails> firstDriverCards,
            ObservableCollection<DriverCardDetails> secondDriverCards)
        {
            var result = firstDriverCards;
            if (secondDriverCards != null)
            {
                if (result == null)
                    result = new ObservableCollection<DriverCardDetails>();
                foreach (var driverCard in secondDriverCards)
                {
                    // Several cards in the result can share a number; all of them are updated
                    // together so they stay identical.
                    var allCards = result.Where(i => driverCard.CardNumber.Value.Equals(i.CardNumber.Value)).ToList();
                    if (allCards.Any())
                    {
                        // A null result means no usable download date, so the existing dates are
                        // left as they are.
                        DriverCardDownload maximumDownloadDate = GetMaximumCardDownloadDate(allCards, driverCard);
                        if (maximumDownloadDate != null)
                            allCards.ForEach(i => i.CardDownloadDate = maximumDownloadDate);

                        var maximumLastCardActivity = GetMaximumLastCardActivity(allCards, driverCard);
                        if (maximumLastCardActivity != null)
                            allCards.ForEach(i => i.LastCardActivity = maximumLastCardActivity);

                        // Each card gets its own new collection, so the cards never share one
                        // history list.
                        var cardDownloadHistory = GetDistinctCardDownloadHistory(allCards, driverCard);
                        if (cardDownloadHistory != null)
                            allCards.ForEach(i => i.CardDownloadHistory = new ObservableCollection<DateTime>(cardDownloadHistory));

                        var cardValidTo = GetMaximumCardValidDate(allCards, driverCard);
                        // MinValue stands for "no date", and in that case the cards keep their
                        // current validity.
                        if (cardValidTo > DateTime.MinValue)
                            allCards.ForEach(i => i.CardValidTo = cardValidTo);

                        var cardIssuingNationCode = GetCardIssuingNationCode(allCards, driverCard);
                        // A zero code is never written over the existing codes.
                        if (cardIssuingNationCode != 0)
                            allCards.ForEach(i => i.CardIssuingNationCode = cardIssuingNationCode);
                    }
                    else
                    {
                        result.Add(driverCard);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a nonzero code only when the group mixes zero and nonzero codes, and then it
        /// returns the first nonzero one in list order. If every code is zero, or every code is
        /// nonzero, it returns 0, and the caller then changes nothing.
        /// </summary>
        private static int GetCardIssuingNationCode(List<DriverCardDetails> identicalDriverCards, DriverCardDetails driverCard)
        {
            var allCards = new List<DriverCardDetails>(identicalDriverCards) { driverCard };
            if (!allCards.Any() || allCards.All(x => x.CardIssuingNationCode != 0) || allCards.All(x => x.CardIssuingNationCode == 0))
                return 0;
            return allCards.First(x => x.CardIssuingNationCode != 0).CardIssuingNationCode;
        }

        private static DriverCardDownload GetMaximumCardDownloadDate(List<DriverCardDetails> identicalDriverCards, DriverCardDetails driverCard)
        {
            var all = new List<DriverCardDetails>(identicalDriverCards) { driverCard };
            var filteredAll = all.Where(i => i.CardDownloadDate != null);
            // Download dates whose source is FixCard are ignored. Example: if there are dates on
            // days 3 and 7 but day 7 came from FixCard, day 3 is returned.
            var first = filteredAll
                .Where(i => i.CardDownloadDate.DateSource != DownloadDateSource.FixCard).ToList()
                .OrderByDescending(i => i.CardDownloadDate.DownloadDate)
                .FirstOrDefault();
            return first?.CardDownloadDate;
        }

        /// <summary>
        /// Cards without a last activity are skipped, and the latest remaining value is returned,
        /// or null if there is none.
        /// </summary>
        private static DateTime? GetMaximumLastCardActivity(List<DriverCardDetails> identicalDriverCards, DriverCardDetails driverCard)
        {
            var all = new List<DriverCardDetails>(identicalDriverCards) { driverCard };
            var filteredAll = all.Where(i => i.LastCardActivity.HasValue);
            var first = filteredAll
                .OrderByDescending(i => i.LastCardActivity)
                .FirstOrDefault();
            return first?.LastCardActivity;
        }

        /// <summary>
        /// Returns null for a null or empty list. Otherwise it returns the latest issue date.
        /// </summary>
        private static DateTime? GetMaximumCardIssueDate(List<DriverCardDetails> driverCards)
        {
            var first = driverCards?
                .OrderByDescending(i => i.CardIssueDate)
                .FirstOrDefault();
            return first?.CardIssueDate;
        }

        private static DateTime GetMaximumCardValidDate(List<DriverCardDetails> identicalDriverCards, DriverCardDetails driverCard)
        {
            // The list always contains at least the incoming card, so the MinValue fallback is
            // only reached if CardValidTo itself is null.
            var all = new List<DriverCardDetails>(identicalDriverCards) { driverCard };
            var first = all
                .OrderByDescending(i => i.CardValidTo)
                .FirstOrDefault();
            return first?.CardValidTo ?? DateTime.MinValue;
        }

        /// <summary>
        /// Joins the histories of the existing matches and the incoming card and drops duplicate
        /// timestamps. It returns null instead of an empty list, so empty histories never replace
        /// anything.
        /// </summary>
        private static List<DateTime> GetDistinctCardDownloadHistory(List<DriverCardDetails> identicalDriverCards, DriverCardDetails driverCard)
        {
            var allFilteredWithDownloadHistory = identicalDriverCards.Where(i => i.CardDownloadHistory != null);
            var downloadHistory = allFilteredWithDownloadHistory.SelectMany(i => i.CardDownloadHistory).ToList();
            if (driverCard.CardDownloadHistory != null)
                downloadHistory.AddRange(driverCard.CardDownloadHistory);
            var distinctList = downloadHistory.Distinct().ToList();
            return distinctList.Any() ? distinctList : null;
        }

        /// <summary>
        /// Cut the driver large <param name="driverLarge"></param> to not contain any events before delimiter date <param name="since"></param>
        /// </summary>
        public static DriverLarge CutToDate(this DriverLarge driverLarge, DateTime since)
        {
            // Starts from a fresh object. Events, Faults and GnssPlaceRecords are not copied into
            // it.
            DriverLarge result=new DriverLarge();

            // The driver is shared by reference with the source, not cloned.
            result.Driver = driverLarge.Driver;
            // Null lists stay null in the result, so a cut record keeps the same null pattern that
            // IsShadow checks.
            if (driverLarge.DriverActivities != null)
            {
                result.DriverActivities =
                    driverLarge.DriverActivities.SortedListGetEventsGreatOrEqualStartTimeBased(since);
            }
            if (driverLarge.DriverCardActivities != null)
            {
                result.DriverCardActivities =
                    driverLarge.DriverCardActivities.SortedListGetEventsGreatOrEqualStartTimeBased(since);
            }
            if (driverLarge.DriverPlaces != null)
            {
                result.DriverPlaces =
                    driverLarge.DriverPlaces.SortedListGetEventsGreatOrEqualStartTimeBased(since);
            }
            if (driverLarge.DriverOutOfScopes != null)
            {
                result.DriverOutOfScopes =
                    driverLarge.DriverOutOfScopes.SortedListGetEventsGreatOrEqualStartTimeBased(since);
            }
            if (driverLarge.VehiclesUsed != null)
            {
                result.VehiclesUsed =
                    driverLarge.VehiclesUsed.SortedListGetEventsGreatOrEqualStartTimeBased(since);
            }

            return result;
        }

        /// <summary>
        /// A driver large object is considered a shadow if it does not contain
        /// any meaningful driver related activities (driver, drivers, card and out of scope activities)
        /// </summary>
        public static bool IsShadow(this DriverLarge driverLarge)
        {
            // Only null counts as missing here; an empty list makes the record not a shadow.
            // Events, faults and GNSS records are not considered.
            return 
                (driverLarge.DriverActivities == null &&
                driverLarge.DriverPlaces == null &&
                driverLarge.DriverCardActivities == null &&
                driverLarge.DriverOutOfScopes == null &&
                driverLarge.VehiclesUsed == null);
        }


        /// <summary>
        /// A merge pair
        /// </summary>
        public class DriverLargeMerged
        {
            /// <summary>DriverLarge object with changed included</summary>
            public DriverLarge DriverLarge { get; set; }

            /// <summary>Indicated whether the DriverLarge object returned is different from the first object before merge</summary>
            public bool Changed { get; set; }
        }
    }
}
