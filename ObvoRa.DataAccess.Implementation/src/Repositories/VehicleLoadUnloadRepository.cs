/*
 * Binds VehicleLoadUnloadEntity to EntityWithDefaultFieldsRepository and only passes the context
 * to the base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class VehicleLoadUnloadRepository : EntityWithDefaultFieldsRepository<VehicleLoadUnloadEntity>
    {
        public VehicleLoadUnloadRepository(ITachoContext context) : base(context)
        {

        }
    }
}
