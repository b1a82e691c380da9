/*
 * Binds HollandRepresentativeEntity to EntityWithDefaultFieldsRepository and only passes the
 * context to the base class.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class HollandRepresentativeRepository : EntityWithDefaultFieldsRepository<HollandRepresentativeEntity>
    {
        public HollandRepresentativeRepository(ITachoContext context) : base(context)
        {
        }
    }
}
