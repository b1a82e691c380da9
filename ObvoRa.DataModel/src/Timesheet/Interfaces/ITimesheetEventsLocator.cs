/*
 * Looks up registered timesheet events by generic type or Type object, or lists them all.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetEventsLocator
    {
        T GetEvent<T>();

        ITimesheetEvent GetEvent(Type eventType);

        IEnumerable<ITimesheetEvent> GetAllRegisteredEvents();
    }
}
