/*
 * Carries a database status report (status text, current version, migration and
 * model-compatibility flags) alongside a constant application version string.
 */
namespace ObvoRa.DataAccess
{
    using System.Data.Entity;
    using System.Data.SqlClient;

    using ObvoRa.DataAccess.Entities;

    public class DatabaseInfo
    {
        public const string ApplicationVersion = "4.3.7.0";

        public string Status { get; set; }

        public string CurrentVersion { get; set; }

        public bool ShouldApplyMigrations { get; set; }

        public bool IsCompatibleWithModel { get; set; }
    }
}
