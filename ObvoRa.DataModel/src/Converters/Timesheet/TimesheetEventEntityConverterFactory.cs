/*
 * Picks the entity-to-model converter for a stored timesheet event by comparing its EventTypeName
 * with the full type names of known event classes. The checks run top to bottom and the first
 * match wins. Only if no name matches does it fall back to the parent flag, then the presence of a
 * country id, and finally the generic converter.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Converters.Timesheet
{
    public class TimesheetEventEntityConverterFactory
    {
        public static ITimesheetEventEntityToModelConverter GetConverter(TimesheetEventEntity entity)
        {
            // typeof(...).ToString() gives the namespace-qualified class name, so stored names
            // must match it exactly and case-sensitively. Several types share one converter:
            // Overtime100, Overtime50 and Duty100 go to the overtime child converter, and
            // ReturnedOvertime100, ReturnedOvertime50 and ReturnedDuty100 go to the
            // returned-overtime child converter.
            if (entity.EventTypeName == typeof(Overtime100TimesheetChildEvent).ToString())
            {
                return new TimesheetEventEntityToOvertimeChildEventConverter();
            }

            if (entity.EventTypeName == typeof(Overtime50TimesheetChildEvent).ToString())
            {
                return new TimesheetEventEntityToOvertimeChildEventConverter();
            }

            if (entity.EventTypeName == typeof(ForeignCountryWorkTimeTimesheetEvent).ToString())
            {
                return new TimesheetEventEntityToForeignCountryEventConverter();
            }

            if (entity.EventTypeName == typeof(ReturnedOvertimeTimesheetEvent).ToString())
            {
                return new TimesheetEventEntityToReturnedOvertimeEventConverter();
            }

            if (entity.EventTypeName == typeof(ReturnedOvertime100TimesheetEvent).ToString())
            {
                return new TimesheetEventEntityToReturnedOvertimeChildEventConverter();
            }

            if (entity.EventTypeName == typeof(ReturnedOvertime50TimesheetEvent).ToString())
            {
                return new TimesheetEventEntityToReturnedOvertimeChildEventConverter();
            }

            if (entity.EventTypeName == typeof(ReturnedDuty100TimesheetEvent).ToString())
            {
                return new TimesheetEventEntityToReturnedOvertimeChildEventConverter();
            }

            if (entity.EventTypeName == typeof(HolildayWorkTimeTimesheetEvent).ToString())
            {
                return new TimesheetEventEntityToHolidayWorkTimeEventConverter();
            }

            if (entity.EventTypeName == typeof(PersonalScheduleTimesheetEvent).ToString())
            {
                return new TimesheetEventEntityToPersonalScheduleEventConverter();
            }

            if (entity.EventTypeName == typeof(OvertimeTimesheetEvent).ToString())
            {
                return new TimesheetEventEntityToOvertimeEventConverter();
            }

            if (entity.EventTypeName == typeof(Duty100TimesheetEvent).ToString())
            {
                return new TimesheetEventEntityToOvertimeChildEventConverter();
            }

            // Reached only when no type name matched, so a parent entity whose name matched above
            // still gets its type-specific converter.
            if (entity.IsParentEvent)
            {
                return new TimesheetEventEntityToParentEventConverter();
            }

            // A non-parent entity with a country id goes to the foreign-country child converter,
            // which reads its CountryDictionaryEntity.
            if (entity.CountryDictionaryEntityId.HasValue && !entity.IsParentEvent)
            {
                return new TimesheetEventEntityToForeignCountryChildEventConverter();
            }

            // Everything else, including entities with no country id, uses the generic converter.
            return new TimesheetEventEntityToModelEventConverter();
        }
    }
}
