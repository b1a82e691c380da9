/*
 * Maps active-driver log records between the persistence entity and the model, either one at a
 * time or as lists. Reading a record turns its loaded driver into a full business object. Writing
 * one stores only the driver's id, so the driver link survives a round trip while the driver
 * itself is rebuilt from whatever the entity has loaded.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    public static class ActiveDriverLogExtension
    {
        #region ActiveDriverLog extensions

        public static ActiveDriverLog ConvertToModel(this ActiveDriverLogEntity entity)
        {
            var activeDriverLog = new ActiveDriverLog
            {
                Period = entity.Period,
                UtcModifiedAt = entity.UtcModifiedAt,
                IsActive = entity.IsActive,
                Event = entity.Event,
                Driver = entity.Driver?.ConvertToBusinessObject(),
                DriverName = entity.DriverName,
                DriverSurname = entity.DriverSurname,
                IsPro = entity.IsPro
            };

            return activeDriverLog;
        }

        public static List<ActiveDriverLog> ConvertToModel(this IEnumerable<ActiveDriverLogEntity> entity)
        {
            // Every item is converted at once into a new list, and an empty input gives an empty
            // list.
            return entity.Select(item => item.ConvertToModel()).ToList();
        }

        public static ActiveDriverLogEntity ConvertToEntity(this ActiveDriverLog model)
        {
            // UtcModifiedAt must have a value, or reading .Value throws. A null Driver gives a
            // null DriverEntityId without error, but a driver whose DriverId is empty throws.
            var entity = new ActiveDriverLogEntity
            {
                Period = model.Period,
                UtcModifiedAt = model.UtcModifiedAt.Value,
                IsActive = model.IsActive,
                DriverEntityId = model.Driver?.DriverId.Value,
                Event = model.Event,
                DriverName = model.DriverName,
                DriverSurname = model.DriverSurname,
                IsPro = model.IsPro
            };

            return entity;
        }

        public static List<ActiveDriverLogEntity> ConvertToEntity(this IEnumerable<ActiveDriverLog> model)
        {
            return model.Select(item => item.ConvertToEntity()).ToList();
        }

        #endregion
    }
}
