/*
 * Reads and deletes a driver's activity events through the unit of work's Events repository,
 * converting stored entities to DriverBaseEvent models. Each load runs inside a SetNoTracking
 * scope and filters by driver id, plus type or time where asked. It then materializes the rows
 * with ToList, converts each with ConvertToModel, and sorts by start time, with ties broken by end
 * time. Deletes go through DeleteByExpression by driver or by event id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Extensions;
using Driver = ObvoRa.DataModel.Containers.Driver.Driver;

namespace ObvoRa.DataModel.Storage
{
    public class EventStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public EventStorage(IUnitOfWork unitOfWork)
        {
            this._unitOfWork = unitOfWork;
        }

        public IList<DriverBaseEvent> LoadEvents(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            // Only the driver ids are kept for the filter; an empty driver list gives an empty id
            // list and so no events.
            var ids = drivers.Select(d => d.DriverId.Value).ToList();
            using (_unitOfWork.SetNoTracking())
            {
                // An event is kept when it overlaps the inclusive range: it ends at or after
                // startDate and starts at or before endDate. For a 09:00–12:00 range, an
                // 08:00–09:00 event is included and one starting at 12:30 is not. ToList runs the
                // query first, so conversion and ordering happen on the loaded list.
                return _unitOfWork.Events.GetAll().Where(ev => ids.Contains(ev.DriverEntityId)).Where(ev => ev.EndTime >= startDate && ev.StartTime <= endDate).ToList().Select(ev => ev.ConvertToModel()).OrderBy(ev => ev.Event.StartTime).ThenBy(ev => ev.Event.EndTime).ToList();
            }
        }

        public void DeleteAllEvents(Driver driver)
        {
            var driverId = driver.DriverId.Value;
            // Removes every stored event of this driver, whatever its type or time.
            _unitOfWork.Events.DeleteByExpression(x => x.DriverEntityId == driverId);
        }

        public IList<DriverBaseEvent> LoadEvents(Driver driver)
        {
            var driverId = driver.DriverId.Value;
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.Events.GetAll().Where(ev => ev.DriverEntityId == driverId).ToList().Select(ev => ev.ConvertToModel()).OrderBy(ev => ev.Event.StartTime).ThenBy(ev => ev.Event.EndTime).ToList();
            }
        }

        public IList<DriverBaseEvent> LoadEventsStartsInPeriod(
            Driver driver,
            List<EventType> types,
            DateTime periodStartDate,
            DateTime periodEndDate)
        {
            var id = driver.DriverId.Value;

            // Types are cast to int because the stored EventType is compared against ints; an
            // empty list matches nothing.
            var typeIds = types.Select(x => (int) x).ToList();

            using (_unitOfWork.SetNoTracking())
            {
                // Unlike the overlap test in LoadEvents, only the start time is checked, over a
                // half-open range: an event starting at periodStartDate is kept, one starting
                // exactly at periodEndDate is left out.
                return
                    _unitOfWork.Events.GetAll()
                        .Where(ev => ev.DriverEntityId == id)
                        .Where(ev => typeIds.Contains(ev.EventType))
                        .Where(ev => periodStartDate <= ev.StartTime && ev.StartTime < periodEndDate)
                        .ToList()
                        .Select(ev => ev.ConvertToModel())
                        .OrderBy(ev => ev.Event.StartTime)
                        .ThenBy(ev => ev.Event.EndTime)
                        .ToList();
            }
        }

        public IList<DriverBaseEvent> LoadAllEvents(Driver driver, List<EventType> types)
        {
            var id = driver.DriverId.Value;

            var typeIds = types.Select(x => (int) x).ToList();

            using (_unitOfWork.SetNoTracking())
            {
                return
                    _unitOfWork.Events.GetAll()
                        .Where(ev => ev.DriverEntityId == id)
                        .Where(ev => typeIds.Contains(ev.EventType))
                        .ToList()
                        .Select(ev => ev.ConvertToModel())
                        .OrderBy(ev => ev.Event.StartTime)
                        .ThenBy(ev => ev.Event.EndTime)
                        .ToList();
            }
        }

        public void Save(Driver driver, IList<DriverBaseEvent> events)
        {
            // Only passes the converted entities to Add; nothing here commits them.
            _unitOfWork.Events.Add(events.ConvertToEntity(driver));
        }

        public void DeleteRange(ICollection<DriverBaseEvent> events)
        {
            // Returns early on null or empty input, so no delete is issued for an empty set;
            // otherwise rows are matched by the models' Id against EventEntityId.
            if (events == null || !events.Any()) return;
            var idsToDelete = events.Select(x => x.Id).ToList();

            _unitOfWork.Events.DeleteByExpression(x => idsToDelete.Contains(x.EventEntityId));
        }
    }
}
