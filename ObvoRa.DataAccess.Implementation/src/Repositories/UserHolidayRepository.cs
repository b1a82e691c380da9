/*
 * Repository for UserHolidayEntity built directly on the generic Repository, with nothing added.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class UserHolidayRepository : Repository<UserHolidayEntity>
    {
        public UserHolidayRepository(ITachoContext context) : base(context)
        {
        }
    }
}
