/*
 * Converts timesheet events and their per-day values between models and database entities. Picking
 * the right converter for each event is handed to two factories, one for models and one for
 * entities. The generic helpers do the value-level work by moving one value per day cell through
 * the value entity's SetValue and GetValue. When reading, values are matched to the part's days by
 * date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Converters.Timesheet;
using ObvoRa.DataModel.Timesheet;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using static ObvoRa.DataModel.Timesheet.TimesheetEvents.ReturnedOvertime;

namespace ObvoRa.DataModel.Extensions
{
    public static class TimesheetEventExtension
    {
        /// <summary>
        /// Only the part's id is passed to the converters. A single event may yield several
        /// entities, which are flattened into one list in event order.
        /// </summary>
        public static List<TimesheetEventEntity> ConvertToEntity(this IList<ITimesheetEvent> timesheetEvents, TimesheetPartEntity timesheetPart)
        {
            List<TimesheetEventEntity> resultEntity = new List<TimesheetEventEntity>();
            foreach (var timesheetEvent in timesheetEvents)
            {
                var converter = TimesheetEventModelConverterFactory.GetConverter(timesheetEvent);
                resultEntity.AddRange(converter.ConvertToEntity(timesheetEvent, timesheetPart.TimesheetPartEntityId));
            }

            return resultEntity;
        }

        /// <summary>
        /// The returned time span is stored as its tick count, so one hour is saved as
        /// 36,000,000,000.
        /// </summary>
        public static TimesheetEventReturnedOvertimeDetailsEntity ConvertToEntity(
            this ReturnedOvertimeDetails model)
        {
            return new TimesheetEventReturnedOvertimeDetailsEntity()
            {
                OvertimeDate = model.OvertimeDate,
                ReturnedDate = model.ReturnedDate,
                ReturnedOvertimeValue = model.ReturnedOvertimeValue.Ticks,
                IsSetByUser = model.IsSetByUser
            };
        }

        /// <summary>
        /// Checks the value type in a fixed order: TimeSpan, then DateTime, then string, and the
        /// first match is used. Events with any other value type produce an empty list.
        /// </summary>
        public static List<TimesheetEventValueEntity> ConvertToValuesEntity(this ITimesheetEvent timesheetEvent,
            TimesheetEventEntity eventEntity)
        {
            if (timesheetEvent is ITimesheetEventWithValues<TimeSpan> timesheetTimeEvent)
            {
                return timesheetTimeEvent.ConvertToEntity(eventEntity);
            }

            if (timesheetEvent is ITimesheetEventWithValues<DateTime> timesheetLongEvent)
            {
                return timesheetLongEvent.ConvertToEntity(eventEntity);
            }

            if (timesheetEvent is ITimesheetEventWithValues<string> timesheetStringEvent)
            {
                return timesheetStringEvent.ConvertToEntity(eventEntity);
            }

            return new List<TimesheetEventValueEntity>();
        }

        /// <summary>
        /// Builds one value entity per cell, keyed by the cell's day and linked to the given event
        /// entity, with the id left at its default.
        /// </summary>
        public static List<TimesheetEventValueEntity> ConvertToEntity<T>(this ITimesheetEventWithValues<T> timesheetEvent,
            TimesheetEventEntity eventEntity)
        {
            var valuesEntities = new List<TimesheetEventValueEntity>();

            foreach (ITimesheetCell<T> timesheetValueCell in timesheetEvent.TimesheetDateToValue.Values)
            {
                var valueEntity = new TimesheetEventValueEntity
                {
                    EventDay = timesheetValueCell.DaySettings.DayDate,
                    TimesheetEventEntity = eventEntity,
                    TimesheetEventValueEntityId = default,
                };

                // Parent events store default(T) instead of their cell values, for example
                // TimeSpan.Zero for time events or null for string events.
                if (timesheetEvent.IsParentEvent)
                {
                    valueEntity.SetValue(default(T));
                }
                else
                {
                    valueEntity.SetValue(timesheetValueCell.CellValue.Value);
                }
                
                valuesEntities.Add(valueEntity);
            }

            return valuesEntities;
        }

        /// <summary>
        /// The converter is chosen from the entity, and it writes the rebuilt event into the given
        /// timesheet part.
        /// </summary>
        public static void ConvertEventsToModel(this TimesheetEventEntity entity,
            TimesheetPartModel timesheetPart)
        {
            var converter = TimesheetEventEntityConverterFactory.GetConverter(entity);
            converter.ConvertToModel(entity, timesheetPart);
        }

        /// <summary>
        /// A null event is ignored. Otherwise each stored value is applied to the event for its
        /// matching day.
        /// </summary>
        public static void ConvertToModel<T>(this TimesheetEventEntity entity,
            ITimesheetEventWithValues<T> timesheetEvent,
            TimesheetPartModel timesheetPart)
        {
            if (timesheetEvent == null)
            {
                return;
            }

            // ToDictionary throws if two part days share a date. The lookup below throws if a
            // stored value's day is not among the part's days.
            var days = timesheetPart.TimesheetPartDays.ToDictionary(x => x.DayDate);
            foreach (TimesheetEventValueEntity timesheetEventValue in entity.Values)
            {
                timesheetEventValue.ConvertToModel(timesheetEvent, days[timesheetEventValue.EventDay]);
            }
        }

        /// <summary>
        /// Reads the stored value as T and passes it, with that day's settings, to the event's
        /// RefreshValue.
        /// </summary>
        public static void ConvertToModel<T>(this TimesheetEventValueEntity entity,
            ITimesheetEventWithValues<T> timesheetEvent, TimesheetExtendedDaySettings daySettings)
        {
            timesheetEvent.RefreshValue(daySettings, entity.GetValue<T>());
        }
    }
}
