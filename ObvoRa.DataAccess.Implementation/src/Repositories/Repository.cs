/*
 * Generic base repository over one Entity Framework DbSet. Reads are passed to a
 * ReadableRepository built on the same set. Writes take one of two routes: they either change
 * change-tracker state, which waits until the context is saved, or they run SQL at once. The
 * direct SQL covers bulk insert inside the context's transaction and set-based DELETE, UPDATE and
 * TRUNCATE built by rewriting the SQL text EF generates for a query. SynchronizeCollection
 * combines these, sending each entity to insert, update or delete.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using EntityFramework.BulkInsert;
using EntityFramework.BulkInsert.Providers;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public abstract class Repository<T> : IRepository<T>, IReadableRepository<T> where T : class
    {
        #region Class Members and Constructor

        protected ITachoContext _context;

        protected DbSet<T> _dbSet;

        private readonly IReadableRepository<T> _readableRepository;

        protected Repository(ITachoContext context)
        {
            _dbSet = context.DbContext.Set<T>();
            _context = context;
            // The readable repository wraps this same DbSet, so reads and tracked writes go
            // through one set.
            _readableRepository = new ReadableRepository<T>(_dbSet);
        }

        #endregion Class Members and Constructor

        public IReadableRepository<T> IncludeRelation<TProperty>(Expression<Func<T, TProperty>> path)
        {
            return _readableRepository.IncludeRelation(path);
        }

        public IQueryable<T> GetAll()
        {
            return _readableRepository.GetAll();
        }

        public T GetLocal(Func<T, bool> predicate)
        {
            // Searches only entities the context already tracks in memory, without a database
            // query; returns null when none match.
            return _dbSet.Local.FirstOrDefault(predicate);
        }

        /// <summary>
        ///     Execute a query and retun result.
        /// </summary>
        /// <param name="predicate">Query that will be executed.</param>
        public T GetByExpression(Expression<Func<T, bool>> predicate)
        {
            return _readableRepository.GetByExpression(predicate);
        }

        public bool Exists(Expression<Func<T, bool>> predicate)
        {
            return _readableRepository.Exists(predicate);
        }

        public int Count()
        {
            return _readableRepository.Count();
        }

        public void Add(T entity)
        {
            _dbSet.Add(entity);
        }

        public virtual void Add(ICollection<T> entities)
        {
            // Bulk insert skips the change tracker and writes rows at once, inside the context's
            // current transaction, with insert triggers fired and a timeout of 300.
            var provider = ProviderFactory.Get(_context.DbContext);
            var opt = new BulkInsertOptions
            {
                SqlBulkCopyOptions = SqlBulkCopyOptions.FireTriggers,
                TimeOut = 300
            };
            provider.Run(entities, _context.Transaction.DbTrasnsaction, opt);
        }

        public void Update(T entity)
        {
            DbEntityEntry<T> dbEntityEntry = _context.DbContext.Entry(entity);
            // A detached entity is attached first; marking the entry Modified then makes every
            // property part of the UPDATE on save.
            if (dbEntityEntry.State == EntityState.Detached)
                _dbSet.Attach(entity);
            dbEntityEntry.State = EntityState.Modified;
        }

        public virtual void UpdateOriginalEntity(T originalEntity, T modifiedEntity)
        {
            DbEntityEntry<T> dbEntityEntry = _context.DbContext.Entry(originalEntity);
            if (dbEntityEntry.State == EntityState.Detached)
                _dbSet.Attach(originalEntity);
            // Copies property values by name from the modified object onto the tracked original.
            dbEntityEntry.CurrentValues.SetValues(modifiedEntity);
            var versionable = modifiedEntity as IVersionable;
            if (versionable != null)
                dbEntityEntry.OriginalValues["RowVersion"] = versionable.RowVersion;
            dbEntityEntry.State = EntityState.Modified;
        }

        public void Update(ICollection<T> entities)
        {
            foreach (T entity in entities)
                Update(entity);
        }

        public void SynchronizeCollection<TKey>(ICollection<T> modifiedEntities, ICollection<T> originalEntities, Func<T, TKey> getSynchronizingField)
        {
            // Keys must be unique: ToDictionary throws on duplicate original keys.
            var originalEntitiesDictionary = originalEntities.ToDictionary(getSynchronizingField);

            // Entities whose key has no original are bulk inserted immediately, while updates and
            // deletes below wait for the context to be saved.
            Add(modifiedEntities.Where(entity => !originalEntitiesDictionary.ContainsKey(getSynchronizingField(entity))).ToList());
            foreach (T modifiedEntity in modifiedEntities.Where(entity => originalEntitiesDictionary.ContainsKey(getSynchronizingField(entity))).ToList())
            {
                T originalEntity = originalEntitiesDictionary[getSynchronizingField(modifiedEntity)];
                UpdateOriginalEntity(originalEntity, modifiedEntity);
                // Removing matched keys leaves only originals with no modified counterpart, which
                // the next loop deletes.
                originalEntitiesDictionary.Remove(getSynchronizingField(modifiedEntity));
            }
            //Delete entities that dont have mereged entities
            foreach (T originalEntity in originalEntitiesDictionary.Values)
                Delete(originalEntity);
        }

        public void DeleteByExpression(Expression<Func<T, bool>> predicate)
        {
            var query = _dbSet.Where(predicate);
            var sqlText = query.ToString();
            // Reuses the query text from FROM onward, e.g. SELECT ... FROM [dbo].[X] AS [Extent1]
            // WHERE [Extent1].[Id] = @p__linq__0 becomes DELETE [Extent1] FROM [dbo].[X] AS
            // [Extent1] WHERE ....
            var deleteCommandText = "DELETE [Extent1] " + sqlText.Substring(sqlText.IndexOf("FROM"));

            // Query text containing the constant-false condition 1 = 0 is treated as matching no
            // rows, so no command is sent.
            if (deleteCommandText.Contains("1 = 0"))
                return;

            // Reflection walks DbQuery's private _internalQuery to its _objectQuery, whose
            // Parameters hold the values captured by the predicate; First throws if either field
            // is absent.
            object internalQuery = query.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(field => field.Name == "_internalQuery").Select(field => field.GetValue(query)).First();

            var innerQuery = internalQuery.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(field => field.Name == "_objectQuery").Select(field => field.GetValue(internalQuery)).First() as ObjectQuery;

            if (innerQuery == null)
            {
                // Fallback loads the matching rows and marks them Deleted through the change
                // tracker, so removal happens on save.
                _dbSet.RemoveRange(_dbSet.Where(predicate));
                return;
            }

            // Parameters keep their generated names so the placeholders in the reused WHERE text
            // still bind.
            var parameters = innerQuery.Parameters.Select(p => new SqlParameter(p.Name, p.Value)).ToArray();

            _context.DbContext.Database.ExecuteSqlCommand(deleteCommandText, parameters);
        }

        public void UpdateByExpression(Expression<Func<T, bool>> predicate, string fieldToUpdate, object value)
        {
            //Table alias is Extent1
            //If we dont specify the right alias [table.field], the name of the alias cannot be resolved. 
            var fieldParameterName = "UpdateValueParam";
            // Doubling ] keeps the name inside the bracketed identifier; a null name becomes an
            // empty one.
            var escapedField = (fieldToUpdate ?? string.Empty).Replace("]", "]]");
            var query = _dbSet.Where(predicate);
            var sqlText = query.ToString();
            // E.g. field Status gives UPDATE [Extent1] SET [Extent1].[Status] = @UpdateValueParam
            // FROM [dbo].[X] AS [Extent1] WHERE ....
            var deleteCommandText = "UPDATE [Extent1] SET [Extent1].[" + escapedField + "] = @" + fieldParameterName + " " + sqlText.Substring(sqlText.IndexOf("FROM"));

            if (deleteCommandText.Contains("1 = 0"))
                return;

            object internalQuery = query.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(field => field.Name == "_internalQuery").Select(field => field.GetValue(query)).First();

            var innerQuery = internalQuery.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(field => field.Name == "_objectQuery").Select(field => field.GetValue(internalQuery)).First() as ObjectQuery;
            // Unlike DeleteByExpression there is no fallback; without the inner query nothing is
            // updated.
            if (innerQuery == null)
                return;

            var parameters = innerQuery.Parameters.Select(p => new SqlParameter(p.Name, p.Value)).ToList();
            // A null value is sent as DBNull so the column is set to SQL NULL.
            parameters.Add(new SqlParameter(fieldParameterName, value ?? DBNull.Value));

            _context.DbContext.Database.ExecuteSqlCommand(deleteCommandText, parameters.ToArray());
        }

        /// <summary>
        ///     Verry fast way to delete entire database table, its the same as Delete from  table.
        ///     Use extra carefuly as it hard deletion is hard to revert.
        ///     NOTE: It may fail in cases where you are trying to truncate table that is referenced by other database table.
        /// </summary>
        public void Truncate()
        {
            // The predicate only serves to get SQL text with a FROM clause.
            string sqlTruncate = _dbSet.Where(x => x == x).ToString();
            int start = sqlTruncate.IndexOf("FROM") + 5;
            int end = sqlTruncate.IndexOf("AS [Extent1]") - 1;
            // +5 skips "FROM " and -1 drops the space before AS, so FROM [dbo].[Users] AS
            // [Extent1] yields [dbo].[Users].
            string truncateTable = "Truncate Table " + sqlTruncate.Substring(start, end - start);
            _context.DbContext.Database.ExecuteSqlCommand(truncateTable);
        }

        public void Delete(IEnumerable<T> entities)
        {
            // Marks the entities Deleted; rows are removed when the context is saved.
            _dbSet.RemoveRange(entities);
        }

        public void Delete(T entity)
        {
            // Unlike the collection overload, a detached entity is attached before it is marked
            // Deleted.
            DbEntityEntry<T> dbEntityEntry = _context.DbContext.Entry(entity);
            if (dbEntityEntry.State == EntityState.Detached)
                _dbSet.Attach(entity);
            dbEntityEntry.State = EntityState.Deleted;
        }

        public IEnumerable<T> Find(Expression<Func<T, bool>> predicate)
        {
            return _readableRepository.Find(predicate);
        }

        public IEnumerable<T> FindWithTracking(Expression<Func<T, bool>> predicate)
        {
            return _readableRepository.FindWithTracking(predicate);
        }
    }
}
