/*
 * Wraps an Entity Framework DbContext and adds a transaction adapter that has to be initialized
 * explicitly. It also adds switches for tracking and command timeout, the database time,
 * SaveChanges and the logged-in user context.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace ObvoRa.DataAccess
{
    public interface ITachoContext: IDisposable
    {
        DbContext DbContext { get; }
        DateTime GetDatabaseTime();
        ITransactionAdapter Transaction { get; }

        void InitTransaction();

        bool IsTransactionInitialized();

        void SetTracking(bool trackingEnabled);

        void SetCommandTimeOut(int timeout);

        int SaveChanges();

        ILoggedUserContext GetLoggedUserContext();
    }
}
