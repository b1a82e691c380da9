/*
 * Builds text totals of trip part sizes from one trip or a list of trips. The homeland total sums
 * the parts in the country given to the constructor. The away text lists every other country with
 * its own total. Both kinds of text come from SumPartSize, which adds the TripFactor part sizes of
 * the matching parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Trips.Allowance
{
	public class TripAllowanceResolver
	{
		private readonly Country _homelandCountry;

		public TripAllowanceResolver([NotNull] Country homelandCountry)
		{
			_homelandCountry = homelandCountry;
		}

		public string GetHomelandAllowance([NotNull] Trip trip, bool addLeadingZero)
		{
			return SumPartSize(trip, _homelandCountry).ToStringWithLeadingZero(addLeadingZero);
		}

		public string GetHomelandAllowance([NotNull] List<Trip> trips, bool addLeadingZero)
		{
			return SumPartSize(trips, _homelandCountry).ToStringWithLeadingZero(addLeadingZero);
		}

		public string GetAwayAllowance([NotNull] Trip trip, bool addLeadingZero)
		{
			return GetAwayAllowance(new List<Trip>() { trip }, addLeadingZero);
		}

		public string GetAwayAllowance([NotNull] List<Trip> trips, bool addLeadingZero)
		{
			var awayAllowance = new StringBuilder();
			// Distinct relies on Country equality, so parts in the same country share one entry.
			// Countries keep the order in which their parts first appear across the trips.
			var countriesWithAllowance = trips.SelectMany(t => t.TripParts).Where(x => !x.Country.Equals(_homelandCountry)).Select(x => x.Country).Distinct();
			var countriesWithAllowanceArray = countriesWithAllowance as Country[] ?? countriesWithAllowance.ToArray();
			if (!countriesWithAllowanceArray.Any())
				return "0";

			// A single country gets its total formatted with ToStringWithLeadingZero. The loop
			// below appends each TripFactor directly, so addLeadingZero has no effect when there
			// are two or more countries.
			if (countriesWithAllowanceArray.Length == 1)
			{
				var result = SumPartSize(trips, countriesWithAllowanceArray[0]);
				return countriesWithAllowanceArray.First().Name + ": " + result.ToStringWithLeadingZero(addLeadingZero);
			}
			foreach (var country in countriesWithAllowanceArray)
			{
				var sum = SumPartSize(trips, country);
				awayAllowance.Append(country.Name);
				awayAllowance.Append(": ");
				awayAllowance.Append(sum);
				awayAllowance.Append(", ");
			}

			// This drops the final ", " so that, for example, "A: x, B: y" has no trailing
			// separator.
			awayAllowance.Remove(awayAllowance.Length - 2, 2);
			return awayAllowance.ToString();
		}

		private TripFactor SumPartSize([NotNull] Trip trip, [NotNull] Country country)
		{
			return SumPartSize(new List<Trip>(){trip}, country);
		}

		private TripFactor SumPartSize([NotNull] List<Trip> trips, [NotNull] Country country)
		{
			// The sum starts from a new TripFactor and adds parts with its + operator. A country
			// with no parts yields that starting value.
			return trips.SelectMany(t => t.TripParts).Where(x => x.Country.Equals(country)).Aggregate(new TripFactor(), (current, part) => current + part.PartSize);
		}
	}
}
