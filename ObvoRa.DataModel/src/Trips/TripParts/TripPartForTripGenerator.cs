/*
 * Turns a date-ordered list of trip events into TripPart segments with their rates.
 * GenerateTripParts first collapses repeated country changes. It then walks the events, keeping
 * the previous event, the current country and an exclusion flag, and turns each gap between two
 * accounted events into time added to a rate. The generation mode for that country decides whether
 * the time joins an existing part or opens a new one. Results build up in the base class's
 * _tripParts list, which each call clears first, and country lookups may swap an event's country
 * for a fixed destination or for the Europe entry.
 */
namespace ObvoRa.DataModel.Trips.TripParts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataModel.Containers.Driver;
    using ObvoRa.DataModel.Converters.NationalCodes;
    using ObvoRa.DataModel.Extensions;
    using ObvoRa.DataModel.Trips.Allowance;
    using Factories;
    using Containers.Trips;
    using Containers.Dictionaries;
    using Aladdin.HASP.Envelope;

    public class TripPartForTripGenerator : TripPartGeneratorBase<TripItem>
    {
        private readonly Country _homeland;
        
        private readonly Country _europe;

        private readonly Country _destinationCountry;

        /// <summary>
        /// Stored as an int and cast to TripPartGenerationMode only when the homeland's mode is
        /// looked up.
        /// </summary>
        private readonly int _homelandMode;

        private readonly TripPartGenerationMode _foreignCountryMode;

        private readonly TripPartGenerationMode _europeMode;

        public TripPartForTripGenerator(ITripAllowanceLoader allowanceLoader, IModelCreator modelCreator, Country homeland, Country europe, Country destinationCountry, Driver driver, int homelandMode, TripPartGenerationMode foreignCountryMode, TripPartGenerationMode europeMode) :
            base(allowanceLoader, modelCreator, europe, driver, europeMode)
        {
            _homeland = homeland;
            _europe = europe;
            _destinationCountry = destinationCountry;
            _homelandMode = homelandMode;
            _foreignCountryMode = foreignCountryMode;
            _europeMode = europeMode;
        }

        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0, Frequency = default(EnvelopeMethodProtectionFrequency))]
        public override IList<TripPart> GenerateTripParts(IList<TripItem> items)
        {
            // Clearing first makes each call start from an empty result, so a reused instance does
            // not mix parts from earlier calls.
            _tripParts.Clear();

            // With fewer than two events there is no interval to measure, so an empty list is
            // returned.
            if (items == null || items.Count < 2)
            {
                return _tripParts.ToList();
            }

            items = FilterTripItems(items);

            TripItem previousTripItem = null;
            var isBreak = false;
            var isSanitarityAdded = false;
            // Holds the event just before an exclusion began, so the exclusion's length is
            // measured from that event's date.
            TripItem breakStart = null;

            // The starting country comes from the first kept event and falls back to the homeland
            // when that event names no country.
            var country = GetCountryForItem(items[0], null);

            foreach (var tripItem in items)
            {
                // Sanitarity and Crossing events are skipped entirely and never become
                // previousTripItem, so the interval across them runs from the event before to the
                // event after.
                if (tripItem.TripEvent == TripEventEnum.Sanitarity || tripItem.TripEvent == TripEventEnum.Crossing)
                {
                    continue;
                }

                // When two consecutive events both resolve to Europe, the later one is skipped
                // unless it is the Finish; because the previous event stays put, the whole Europe
                // stretch is measured as one interval.
                if (tripItem.TripEvent != TripEventEnum.Finish && GetCountryForItem(tripItem, null)?.NationId == NationalityCodesConverter.EuropeCountryCode && GetCountryForItem(previousTripItem, null)?.NationId == NationalityCodesConverter.EuropeCountryCode)
                {
                    continue;
                }

                // An interval counts only when both ends have dates and no exclusion is open; the
                // interval ending at TripExclusionStart still counts, and the one ending at
                // TripExclusionEnd does not, because isBreak changes only after this check.
                if (previousTripItem?.EventDate != null && tripItem.EventDate != null && !isBreak)
                {
                    // For example, events at 08:00 and 14:30 give 6h30m, which is added to a rate
                    // for the country in effect before the current event is processed.
                    var countOfTripTimeInSecondForCurrentCountry = tripItem.EventDate - previousTripItem.EventDate;

                    var mode = GetGenerationModeForCountry(country);
                    var tripPartInformation = GetRateForConfiguration(mode, country, previousTripItem.EventDate.Value,isSanitarityAdded, tripItem.TripEvent);
                    tripPartInformation.DurationForRate += (TimeSpan)countOfTripTimeInSecondForCurrentCountry;

                    TrySplitPartRateByRateValue(tripPartInformation, previousTripItem.EventDate, tripItem.EventDate);

                    // The merge flag applies only to the first interval counted after an
                    // exclusion.
                    isSanitarityAdded = false;
                }

                if (tripItem.TripEvent == TripEventEnum.ChangeCountry)
                {
                    // The country changes only after the interval has been counted, so time up to
                    // a ChangeCountry event belongs to the old country; an event with no country
                    // keeps the current one.
                    country = GetCountryForItem(tripItem, country);
                }

                if (tripItem.TripEvent == TripEventEnum.TripExclusionStart)
                {
                    isBreak = true;
                    breakStart = previousTripItem;
                }

                if (tripItem.TripEvent == TripEventEnum.TripExclusionEnd)
                {
                    if (breakStart != null)
                    {
                        var countOfTripTimeInSecondInBrake = tripItem.EventDate - breakStart.EventDate;
                        if (countOfTripTimeInSecondInBrake != null)
                        {
                            // An exclusion shorter than 24 hours, for example 10:00 to 20:00, sets
                            // the merge flag, so in Single mode the next interval reuses a part
                            // through GetOrCreatePartRate instead of opening a new one.
                            if (countOfTripTimeInSecondInBrake.Value.TotalHours < 24)
                            {
                                isSanitarityAdded = true; 
                            }
                        }
                    }

                    isBreak = false;
                }

                previousTripItem = tripItem;
            }

            return _tripParts.ToList();
        }

        /// <summary>
        /// Drops a ChangeCountry event when the event just before it, kept or dropped, was also a
        /// ChangeCountry to an equal country with the same IsTransit, unless the earlier event is
        /// dated more than an hour after the later one; any other kind of event breaks the chain
        /// and is always kept.
        /// </summary>
        private IList<TripItem> FilterTripItems(IList<TripItem> items)
        {
            var filteredList = new List<TripItem>();
            TripItem prev = null;

            foreach (var tripItem in items)
            {
                if (tripItem.TripEvent != TripEventEnum.ChangeCountry)
                {
                    prev = null;
                    filteredList.Add(tripItem);
                    continue;
                }

                // prev also moves to a dropped event, so a run of identical changes collapses to
                // its first. With dates in ascending order the difference is zero or negative
                // (10:00 minus 13:00 is −3h), so for such input only the country and the transit
                // flag decide.
                if (prev != null && prev.DestinationCountry.Equals(tripItem.DestinationCountry) && prev.IsTransit == tripItem.IsTransit &&
                    !((prev.EventDate - tripItem.EventDate) > new TimeSpan(1, 0, 0)))
                {
                    prev = tripItem;
                    continue;
                }

                filteredList.Add(tripItem);
                prev = tripItem;
            }

            return filteredList;
        }

        /// <summary>
        /// Takes the default country, then returns the Europe entry in place of any non-homeland
        /// country when the Europe mode is not Skip and IsSanitarityEnabledForDriverForDay holds
        /// for the event's local day.
        /// </summary>
        Country GetCountryForItem(TripItem item, Country currentCountry)
        {
            var country = GetDefaultCountryForItem(item, currentCountry);

            if (_europeMode != TripPartGenerationMode.Skip && item != null)
            {
                if (item.EventDate != null)
                {
                    if (IsSanitarityEnabledForDriverForDay(item.EventDate.Value.ConvertToLocalTime()) && country.Homeland == false)
                    {
                        return _europe;
                    }
                }
            }

            return country;
        }

        /// <summary>
        /// With no event, or no country on it, the current country is used, or else the homeland;
        /// when a fixed destination is set, it replaces every non-homeland country.
        /// </summary>
        Country GetDefaultCountryForItem(TripItem item, Country currentCountry)
        {
            if (item?.DestinationCountry == null)
            {
                return currentCountry ?? _homeland;
            }

            if (_destinationCountry != null && _homeland.Equals(item.DestinationCountry) == false)
            {
                return _destinationCountry;
            }
            
            return item.DestinationCountry;
        }

        /// <summary>
        /// The homeland test runs first and the Europe code second; every other country gets the
        /// foreign mode.
        /// </summary>
        TripPartGenerationMode GetGenerationModeForCountry(Country country)
        {
            if (_homeland.Equals(country))
            {
                return (TripPartGenerationMode)_homelandMode;
            }

            if (country.NationId == NationalityCodesConverter.EuropeCountryCode)
            {
                return _europeMode;
            }
            
            return _foreignCountryMode;
        }

        /// <summary>
        /// Group mode goes through GetOrCreatePartRate, and Single mode opens a new part unless it
        /// is merging after a short exclusion; any other mode value, Skip included, takes the mixed
        /// path.
        /// </summary>
        TripPartRate GetRateForConfiguration(TripPartGenerationMode mode, Country country, DateTime eventDate, bool mergeExclusion, TripEventEnum itemType)
        {
            if (mode == TripPartGenerationMode.Group)
            {
                return GetRateForGroupPartMode(country, eventDate);
            }

            if (mode == TripPartGenerationMode.Single)
            {
                return GetRateForSinglePartMode(country, eventDate, mergeExclusion);
            }

            return GetRateForMixPartMode(country, eventDate, itemType);
        }
        
        TripPartRate GetRateForSinglePartMode(Country country, DateTime eventDate, bool mergeExclusion)
        {
            if (mergeExclusion)
            {
                return GetOrCreatePartRate(eventDate, country);
            }

            return GetRateForNewTripPart(eventDate, country);
        }

        TripPartRate GetRateForMixPartMode(Country country, DateTime eventDate, TripEventEnum itemType)
        {
            var lastContryTripPart = GetLastTripPartForCountry(country);

            if (lastContryTripPart == null)
            {
                return GetRateForNewTripPart(eventDate, country);
            }

            // Extends the country's last part when the event is less than 24 hours after that
            // part's PartDate: with the part at Mon 08:00, an event at Tue 06:00 (22h) extends it,
            // and one at Tue 09:00 (25h) opens a new part. A Finish in Europe always extends the
            // last Europe part.
            if ((eventDate - lastContryTripPart.PartDate).TotalHours < 24 || (itemType == TripEventEnum.Finish && country?.NationId == NationalityCodesConverter.EuropeCountryCode))
            {
                return GetRateForExistingTripPart(lastContryTripPart, eventDate);
            }

            return GetRateForNewTripPart(eventDate, country);
        }

        TripPartRate GetRateForGroupPartMode(Country country, DateTime eventDate)
        {
            return GetOrCreatePartRate(eventDate, country);
        }
    }
}
