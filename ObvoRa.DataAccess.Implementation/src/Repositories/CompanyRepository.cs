/*
 * Repository for CompanyEntity with the default-fields bulk insert and the skip of equal updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class CompanyRepository : EntityWithDefaultFieldsRepository<CompanyEntity>
    {
        public CompanyRepository(ITachoContext context) : base(context)
        {
        }
    }
}
