/*
 * Treats any date equal to a stored user-defined holiday as a holiday. All entries are loaded from
 * storage on the first check and kept in memory until Refresh clears them, after which the next
 * check reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Holidays.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Holidays
{
    public class UserHolidayChecker : IHolidayChecker
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private List<UserHoliday> _userHolidays;

        public UserHolidayChecker(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public bool IsHoliday(DateTime date)
        {
            if (_userHolidays == null)
            {
                _userHolidays = LoadAll();
            }

            // Equality is on the full DateTime, so the stored and queried dates must share the
            // same time component.
            return _userHolidays.Any(x => x.Date == date);
        }

        public void Refresh()
        {
            _userHolidays = null;
        }

        public List<UserHoliday> LoadAll()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var holidayStorage = new UserHolidayStorage(unitOfWork);
                return holidayStorage.LoadAll();
            }
        }
    }
}
