/*
 * Caches one unit of work per managed thread id and returns the same instance on later calls from
 * that thread, counting each hand-out through AddNewUsage. A disposed instance is replaced on the
 * next request, and on reuse the call's arguments are ignored, so the first caller's
 * startTransaction and readOnly choices stay in force.
 */
using System.Collections.Generic;
using System.Threading;

namespace ObvoRa.DataAccess.Implementation
{
    public abstract class UnitOfWorkFactoryBase<TUnitOfWork> where TUnitOfWork : IManagedUnitOfWork
    {
        /// <summary>
        /// Static, so all factories for the same TUnitOfWork share one lock, though each has its
        /// own dictionary.
        /// </summary>
        private static readonly object _synchronizer = new object();
        private readonly Dictionary<int, TUnitOfWork> _unitOfWorkInstances = new Dictionary<int, TUnitOfWork>();

        public abstract TUnitOfWork CreateNewConnection(bool startTransaction = true, bool readOnly = false, bool Persist = false, bool shouldCheckPrefix = false);

        public TUnitOfWork GetConnectionForCurrentThread(bool startTransaction = true, bool readOnly = false, bool Persist = false, bool shouldCheckPrefix = false)
        {
            lock (_synchronizer)
            {
                if (_unitOfWorkInstances.ContainsKey(Thread.CurrentThread.ManagedThreadId) == false
                    || _unitOfWorkInstances[Thread.CurrentThread.ManagedThreadId].IsDisposed)
                {
                    _unitOfWorkInstances[Thread.CurrentThread.ManagedThreadId] = CreateNewConnection(startTransaction, readOnly, Persist, shouldCheckPrefix);
                }

                var instance = _unitOfWorkInstances[Thread.CurrentThread.ManagedThreadId];

                instance.AddNewUsage();
                return instance;
            }
        }
    }
}
