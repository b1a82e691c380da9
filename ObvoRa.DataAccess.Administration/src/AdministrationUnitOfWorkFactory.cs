/*
 * Opens administration units of work. Each call takes a fresh context from the injected factory,
 * optionally begins its transaction up front, and passes readOnly and Persist to
 * AdministrationUnitOfWork.
 */
using ObvoRa.DataAccess.Implementation;

namespace ObvoRa.DataAccess.Administration
{
    public class AdministrationUnitOfWorkFactory : UnitOfWorkFactoryBase<IAdministrationUnitOfWork>,
        IAdministrationUnitOfWorkFactory
    {
        private readonly IAdministrationTachoContextFactory _contextFactory;

        public AdministrationUnitOfWorkFactory(IAdministrationTachoContextFactory contextFactory)
        {
            _contextFactory = contextFactory;
        }

        public override IAdministrationUnitOfWork CreateNewConnection(bool startTransaction = true, bool readOnly = false, bool Persist = false, bool shouldCheckPrefix = false)
        {
            var context = _contextFactory.CreateContext();

            // When this is false, a transaction still begins lazily the first time the context's
            // Transaction property is read.
            if (startTransaction)
            {
                context.InitTransaction();
            }

            // shouldCheckPrefix concerns company databases only: this one is the administration database.
            return new AdministrationUnitOfWork(context, readOnly, Persist);
        }
    }
}
