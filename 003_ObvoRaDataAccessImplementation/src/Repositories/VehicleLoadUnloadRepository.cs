using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Infrastructure;
using ObvoRa.DataAccess.Repositories;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    /// <summary>
    /// Repository for VehicleLoadUnloadEntity. All behaviour comes from
    /// EntityWithDefaultFieldsRepository, with no additions.
    /// </summary>
    public class VehicleLoadUnloadRepository : EntityWithDefaultFieldsRepository<VehicleLoadUnloadEntity>
    {
        public VehicleLoadUnloadRepository(ITachoContext context) : base(context)
        {

        }
    }
}
