/*
 * Binds ImportedFileGroupEntity to EntityWithDefaultFieldsRepository and only passes the context
 * to the base class, adding no members.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using System.Data.Entity;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class ImportedFileGroupRepository : EntityWithDefaultFieldsRepository<ImportedFileGroupEntity>
    {
        public ImportedFileGroupRepository(ITachoContext context) : base(context)
        {
        }
    }
}
