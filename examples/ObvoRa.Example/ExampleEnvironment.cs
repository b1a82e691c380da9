using System;
using System.Configuration;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Containers.Administration;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.Example
{
    /// <summary>
    /// What the example runs in: the company database from App.config (contexts as ObvoRa.DataAccess.Implementation's TachoContextFactory
    /// makes them, but with a logged user, which the bulk inserts stamp into CreatedBy), no user logged in
    /// as in the services, and trips that use the exchange rates stored in the database (no download).
    /// </summary>
    internal class ExampleEnvironment : IObvoRaContextFactory, ILoggedUserContext, ILoggedUserService, ITripExchangeRateDownloader
    {
        public string ConnectionString { get; } = ConfigurationManager.ConnectionStrings["ObvoRaConnectionString"].ConnectionString;
        public string DatabaseName { get; set; }
        public TachoContext CreateContext() => new TachoContext(ConnectionString, this);
        public string GetLoggedUserLogin() => "example";

        public void LogUser(User loggedUser, CompanyConfiguration company) { }
        public void LogUser(User loggedUser, CompanyConfiguration company, int? forcedLicense) { }
        public User GetLoggedUser() => null;
        public CompanyConfiguration GetCompany() => new CompanyConfiguration { UniqueIdentifier = "system", CompanyName = "system" };
        public void RefreshCompany(CompanyConfiguration company) { }
        public int? GetForcedLicense() => null;
        public bool IsUserAdmin() => false;

        public string FetchExchangeRates(Trip trip) => string.Empty;
        public DateTime? ForcedExchangeRateDate => null;
    }
}
