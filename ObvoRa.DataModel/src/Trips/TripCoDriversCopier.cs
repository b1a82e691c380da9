/*
 * Copies a trip to the co-drivers who shared crew activities with its driver. Co-drivers come from
 * crew activities that overlap the trip period. Each target driver with no stored trip for that
 * period gets a copy without trip items and with a newly generated number. Every lookup and save
 * opens its own unit of work, and each copy is committed on its own, so copies already saved stay
 * saved if a later one throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Storage;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Trips
{
    public class TripCoDriversCopier
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly TripNumberGenerator _tripNumberGenerator;

        public TripCoDriversCopier(IUnitOfWorkFactory unitOfWorkFactory, IActivitiesLoader activitiesLoader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _activitiesLoader = activitiesLoader;
            _tripNumberGenerator = new TripNumberGenerator(unitOfWorkFactory);
        }

        public List<Trip> CopyTripToDrivers(Trip trip, List<Driver> destinationDrivers)
        {
            var result = new List<Trip>();

            // Drivers skipped by the period check are simply left out, so the result can be
            // shorter than the input list.
            foreach (var targedDriver in destinationDrivers)
            {
                if (!IsAnyTripInPeriod(targedDriver, trip))
                {
                    result.Add(CopyTrip(trip, targedDriver));
                }
            }

            return result;
        }

        public List<Driver> GetCoDriversForTrip(Trip trip)
        {
            return GetCoDriversForTrip(trip.Driver, trip.StartDate, trip.EndDate);
        }

        public List<Driver> GetCoDriversForTrip(Driver driver, DateTime startDate, DateTime endDate)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                // The overlap test is strict. With a trip from 08:00 to 18:00, an activity from
                // 06:00 to 08:00 is excluded, but one from 06:00 to 08:01 is kept.
                var allActivities = _activitiesLoader.LoadActivities(driver, startDate, endDate, true).Where(x => x.Crew).ToList();
                var driversModel = new DriverCoDriversModel(_unitOfWorkFactory);
                return driversModel.GetRelatedDrivers(allActivities.Where(x => x.StartTime < endDate && x.EndTime > startDate).ToList());
            }
        }

        public string FormatCopiedTripMessage(Trip source, Trip destination)
        {
            // Placeholders: 0 is the source number, 1 and 2 are the local start and end times, 3
            // is the target driver's name, 4 is the copy's number, and 5 is a newline.
            return string.Format(Resources.CopiedTripInfoMessage, source.TripNumber, source.StartDate.ConvertToLocalTime().ToString("dd-MM-yyyy HH:mm"), 
                                                                  source.EndDate.ConvertToLocalTime().ToString("dd-MM-yyyy HH:mm"), destination.Driver.FullName, 
                                                                  destination.TripNumber, Environment.NewLine);
        }

        private Trip CopyTrip(Trip trip, Driver driver)
        {
            // The source number is cleared before GenerateTripNumber runs on the copy, and the
            // copy is saved only after that step.
            Trip copy = trip.Copy(copyTripItems: false);

            copy.Driver = driver;
            copy.TripNumber = string.Empty;
            _tripNumberGenerator.GenerateTripNumber(copy);

            SaveTripCopy(copy);

            return copy;
        }

        private void SaveTripCopy(Trip copy)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                TripStorage storage = new TripStorage(unitOfWork);
                storage.Add(copy);

                unitOfWork.Commit();
            }
        }

        private bool IsAnyTripInPeriod(Driver driver, Trip trip)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                TripStorage storage = new TripStorage(unitOfWork);
                return storage.LoadTripsContainingPeriod(driver, trip.StartDate, trip.EndDate, false, false).Any();
            }
        }
    }
}
