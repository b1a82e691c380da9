/*
 * Binds FranceRepresentativeEntity to EntityWithDefaultFieldsRepository and only passes the
 * context to the base class.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class FranceRepresentativeRepository : EntityWithDefaultFieldsRepository<FranceRepresentativeEntity>
    {
        public FranceRepresentativeRepository(ITachoContext context) : base(context)
        {
        }
    }
}
