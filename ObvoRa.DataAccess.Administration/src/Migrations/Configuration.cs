/*
 * Configures Entity Framework migrations for the administration context and seeds the database
 * after they run. Seed runs four steps in a fixed order on one shared context: it rebuilds
 * triggers for default-field entities, adds two indexes on the active drivers log table, then
 * inserts an administrator user and a default company when their tables are empty. Each step can
 * be repeated: rows go only into empty tables, indexes are created only when their names are
 * missing, and the OnCreated trigger is dropped before it is recreated.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Entities;
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using Entities.Administration;
    using Implementation.Infrastructure;

    internal sealed class Configuration : DbMigrationsConfiguration<AdministrationTachoContext>
    {
        public Configuration()
        {
            // Schema changes therefore come only from explicit migration classes, never from model
            // differences detected at update time.
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(AdministrationTachoContext context)
        {
            // The triggers are built first, and the timeout that CreateSpecialIndexes raises stays
            // set on the context for the two inserts that follow.
            CreateTriggersForDefaultFields(context);
            CreateSpecialIndexes(context);
            AddAdministratorUser(context);
            AddDefaultCompany(context);
        }

        private void AddAdministratorUser(AdministrationTachoContext context)
        {
            // This checks for any row at all, not for this login, so an existing user of any name
            // stops the insert.
            if (!context.Set<UserEntity>().Any())
            {
                context.Set<UserEntity>().Add(new UserEntity()
                {
                    Login = "Administrator",
                    Name = "Administrator",
                    Role = UserRole.Administrator
                });
                context.SaveChanges();
            }
        }

        private void AddDefaultCompany(AdministrationTachoContext context)
        {
            if (!context.Set<CompanyConfigurationEntity>().Any())
            {
                context.Set<CompanyConfigurationEntity>().Add(new CompanyConfigurationEntity()
                {
                    CompanyName = "Domyślna firma",
                    UniqueIdentifier = "ObvoRa",
                    Description = "Firma stworzona podczas pierwszego uruchomienia aplikacji"
                });
                context.SaveChanges();
            }
        }

        private void CreateTriggersForDefaultFields(AdministrationTachoContext context)
        {
            // Only direct, concrete subclasses qualify; a class that derives from such a subclass
            // has a different BaseType and gets no triggers.
            IEnumerable<Type> types = typeof(AdministrationEntityDefaultFields).Assembly.GetTypes().Where(t => t.BaseType == typeof(AdministrationEntityDefaultFields) && !t.IsAbstract);

            EntityFrameworkDatabaseBuilder builder = new EntityFrameworkDatabaseBuilder(context);
            foreach (Type type in types)
            {
                //always delete and create OnCreated trigger
                string sqlOnCreatedDelete = builder.DeleteOnCreatedTrigger(type);
                context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sqlOnCreatedDelete);

                string sqlOnCreatedCreate = builder.CreateOnCreatedTrigger(type);
                context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sqlOnCreatedCreate);

                //create OnModified trigger if doesn't exist
                string sqlOnModifiedExists = builder.OnModifiedTriggerExists(type);
                // When the builder returns an empty string, no existence check is run and the
                // OnModified trigger is left untouched.
                if (sqlOnModifiedExists != string.Empty)
                {
                    // FirstOrDefault returns 0 when the query yields no row, so a missing row and
                    // a zero result both lead to creating the trigger.
                    int? queryResult = context.Database.SqlQuery<int>(sqlOnModifiedExists).FirstOrDefault();

                    string sqlOnModified = builder.CreateOnModifiedTrigger(type);
                    if (queryResult == 0 && sqlOnModified != string.Empty)
                    {
                        context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sqlOnModified);
                    }
                }
            }
            context.SaveChanges();
        }

        private void CreateSpecialIndexes(AdministrationTachoContext context)
        {
            // The value is in seconds, so 1200 gives each following command up to twenty minutes,
            // which covers the index builds.
            context.Database.CommandTimeout = 1200;

            var sqlAddIndex = @"IF NOT EXISTS (SELECT name FROM sysindexes WHERE name = 'IX_ActiveDriversLogs_PAEP')
                CREATE NONCLUSTERED INDEX [IX_ActiveDriversLogs_PAEP]
                ON [dbo].[ActiveDriversLogs] ([Period],[IsActive],[Event],[IsPro])
                INCLUDE ([DriverId],[Company_CompanyConfigurationEntityId])";
            context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sqlAddIndex);

            var sqlAddIndex2 = @"IF NOT EXISTS (SELECT name FROM sysindexes WHERE name = 'IX_ActiveDriversLogs_PEPC')
                CREATE NONCLUSTERED INDEX [IX_ActiveDriversLogs_PEPC]
                ON [dbo].[ActiveDriversLogs] ([Period],[Event],[IsPro],[Company_CompanyConfigurationEntityId])";
            context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, sqlAddIndex2);

            context.SaveChanges();
        }


    }
}
