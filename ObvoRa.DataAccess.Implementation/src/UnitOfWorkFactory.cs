/*
 * Creates UnitOfWork instances over fresh contexts from the injected context factory, optionally
 * starting the transaction before wrapping, so the unit of work's Dispose can commit or roll it
 * back.
 */
using System;
using System.Data.SqlClient;

namespace ObvoRa.DataAccess.Implementation
{
    public class UnitOfWorkFactory : UnitOfWorkFactoryBase<IUnitOfWork>, IUnitOfWorkFactory
    {
        private readonly Implementation.IObvoRaContextFactory _contextFactory;
        
        public UnitOfWorkFactory(Implementation.IObvoRaContextFactory contextFactory)
        {
            _contextFactory = contextFactory;
        }

        public override IUnitOfWork CreateNewConnection(bool startTransaction = true, bool readOnly = false, bool Persist = false, bool shouldCheckPrefix = false)
        {
            // With shouldCheckPrefix set, the Initial Catalog must equal the factory's
            // DatabaseName; otherwise InvalidOperationException is thrown before any context
            // exists.
            if (shouldCheckPrefix && new SqlConnectionStringBuilder(_contextFactory.ConnectionString).InitialCatalog != _contextFactory.DatabaseName)
            {
                throw new InvalidOperationException("Nie wybrano bazy danych firmy (" + _contextFactory.DatabaseName + ").");
            }

            var context = _contextFactory.CreateContext();
            if (startTransaction)
            {
                context.InitTransaction();
            }

            return new UnitOfWork(context, readOnly, Persist);
        }
    }
}
