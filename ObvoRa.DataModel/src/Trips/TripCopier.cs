/*
 * Copies stored trips onto a given driver: each source trip is loaded, duplicated, reassigned,
 * flagged for settlement, numbered and saved as a new record. CopyTrips runs a whole batch on a
 * new thread, reports each trip through onNextTripCopy and the overall outcome through
 * onCopyFinish. The load, the settlement check and the save each open their own connection from
 * the factory, so one copy spans several separate units of work.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using log4net;
using System.Threading;

namespace ObvoRa.DataModel.Trips
{
    public class TripCopier
    {
        readonly IUnitOfWorkFactory _unitOfWorkFactory;

        readonly ILog _logger = LogManager.GetLogger(typeof(TripCopier));

        readonly TripNumberGenerator _tripNumberGenerator;

        public TripCopier(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _tripNumberGenerator = new TripNumberGenerator(unitOfWorkFactory);
        }

        public void CopyTrips(List<int> tripsIdsToCopy, Driver driver, Action<string> onNextTripCopy, Action<bool> onCopyFinish)
        {
            (new System.Threading.Thread(() => // run process in separate dedicated thread as long as it is blocking operation
           {
               try
               {
                   foreach (int tripIdToCopy in tripsIdsToCopy)
                   {
                       CopyTrip(tripIdToCopy, driver, onNextTripCopy);
                   }
                   onCopyFinish?.Invoke(true);
               }
               catch (Exception ex)
               {
                    _logger.Error(ex);
                   onCopyFinish?.Invoke(false);
               }
           })).Start();
        }

        public void CopyTrip(int tripIdToCopy, Driver driver, Action<string> onNextTripCopy)
        {
            Trip tripCopy = LoadTripToCopy(tripIdToCopy).Copy();
            tripCopy.Driver = driver;
            tripCopy.TripNumber = string.Empty;
            // The copy is marked settled only when none of the driver's trips overlapping its
            // start-to-end period is settled.
            tripCopy.IsTripSettled = !PeriodContainsSettledTrips(driver, tripCopy);
            // This runs before the copy is numbered and saved.
            onNextTripCopy?.Invoke(tripCopy.TripNumber);
            _tripNumberGenerator.GenerateTripNumber(tripCopy);
            SaveTripCopy(tripCopy);
        }

        Trip LoadTripToCopy(int tripId)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new TripStorage(connection);
                return storage.Load(tripId);
            }
        }

        void SaveTripCopy(Trip copy)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new TripStorage(connection);
                storage.Add(copy);
                // The insert is committed before the connection is disposed.
                connection.Commit();
            }
        }

        bool PeriodContainsSettledTrips(Driver driver, Trip trip)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new TripStorage(connection);
                // Any is false on an empty result, so a driver with no overlapping trips makes the
                // copy settled.
                return storage.LoadTripsContainingPeriod(driver, trip.StartDate, trip.EndDate, withLocalDatetime: true).Any(x => x.IsTripSettled);
            }
        }

        
    }


}
