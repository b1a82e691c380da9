/*
 * Picks the model-to-entity converter for an event from its runtime type. The tests run in order
 * and the first match wins. Events that match none of them get the default single-entity
 * converter.
 */
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Converters.Timesheet
{
    public class TimesheetEventModelConverterFactory
    {
        public static ITimesheetEventModelToEntityConverter GetConverter(ITimesheetEvent modelToConvert)
        {
            // This test comes before the parent-event test because the foreign-country converter
            // extends the parent converter, and the parent test would otherwise catch these events
            // first.
            if (modelToConvert is ForeignCountryWorkTimeTimesheetEvent)
                return new TimesheetForeignCountryEventToEntityConverter();
            if (modelToConvert is ITimesheetParentEvent<System.TimeSpan>)
                return new TimesheetParentEventModelToEntityConverter();
            if (modelToConvert is HolildayWorkTimeTimesheetEvent)
                return new TimesheetHolidayWorkTimeEventModelToEntityConverter();
            if (modelToConvert is PersonalScheduleTimesheetEvent)
                return new PersonalScheduleEventModelToEntityConverter();
            if (modelToConvert is ITimesheetEventContainer)
                return new TimesheetContainerEventModelToEntityConverter();
            return new TimesheetEventModelToEntityConverter();
        }




    }
}
