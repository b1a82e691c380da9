using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Calendar days of one driver (day type, notes, violation switch); a day is keyed by its local
    /// date, so saving a day replaces the stored day of the same date.
    /// </summary>
    public class DriverDaysStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public DriverDaysStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            _unitOfWork = unitOfWork ?? throw new Exception("UnitOfWork nie może być nullem");
            Driver = driver;
        }

        public Driver Driver { get; private set; }

        public List<DriverDay> GetDriverDays()
        {
            var driverId = Driver.DriverId.Value;
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.DriverDays.GetAll()
                    .Where(d => d.DriverEntityId == driverId)
                    .OrderBy(d => d.DayLocalDate)
                    .ToList()
                    .ConvertToModel();
            }
        }

        public void SaveDriverDays(IList<DriverDay> days)
        {
            if (days == null || !days.Any()) return;

            var driverId = Driver.DriverId.Value;
            var dates = days.Select(d => d.DayLocalDate).Distinct().ToList();

            _unitOfWork.DriverDays.DeleteByExpression(d => d.DriverEntityId == driverId && dates.Contains(d.DayLocalDate));
            // The last copy of a date wins when the list holds the same day twice.
            _unitOfWork.DriverDays.Add(days.GroupBy(d => d.DayLocalDate).Select(g => g.Last()).ConvertToEntity(Driver));
        }

        /// <summary>
        /// A null timeLimit deletes every day of the driver; otherwise only days before the limit.
        /// </summary>
        public void DeleteOldDriverDays(DateTime? timeLimit)
        {
            var driverId = Driver.DriverId.Value;

            if (!timeLimit.HasValue)
            {
                _unitOfWork.DriverDays.DeleteByExpression(d => d.DriverEntityId == driverId);
                return;
            }

            _unitOfWork.DriverDays.DeleteByExpression(d => d.DriverEntityId == driverId && d.DayLocalDate < timeLimit);
        }
    }
}
