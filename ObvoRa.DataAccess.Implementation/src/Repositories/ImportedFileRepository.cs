/*
 * Binds ImportedFileEntity to EntityWithDefaultFieldsRepository and only passes the context to the
 * base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class ImportedFileRepository : EntityWithDefaultFieldsRepository<ImportedFileEntity>
    {
        public ImportedFileRepository(ITachoContext context) : base(context)
        {
        }
    }
}
