/*
 * Repository for ViolationsOutOfDateEntity built directly on the generic Repository, with no extra
 * behaviour.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class ViolationsOutOfDateRepository : Repository<ViolationsOutOfDateEntity>
    {
        public ViolationsOutOfDateRepository(ITachoContext context) : base(context)
        {
        }
    }
}
