using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ObvoRa.DataAccess
{
    /// <summary>
    /// Read-only access to one entity set; IncludeRelation returns the repository so several eager
    /// loads can be chained before querying.
    /// </summary>
    public interface IReadableRepository<T>
    {
        IReadableRepository<T> IncludeRelation<TProperty>(Expression<Func<T, TProperty>> path);

        /// <summary>
        /// Get all entities
        /// </summary>
        /// <returns></returns>
        IQueryable<T> GetAll();

        /// <summary>
        /// Gets the entity by predicate expression.
        /// </summary>
        /// <param name="predicate">The predicate expression.</param>
        /// <returns>The entity</returns>
        T GetByExpression(Expression<Func<T, bool>> predicate);

        /// <summary>
        /// Returns <c>true</c> if entity satisfying the condition expression exists.
        /// </summary>
        /// <param name="predicate">The predicate expression.</param>
        /// <returns></returns>
        bool Exists(Expression<Func<T, bool>> predicate);
        
        /// <summary>
        /// Returns count of record in IQueryable.
        /// </summary>
        /// <returns></returns>
        int Count();

        /// <summary>
        /// Find entities using expression and return IEnumerable<T>
        /// </summary>
        /// <param name="predicate">The predicate expression.</param>
        /// <returns>Enumerable of founded entities-</returns>
        IEnumerable<T> Find(Expression<Func<T, bool>> predicate);

        /// <summary>
        /// Find entities using expression and return IEnumerable<T>. This version has change tracking.
        /// </summary>
        /// <param name="predicate">The predicate expression.</param>
        /// <returns>Enumerable of founded entities-</returns>
        IEnumerable<T> FindWithTracking(Expression<Func<T, bool>> predicate);
    }
}
