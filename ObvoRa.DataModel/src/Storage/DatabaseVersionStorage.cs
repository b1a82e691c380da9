/*
 * Reads and writes database version records. GetDatabaseVersion bypasses the unit of work and
 * queries the DatabaseVersionEntities table directly over ADO.NET, using the context factory's
 * connection string, and returns the highest version found. LoadAllVersions and AddDatabaseVersion
 * go through the unit of work's DatabaseVersion repository. No method in this class commits
 * anything.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Implementation;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Storage for database version.
    /// </summary>
    public class DatabaseVersionStorage
    {
        private readonly IObvoRaContextFactory _contextFactory;
        private readonly IUnitOfWork _unitOfWork;

        public DatabaseVersionStorage(IUnitOfWork unitOfWork, IObvoRaContextFactory contextFactory)
        {
            _contextFactory = contextFactory;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Gets the database version.
        /// </summary>
        /// <returns>Current database version.</returns>
        public Version GetDatabaseVersion()
        {
            using (var conn = new SqlConnection(_contextFactory.ConnectionString))
            {
                conn.Open();
                using (var command = new SqlCommand("SELECT Version FROM DatabaseVersionEntities", conn))
                {
                    var versionStrings = new List<string>();

                    // Each row's Version column is read as a string, and GetString throws if that
                    // value is NULL. The reader is not in a using block, so it is closed by hand
                    // before the result is built.
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            versionStrings.Add(reader.GetString(0));
                        }
                    }

                    reader.Close();

                    if (versionStrings.Any())
                    {
                        // Parsing to Version makes the ordering numeric. For example, "1.10.0"
                        // ranks above "1.9.0", which plain string order would reverse. A malformed
                        // string makes the Version constructor throw.
                        return versionStrings.Select(x => new Version(x)).OrderByDescending(x => x).First();
                    }

                    // An empty table yields Version 0.0 rather than null.
                    return new Version();
                }
            }
        }

        /// <summary>
        /// Loads all DB versions
        /// </summary>
        /// <returns>List of verisons.</returns>
        public List<Version> LoadAllVersions()
        {
            // The rows are materialized first, so the Version parsing runs in memory over the
            // loaded entities. The result is sorted ascending, oldest version first.
            return _unitOfWork.DatabaseVersion.GetAll().ToList()
                              .Select(x => new Version(x.Version))
                              .OrderBy(x => x)
                              .ToList();
        }

        /// <summary>
        /// Adds the database version.
        /// </summary>
        /// <param name="version">The version.</param>
        public void AddDatabaseVersion(string version)
        {
            _unitOfWork.DatabaseVersion.Add(new DataAccess.Entities.DatabaseVersionEntity { Version = version });
        }
    }
}
