using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class ActiveDriverLogStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public ActiveDriverLogStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public void AddLog(ActiveDriverLog activeDriverLog)
        {
            // A null log is ignored.
            if (activeDriverLog == null)
            {
                return;
            }

            // A time that was already set is kept; only a missing one is filled with the current
            // UTC time.
            if (!activeDriverLog.UtcModifiedAt.HasValue)
            {
                activeDriverLog.UtcModifiedAt = DateTime.UtcNow;
            }

            // Every event other than Activeness is always stored. An Activeness entry is stored only when
            // it changes the driver's IsActive or IsPro state for that period.
            if (activeDriverLog.Event != DriverLogEvent.Activeness)
            {
                var entity = activeDriverLog.ConvertToEntity();
                _unitOfWork.ActiveDriverLogs.Add(entity);
            }
            else
            {
                // A driver with no id has nothing to compare against, so the entry is added. Rows
                // are ordered by modification time, so LastOrDefault is the most recent entry.
                var lastElement = activeDriverLog.Driver.DriverId != null
                    ? _unitOfWork.ActiveDriverLogs.GetAll()
                        .Where(d => d.Period == activeDriverLog.Period && d.DriverEntityId == activeDriverLog.Driver.DriverId.Value)
                        .OrderBy(d => d.UtcModifiedAt).ToList().LastOrDefault()
                    : null;

                if (lastElement == null || lastElement.IsActive != activeDriverLog.IsActive || lastElement.IsPro != activeDriverLog.IsPro)
                {
                    var entity = activeDriverLog.ConvertToEntity();
                    _unitOfWork.ActiveDriverLogs.Add(entity);
                }
            }
        }

        public List<ActiveDriverLog> GetLogs(DateTime period)
        {
            return _unitOfWork.ActiveDriverLogs
                .IncludeRelation(x => x.Driver)
                .GetAll()
                .Where(d => d.Period == period)
                .ToList()
                .ConvertToModel()
                .ToList();
        }

        public void DeleteRelationWithDriver(Driver driver)
        {
            // Clears the driver reference on the logs instead of deleting them, so the period
            // history remains. Throws if the driver has no id.
            var driverId = driver.DriverId.Value;
            _unitOfWork.ActiveDriverLogs
                .UpdateByExpression(x => x.DriverEntityId == driverId, nameof(ActiveDriverLogEntity.DriverEntityId), null);
        }
    }
}
