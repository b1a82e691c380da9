/*
 * Checks that a trip's items form a valid sequence and records, per item index, whether each one
 * passed. VerifyTripItems trims the list to the span from the first Begin to the Finish after it,
 * then walks it in order. It checks that Begin, Crossing and Finish items have a destination
 * country, that dates are present and never go backwards, and that Begin comes first, Finish last
 * and exclusion start and end pair up. VerifyTrip sorts the items before verifying, IsValidTrip
 * adds trip number and allowance checks, and MarkWrongItems writes the outcome back into each
 * item's IsWrong flag.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Trips.Allowance;

namespace ObvoRa.DataModel.Trips.TripItems
{
    public class TripItemsVerifier
    {
        public TripItemsVerifierResult VerifyTripItems(IList<TripItem> tripItems)
        {
            // The checks run on the filtered list, which begins at the first Start, but positions in
            // the result are the items' indexes in the given list.
            var items = FilterItems(tripItems.ToList());

            // Only items that pass become the previous item, so a failed item is ignored when the
            // next item's date and exclusion state are checked.
            TripItem prevoiusTripItem = null;
            int counter = 0;
            var wrongPosition = new Dictionary<int, bool>();
            bool result = true;
            // True right after a passing TripExclusionStart; the next passing item resets it, so
            // an exclusion end is accepted only as the first passing item after its start.
            bool isExclusion = false;

            foreach (var currentTripItem in items) {

                // The || chain stops at the first failing check. counter is the position in the
                // filtered list, so position 0 must be Begin and position Count-1 must be Finish.
                if (!CheckTripItem(currentTripItem) 
                    || !CheckTripItemsDate(currentTripItem, prevoiusTripItem) 
                    || !CheckTripItemsOrder(currentTripItem, prevoiusTripItem, counter, items.Count, isExclusion)
                    )
                {
                    // Keys come from IndexOf on the given list, which finds the first equal item;
                    // items dropped by FilterItems get no entry at all.
                    wrongPosition.Add(tripItems.IndexOf(currentTripItem), false);
                    result = false; counter++;
                    continue;
                }

                isExclusion = IsExclusion(currentTripItem);
                wrongPosition.Add(tripItems.IndexOf(currentTripItem), true);
                counter++;
                prevoiusTripItem = currentTripItem;
            }
            return new TripItemsVerifierResult(result, wrongPosition);
        }

        public TripItemsVerifierResult VerifyTrip(Trip trip)
        {
            // EventTypeOrder orders items that share a date. Items with a null date sort first and
            // then fail the date check.
            var sortedItems = trip.TripItems
                    .OrderBy(x => x.EventDate)
                    .ThenBy(x => x.EventTypeOrder)
                    .ToList();
            var result = VerifyTripItems(sortedItems);
            // Positions in the sorted list are turned back into indexes in the trip's own list,
            // which MarkWrongItems marks.
            result.WrongPosition = result.WrongPosition.ToDictionary(x => trip.TripItems.IndexOf(sortedItems[x.Key]), x => x.Value);
            return result;
        }

        public bool IsValidTrip(Trip trip, ITripAllowanceLoader allowanceLoader)
        {
            if (trip == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(trip.TripNumber))
            {
                return false;
            }
            // Items are checked here in their stored order, unsorted, so a list stored out of date
            // order fails even where VerifyTrip would pass it.
            var result = VerifyTripItems(trip.TripItems);
            if (!result.Result)
            {
                return false;
            }
            // Each distinct destination country, null included, is checked once;
            // AnyMissingAllowancesForCountry skips the null.
            var destinationCountries = trip.TripItems.Select(x => x.DestinationCountry).Distinct().ToList();
            if (AnyMissingAllowancesForCountry(destinationCountries, allowanceLoader))
            {
                return false;
            }
            return true;
        }

        public void MarkWrongItems(Trip trip, TripItemsVerifierResult result)
        {
            if (!result.Result)
            {
                foreach (KeyValuePair<int, bool> wrong in result.WrongPosition)
                {
                    // An entry's value is true for a passing item, so IsWrong ends up as its
                    // opposite and is written only when it differs. Items without an entry keep
                    // their flag, while an overall pass clears every item's flag instead.
                    if (Equals(trip.TripItems[wrong.Key].IsWrong, wrong.Value))
                        trip.TripItems[wrong.Key].IsWrong = !wrong.Value;
                }
            }
            else
            {
                foreach (TripItem tripItem in trip.TripItems)
                {
                    if (tripItem.IsWrong)
                        tripItem.IsWrong = false;
                }
            }
        }

        /// <summary>
        /// Drops items before the first Start and after the first Stop that follows it, so the order checks see
        /// only the trip's own span.
        /// </summary>
        private List<TripItem> FilterItems(List<TripItem> items)
        {
            var filteredItems = items.ToList();

            var start = items.FirstOrDefault(x => x.TripEvent == TripEventEnum.Begin);
            // The Finish search starts at the first Begin. With no Begin, IndexOf gives -1, Skip
            // treats it as zero, and the search covers the whole list.
            var stop = items.Skip(items.IndexOf(start)).FirstOrDefault(x => x.TripEvent == TripEventEnum.Finish);

            if (start != null)
            {
                // Example: Crossing, Begin, Crossing, Finish, Crossing becomes Begin, Crossing,
                // Finish.
                filteredItems = filteredItems.Skip(filteredItems.IndexOf(start)).ToList();
            }
            if (stop != null)
            {
                filteredItems = filteredItems.Take(filteredItems.IndexOf(stop) + 1).ToList();
            }
            return filteredItems;
        }

        private bool IsExclusion(TripItem tripItem)
        {
            if (tripItem.TripEvent.Equals(TripEventEnum.TripExclusionStart))
            {
                return true;
            }
            return false;
        }

        private bool CheckTripItem(TripItem currentTripItem)
        {
            // Events other than Begin, Crossing and Finish need no destination country.
            if (currentTripItem.TripEvent != TripEventEnum.Begin 
                && currentTripItem.TripEvent != TripEventEnum.Crossing 
                && currentTripItem.TripEvent != TripEventEnum.Finish)
            {
                return true;
            }
            if (currentTripItem.DestinationCountry == null)
            {
                return false;
            }
            return true;
        }

        private bool CheckTripItemsDate(TripItem currentTripItem, TripItem previousTripItem)
        {           
            if (currentTripItem.EventDate == null)
            {
                return false;
            }

            if (previousTripItem != null)
            {
                // Equal dates pass; only a date earlier than the last accepted item's date fails.
                if (previousTripItem.EventDate.GetValueOrDefault() > currentTripItem.EventDate.GetValueOrDefault())
                {
                    return false;
                }
            }

            return true;
        }

        private bool CheckTripItemsOrder(TripItem currentTripItem, TripItem prevoiusTripItem, int counter, int totalTripItems, bool isExclusion)
        {
            // The first filtered item must be Begin, no later item may be Begin, and Finish is
            // allowed only at the last position, which must be Finish. A one-item list therefore
            // always fails, since its only item cannot be both Begin and Finish.
            if (counter == 0)
            {
                if (!currentTripItem.TripEvent.Equals(TripEventEnum.Begin))
                {
                    return false;
                }
            }
            if (counter != 0)
            {
                if (currentTripItem.TripEvent.Equals(TripEventEnum.Begin))
                {
                    return false;
                }
            }
            if (counter != totalTripItems - 1)
            {
                if (currentTripItem.TripEvent.Equals(TripEventEnum.Finish))
                {
                    return false;
                }
            }
            if (counter == totalTripItems - 1)
            {
                if (!currentTripItem.TripEvent.Equals(TripEventEnum.Finish))
                {
                    return false;
                }
            }
            if (currentTripItem.TripEvent.Equals(TripEventEnum.TripExclusionEnd) && !isExclusion)
            {
                return false;
            }
            // A second exclusion start directly after an accepted one fails.
            if (currentTripItem.TripEvent.Equals(TripEventEnum.TripExclusionStart) & isExclusion)
            {
                return false;
            }
            return true;
        }

        private bool AnyMissingAllowancesForCountry(IList<Country> destinationCountries, ITripAllowanceLoader allowanceLoader)
        {
            foreach (var country in destinationCountries)
            {
                // Returns true at the first non-null country for which the loader returns no
                // allowance rows.
                if (country != null && !allowanceLoader.LoadTripAllowanceForCountry(country).Any())
                {
                    return true;
                }
            }
            return false;
        }
    }    
}
