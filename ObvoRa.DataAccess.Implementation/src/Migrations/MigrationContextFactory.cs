/*
 * Gives Entity Framework's design-time tooling a TachoContext, building one through a shared
 * static factory that is created lazily with the default database name unless one was assigned
 * beforehand.
 */
using System.Data.Entity.Infrastructure;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public class MigrationContextFactory : IDbContextFactory<TachoContext>
    {
        public const string DefaultMigrationDatabase = "ObvoRa";
        public static IObvoRaContextFactory ContextFactory { get; set; }

        public TachoContext Create()
        {
            // A factory assigned to the static property beforehand takes precedence; otherwise the
            // default one is stored here and reused on later calls.
            if (ContextFactory == null)
            {
                ContextFactory = new TachoContextFactory
                {
                    DatabaseName = DefaultMigrationDatabase
                };
            }
            return ContextFactory.CreateContext();
        }
    }
}
