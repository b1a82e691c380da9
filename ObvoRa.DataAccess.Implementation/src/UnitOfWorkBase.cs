/*
 * Wraps one ITachoContext as a unit of work whose Dispose decides the fate of the context's
 * transaction. Saves go through the context, queued actions run after each StoreInMemoryChanges,
 * and Commit only sets a flag; the real commit or rollback happens when the instance is disposed.
 * A usage counter lets one instance be handed out several times, and only the last Dispose tears
 * down the context. ExecuteCommand and ExecuteSql run raw ADO.NET commands on the context's
 * connection, enlisted in its current transaction when one exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;

using log4net;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation
{
    public abstract class UnitOfWorkBase : IManagedUnitOfWork
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(UnitOfWorkBase));
        protected readonly ITachoContext Context = null;
        protected readonly INoTrackingScopeMarker NoTrackingScopeMarker = null;
        /// <summary>
        /// Filled by AddAfterCommitAction and emptied only by StoreInMemoryChanges; SaveChanges
        /// leaves the queue alone.
        /// </summary>
        private readonly IList<Action> _afterCommitActions;
        /// <summary>
        /// Set only by a Commit whose save succeeded; CommitTransaction reads it to choose between
        /// commit and rollback.
        /// </summary>
        private bool _commitOnDispose = false;

        private bool _disposed;
        /// <summary>
        /// Usages added by AddNewUsage; it starts at 0, so an instance never registered that way is
        /// torn down by its first Dispose.
        /// </summary>
        private int _instances = 0;
        /// <summary>
        /// A read-only unit of work refuses to save, so nothing done through it is committed.
        /// </summary>
        private readonly bool _readOnly;

        /// <summary>
        /// readOnly makes every save and ExecuteCommand throw; persist opens the connection now
        /// unless it is open already.
        /// </summary>
        protected UnitOfWorkBase(ITachoContext context, bool readOnly = false, bool persist = false)
        {
            Context = context;
            _disposed = false;
            _afterCommitActions = new List<Action>();
            _readOnly = readOnly;

            this.NoTrackingScopeMarker = new NoTrackingScopeMarker(context);

            // A started transaction holds the connection open already; otherwise EF opens and closes it per query.
            if (persist && Context.DbContext.Database.Connection.State != ConnectionState.Open)
            {
                Context.DbContext.Database.Connection.Open();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is disposed. It is not enough because 
        /// it could be marked as disposed but not collected
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is disposed; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisposed
        {
            get
            {
                return _disposed;
            }
        }


        /// <summary> 
        /// Wait until commit. Use it in situation when you want Id from autoincrement field.
        /// </summary>
        public void AddAfterCommitAction(Action afterCommitAction)
        {
            _afterCommitActions.Add(afterCommitAction);
        }

        /// <summary>
        /// Queued actions run after Context.SaveChanges, so generated identity values are visible
        /// to them, while the database transaction is still open. If the save or an action throws,
        /// the queue is not cleared, and a later call runs every action again, including those that
        /// already ran.
        /// </summary>
        public void StoreInMemoryChanges()
        {
            ThrowIfReadOnly();
            Context.SaveChanges();
            foreach (Action action in _afterCommitActions)
            {
                action();
            }

            _afterCommitActions.Clear();
        }

        /// <summary>
        /// Saves without running or clearing the queued actions.
        /// </summary>
        public void SaveChanges()
        {
            ThrowIfReadOnly();
            Context.SaveChanges();
        }

        public void Commit()
        {
            // The flag is set only after the save succeeds, so a failing save leaves the
            // transaction to be rolled back in Dispose.
            StoreInMemoryChanges();
            _commitOnDispose = true;
        }

        /// <summary>
        /// Switches on the marker this unit of work created at construction and returns it, so
        /// repeated calls return the same object.
        /// </summary>
        public INoTrackingScopeMarker SetNoTracking()
        {
            NoTrackingScopeMarker.SetNoTracking();

            return NoTrackingScopeMarker;
        }

        /// <summary>
        /// After two GetConnectionForCurrentThread calls the count is 2: the first Dispose lowers
        /// it to 1, and the second disposes for real.
        /// </summary>
        public void Dispose()
        {
            if (_instances > 1)
            {
                _instances--;
            }
            else
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        public void AddNewUsage()
        {
            _instances++;
        }

        public bool IsCompatibleWithModel()
        {
            // With throwIfNoMetadata false, EF returns true instead of throwing when the database
            // holds no model metadata.
            return Context.DbContext.Database.CompatibleWithModel(throwIfNoMetadata: false);
        }

        public bool DatabaseExists()
        {
            return Context.DbContext.Database.Exists();
        }

        /// <summary>
        /// Gets datetime from the database
        /// </summary>
        public DateTime GetDatabaseTime()
        {
            // Evaluates the Entity SQL function CurrentDateTime() on the server, so the value
            // comes from the database clock, not the local one.
            return ((IObjectContextAdapter)Context.DbContext).ObjectContext.CreateQuery<DateTime>("CurrentDateTime() ").AsEnumerable().First();
        }

        /// <summary>
        /// The file is path\database_yy_MM_dd_HHmmss.bak, stamped with local time; it goes through
        /// ExecuteCommand, so a read-only unit of work throws, and the 1200-second timeout allows
        /// 20 minutes. WITH FORMAT starts a new media set and overwrites any existing backup file
        /// there.
        /// </summary>
        public string CreateDatabaseBackup(string path)
        {
            var databaseName = GetDatabaseName();
            var backupPath = path + "\\" + databaseName + "_" + DateTime.Now.ToString("yy_MM_dd_HHmmss") + ".bak";
            ExecuteCommand("BACKUP DATABASE @database TO DISK = @file WITH FORMAT, MEDIANAME = 'MyBackups', NAME = @database",
                new Dictionary<string, object> { { "@database", databaseName }, { "@file", backupPath } },
                timeout: 1200);

            return backupPath; // returns path to the newly created db backup;
        }

        public void ExecuteCommand(string sql, Dictionary<string, object> parameters, int? timeout = null)
        {
            ThrowIfReadOnly();
            using (var command = Context.DbContext.Database.Connection.CreateCommand())
            {
                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                if (timeout != null)
                {
                    command.CommandTimeout = timeout.Value;
                }

                // SqlClient rejects a command whose Transaction is unset while its connection has
                // a pending local transaction, hence the enlistment.
                if (Context.DbContext.Database.Connection.State == ConnectionState.Open && Context.DbContext.Database.CurrentTransaction != null)
                {
                    command.Transaction = Context.DbContext.Database.CurrentTransaction.UnderlyingTransaction;
                }

                foreach (var key in parameters)
                {
                    var param = command.CreateParameter();
                    param.ParameterName = key.Key;
                    param.Value = key.Value;
                    command.Parameters.Add(param);
                }

                // Opens the connection only if it is closed, and does not close it afterwards.
                if (Context.DbContext.Database.Connection.State != ConnectionState.Open)
                {
                    Context.DbContext.Database.Connection.Open();
                }

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Do not use select * just what you need
        /// </summary>
        public List<T> ExecuteSql<T>(string sql, Dictionary<string, object> parameters)
        {
            // Unlike ExecuteCommand, there is no read-only check, so this also runs on read-only
            // units of work.
            using (var command = Context.DbContext.Database.Connection.CreateCommand())
            {
                command.CommandText = sql;
                command.CommandType = CommandType.Text;

                if (Context.DbContext.Database.Connection.State == ConnectionState.Open && Context.DbContext.Database.CurrentTransaction != null)
                {
                    command.Transaction = Context.DbContext.Database.CurrentTransaction.UnderlyingTransaction;
                }

                foreach (var key in parameters)
                {
                    var param = command.CreateParameter();
                    param.ParameterName = key.Key;
                    param.Value = key.Value;
                    command.Parameters.Add(param);
                }

                if (Context.DbContext.Database.Connection.State != ConnectionState.Open)
                {
                    Context.DbContext.Database.Connection.Open();
                }

                using (var reader = command.ExecuteReader())
                {
                    var list = new List<T>();
                    while (reader.Read())
                    {
                        // Only the first column of each row is kept and cast to T; a NULL arrives
                        // as DBNull.Value, which the cast accepts only when T is object.
                        list.Add((T)reader[0]);
                    }

                    return list;
                }
            }
        }

        /// <summary>
        /// A second call does nothing; the transaction is settled through CommitTransaction before
        /// the context itself is disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    CommitTransaction();

                    ((IDisposable)Context).Dispose();
                }
            }
            _disposed = true;
        }

        private void ThrowIfReadOnly()
        {
            if (_readOnly)
            {
                throw new InvalidOperationException("Jednostka pracy jest tylko do odczytu.");
            }
        }

        private string GetDatabaseName()
        {
            var connectionString = Context.DbContext.Database.Connection.ConnectionString;
            var builder = new SqlConnectionStringBuilder(connectionString);

            return builder.InitialCatalog;
        }

        /// <summary>
        /// Order matters: an exception in flight wins over Commit, then a missing Commit means
        /// rollback, and only otherwise is the transaction committed; without a transaction nothing
        /// happens.
        /// </summary>
        private void CommitTransaction()
        {
            if (Context.IsTransactionInitialized() == false)
            {
                return;
            }

            if (RollbackOnException())
            {
                return;
            }

            if (_commitOnDispose == false)
            {
                Context.Transaction.Rollback();
                return;
            }

            Context.Transaction.Commit();
        }

        /// <summary>
        /// Detects that Dispose is running while an exception unwinds, for example from a using
        /// block that threw. In that case the transaction is rolled back even if Commit was called.
        /// A failing rollback is logged and not rethrown, so the original exception is not
        /// replaced. Mono does not implement the exception-pointer query; there an exception is
        /// not detected and the Commit/no-Commit rule alone decides.
        /// </summary>
        private bool RollbackOnException()
        {
            if (!ExceptionInFlight())
            {
                return false;
            }

            try
            {
                Context.Transaction.Rollback();
            }
            catch (Exception e)
            {
                this._logger.Error("Rollback error", e);
            }

            return true;
        }

        private static bool ExceptionInFlight()
        {
            try
            {
                // A non-zero exception pointer or exception code means an exception is being
                // dispatched on this thread.
                return Marshal.GetExceptionPointers() != IntPtr.Zero || Marshal.GetExceptionCode() != 0;
            }
            catch (NotImplementedException)
            {
                return false;
            }
        }
    }
}
