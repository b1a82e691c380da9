/*
 * Wraps an IQueryable as a read-only repository: IncludeRelation returns a new wrapper over an
 * eager-loading query rather than changing this one, GetAll, Find, Count and GetByExpression read
 * without change tracking, and FindWithTracking leaves the returned entities attached to the
 * context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class ReadableRepository<T> : IReadableRepository<T> where T : class
    {
        private readonly IQueryable<T> _queryableSet;

        public ReadableRepository(IQueryable<T> queryableSet)
        {
            _queryableSet = queryableSet;
        }

        /// <summary>
        /// Each call stacks another Include on a copy, so chained calls load several relations
        /// while the original wrapper stays unchanged.
        /// </summary>
        public IReadableRepository<T> IncludeRelation<TProperty>(Expression<Func<T, TProperty>> path)
        {
            IQueryable<T> queryWithIncludes = _queryableSet.Include(path);
            return new ReadableRepository<T>(queryWithIncludes);
        }

        public IQueryable<T> GetAll()
        {
            IQueryable<T> queryNotTracking = _queryableSet.AsNoTracking();
            return queryNotTracking;
        }

        public T GetByExpression(Expression<Func<T, bool>> predicate)
        {
            return Find(predicate).FirstOrDefault();
        }
        public int Count()
        {
            return GetAll().Count<T>();
        }

        public bool Exists(Expression<Func<T, bool>> predicate)
        {
            // Counts every match in the database rather than stopping at the first one.
            return _queryableSet.Where(predicate).AsNoTracking().Count() != 0;
        }

        public IEnumerable<T> FindWithTracking(Expression<Func<T, bool>> predicate)
        {
            return _queryableSet.Where(predicate);
        }

        public IEnumerable<T> Find(Expression<Func<T, bool>> predicate)
        {
            return GetAll().Where(predicate);
        }
    }
}
