using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Infrastructure;
using ObvoRa.DataAccess.Repositories;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    /// <summary>
    /// Repository for DriverLoadUnloadEntity. All behaviour comes from
    /// EntityWithDefaultFieldsRepository, with no additions.
    /// </summary>
    public class DriverLoadUnloadRepository : EntityWithDefaultFieldsRepository<DriverLoadUnloadEntity>
    {
        public DriverLoadUnloadRepository(ITachoContext context) : base(context)
        {
        }
    }
}
