/*
 * Records data-access events through the unit of work and reads them back for a time window.
 * AddDataAccessEvent stores the operation and modification enums as short codes on a new entity
 * and adds it to DataAccessEvents. GetAllDataAccessEvents loads the matching entities with their
 * driver, without change tracking, and maps the codes back to the enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.DataAccessLog;

namespace ObvoRa.DataModel.Storage
{
    public class DataAccessStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public DataAccessStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public void AddDataAccessEvent(DataAccessOperation operation, DataModification modification = DataModification.None, 
            Driver driver = null)
        {
            var newEvent = new DataAccessEventEntity { Operation = (short)operation, Modification = (short)modification };

            if (driver != null)
            {
                // The driver must carry a DriverId, because reading Value on an empty id throws
                // before any event is added.
                newEvent.DriverEntityId = driver.DriverId.Value;
            }

            _unitOfWork.DataAccessEvents.Add(newEvent);
        }

        public List<DataAccessEvent> GetAllDataAccessEvents(DateTime startTime, DateTime endTime)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // The window is inclusive at both ends and is tested on Modified, while EventTime
                // comes from Created, which falls back to DateTime.MinValue when it is null.
                // ToList runs the query before Select, so the mapping happens in memory.
                return _unitOfWork.DataAccessEvents.IncludeRelation(x => x.DriverEntity).GetAll()
                    .Where(x => x.Modified >= startTime && x.Modified <= endTime)
                    .ToList()
                    .Select(x => new DataAccessEvent
                    {
                        Driver = x.DriverEntity?.ConvertToBusinessObject(),
                        EventTime = x.Created ?? DateTime.MinValue,
                        Operation = (DataAccessOperation)x.Operation,
                        Modification = (DataModification)x.Modification,
                        Login = x.CreatedBy
                    }).ToList();
            }
        }
    }
}
