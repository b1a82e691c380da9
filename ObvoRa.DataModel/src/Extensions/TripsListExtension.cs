/*
 * Filters a list of trips to those falling in a date range, with the TripFilter value choosing
 * which dates are compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.DataModel.Extensions
{
    public static class TripsListExtension
    {
        public static List<Trip> FilterTrips(this List<Trip> trips, TripFilter filter, DateTime dateFrom, DateTime dateTo)
        {
            // Start and end dates are compared against the bounds after ConvertToUniversalTime;
            // Calculated, Modified and the whole-span clauses use dateFrom and dateTo as given.
            DateTime dateFromInUtc = dateFrom.ConvertToUniversalTime(), dateToInUtc = dateTo.ConvertToUniversalTime();
            // Settlement month compares by whole months: a dateFrom on the 15th becomes the 1st of
            // its month, and a dateTo in a 30-day month becomes the 30th at midnight.
            var dateFromMonthFirstDay = new DateTime(dateFrom.Year, dateFrom.Month, 1);
            var dateToMonthLastDay = new DateTime(dateTo.Year, dateTo.Month, DateTime.DaysInMonth(dateTo.Year, dateTo.Month));
            switch (filter)
            {
                case TripFilter.Started:
                    return trips.Where(x => x.StartDate >= dateFromInUtc && x.StartDate <= dateToInUtc).ToList();
                case TripFilter.Ended:
                    return trips.Where(x => x.EndDate >= dateFromInUtc && x.EndDate <= dateToInUtc).ToList();
                case TripFilter.Calculated:
                    return trips.Where(x => x.CalculationDate >= dateFrom && x.CalculationDate <= dateTo).ToList();
                case TripFilter.SettlementMonth:
                    return trips.Where(x => x.SettlementMonth >= dateFromMonthFirstDay && x.SettlementMonth <= dateToMonthLastDay).ToList();
                case TripFilter.All:
                    // A trip matches if it starts in the range, ends in it, spans all of it, or
                    // has a settlement month in the covered months.
                    trips = trips.Where(
                        x => (x.StartDate >= dateFromInUtc && x.StartDate <= dateToInUtc) ||
                            (x.EndDate >= dateFromInUtc && x.EndDate <= dateToInUtc) ||
                            (x.StartDate <= dateFrom && x.EndDate >= dateTo)  || 
                            (x.SettlementMonth >= dateFromMonthFirstDay && x.SettlementMonth <= dateToMonthLastDay)).ToList();
                    break;
                case TripFilter.AllButSettlementMonth:
                    trips = trips.Where(
                        x => (x.StartDate >= dateFromInUtc && x.StartDate <= dateToInUtc) ||
                            (x.EndDate >= dateFromInUtc && x.EndDate <= dateToInUtc) ||
                            (x.StartDate <= dateFrom && x.EndDate >= dateTo)).ToList();
                    break;
                case TripFilter.Modified:
                    trips = trips.Where(x => x.Modified >= dateFrom && x.Modified <= dateTo).ToList();
                    break;
            }
            // A filter value with no case returns the list unchanged.
            return trips;
        }
    }
}
