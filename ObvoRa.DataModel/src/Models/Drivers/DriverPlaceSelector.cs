/*
 * Finds the country a driver was in near a given time from a list of driver places, and maps
 * national codes to entries of a supplied country list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverPlaceSelector
    {
        private readonly IList<DriverPlace> _places;

        private readonly IList<Country> _countries;

        /// <summary>
        /// Stores both lists by reference, so later changes to them are seen by the lookups.
        /// </summary>
        public DriverPlaceSelector(IList<DriverPlace> places, IList<Country> countries)
        {
            _places = places;
            _countries = countries;
        }

        public Country GetFirstCountryAfterTime(DateTime startTime)
        {
            // Null or empty places give null before any window search.
            if (_places == null || !_places.Any())
            {
                return null;
            }

            // Searches the 24 hours after startTime, e.g. 08:00 to 08:00 the next day, and takes
            // the first place the extension returns; ToList hands the extension a new list rather
            // than _places itself.
            var place = _places.ToList()
                .SortedListGetEventsBetweenCovering(startTime, startTime.Add(new TimeSpan(24, 0, 0)))
                .FirstOrDefault();

            return place != null ? GetCountryByNationCode(place.NationCode) : null;
        }

        public Country GetFirstCountryBeforeTime(DateTime startTime)
        {
            if (_places == null || !_places.Any())
            {
                return null;
            }

            // Searches the 24 hours ending at startTime instead, and takes the last returned place
            // rather than the first.
            var place = _places.ToList()
                .SortedListGetEventsBetweenCovering(startTime.Add(new TimeSpan(-24, 0, 0)), startTime)
                .LastOrDefault();

            return place != null ? GetCountryByNationCode(place.NationCode) : null;
        }

        public Country GetCountryByNationCode(int nationCode)
        {
            // The Faroe Islands code is looked up as the France code, so such a place resolves to
            // the France entry.
            if (nationCode == NationalityCodesConverter.FaroeIslandsCountryCode)
            {
                nationCode = NationalityCodesConverter.FranceCountryCode;
            }

            // Returns the first country with a matching NationId, or null when none matches.
            return _countries.FirstOrDefault(x => x.NationId == nationCode);
        }
    }
}
