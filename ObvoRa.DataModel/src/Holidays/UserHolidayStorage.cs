/*
 * Reads and writes user holidays through one unit of work, converting between business objects and
 * database entities in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Holidays
{
    public class UserHolidayStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public UserHolidayStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public void AddOrUpdate(List<UserHoliday> userHolidays)
        {
            var entitiesFromDb = _unitOfWork.UserHolidays.GetAll().ToList();
            // Passes the converted list, every current row, and UserHolidayEntityId as the key by
            // which the two sets are matched.
            _unitOfWork.UserHolidays.SynchronizeCollection(
                userHolidays.ConvertAll(x => x.ConvertToEntity()),
                entitiesFromDb,
                entity => entity.UserHolidayEntityId);
        }

        public List<UserHoliday> LoadAll()
        {
            return _unitOfWork.UserHolidays.GetAll().ToList().ConvertAll(x => x.ConvertToBusinessObject());
        }
    }
}
