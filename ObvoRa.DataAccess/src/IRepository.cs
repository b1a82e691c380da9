using System.Collections.Generic;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace ObvoRa.DataAccess
{
    /// <summary>
    /// Read access plus changes; changes stay in the context until SaveChanges or Commit on the
    /// unit of work.
    /// </summary>
    public interface IRepository<T> : IReadableRepository<T>
    {
        /// <summary>
        /// Adds the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        void Add(T entity);

        /// <summary>
        /// Adds the collection of entities.
        /// </summary>
        /// <param name="entities">The entities.</param>
        void Add(ICollection<T> entities);

        /// <summary>
        /// Gets the local entity with specified predicate from context collection.
        /// </summary>
        /// <returns></returns>
        T GetLocal(Func<T, bool> predicate);

        /// <summary>
        /// Updates the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        void Update(T entity);        

        /// <summary>
        /// Updates the original entity with values from the modified one.
        /// </summary>
        /// <param name="originalEntity">Original entity.</param>
        /// <param name="modifiedEntity">Modified entity.</param>
        void UpdateOriginalEntity(T originalEntity, T modifiedEntity);

        /// <summary>
        /// Updates the collection of entities.
        /// </summary>
        /// <param name="entities">The entities.</param>
        void Update(ICollection<T> entities);

        /// <summary>
        /// Updates the entities by expression and selected property
        /// </summary>
        /// <param name="predicate"></param>
        /// <param name="fieldToUpdate">The filed property to update</param>
        /// <param name="value">Value to be updated</param>
        void UpdateByExpression(Expression<Func<T, bool>> predicate, string fieldToUpdate, object value);

        /// <summary>
        /// Synchronizes two collections
        /// Can do Add record or Delete record operation
        /// </summary>
        /// <param name="modifiedEntities">The modified entities.</param>
        /// <param name="originalEntities">The original entities.</param>
        /// <param name="getSynchronizingField">The get synchronizing field.</param>
        void SynchronizeCollection<TKey>(
            ICollection<T> modifiedEntities,
            ICollection<T> originalEntities,
            Func<T, TKey> getSynchronizingField);

        /// <summary>
        /// Deletes the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        void Delete(T entity);

        /// <summary>
        /// Deletes the specified entities.
        /// </summary>
        /// <param name="entities">The entities.</param>
        void Delete(IEnumerable<T> entities);

        /// <summary>
        /// Deletes the entities that agree with the specified predicate expression.
        /// </summary>
        /// <param name="predicate">The predicate expression.</param>
        void DeleteByExpression(Expression<Func<T, bool>> predicate);

        /// <summary>
        /// Truncate the database table related to the repository entity
        /// </summary>
        void Truncate();
    }
}
