/*
 * Turns a personal-schedule timesheet event into a one-element entity list: the base converter
 * fills the fields common to all events, then the personal-schedule on/off flag is copied.
 */
using System;
using System.Collections.Generic;

using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Converters.Timesheet
{
    public class PersonalScheduleEventModelToEntityConverter : TimesheetEventModelToEntityBaseConverter
    {
        public override List<TimesheetEventEntity> ConvertToEntity(ITimesheetEvent eventToConvert, int timesheetPartId)
        {
            var eventModel = eventToConvert as PersonalScheduleTimesheetEvent;
            // Any other event type throws, so callers must pass only
            // PersonalScheduleTimesheetEvent instances here.
            if (eventModel == null)
            {
                throw new Exception("Nieprawidłowe użycie konwertera PersonalScheduleEventModelToEntityConverter");
            }

            var entity = BaseEventToEntityConverter(eventToConvert, timesheetPartId);

            entity.PersonalScheduleModeForEventTurnOn = eventModel.PersonalScheduleTurnOn;

            return new List<TimesheetEventEntity>{ entity };
        }
    }
}
