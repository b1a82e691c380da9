/*
 * Loads, aggregates, saves and deletes violation rows through the unit of work. Loads run with
 * tracking off, convert entities to DriverViolation models and attach the Driver objects the
 * caller passed, so no driver is read back from the store. The aggregate groups and sums charges
 * in the query, then pairs the sums with driver rows read in the same no-tracking scope. Deletes
 * remove rows rather than flagging them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Violation;
using Driver = ObvoRa.DataModel.Containers.Driver.Driver;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Loads, saves and deletes driver violations; every list returned is sorted by start time, then
    /// end time.
    /// </summary>
    public class ViolationStorage : IViolationStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public ViolationStorage(IUnitOfWork unitOfWork)
        {
            // A null unit of work fails here at construction rather than at the first call.
            _unitOfWork = unitOfWork ?? throw new Exception("UnitOfWork nie może być nullem");
        }

        public IList<DriverViolation> LoadViolations(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            var ids = drivers.Select(d => d.DriverId.Value).ToList();
            using (_unitOfWork.SetNoTracking())
            {
                // Overlap window: a violation counts when it ends at or after startDate and starts
                // at or before endDate.
                var violations = _unitOfWork.Violations.GetAll().Where(v => ids.Contains(v.DriverEntityId)).Where(v => v.EndTime >= startDate && v.StartTime <= endDate).ToList().ConvertToModel();
                // Each violation gets the first listed driver with its id; if a driver appears
                // twice in the list, the first one wins.
                violations.ForEach(v => v.Driver = drivers.FirstOrDefault(d => d.DriverId.Value == v.DriverId));
                return violations.OrderBy(v => v.StartTime).ThenBy(v => v.EndTime).ToList();
            }
        }

        public IList<DriverViolation> LoadAllViolations(Driver driver)
        {
            var driverId = driver.DriverId.Value;
            using (_unitOfWork.SetNoTracking())
            {
                var violations = _unitOfWork.Violations.GetAll().Where(v => v.DriverEntityId == driverId).ToList().ConvertToModel();
                violations.ForEach(v => v.Driver = driver);
                return violations.OrderBy(v => v.StartTime).ThenBy(v => v.EndTime).ToList();
            }
        }

        /// <summary>
        /// Sums the charges of each driver's violations in the period; waived charges are left out.
        /// </summary>
        public List<DriverAggregatedViolationCalculation> LoadAggregatedViolationCalculation(List<int> driverIds, DateTime startDate, DateTime endDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Grouping and both sums run in the query; charges flagged IgnoreViolationCharge
                // never reach the sums.
                var sums = _unitOfWork.Violations.GetAll()
                    .Where(v => driverIds.Contains(v.DriverEntityId) && v.EndTime >= startDate && v.StartTime <= endDate && !v.IgnoreViolationCharge)
                    .GroupBy(v => v.DriverEntityId)
                    .Select(g => new { DriverId = g.Key, DriverCharge = g.Sum(v => v.DriverCharge), CompanyCharge = g.Sum(v => v.CompanyCharge) })
                    .ToList();
                // The result follows these driver rows, not the sums. For ids [1, 2] with
                // violations only for driver 1, driver 2 still appears with 0 and 0, while an id
                // with no driver row is dropped.
                var drivers = _unitOfWork.Drivers.IncludeRelation(i => i.DriverCards).GetAll().Where(d => driverIds.Contains(d.DriverEntityId)).ToList();

                return drivers.Select(d =>
                {
                    var sum = sums.FirstOrDefault(s => s.DriverId == d.DriverEntityId);
                    return new DriverAggregatedViolationCalculation
                    {
                        Driver = d.ConvertToBusinessObject(),
                        Calculation = new AggregatedViolationCalculation(sum?.DriverCharge ?? 0m, sum?.CompanyCharge ?? 0m)
                    };
                }).ToList();
            }
        }

        public void Save(IList<DriverViolation> violations)
        {
            if (violations == null || !violations.Any()) return;
            // Every model is converted and added in one call; the null or empty check above keeps
            // an empty add from reaching the repository.
            _unitOfWork.Violations.Add(violations.ConvertToEntity());
        }

        public void DeleteRange(ICollection<DriverViolation> violations)
        {
            if (violations == null || !violations.Any()) return;
            // Rows are matched by the models' Id values, so models that were never saved match
            // nothing.
            var idsToDelete = violations.Select(x => x.Id).ToList();

            _unitOfWork.Violations.DeleteByExpression(x => idsToDelete.Contains(x.ViolationEntityId));
        }

        public void DeleteAllViolations(Driver driver)
        {
            var driverId = driver.DriverId.Value;
            _unitOfWork.Violations.DeleteByExpression(x => x.DriverEntityId == driverId);
        }
    }
}
