/*
 * Copies a user holiday's id, name and date between the UserHoliday model and UserHolidayEntity,
 * with UserHolidayId mapped to UserHolidayEntityId in both directions; no other fields are
 * carried.
 */
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    public static class UserHolidayExtension
    {
        public static UserHoliday ConvertToBusinessObject(this UserHolidayEntity entity)
        {
            return new UserHoliday
            {
                UserHolidayId = entity.UserHolidayEntityId,
                Name = entity.Name,
                Date = entity.Date
            };
        }

        public static UserHolidayEntity ConvertToEntity(this UserHoliday model)
        {
            return new UserHolidayEntity
            {
                UserHolidayEntityId = model.UserHolidayId,
                Name = model.Name,
                Date = model.Date
            };
        }
    }
}
