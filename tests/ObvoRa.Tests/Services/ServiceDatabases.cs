using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Implementation;
using Xunit;

namespace ObvoRa.Tests.Services
{
    /// <summary>
    /// An administration database (a TMS user and a company) and that company's database (countries, currencies, a
    /// driver), created from the EF models on the SQL Server stand-in (stubs/SqlServer) at OBVORA_SQLSERVER (default
    /// 127.0.0.1,14330). The services read the administration database from their ObvoRaConnectionString, which is set
    /// here as their config files set it.
    /// </summary>
    public class ServiceDatabases
    {
        public const string Login = "tms";
        public const string Password = "Tajne.Haslo1";

        public ServiceDatabases()
        {
            // The data-access tests register a DbConfiguration.Loaded handler, which EF takes only before its
            // configuration is first used: let them go first when they are in the same run.
            var dataAccessTests = Type.GetType("ObvoRa.Tests.DataAccess.TestDatabase");
            if (dataAccessTests != null) RuntimeHelpers.RunClassConstructor(dataAccessTests.TypeHandle);
            Database.SetInitializer<TachoContext>(null);
            Database.SetInitializer<AdministrationTachoContext>(null);

            var suffix = DateTime.UtcNow.Ticks.ToString();
            var server = Environment.GetEnvironmentVariable("OBVORA_SQLSERVER") ?? "127.0.0.1,14330";
            // EF reads the connection strings once, so the name is the one App.config gives too.
            AdministrationDatabase = "SvcAdmin";
            CompanyDatabase = "SvcCompany" + suffix;
            CompanyName = "Transport " + suffix;
            var settings = ConfigurationManager.ConnectionStrings;
            settings.Remove("ObvoRaConnectionString");
            settings.Add(new ConnectionStringSettings("ObvoRaConnectionString", $"Data Source={server};Initial Catalog={AdministrationDatabase};User ID=sa;Password=ObvoRa", "System.Data.SqlClient"));

            var administrationContexts = new AdministrationDbContextFactory();
            using (var context = administrationContexts.CreateContext())
            {
                if (!context.Database.Exists()) ((IObjectContextAdapter)context).ObjectContext.CreateDatabase();
                CreateTriggersForDefaultFields(context);
            }
            Contexts = new TachoContextFactory { DatabaseName = CompanyDatabase };
            using (var context = Contexts.CreateContext())
            {
                ((IObjectContextAdapter)context).ObjectContext.CreateDatabase();
                CreateTriggersForDefaultFields(context);
            }

            using (var unitOfWork = new AdministrationUnitOfWorkFactory(administrationContexts).CreateNewConnection())
            {
                // Only this fixture's user and company: the database outlives the earlier ones.
                unitOfWork.Users.DeleteByExpression(x => true);
                unitOfWork.Companies.DeleteByExpression(x => true);
                unitOfWork.Users.Add(new UserEntity { Login = Login, PasswordHash = BCrypt.Net.BCrypt.HashPassword(Password), Name = "Jan", Surname = "Nowak", Role = UserRole.Admin });
                unitOfWork.Companies.Add(new CompanyConfigurationEntity { CompanyName = CompanyName, UniqueIdentifier = CompanyDatabase, Description = "Firma testowa" });
                unitOfWork.Commit();
            }

            using (var unitOfWork = new UnitOfWorkFactory(Contexts).CreateNewConnection())
            {
                var pln = new CurrencyDictionaryEntity { CurrencyCode = "PLN", CurrencyName = "złoty" };
                var eur = new CurrencyDictionaryEntity { CurrencyCode = "EUR", CurrencyName = "euro", IsExchangeable = true };
                Poland = new CountryDictionaryEntity { CountryName = "Polska", CountryCode = "PL", NationId = 40, Homeland = true, Currency = pln };
                Germany = new CountryDictionaryEntity { CountryName = "Niemcy", CountryCode = "D", NationId = 13, Currency = eur };
                unitOfWork.CountriesEntries.Add(Poland);
                unitOfWork.CountriesEntries.Add(Germany);
                unitOfWork.Commit();
                Driver = new DriverEntity { IsActive = true, Name = "Adam", Surname = "Kierowca", BirthCountryId = Poland.CountryDictionaryEntityId, NationalityId = Poland.CountryDictionaryEntityId, CountryId = Poland.CountryDictionaryEntityId, DriverIdCardNumberIssuingCountryId = Poland.CountryDictionaryEntityId, A1CertificateIssuerId = Poland.CountryDictionaryEntityId };
                unitOfWork.Drivers.Add(Driver);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// The seed step of the context's Migrations.Configuration that has the database set Created and Modified
        /// (default constraints and triggers), as tools/PrepareDatabases runs it.
        /// </summary>
        private static void CreateTriggersForDefaultFields(DbContext context)
        {
            var configuration = context.GetType().Assembly.GetType(context.GetType().Namespace + ".Migrations.Configuration");
            configuration.GetMethod("CreateTriggersForDefaultFields", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Activator.CreateInstance(configuration), new object[] { context });
        }

        public string AdministrationDatabase { get; }

        public string CompanyDatabase { get; }

        public string CompanyName { get; }

        public TachoContextFactory Contexts { get; }

        public CountryDictionaryEntity Poland { get; private set; }

        public CountryDictionaryEntity Germany { get; private set; }

        public DriverEntity Driver { get; private set; }

        /// <summary>The company database's unit of work, as the services open it.</summary>
        public IUnitOfWork Open() => new UnitOfWorkFactory(new TachoContextFactory { DatabaseName = CompanyDatabase }).CreateNewConnection();

        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>One HTTP call: the status code and the body of the answer.</summary>
        public static KeyValuePair<int, string> Send(string method, string url, string body = null, string token = null, string contentType = "application/json")
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            if (token != null) request.Headers[HttpRequestHeader.Authorization] = "Bearer " + token;
            if (body != null)
            {
                request.ContentType = contentType;
                var bytes = Encoding.UTF8.GetBytes(body);
                using (var stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return new KeyValuePair<int, string>((int)response.StatusCode, reader.ReadToEnd());
        }
    }

    [CollectionDefinition("ObvoRaServices")]
    public class ObvoRaServicesCollection : ICollectionFixture<ServiceDatabases>
    {
    }
}
