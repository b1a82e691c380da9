/*
 * Runs TmsExportService against a local TmsServer and follows one trip, one refused trip and one
 * minimal payment through the export table as they are added, retried, updated and deleted. The
 * test seeds the company database through the shared ServiceDatabases fixture and starts the
 * service's background loop with a one-second interval. It polls ExportRecords with WaitFor until
 * each stage shows, and reads the TMS side back through Kept. The try/finally sits inside the
 * server's using block, so the service is stopped before the server is disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.ExportService.Configuration;
using ObvoRa.ExportService.Services;
using ObvoRa.Stubs.TmsService;
using Xunit;

namespace ObvoRa.Tests.Services
{
    /// <summary>ObvoRa.ExportService's TmsExportService, built as its HostingConfiguration builds it, run against the TMS stand-in.</summary>
    [Collection("ObvoRaServices")]
    public class ExportServiceTests
    {
        private readonly ServiceDatabases _databases;

        public ExportServiceTests(ServiceDatabases databases)
        {
            _databases = databases;
        }

        /// <summary>
        /// A one-second ExportInterval makes each stage appear within seconds, which the
        /// three-second sleep and the three-minute timeouts below rely on.
        /// </summary>
        private class Settings : IConfigurationReader
        {
            public string TmsServiceUrl { get; set; }

            public TimeSpan ExportInterval => TimeSpan.FromSeconds(1);
        }

        /// <summary>
        /// Opens a fresh unit of work on each call, so every poll reads what the service has
        /// committed since the last one.
        /// </summary>
        private List<ExportRecordEntity> Records(EntityType type, long id)
        {
            using (var unitOfWork = _databases.Open())
                return unitOfWork.ExportRecords.GetAll().Where(x => x.EntityToExportType == type && x.EntityToExportId == id).ToList();
        }

        /// <summary>
        /// Checks the condition every half second and fails the test with the given description
        /// once three minutes have passed.
        /// </summary>
        private static void WaitFor(Func<bool> condition, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromMinutes(3), "Timed out waiting for " + what);
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Sends a GET for the server's list of one kind, such as delegations or minimalpayments,
        /// and parses the body (the Value of Send's answer) as a JSON array.
        /// </summary>
        private static JArray Kept(string url, string kind) => JArray.Parse(ServiceDatabases.Send("GET", url + kind).Value);

        [Fact]
        public void ExportsTripAndMinimalPaymentTheirUpdateAndDeletionAndRetriesRefusedTrip()
        {
            // start is UTC, so PolishTime can convert the finish date derived from it when the TMS
            // copy is compared.
            var version = new DateTime(2026, 3, 10, 12, 0, 0);
            var start = new DateTime(2026, 3, 2, 5, 0, 0, DateTimeKind.Utc);
            TripEntity trip, refused;
            TimesheetForeignCountryAmountsEntity payment;
            using (var unitOfWork = _databases.Open())
            {
                trip = new TripEntity { Number = "1/03/2026", DriverEntityId = _databases.Driver.DriverEntityId, StartDate = start, FinishDate = start.AddDays(3), ExchangeRateDate = start.Date.AddDays(-1), CalculationDate = start.Date.AddDays(4), SettlementMonth = start.Date.AddDays(-1), DestinationCountryEntityId = _databases.Germany.CountryDictionaryEntityId, AmountAllowance = 210.70m };
                // This trip finishes at the moment it starts, which the TMS refuses with an error
                // on the finish date.
                refused = new TripEntity { Number = "2/03/2026", DriverEntityId = _databases.Driver.DriverEntityId, StartDate = start, FinishDate = start, ExchangeRateDate = start.Date, CalculationDate = start.Date, SettlementMonth = start.Date };
                // The TMS receives AmountToPayInHomelandCurrency as amountToPay: 100 at a rate of
                // 4.3 gives the 430 asserted below.
                payment = new TimesheetForeignCountryAmountsEntity { PeriodStartDate = start.Date, PeriodEndDate = start.Date.AddDays(3), CountryDictionaryEntityId = _databases.Germany.CountryDictionaryEntityId, HomelandCountryEntityId = _databases.Poland.CountryDictionaryEntityId, CountryCurrencyExchangeRate = 4.3m, AmountToPay = 100m, AmountToPayInHomelandCurrency = 430m };
                unitOfWork.Trips.Add(trip);
                unitOfWork.Trips.Add(refused);
                unitOfWork.TimesheetRepository.Add(new TimesheetEntity
                {
                    DriverEntityId = _databases.Driver.DriverEntityId,
                    TimesheetParts = new List<TimesheetPartEntity> { new TimesheetPartEntity { MonthFirstDay = new DateTime(2026, 3, 1), CalculationDate = version, ApplicationVersion = "1.0", PartForeignAmounts = new List<TimesheetForeignCountryAmountsEntity> { payment } } },
                });
                unitOfWork.Commit();
            }

            // A company whose database doesn't exist is skipped; the others are still exported.
            using (var unitOfWork = new AdministrationUnitOfWorkFactory(new AdministrationDbContextFactory()).CreateNewConnection())
            {
                // The ticks suffix gives the company a new identifier on every run.
                unitOfWork.Companies.Add(new CompanyConfigurationEntity { CompanyName = "Bez bazy", UniqueIdentifier = "SvcMissing" + DateTime.UtcNow.Ticks });
                unitOfWork.Commit();
            }

            // FreePort supplies an unused local port. The service's setting gets this address
            // without its trailing slash, while Kept appends each kind to the slashed form.
            var url = $"http://127.0.0.1:{ServiceDatabases.FreePort()}/";
            var folder = Path.Combine(Path.GetTempPath(), "tms-" + Guid.NewGuid().ToString("N"));
            using (new TmsServer(url, folder))
            {
                var contexts = new TachoContextFactory();
                var service = new TmsExportService(contexts, new UnitOfWorkFactory(contexts), new AdministrationUnitOfWorkFactory(new AdministrationDbContextFactory()), new Settings { TmsServiceUrl = url.TrimEnd('/') });
                service.Run();
                try
                {
                    // New records: added on the first run; the refused trip is retried until its fourth try.
                    WaitFor(() => Records(EntityType.Trip, refused.TripEntityId).FirstOrDefault()?.Tries == 4, "the refused trip's fourth try");
                    var exportedTrip = Records(EntityType.Trip, trip.TripEntityId).Single();
                    Assert.True(exportedTrip.IsExported);
                    // Sent once while the refused trip was retried: sending it again would save its export record again,
                    // and the database would move that record's Modified on from its Created.
                    Assert.Equal(exportedTrip.Created, exportedTrip.Modified);
                    // The version is the Modified stamp the database gave the trip, read back when it was added.
                    Assert.Equal(trip.Modified, exportedTrip.ExportedVersion);
                    Assert.True(Records(EntityType.MinimalPayment, payment.TimesheetForeignCountryAmountsEntityId).Single().IsExported);
                    var refusedRecord = Records(EntityType.Trip, refused.TripEntityId).Single();
                    Assert.False(refusedRecord.IsExported);
                    Assert.Contains("Data końca delegacji", refusedRecord.LastError);
                    // Three more export intervals pass. The count staying at 4 shows that retries
                    // stop at the fourth try, not merely that the earlier wait ended in time.
                    Thread.Sleep(3000);
                    Assert.Equal(4, Records(EntityType.Trip, refused.TripEntityId).Single().Tries);
                    // Only the accepted trip reaches the TMS, identified by its own id and the
                    // fixture company's name.
                    var keptTrip = Kept(url, "delegations").Single();
                    Assert.Equal(trip.TripEntityId, (long)keptTrip["delegationId"]);
                    Assert.Equal(_databases.CompanyName, (string)keptTrip["companyUniqueIdentifier"]);
                    Assert.Equal(210.70m, (decimal)keptTrip["foreignDelegationAmount"]);
                    var keptPayment = Kept(url, "minimalpayments").Single();
                    Assert.Equal("DE", (string)keptPayment["foreignCountry"]);
                    Assert.Equal(430m, (decimal)keptPayment["amountToPay"]);

                    // Changed records: sent as updates once the database moves their Modified stamp on.
                    TripEntity storedTrip;
                    TimesheetForeignCountryAmountsEntity storedPayment;
                    using (var unitOfWork = _databases.Open())
                    {
                        storedTrip = unitOfWork.Trips.GetAll().Single(x => x.TripEntityId == trip.TripEntityId);
                        storedTrip.FinishDate = start.AddDays(4);
                        unitOfWork.Trips.Update(storedTrip);
                        storedPayment = unitOfWork.TimesheetForeignCountryAmountsRepository.GetAll().Single(x => x.TimesheetForeignCountryAmountsEntityId == payment.TimesheetForeignCountryAmountsEntityId);
                        storedPayment.AmountToPayInHomelandCurrency = 516m;
                        unitOfWork.TimesheetForeignCountryAmountsRepository.Update(storedPayment);
                        unitOfWork.Commit();
                    }
                    // The update must move Modified past the first export's version; otherwise the
                    // wait below could never see a new ExportedVersion.
                    Assert.True(storedTrip.Modified > trip.Modified);
                    WaitFor(() => Records(EntityType.Trip, trip.TripEntityId).Single().ExportedVersion == storedTrip.Modified && Records(EntityType.MinimalPayment, payment.TimesheetForeignCountryAmountsEntityId).Single().ExportedVersion == storedPayment.Modified, "the updates");
                    Assert.True(Records(EntityType.Trip, trip.TripEntityId).Single().IsExported);
                    Assert.Equal(516m, (decimal)Kept(url, "minimalpayments").Single()["amountToPay"]);
                    // The finish date moved one day later, and the TMS holds it as Polish
                    // wall-clock text, so only its "yyyy-MM-dd HH:mm" start is compared.
                    Assert.StartsWith(start.AddDays(4).ToLocalTimeInPoland(), (string)Kept(url, "delegations").Single()["finishDate"]);

                    // Deleted records: the TMS deletes them, the refused trip it never had, and the export records go.
                    using (var unitOfWork = _databases.Open())
                    {
                        unitOfWork.Trips.DeleteByExpression(x => x.TripEntityId == trip.TripEntityId || x.TripEntityId == refused.TripEntityId);
                        unitOfWork.TimesheetForeignCountryAmountsRepository.DeleteByExpression(x => x.TimesheetForeignCountryAmountsEntityId == payment.TimesheetForeignCountryAmountsEntityId);
                        unitOfWork.Commit();
                    }
                    WaitFor(() =>
                    {
                        // Any export record at all keeps this wait going, so it ends only when no
                        // export records are left in the database.
                        using (var unitOfWork = _databases.Open()) return !unitOfWork.ExportRecords.GetAll().Any();
                    }, "the deletions");
                    Assert.Empty(Kept(url, "delegations"));
                    Assert.Empty(Kept(url, "minimalpayments"));
                }
                finally
                {
                    service.Stop();
                }
            }
        }
    }

    /// <summary>
    /// Converts a UTC time to Warsaw time and formats it to the minute; for example, 05:00 UTC in
    /// winter, when Warsaw is one hour ahead, becomes 06:00.
    /// </summary>
    internal static class PolishTime
    {
        /// <summary>The TMS gets the trip's dates in Polish wall-clock time, as "yyyy-MM-dd HH:mm".</summary>
        public static string ToLocalTimeInPoland(this DateTime utc) => TimeZoneInfo.ConvertTimeFromUtc(utc, TimeZoneInfo.FindSystemTimeZoneById("Europe/Warsaw")).ToString("yyyy-MM-dd HH:mm");
    }
}
