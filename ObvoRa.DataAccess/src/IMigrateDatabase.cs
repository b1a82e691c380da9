/*
 * Two Run overloads, one taking a connection string, plus version and database-info queries.
 */
namespace ObvoRa.DataAccess
{
    public interface IMigrateDatabase
    {
        void Run();
        void Run(string connectionString);
        DatabaseInfo GetDatabaseInfo(string connectionString);
        string GetMostRecentVersion();
    }
}
