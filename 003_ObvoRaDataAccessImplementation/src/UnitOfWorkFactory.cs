namespace ObvoRa.DataAccess.Implementation
{
    /// <summary>
    /// Creates units of work backed by a new context from the context factory.
    /// </summary>
    public class UnitOfWorkFactory : UnitOfWorkFactoryBase<IUnitOfWork>, IUnitOfWorkFactory
    {
        private readonly Implementation.IObvoRaContextFactory _contextFactory;
        
        public UnitOfWorkFactory(Implementation.IObvoRaContextFactory contextFactory)
        {
            _contextFactory = contextFactory;
        }

        /// <summary>
        /// By default the transaction is started at once. Pass false for a unit of work that has no
        /// transaction, whose Dispose then neither commits nor rolls back.
        /// </summary>
        public override IUnitOfWork CreateNewConnection(bool startTransaction = true)
        {
            var context = _contextFactory.CreateContext();
            if (startTransaction)
            {
                context.InitTransaction();
            }

            return new UnitOfWork(context);
        }
    }
}
