/*
 * Picks the value creator for a timesheet value type. DateTime, TimeSpan and string each get their
 * own creator, and any other type argument throws a plain Exception at run time.
 */
using System;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.TimesheetValues
{
    class TimesheetValueCreatorFactory
    {
        public static ITimesheetValueCreator<T> CreateValueCreator<T>()
        {
            if (typeof(T) == typeof(DateTime))
            {
                // The cast goes through object because the compiler cannot convert a concrete
                // creator to ITimesheetValueCreator<T> for an open T.
                return (ITimesheetValueCreator<T>)(object)new TimesheetDateTimeValueCreator();
            }
            if (typeof(T) == typeof(TimeSpan))
            {
                return (ITimesheetValueCreator<T>)(object)new TimesheetTimeSpanValueCreator();
            }
            if (typeof(T) == typeof(string))
            {
                return (ITimesheetValueCreator<T>)(object)new TimesheetStringValueCreator();
            }

            throw new Exception("Wrong value type");
        }
    }
}
