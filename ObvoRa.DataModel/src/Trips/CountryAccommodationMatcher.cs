/*
 * Finds the country a daily rest took place in by taking the latest Begin place entry that starts
 * before the rest and looking up its nation code.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Dictionaries;

namespace ObvoRa.DataModel.Trips
{
    public class CountryAccommodationMatcher
    {
        public Country MatchAccommodationCountry(ICollection<DriverPlace> driverPlaces, DailyRestActivity element,CountriesDictionary countriesDictionary)
        {
            // Start times must be strictly earlier than the rest. If no entry qualifies,
            // FirstOrDefault yields the default nation code, which is passed to the lookup
            // unchanged.
            var restCountryId = driverPlaces
                .Where(x => (x.StartTime < element.StartTime) && (x.EntryType == DriverPlace.PlaceEntryType.Begin))
                .OrderByDescending(x => x.StartTime)
                .Select(x => x.NationCode).FirstOrDefault();

            return countriesDictionary.GetCountryByCode(restCountryId);
        }
    }
}
