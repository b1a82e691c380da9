/*
 * Base for repositories whose entities carry default audit fields: Add replaces the inherited
 * insert with one bulk copy inside the context's current transaction after setting CreatedBy and
 * ModifiedBy from the logged user's login, and UpdateOriginalEntity skips the inherited update
 * when the stored entity already equals the modified one, while a null original always falls
 * through to the base.
 */
using System;
using System.Collections.Generic;
using EntityFramework.BulkInsert;
using EntityFramework.BulkInsert.Providers;
using ObvoRa.DataAccess.Entities;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public abstract class EntityWithDefaultFieldsRepository<T> : Repository<T> where T : EntityDefaultFields, IEquatable<T>
    {
        protected EntityWithDefaultFieldsRepository(ITachoContext context) : base(context)
        {
        }

        public override void Add(ICollection<T> entities)
        {
            IEfBulkInsertProvider provider = ProviderFactory.Get(_context.DbContext);
            // FireTriggers makes the server run insert triggers during the bulk copy, which
            // SqlBulkCopy otherwise skips.
            BulkInsertOptions options = new BulkInsertOptions()
            {
                SqlBulkCopyOptions = SqlBulkCopyOptions.FireTriggers,
                TimeOut = 300 //czas w sekundach
            };
            foreach (T entity in entities)
            {
                // When there is no logged-user context, both fields are set to null.
                entity.CreatedBy = _context.GetLoggedUserContext()?.GetLoggedUserLogin();
                entity.ModifiedBy = _context.GetLoggedUserContext()?.GetLoggedUserLogin();
            }
            provider.Run(entities, _context.Transaction.DbTrasnsaction, options);
        }

        public override void UpdateOriginalEntity(T originalEntity, T modifiedEntity)
        {
            if (originalEntity != null && originalEntity.Equals(modifiedEntity))
            {
                return;
            }
            base.UpdateOriginalEntity(originalEntity, modifiedEntity);
        }
    }
}
