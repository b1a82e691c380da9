/*
 * Registers SQL Server provider services under the "System.Data.SqlClient" invariant name for
 * Entity Framework.
 */
using System.Data.Entity;
using System.Data.Entity.SqlServer;

namespace ObvoRa.DataAccess.Implementation
{
    public class DbContextConfiguration : DbConfiguration
    {
        public DbContextConfiguration()
        {
            SetProviderServices("System.Data.SqlClient", SqlProviderServices.Instance);
        }
    }
}
