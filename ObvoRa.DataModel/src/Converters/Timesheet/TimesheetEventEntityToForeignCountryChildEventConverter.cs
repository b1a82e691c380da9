/*
 * Rebuilds one per-country child event inside the part's ForeignCountryContainerTimesheetEvent.
 * The entity's country dictionary entry is turned into a country object, and the container's item
 * for that country is fetched through GetOrCreateItemForCountry. The entity is then copied into
 * whichever of that item's child events has a runtime type name equal to EventTypeName.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Converters.Timesheet
{
    public class TimesheetEventEntityToForeignCountryChildEventConverter : ITimesheetEventEntityToModelConverter
    {
        public void ConvertToModel(TimesheetEventEntity childEvent, TimesheetPartModel timesheetPart)
        {
            var country = childEvent.CountryDictionaryEntity.ConvertToCountryObject();
            var parentEvent = timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>();
            var countryEvent = parentEvent.GetOrCreateItemForCountry(country);

            // Each test compares against the runtime type from GetType(), so the concrete child
            // class must be the type whose name was stored. The checks are independent ifs without
            // else: if no child matches, nothing is copied, and if two children shared a type,
            // both would receive the data.
            if (childEvent.EventTypeName == countryEvent.WorkChildEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.WorkChildEvent, timesheetPart);
            }

            if (childEvent.EventTypeName == countryEvent.DrivingChildEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.DrivingChildEvent, timesheetPart);
            }

            if (childEvent.EventTypeName == countryEvent.AvailabilityChildEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.AvailabilityChildEvent, timesheetPart);
            }

            if (childEvent.EventTypeName == countryEvent.OverhoursChildEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.OverhoursChildEvent, timesheetPart);
            }

            if (childEvent.EventTypeName == countryEvent.AmplitudeEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.AmplitudeEvent, timesheetPart);
            }

            if (childEvent.EventTypeName == countryEvent.CalculatedWorkTimeEvent.GetType().ToString())
            {
                // The calculated work-time child is the only one that also receives a work-time
                // source from the entity. It is assigned after the common copy step.
                childEvent.ConvertToModel(countryEvent.CalculatedWorkTimeEvent, timesheetPart);
                countryEvent.CalculatedWorkTimeEvent.WorkTimeSource = childEvent.TimesheeteEventForeignWorkTimeSource;
            }

            if (childEvent.EventTypeName == countryEvent.AdditionForOvertime100ChildEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.AdditionForOvertime100ChildEvent, timesheetPart);
            }

            if (childEvent.EventTypeName == countryEvent.AdditionForOvertime50ChildEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.AdditionForOvertime50ChildEvent, timesheetPart);
            }

            if (childEvent.EventTypeName == countryEvent.WorkOnHolidayChildEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.WorkOnHolidayChildEvent, timesheetPart);
            }

            if (childEvent.EventTypeName == countryEvent.Duty100ChildEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.Duty100ChildEvent, timesheetPart);
            }

            if (childEvent.EventTypeName == countryEvent.Duty50ChildEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.Duty50ChildEvent, timesheetPart);
            }

            if (childEvent.EventTypeName == countryEvent.NightWorkTimesheetChildEvent.GetType().ToString())
            {
                childEvent.ConvertToModel(countryEvent.NightWorkTimesheetChildEvent, timesheetPart);
            }
        }
    }
}
