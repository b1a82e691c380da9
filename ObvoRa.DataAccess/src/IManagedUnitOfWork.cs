using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess
{
    /// <summary>
    /// Lifecycle shared by all units of work: usage counting, commit with deferred actions,
    /// tracking scope and raw SQL access.
    /// </summary>
    public interface IManagedUnitOfWork
    {
        /// <summary>
        /// Indicates whether is disposed
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Checks whether the database structure is compatible with the data model.
        /// </summary>
        /// <returns>True if database supports the current model of database (database is at least in the latest version).</returns>
        bool IsCompatibleWithModel();

        /// <summary>
        /// Checks whether database structure is already created in current connection.
        /// </summary>
        /// <returns>True if database structure is already created in current connection.</returns>
        bool DatabaseExists();

        /// <summary>
        /// Adds usage to the Unit Of Work.
        /// </summary>
        void AddNewUsage();


        /// <summary>
        /// Adds action to the Unit Of Work.
        /// </summary>
        /// <param name="afterCommitAction">Action to be performed after Commit.</param>
        void AddAfterCommitAction(Action afterCommitAction);

        /// <summary>
        /// Commits the changes in the current Unit Of Work.
        /// </summary>
        void Commit();

        /// <summary>
        /// Saves changes in transaction
        /// </summary>
        void StoreInMemoryChanges();

        /// <summary>
        /// Saves changes to the database
        /// </summary>
        void SaveChanges();

        /// <summary>
        /// Creates database backup using the default backup settings
        /// </summary>
        /// <param name="path">The path to store the backup</param>
        string CreateDatabaseBackup(string path);

        /// <summary>
        /// Sets no tracking scope.
        /// </summary>
        /// <returns>An instance of the scope marker.</returns>
        INoTrackingScopeMarker SetNoTracking();

        /// <summary>
        /// Gets the database time.
        /// </summary>
        /// <returns>The database time.</returns>
        DateTime GetDatabaseTime();

        /// <summary>
        /// Executes the command in the SQL context.
        /// </summary>
        /// <param name="sql">The SQL.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="timeout">Command timeout in seconds</param>
        void ExecuteCommand(string sql, Dictionary<string, object> parameters, int? timeout = null);

        /// <summary>
        /// Executes SQL command and return a list of single values obtained.
        /// </summary>
        /// <typeparam name="T">Type of list of values</typeparam>        
        List<T> ExecuteSql<T>(string sql, Dictionary<string, object> parameters);
    }
}
