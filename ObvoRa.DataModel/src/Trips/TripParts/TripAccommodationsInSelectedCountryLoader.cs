/*
 * Collects a trip's accommodations whose date falls inside a country visit of a foreign work-time
 * timesheet event. It opens a connection from the factory, loads every accommodation of the trip
 * from storage, and tests each one against each visit.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Trips.TripParts
{
    public class TripAccommodationsInSelectedCountryLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TripAccommodationsInSelectedCountryLoader(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public List<TripAccommodation> LoadAllAccommodationsInCountryTerritory(Trip trip, ForeignCountryWorkTimeTimesheetEvent workEvent)
        {
            var accommodations = new List<TripAccommodation>();
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var accommodationsStorage = new TripAccommodationsStorage(connection);
                var tripAccommodations = accommodationsStorage.LoadAll(trip.Id);
                foreach (var tripAccommodation in tripAccommodations)
                {
                    foreach (var cv in workEvent.CountryVisits)
                    {
                        // An explicit start date is used when present. Otherwise the
                        // accommodation's Date at 23:59:59 is passed through
                        // ConvertToUniversalTime. The visit interval includes its enter time and
                        // excludes its leave time.
                        var currentAccommodationDate = tripAccommodation.AccommodationStartDate ?? new DateTime(tripAccommodation.Date.Year, tripAccommodation.Date.Month, tripAccommodation.Date.Day, 23, 59, 59).ConvertToUniversalTime();
                        if (cv.EnterDate <= currentAccommodationDate && cv.LeaveDate > currentAccommodationDate)
                        {
                            // There is no break after a match, so an accommodation inside several
                            // visits is added once per matching visit.
                            accommodations.Add(tripAccommodation);
                        }
                    }
                }
            }
            return accommodations;
        }
    }
}
