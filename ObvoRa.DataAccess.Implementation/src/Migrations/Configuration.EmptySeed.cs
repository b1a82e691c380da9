/*
 * Sets the migration rules for ObvoRaContext: only the explicit migration classes change the
 * schema, and seeding adds no rows.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    public sealed class Configuration : DbMigrationsConfiguration<ObvoRa.DataAccess.Implementation.ObvoRaContext>
    {
        public Configuration()
        {
            // False makes a model change that has no migration class stop the database update
            // rather than being applied silently.
            AutomaticMigrationsEnabled = false;
        }

        /// <summary>
        /// Seed runs after the database is updated; left empty, it writes nothing.
        /// </summary>
        protected override void Seed(ObvoRa.DataAccess.Implementation.ObvoRaContext context)
        {
        }
    }
}
