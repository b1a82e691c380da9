/*
 * Builds TachoContext instances from the configured "ObvoRaConnectionString", and can point them
 * at another catalog through DatabaseName. Its constructor assigns the new instance to
 * MigrationContextFactory.ContextFactory, so the migration code can reach this factory.
 */
using System.Configuration;
using System.Data.SqlClient;
using ObvoRa.DataAccess.Implementation.Migrations;
using ObvoRa.DataAccess;

namespace ObvoRa.DataAccess.Implementation
{
    public class TachoContextFactory : IObvoRaContextFactory, ITachoDbContextFactory<TachoContext>
    {
        public TachoContextFactory()
        {
            MigrationContextFactory.ContextFactory = this;
        }

        public string DatabaseName { get; set; }

        public string ConnectionString
        {
                get
                {
                    var builder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["ObvoRaConnectionString"].ConnectionString);
                    
                    // An empty or null name keeps the catalog from the configured
                    // "ObvoRaConnectionString"; otherwise the database name replaces it.
                    if (!string.IsNullOrEmpty(DatabaseName))
                        builder.InitialCatalog = DatabaseName;

                    return builder.ConnectionString;
                }
        }
                                    
        public TachoContext CreateContext()
        {
            // The connection string is rebuilt from configuration on every call, so changing
            // DatabaseName affects only contexts created afterwards.
            return new TachoContext(ConnectionString, null);
        }
    }
}
