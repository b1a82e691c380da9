/*
 * Reports the application version taken from the entry assembly and the database version read
 * through DatabaseVersionStorage, and records the application version in the database. An
 * application version of 0.0 marks a build with no usable version, and both database calls skip
 * the database in that case.
 */
using System;
using System.Reflection;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models
{
    public class DatabaseVersionModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IObvoRaContextFactory _contextFactory;

        public DatabaseVersionModel(IUnitOfWorkFactory unitOfWorkFactory, IObvoRaContextFactory contextFactory)
        {
            this._unitOfWorkFactory = unitOfWorkFactory;
            this._contextFactory = contextFactory;
        }

        public Version GetDatabaseVersion()
        {
            if (this.GetAppVersion().Major == 0)
            {
                return new Version();
            }

            try
            {
                using (var connection = this._unitOfWorkFactory.GetConnectionForCurrentThread(false))
                {
                    var databaseVersionStorage = new DatabaseVersionStorage(connection, this._contextFactory);

                    return databaseVersionStorage.GetDatabaseVersion();
                }
            }
            catch (Exception)
            {
                // Any failure while connecting or reading gives 0.0, the same value as the skipped
                // case, so callers cannot tell the two apart.
                return new Version();
            }
        }

        public Version GetAppVersion()
        {
            var result = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version();

            if (result.Major == 0 || result.Revision > 0)
            {
                return new Version();
            }

            return result;
        }

        public void UpdateDatabaseVersion()
        {
            if (this.GetAppVersion().Major == 0)
            {
                return;
            }

            using (var connection = this._unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new DatabaseVersionStorage(connection, this._contextFactory);

                storage.AddDatabaseVersion(this.GetAppVersion().ToString());

                connection.Commit();
            }
        }
    }
}
