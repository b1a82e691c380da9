/*
 * A timesheet event row that exposes per-day cell data, formatted values and empty checks, and
 * operations for confirming, clearing and setting default values. Parent events and event
 * containers extend it, and GetAllRelatedEvents returns the events linked to this one.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    /// <summary>
    /// Represents single timesheet day wrapper
    /// </summary>
    public interface ITimesheetEvent
    {
        ITimesheetCellBaseData GetCellBaseData(DateTime day);

        string EventName { get;  }

        Country Country { get;  }

        bool IsParentEvent { get; }

        bool HasValues { get; }

        void ConfirmEvent();

        void ClearCurrentValues();

        void ClearEvent();

        void SetDefaultValue(TimesheetDaySettings dayData);

        string GetFormattedValue(DateTime dayDate);

        bool IsEmptyValueForDay(DateTime dayDate);

        List<ITimesheetEvent> GetAllRelatedEvents();
    }
}
