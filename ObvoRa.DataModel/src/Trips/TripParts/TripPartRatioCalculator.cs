/*
 * Computes the share of a trip's time spent in one foreign country inside a period, as the ratio
 * of two tick counts. Trip items that have both an event date and a destination are ordered by
 * date, and each consecutive pair forms an interval that belongs to the earlier item's
 * destination. The numerator sums the non-transit intervals in the country, clipped to the period.
 * The denominator is not clipped: with a trip destination set it sums every interval outside the
 * homeland, and otherwise every interval in the country, transit included.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Trips.TripParts
{
    public class TripPartRatioCalculator
    {
        private readonly CountriesDictionary _countriesDictionary;

        public TripPartRatioCalculator(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _countriesDictionary = new CountriesDictionary(unitOfWorkFactory);
        }

        public decimal GetRatioForNotTransitCountry(Country foreignCountry, Trip trip, DateTime periodStartDate, DateTime periodEndDate)
        {
            if (trip.TripItems == null)
            {
                return 0.0m;
            }

            decimal ratio;
            DateTime periodStart = periodStartDate.ConvertToUniversalTime();
            // One day is added so the whole last day of the period counts, and the end is
            // exclusive.
            DateTime periodEnd = periodEndDate.AddDays(1).ConvertToUniversalTime();

            var homeland = _countriesDictionary.Homeland;
            bool toForeignOnly = trip.DestinationCountry != null;

            TimeSpan countryDurationSum = TimeSpan.Zero;
            TimeSpan otherDurationSum = TimeSpan.Zero;

            var items = trip.TripItems.Where(x => x.EventDate != null && x.DestinationCountry != null)
                .OrderBy(x => x.EventDate.Value).ToList();

            // The last item starts no interval, so fewer than two usable items give a ratio of
            // zero.
            for (int i = 0; i < items.Count - 1; i++)
            {
                var itemDuration = items[i + 1].EventDate.Value - items[i].EventDate.Value;
                if (foreignCountry.Code.Equals(items[i].DestinationCountry.Code) && !items[i].IsTransit)
                {
                    countryDurationSum += LengthInPeriod(periodStart, periodEnd, items[i].EventDate.Value, items[i + 1].EventDate.Value);
                }
                if (!toForeignOnly && foreignCountry.Code.Equals(items[i].DestinationCountry.Code))
                {
                    otherDurationSum += itemDuration;
                }
                if (toForeignOnly && !Equals(items[i].DestinationCountry, homeland))
                {
                    otherDurationSum += itemDuration;
                }
            }

            // If either sum is zero, the ratio is zero, which also avoids dividing by zero.
            if (countryDurationSum > TimeSpan.Zero && otherDurationSum > TimeSpan.Zero)
            {
                // For example, 30 hours in the country within the period against 60 hours of
                // foreign time gives 0.5.
                ratio = (decimal)countryDurationSum.Ticks / otherDurationSum.Ticks;
            }
            else
            {
                ratio = 0.0m;
            }

            return ratio;
        }

        /// <summary>
        /// Returns the overlap of the interval with the period. Intervals that only touch the
        /// period boundary give zero.
        /// </summary>
        private TimeSpan LengthInPeriod(DateTime periodStartDate, DateTime periodEndDate,
            DateTime timeToCheckStartDate, DateTime timeToCheckEndDate)
        {
            var startDate = timeToCheckStartDate;
            var endDate = timeToCheckEndDate;

            if (endDate <= periodStartDate || startDate >= periodEndDate)
            {
                return TimeSpan.Zero;
            }

            if (startDate < periodStartDate)
            {
                startDate = periodStartDate;
            }

            if (endDate > periodEndDate)
            {
                endDate = periodEndDate;
            }

            return endDate - startDate;
        }
    }
}
