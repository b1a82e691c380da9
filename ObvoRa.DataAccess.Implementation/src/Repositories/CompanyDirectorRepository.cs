/*
 * Binds CompanyDirectorEntity to EntityWithDefaultFieldsRepository and only passes the context to
 * the base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class CompanyDirectorRepository : EntityWithDefaultFieldsRepository<CompanyDirectorEntity>
    {
        public CompanyDirectorRepository(ITachoContext context) : base(context)
        {

        }
    }
}
