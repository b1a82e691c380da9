/*
 * Repository for OperationLogEntity built directly on the generic Repository, with no extra
 * behaviour.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class OperationLogRepository : Repository<OperationLogEntity>
    {
        public OperationLogRepository(ITachoContext context) : base(context)
        {
        }
    }
}
