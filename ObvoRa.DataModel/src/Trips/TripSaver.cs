/*
 * Recomputes a trip's derived summary fields and persists it with one committed AddOrUpdate. Start
 * and end dates come from Begin and Finish items, and home and away time is summed from trip parts
 * by the country's homeland flag. The four totals come from the caller, and the vehicle label is
 * read from the trip's items.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Trips {
    public class TripSaver
    {
        readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TripSaver(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public void SaveTripData(Trip trip, decimal invoiceSummary, decimal accommodationSummary, decimal loanSummary, decimal allowanceSummary)
        {
            // Only the first Begin item in list order is used, and the same holds for Finish
            // below.
            DateTime? startTripDate = trip.TripItems.Where(x => x.TripEvent == TripEventEnum.Begin).Select(x => x.EventDate).FirstOrDefault();
            if (startTripDate.HasValue)
            {
                trip.StartDate = startTripDate.Value;
            }

            DateTime? endTripDate = trip.TripItems.Where(x => x.TripEvent == TripEventEnum.Finish).Select(x => x.EventDate).FirstOrDefault();
            if (endTripDate.HasValue)
            {
                trip.EndDate = endTripDate.Value;
            }

            // Durations are summed as hours and converted back. Each part counts toward home or
            // away by its Homeland flag, e.g. parts of 10h home and 5.5h abroad give 10h and 5.5h.
            trip.TimeLengthHome = TimeSpan.FromHours(trip.TripParts.Where(x => x.Country.Homeland).Sum(x => x.PartDuration.TotalHours));
            trip.TimeLengthAway = TimeSpan.FromHours(trip.TripParts.Where(x => !x.Country.Homeland).Sum(x => x.PartDuration.TotalHours));

            trip.PLNInvoicesSum = invoiceSummary;
            trip.PLNAccommodationsSum = accommodationSummary;
            trip.PLNLoansSum = loanSummary;
            trip.TripPartsSum = allowanceSummary;
            // Taken from the first item that has a vehicle; with none, the label becomes null.
            trip.VehicleRegistrationNumberLabel = trip.TripItems.Where(x => x.Vehicle != null).Select(x => x.Vehicle.LastVehicleIdentification.RegistrationNumber.AliasOfRegistrationNumber).FirstOrDefault();
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new TripStorage(connection);
                // The update is committed inside the same connection before it is disposed.
                storage.AddOrUpdate(trip);
                connection.Commit();
            }
        }
    }
}
