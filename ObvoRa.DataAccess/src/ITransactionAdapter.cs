/*
 * Disposable wrapper that exposes an IDbTransaction as DbTrasnsaction and offers Commit and
 * Rollback.
 */
using System;
using System.Data;

namespace ObvoRa.DataAccess
{
    public interface ITransactionAdapter: IDisposable
    {
        IDbTransaction DbTrasnsaction { get; }
        void Commit();
        void Rollback();
    }
}
