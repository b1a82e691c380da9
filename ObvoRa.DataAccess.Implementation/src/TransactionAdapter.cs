/*
 * Wraps an Entity Framework context transaction so that callers commit, roll back or dispose it
 * through ITransactionAdapter, and can also reach the underlying ADO.NET transaction.
 */
using System.Data;
using System.Data.Entity;

namespace ObvoRa.DataAccess.Implementation
{
    /// <summary>
    /// ITransactionAdapter over an EF DbContextTransaction, shared by the company and the
    /// administration contexts.
    /// </summary>
    public class TransactionAdapter : ITransactionAdapter
    {
        private readonly DbContextTransaction _transaction;

        public TransactionAdapter(DbContextTransaction transaction)
        {
            _transaction = transaction;
        }

        /// <summary>
        /// Exposes the provider transaction so that ADO.NET commands on the same connection can
        /// enlist in it.
        /// </summary>
        public IDbTransaction DbTrasnsaction => _transaction.UnderlyingTransaction;

        public void Commit()
        {
            _transaction.Commit();
        }

        public void Rollback()
        {
            _transaction.Rollback();
        }

        public void Dispose()
        {
            _transaction.Dispose();
        }
    }
}
