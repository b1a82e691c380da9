/*
 * Checks whether a day may change to a new driver day type, with an init step and a way to
 * register a potential change for a day.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;

namespace ObvoRa.DataModel.Timesheet.Verifiers
{
    public interface IDayTypeChangeVerifier
    {
        DayTypeChangeVerificationResult CanChangeDayType(DateTime dayToVerify, DriverDayType newDayType);

        void InitVerifier();

        void SetPotencialChangeDay(DateTime potencialChangedDay, DriverDayType newDayType);
    }
}
