/*
 * Supplies AdministrationTachoContext instances through IDbContextFactory by delegating to a
 * static, replaceable factory that falls back to AdministrationDbContextFactory.
 */
using System.Data.Entity.Infrastructure;
using ObvoRa.DataAccess.Administration.Migrations;

namespace ObvoRa.DataAccess.Administration.Migrations
{
    public class AdministrationMigrationContextFactory:IDbContextFactory<AdministrationTachoContext>
    {
        public static IAdministrationTachoContextFactory ContextFactory { get; set; }

        public AdministrationTachoContext Create()
        {
            // The fallback is stored, so every later Create reuses it; assigning ContextFactory
            // beforehand substitutes another factory.
            if (ContextFactory == null)
            {
                ContextFactory = new AdministrationDbContextFactory();
            }

            return ContextFactory.CreateContext();
        }
    }
}
