/*
 * Reads and deletes a driver's GNSS place records, matching them by the ids of the driver's cards
 * rather than by the driver itself. Load filters by card and by a time window and returns the
 * records ordered. DeleteOldGnssPlaces removes either all records of those cards or only those up
 * to a time limit.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using Driver = ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using System.Linq;
using log4net;
using log4net.Repository;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Storage for DriverGnssPlaceRecords.
    /// </summary>
    public class DriverGnssPlaceRecordsStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        
        public DriverGnssPlaceRecordsStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public ICollection<DriverGnssPlaceRecord> Load(Driver.Driver driver, DateTime startTime, DateTime endTime)
        {
            if (driver == null)
            {
                // A null driver returns null rather than an empty collection, so callers must
                // check the result.
                return null;
            }

            var driverCardsIds = driver.DriverCards.Select(i => i.DriverCardId).ToList();

            // The window is half-open, [startTime, endTime), so a record stamped exactly at
            // endTime is excluded. Filtering runs in the query. Conversion and the ordering by
            // StartTime and then EndTime run in memory.
            return _unitOfWork.DriverGnssPlaceRecords.IncludeRelation(x => x.DriverCard)
                .GetAll()
                .Where(i => driverCardsIds.Contains(i.DriverCardEntityId) && i.GnssTimeStamp >= startTime && i.GnssTimeStamp < endTime)
                .ToList()
                .ConvertAll(x => x.ConvertToBusinessObject())
                .OrderBy(activity => activity.StartTime)
                .ThenBy(activity => activity.EndTime)
                .ToList();
        }

        public void DeleteOldGnssPlaces(Driver.Driver driver, DateTime? timeLimit)
        {
            // Unlike Load, there is no null check here, so driver must not be null.
            var cardIds = driver.DriverCards.Select(i => i.DriverCardId).ToList();

            // A driver without cards returns early and issues no delete.
            if (!cardIds.Any())
            {
                return;
            }

            // A null limit deletes every record of the driver's cards. Otherwise the comparison is
            // inclusive (<=), so a record stamped exactly at timeLimit is deleted.
            if (timeLimit == null)
            {
                _unitOfWork.DriverGnssPlaceRecords.DeleteByExpression(x => cardIds.Any(y => y == x.DriverCardEntityId));
            }
            else
            {
                _unitOfWork.DriverGnssPlaceRecords.DeleteByExpression(x => x.GnssTimeStamp <= timeLimit && cardIds.Any(y => y == x.DriverCardEntityId));
            }
        }
    }
}
