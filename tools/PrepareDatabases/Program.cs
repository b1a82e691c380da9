using System;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Implementation;

/// <summary>
/// Creates the administration database (ObvoRaConnectionString) and a company database (argument, default ObvoRaFirma)
/// from the EF models (with __MigrationHistory, so the migrators find them compatible), runs the migrations' seeds, and
/// points a company row of the administration database at the company database. An existing database is left as it is.
/// </summary>
internal static class Program
{
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    private static int Main(string[] args)
    {
        var companyDatabase = args.Length > 0 ? args[0] : "ObvoRaFirma";
        var admin = ConfigurationManager.ConnectionStrings["ObvoRaConnectionString"].ConnectionString;
        var adminDatabase = new SqlConnectionStringBuilder(admin).InitialCatalog;
        Database.SetInitializer<AdministrationTachoContext>(null);
        Database.SetInitializer<TachoContext>(null);
        var factory = new TachoContextFactory { DatabaseName = companyDatabase };
        using (var context = new AdministrationTachoContext(admin, null))
            if (Create(context, adminDatabase))
                Seed(context, typeof(AdministrationTachoContext), null, "CreateTriggersForDefaultFields", "CreateSpecialIndexes", "AddAdministratorUser", "AddDefaultCompany");
        using (var context = factory.CreateContext())
            if (Create(context, companyDatabase))
                Seed(context, typeof(TachoContext), companyDatabase, "Seed");
        using (var context = new AdministrationTachoContext(admin, null))
        {
            // The seed's default company names the database "ObvoRa", the administration database's own name: it is
            // pointed at the company database.
            var companies = context.Set<CompanyConfigurationEntity>();
            var company = companies.FirstOrDefault(x => x.UniqueIdentifier == companyDatabase) ?? companies.FirstOrDefault(x => x.UniqueIdentifier == "ObvoRa") ?? companies.Add(new CompanyConfigurationEntity { CompanyName = companyDatabase });
            company.UniqueIdentifier = companyDatabase;
            context.SaveChanges();
            Console.WriteLine($"Company \"{company.CompanyName}\" -> database {companyDatabase}; users: {string.Join(", ", context.Set<UserEntity>().Select(x => x.Login))}");
        }
        Console.WriteLine($"{adminDatabase} compatible with the model: {new AdministrationDatabaseMigration().GetDatabaseInfo(admin).IsCompatibleWithModel}");
        Console.WriteLine($"{companyDatabase} compatible with the model: {new TachoDatabaseMigrator(companyDatabase, new UnitOfWorkFactory(factory)).IsDatabaseCompatibleWithModel()}");
        return 0;
    }

    private static bool Create(DbContext context, string name)
    {
        var missing = !context.Database.Exists();
        if (missing)
        {
            // Database.Create would run the migration chain (EF finds Migrations.Configuration), which can't build a
            // database: the tables come from the model, then EF writes __MigrationHistory as it does without migrations.
            ((IObjectContextAdapter)context).ObjectContext.CreateDatabase();
            var internalContext = typeof(DbContext).GetProperty("InternalContext", Any).GetValue(context);
            internalContext.GetType().GetMethod("SaveMetadataToDatabase", Any).Invoke(internalContext, null);
        }
        Console.WriteLine(missing ? $"{name}: created" : $"{name}: exists, left as it is");
        return missing;
    }

    /// <summary>Runs the steps of the assembly's internal sealed Migrations.Configuration, each on its own.</summary>
    private static void Seed(DbContext context, Type contextType, string companyName, params string[] steps)
    {
        var configuration = contextType.Assembly.GetType(contextType.Namespace + ".Migrations.Configuration");
        var instance = companyName == null ? Activator.CreateInstance(configuration) : Activator.CreateInstance(configuration, companyName);
        foreach (var step in steps)
        {
            try { configuration.GetMethod(step, Any).Invoke(instance, new object[] { context }); Console.WriteLine($"  seed {step}: done"); }
            catch (Exception e) { Console.WriteLine($"  seed {step} failed: {(e.InnerException ?? e).Message}"); }
        }
    }
}
