/*
 * Tracks which drivers have out-of-date violations by keeping marker rows keyed by driver id.
 * Invalidation adds a marker for one driver or for every active driver. The checks test whether
 * markers exist, and clearing deletes the markers for the given drivers. Every method that takes
 * drivers reads DriverId.Value, so each must have an id.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Storage
{
    public class ViolationsOutOfDatesStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        public ViolationsOutOfDatesStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
        
        public void InvalidateViolationsForActiveDrivers()
        {
            // Only drivers flagged IsActive receive a marker; inactive ones are left untouched.
            var driversToInvalidate = _unitOfWork.Drivers.GetAll()
                .Where(x => x.IsActive)
                .Select(x => x.DriverEntityId)
                .ToList();

            // One marker entity is built per active driver id, and all of them are added in a
            // single call.
            var outOfDates = driversToInvalidate.Select(x => new ViolationsOutOfDateEntity {DriverEntityId = x}).ToList();

            _unitOfWork.ViolationsOutOfDates.Add(outOfDates);
        }

        public bool IsViolationsOutOfDate(Driver driver)
        {
            var driverId = driver.DriverId.Value;
            // True when at least one marker exists for the driver, however many there are.
            return _unitOfWork.ViolationsOutOfDates.GetAll().Any(x => x.DriverEntityId == driverId);
        }

        public void InvalidateViolationsForDriver(Driver driver)
        {
            var driverId = driver.DriverId.Value;
            _unitOfWork.ViolationsOutOfDates.Add(new ViolationsOutOfDateEntity {DriverEntityId = driverId});
        }

        public void ClearOutOfDateViolations(List<Driver> drivers)
        {
            var idsToClear = drivers.Select(x => x.DriverId.Value).ToList();
            // An empty driver list gives an empty id list, which matches no rows.
            _unitOfWork.ViolationsOutOfDates.DeleteByExpression(x => idsToClear.Contains(x.DriverEntityId));
        }

        public void ClearOutOfDateViolations(Driver driver)
        {
            var idToClear = driver.DriverId.Value;
            _unitOfWork.ViolationsOutOfDates.DeleteByExpression(x => x.DriverEntityId == idToClear);
        }

        public List<Driver> GetDriversWithOutOfDateViolations(List<Driver> drivers)
        {
            var idsToCheck = drivers.Select(x => x.DriverId.Value).ToList();
            // The marked ids are loaded into a HashSet, so checking each driver in the filter
            // below is a constant-time lookup.
            var outOfDatesViolationsSet = new HashSet<int>(_unitOfWork.ViolationsOutOfDates.GetAll()
                .Where(x => idsToCheck.Contains(x.DriverEntityId)).Select(x => x.DriverEntityId).ToList());
            // The filter returns the caller's own Driver objects in their original order, keeping
            // only those that have a marker.
            return drivers.Where(x => outOfDatesViolationsSet.Contains(x.DriverId.Value)).ToList();
        }

        public bool ExistsOutOfDatesViolations()
        {
            // True when any marker exists for any driver.
            return _unitOfWork.ViolationsOutOfDates.GetAll().Any();
        }
    }
}
