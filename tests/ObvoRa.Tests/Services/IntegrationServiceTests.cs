/*
 * Starts the integration REST API in process on a free port and walks a TMS client through it. The
 * client logs in, looks up companies, adds and updates a driver and a vehicle, and adds, updates,
 * lists and deletes delegations. The stored rows are then checked through the fixture's unit of
 * work. Requests go through ServiceDatabases.Send, whose answer holds the status code in Key and
 * the body in Value. Operation outcomes come back as an OperationResult: a positive Result is an
 * id, -1 is a refusal carrying Errors, and delete answers 1 or 0.
 */
using System;
using System.Linq;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.IntegrationDataModel.Model;
using ObvoRa.IntegrationService;
using Xunit;

namespace ObvoRa.Tests.Services
{
    /// <summary>ObvoRa.IntegrationService's REST API as its HostingConfiguration starts it: WebApp.Start&lt;Startup&gt;(url).</summary>
    [Collection("ObvoRaServices")]
    public class IntegrationServiceTests
    {
        private readonly ServiceDatabases _databases;

        public IntegrationServiceTests(ServiceDatabases databases)
        {
            _databases = databases;
        }

        /// <summary>
        /// Asks for an OAuth token with the password grant in a form-encoded body; only the
        /// password is escaped. A refused login gives a null token and puts the server's error code
        /// in error.
        /// </summary>
        private static string Token(string url, string login, string password, out string error)
        {
            var answer = JObject.Parse(ServiceDatabases.Send("POST", url + "login", $"grant_type=password&username={login}&password={Uri.EscapeDataString(password)}", contentType: "application/x-www-form-urlencoded").Value);
            error = (string)answer["error"];
            return (string)answer["access_token"];
        }

        /// <summary>
        /// Every call through here must answer HTTP 200, even when the operation is refused,
        /// because refusals travel inside the OperationResult.
        /// </summary>
        private static OperationResult Post(string url, string path, object body, string token)
        {
            var answer = ServiceDatabases.Send("POST", url + path, JsonConvert.SerializeObject(body), token);
            Assert.Equal(200, answer.Key);
            return JsonConvert.DeserializeObject<OperationResult>(answer.Value);
        }

        /// <summary>
        /// Builds a delegation with one border crossing into DE six hours after start and one 49
        /// EUR allowance at a rate of 4.3. tmsId serves both as DelegationIdFromTms and as part of
        /// the delegation number.
        /// </summary>
        private object Delegation(int tmsId, long driverId, long vehicleId, DateTime start, DateTime finish, string company = null) => new
        {
            CompanyUniqueIdentifier = company ?? _databases.CompanyName,
            DelegationIdFromTms = tmsId,
            DriverId = driverId,
            DelegationNumber = "D/" + tmsId,
            DestinationCountry = "DE",
            ExchangeRateDate = start.Date.AddDays(-1),
            SettlementDate = finish.Date,
            StartDate = start,
            FinishDate = finish,
            CountryChanges = new[] { new { Country = "DE", ChangeDate = start.AddHours(6), VehicleId = vehicleId, IsTransit = false } },
            Allowances = new[] { new { AllowanceCountry = "DE", ExchangeRate = 4.3m, AllowanceAmount = 49m, AllowanceRate = 49m, AllowanceCurrency = "EUR", AllowanceTime = TimeSpan.FromHours(20), AllowanceQuantityDenominatorPart = 1, AllowanceQuantityNumeratorPart = 1 } },
        };

        [Fact]
        public void TmsUserAddsDriverVehicleAndDelegation()
        {
            var url = $"http://localhost:{ServiceDatabases.FreePort()}/";
            using (WebApp.Start<Startup>(url))
            {
                // Without a token, the API answers 401 before any login has happened.
                Assert.Equal(401, ServiceDatabases.Send("GET", url + "companies").Key);
                Assert.Null(Token(url, ServiceDatabases.Login, "zle-haslo", out var refused));
                Assert.Equal("invalid_grant", refused);
                var token = Token(url, ServiceDatabases.Login, ServiceDatabases.Password, out _);
                Assert.NotNull(token);

                var companies = JArray.Parse(ServiceDatabases.Send("GET", url + "companies", token: token).Value);
                // The company list, read with the token, includes the fixture's company by name,
                // and validating that company answers 1.
                Assert.Contains(companies, x => (string)x["companyName"] == _databases.CompanyName);
                Assert.Equal(1, Post(url, "companies/validate", new { CompanyUniqueIdentifier = _databases.CompanyName }, token).Result);

                var driver = Post(url, "drivers/add", new
                {
                    CompanyUniqueIdentifier = _databases.CompanyName, Name = "Piotr", Surname = "Zawodowy", CustomId = "K-17",
                    DriverCards = new[] { new { CardNumber = "PL0000001234567", CardValidTo = new DateTime(2030, 1, 1) } },
                }, token);
                Assert.Empty(driver.Errors);
                Assert.True(driver.Result > 0);
                // A second driver with a card number that is already stored is refused with -1.
                var duplicate = Post(url, "drivers/add", new { CompanyUniqueIdentifier = _databases.CompanyName, Name = "Inny", Surname = "Kierowca", DriverCards = new[] { new { CardNumber = "PL0000001234567" } } }, token);
                Assert.Equal(-1, duplicate.Result);
                var drivers = JArray.Parse(ServiceDatabases.Send("POST", url + "drivers", JsonConvert.SerializeObject(new { CompanyUniqueIdentifier = _databases.CompanyName }), token).Value);
                Assert.Contains(drivers, x => (string)x["surname"] == "Zawodowy");
                // An update that brings a second card stores it with the driver.
                Assert.Equal(driver.Result, Post(url, "drivers/add", new { CompanyUniqueIdentifier = _databases.CompanyName, DriverId = driver.Result, Name = "Piotr", Surname = "Zawodowy", DriverCards = new[] { new { CardNumber = "PL0000001234567" }, new { CardNumber = "PL0000007654321" } } }, token).Result);

                var vehicle = Post(url, "vehicles/add", new
                {
                    CompanyUniqueIdentifier = _databases.CompanyName, Make = "DAF", Model = "XF", VinNumber = "XLRTE47MS0E000001",
                    VehicleIdentifications = new[] { new { RegistrationNumber = "WX 12345", RegistrationCountryCode = 40 } },
                }, token);
                Assert.Empty(vehicle.Errors);
                Assert.True(vehicle.Result > 0);
                var vehicles = JArray.Parse(ServiceDatabases.Send("POST", url + "vehicles", JsonConvert.SerializeObject(new { CompanyUniqueIdentifier = _databases.CompanyName }), token).Value);
                Assert.Contains(vehicles, x => (string)x["vinNumber"] == "XLRTE47MS0E000001");
                // Sending VehicleId with the same VIN updates the vehicle: the id comes back
                // unchanged and a second registration is stored.
                var reregistered = new { CompanyUniqueIdentifier = _databases.CompanyName, VehicleId = vehicle.Result, Make = "DAF", Model = "XF", VinNumber = "XLRTE47MS0E000001", VehicleIdentifications = new[] { new { RegistrationNumber = "WX 12345", RegistrationCountryCode = 40 }, new { RegistrationNumber = "WX 54321", RegistrationCountryCode = 40 } } };
                Assert.Equal(vehicle.Result, Post(url, "vehicles/add", reregistered, token).Result);
                var payments = ServiceDatabases.Send("POST", url + "foreignCountryMinimalPayment", JsonConvert.SerializeObject(new { CompanyUniqueIdentifier = _databases.CompanyName, DriverId = driver.Result, PeriodBeginDate = new DateTime(2026, 3, 1), PeriodEndDate = new DateTime(2026, 3, 31) }), token);
                // A driver with no minimal payments in the period gets an empty JSON array.
                Assert.Equal("[]", payments.Value);

                var start = new DateTime(2026, 3, 2, 6, 0, 0);
                // A delegation that finishes when it starts is refused with an error on
                // FinishDate. Nothing is stored under TMS id 901, so the next add with that id
                // succeeds.
                var refusedDelegation = Post(url, "delegations/add", Delegation(901, driver.Result, vehicle.Result, start, start), token);
                Assert.Equal(-1, refusedDelegation.Result);
                Assert.Contains(refusedDelegation.Errors, x => x.Field == "FinishDate");

                var added = Post(url, "delegations/add", Delegation(901, driver.Result, vehicle.Result, start, start.AddDays(3)), token);
                Assert.Empty(added.Errors);
                Assert.True(added.Result > 0);
                // Update finds the delegation by its TMS id 901 and returns the same trip id.
                var updated = Post(url, "delegations/update", Delegation(901, driver.Result, vehicle.Result, start, start.AddDays(4)), token);
                Assert.Equal(added.Result, updated.Result);
                using (var unitOfWork = _databases.Open())
                {
                    // The API marks the drivers it adds as the product's own and the vehicles as external.
                    Assert.Equal(EntitySource.Tacho, unitOfWork.Drivers.GetByExpression(x => x.DriverEntityId == driver.Result).Source);
                    Assert.Equal(EntitySource.External, unitOfWork.Vehicles.GetByExpression(x => x.VehicleEntityId == vehicle.Result).Source);
                    // The trip is looked up by the TMS id it was sent with.
                    var trip = unitOfWork.Trips.IncludeRelation(x => x.TripItems).IncludeRelation(x => x.TripParts).GetAll().Single(x => x.TmsTripId == 901);
                    Assert.Equal(3, trip.TripItems.Count);
                    Assert.Equal(ObvoRa.DataAccess.Entities.EntitySource.TravelManagementSystem, trip.Source);
                    // 210.70 is the single 49 EUR allowance at the 4.3 rate.
                    Assert.Equal(210.70m, trip.AmountAllowance);
                    Assert.Equal(_databases.Germany.CountryDictionaryEntityId, trip.DestinationCountryEntityId);
                    // Both cards and both registrations sent in the updates are stored.
                    Assert.Equal(2, unitOfWork.DriverCards.GetAll().Count(x => x.DriverEntityId == driver.Result));
                    Assert.Equal(2, unitOfWork.VehicleIdentifications.GetAll().Count(x => x.VehicleEntityId == vehicle.Result));
                }

                var delegations = JArray.Parse(ServiceDatabases.Send("POST", url + "delegations", JsonConvert.SerializeObject(new { CompanyUniqueIdentifier = _databases.CompanyName }), token).Value);
                var listed = delegations.Single(x => (long)x["delegationId"] == added.Result);
                // The listing gives back the updated finish, four days after start, as the same
                // wall-clock time that was sent, with seconds added.
                Assert.Equal(start.AddDays(4).ToString("yyyy-MM-dd HH:mm:ss"), (string)listed["finishDate"]);
                // Deleting by TMS id answers 1 for the trip removed, and 0 when nothing is left to
                // delete.
                Assert.Equal(1, Post(url, "delegations/delete", new { CompanyUniqueIdentifier = _databases.CompanyName, IdToDelete = 901 }, token).Result);
                Assert.Equal(0, Post(url, "delegations/delete", new { CompanyUniqueIdentifier = _databases.CompanyName, IdToDelete = 901 }, token).Result);
                // A delegation the TMS sent with no id of its own is stored with TmsTripId 0; deleting id 0 leaves it.
                var withoutTmsId = Post(url, "delegations/add", Delegation(0, driver.Result, vehicle.Result, start, start.AddDays(3)), token);
                Assert.Equal(0, Post(url, "delegations/delete", new { CompanyUniqueIdentifier = _databases.CompanyName, IdToDelete = 0 }, token).Result);
                using (var unitOfWork = _databases.Open())
                {
                    Assert.False(unitOfWork.Trips.GetAll().Any(x => x.TmsTripId == 901));
                    Assert.True(unitOfWork.Trips.GetAll().Any(x => x.TripEntityId == withoutTmsId.Result));
                }

                // A company identifier with no configured company is refused with -1 and a single
                // error that names it.
                var unknown = Post(url, "delegations/add", Delegation(902, driver.Result, vehicle.Result, start, start.AddDays(1), "Nieznana firma"), token);
                Assert.Equal(-1, unknown.Result);
                Assert.Contains("Brak firmy o nazwie Nieznana firma", unknown.Errors.Single().Message);
            }
        }
    }
}
