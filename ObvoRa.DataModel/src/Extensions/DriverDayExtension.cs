/*
 * Maps driver days between the DriverDayEntity storage shape and the DriverDay model, field by
 * field, in both directions. The single-item converters do the copying, and the collection
 * overloads run them over each item and gather the results into a new list in source order. Only
 * the entity direction needs a Driver, whose DriverId supplies the owning driver's key.
 */
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverDayExtension
    {
        public static DriverDay ConvertToModel(this DriverDayEntity entity)
        {
            // The integer day type is cast straight to DriverDayType with no range check, so a
            // stored value with no named member passes through unchanged.
            return new DriverDay()
            {
                DayLocalDate = entity.DayLocalDate,
                DayType = (DriverDayType)entity.DayType,
                PreferedReturningDayDate = entity.PreferedReturningDayDate,
                DayTypeModificationDate = entity.DayTypeModificationDate,
                Notes = entity.Notes,
                SwitchViolation = entity.SwitchViolation
            };
        }

        public static System.Collections.Generic.List<DriverDay> ConvertToModel(this System.Collections.Generic.IEnumerable<DriverDayEntity> entity)
        {
            return entity.Select(item => ConvertToModel(item)).ToList();
        }

        public static DriverDayEntity ConvertToEntity(this DriverDay model, Driver driver)
        {
            return new DriverDayEntity()
            {
                DayLocalDate = model.DayLocalDate,
                DayType = (int)model.DayType,
                PreferedReturningDayDate = model.PreferedReturningDayDate,
                DayTypeModificationDate = model.DayTypeModificationDate,
                DriverEntityId = driver.DriverId.Value,
                Notes = model.Notes,
                SwitchViolation = model.SwitchViolation
            };
        }

        public static System.Collections.Generic.List<DriverDayEntity> ConvertToEntity(this System.Collections.Generic.IEnumerable<DriverDay> model, Driver driver)
        {
            return model.Select(item => ConvertToEntity(item, driver)).ToList();
        }
    }
}
