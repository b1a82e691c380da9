/*
 * Converts stored event rows to DriverBaseEvent models and back, keeping the polymorphic BaseEvent
 * as JSON in Content. Both directions use TypeNameHandling.All, so the JSON carries type names and
 * deserializes into the concrete event subclass; the two settings must stay alike for rows to read
 * back.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Extensions
{
    public static class EventExtenstion
    {
        public static DriverBaseEvent ConvertToModel(this EventEntity entity)
        {
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };
            // The `as` cast gives a null Event, not an exception, when the JSON names a type that
            // is not a BaseEvent.
            var baseEvent = JsonConvert.DeserializeObject(entity.Content,
                settings) as BaseEvent;

            return new DriverBaseEvent(entity.DriverEntityId, baseEvent, entity.EventEntityId)
            {
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                EventType = entity.EventType
            };
        }

        public static List<DriverBaseEvent> ConvertToModel(this IEnumerable<EventEntity> entity)
        {
            return entity.Select(item => item.ConvertToModel()).ToList();
        }

        public static EventEntity ConvertToEntity(this DriverBaseEvent baseEvent, Driver driver)
        {
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };

            // Times and EventType come from the inner Event, not from the wrapper's own
            // properties, and the driver key comes from the driver argument rather than
            // baseEvent.DriverId.
            return new EventEntity
            {
                EventEntityId = baseEvent.Id,
                DriverEntityId = driver.DriverId.Value,
                StartTime = baseEvent.Event.StartTime,
                EndTime = baseEvent.Event.EndTime,
                EventType = (int)baseEvent.Event.EventType,
                Content = JsonConvert.SerializeObject(baseEvent.Event, Formatting.None, settings)
            };
        }

        public static List<EventEntity> ConvertToEntity(this IEnumerable<DriverBaseEvent> model, Driver driver)
        {
            return model.Select(item => item.ConvertToEntity(driver)).ToList();
        }
    }
}
