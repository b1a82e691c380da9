/*
 * Decides whether trips may be generated for a driver's month. It loads that driver's trips
 * overlapping the month, from its first to last day converted to UTC, and allows generation only
 * when each of them is temporary.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Trips.GroupTrips
{
    public class GroupTripsValidator : IGroupTripsValidator
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly Driver _driver;

        public GroupTripsValidator(IUnitOfWorkFactory unitOfWorkFactory, Driver driver)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _driver = driver;
        }

        public bool CanGenerateTrips(DateTime month)
        {

            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var tripStorage = new TripStorage(unitOfWork);

                // All returns true on an empty result, so a month with no stored trips can be
                // generated.
                return tripStorage.LoadTripsContainingPeriod(_driver,
                    month.Date.ToMonthFirstDay().ConvertToUniversalTime(), month.Date.ToMonthLastDay().ConvertToUniversalTime(), true, true)
                    .All(x => x.IsTemporaryTrip);
            }

        }
    }
}
