/*
 * Flattens a container event into one list of entities. For each child it asks
 * TimesheetEventModelConverterFactory for a converter and appends that converter's output, passing
 * the same timesheetPartId to every child.
 */
using System;
using System.Collections.Generic;

using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Converters.Timesheet
{
    public class TimesheetContainerEventModelToEntityConverter : ITimesheetEventModelToEntityConverter
    {
        public List<TimesheetEventEntity> ConvertToEntity(ITimesheetEvent eventToConvert, int timesheetPartId)
        {
            var container = eventToConvert as ITimesheetEventContainer;
            // Rejecting non-containers here keeps the null result of the as-cast from being
            // dereferenced below.
            if (!(eventToConvert is ITimesheetEventContainer))
            {
                throw new Exception("Nieprawidłowe użycie konwertera TimesheetEventContainerModelToEntityConverter");
            }

            var events = new List<TimesheetEventEntity>();
            // The output keeps the order of container.Items, and the container adds no entity of
            // its own, so an empty container yields an empty list.
            foreach (var childEvent in container.Items)
            {
                ITimesheetEventModelToEntityConverter converter = TimesheetEventModelConverterFactory.GetConverter(childEvent);
                events.AddRange(converter.ConvertToEntity(childEvent, timesheetPartId));
            }

            return events;
        }
    }
}
