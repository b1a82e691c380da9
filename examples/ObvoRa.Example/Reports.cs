/*
 * Prints one driver's trips and timesheet for a month, built by the program's own classes from the
 * stored data. Each method resolves the unit-of-work factory, the model creator and the loaders
 * from the Unity container, builds the other collaborators by hand, and reads their options from
 * configuration models made by the model creator. PrintTrips first generates trip items and then
 * turns them into trips. PrintTimesheet loads the timesheet, prepares it, and then sums its event
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Models.Versions;
using ObvoRa.DataModel.Timesheet;
using ObvoRa.DataModel.Timesheet.Payroll;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.DataModel.Trips.GroupTrips;
using ObvoRa.DataModel.Trips.TripParts;
using ObvoRa.DataModel.Violation;
using Unity;

namespace ObvoRa.Example
{
    /// <summary>The month's timesheet and trips of a saved driver, built as the program builds them.</summary>
    internal static class Reports
    {
        /// <summary>Trips of the month of the driver's last activity with their parts and allowances, as TripsFromItemsCreator makes them.</summary>
        public static void PrintTrips(IUnityContainer container, ExampleEnvironment environment, Driver driver, DateTime month)
        {
            var factory = container.Resolve<IUnitOfWorkFactory>();
            var models = container.Resolve<IModelCreator>();
            var activities = container.Resolve<IActivitiesLoader>();
            var places = container.Resolve<IDriverPlacesLoader>();
            // The generated items are printed first (event, date and destination country code) and
            // are then given unchanged to TripsFromItemsCreator.
            var items = new MobilityPackageTripGenerator(factory, models, activities, places).Run(month, driver, false);
            items.ForEach(i => Console.WriteLine($"  {i.TripEvent} {i.EventDate:yyyy-MM-dd HH:mm} {i.DestinationCountry?.Code}"));
            var dictionary = new DestinationCountriesDictionary(factory);
            var loader = new TripAllowanceLoader(factory);
            var cache = models.Create<CurrencyTableCache>();
            // Both date setters are built from the same kind of three settings (days type, days
            // count, month type). This one uses the currency-table group and the next one uses the
            // calculation-date group.
            var rateDate = new TripRateDateSetter(models.Create<TripCurrencyTableDaysTypeConfiguration, ConfigurationName>(), models.Create<TripCurrencyTableDaysCountConfiguration, ConfigurationName>(), models.Create<TripCurrencyTableMonthTypeConfiguration, ConfigurationName>().Value);
            var calculationDate = new TripRateDateSetter(models.Create<TripCalculationDateDaysTypeConfiguration, ConfigurationName>(), models.Create<TripCalculationDateDaysCountConfiguration, ConfigurationName>(), models.Create<TripCalculationDateMonthTypeConfiguration, ConfigurationName>().Value);
            // The allowance loader, the destination dictionary and the model creator are shared
            // with the creator below, so both work with the same instances.
            var parts = new TripPartGenerator(models, loader, dictionary, models.Create<TripPartTypeConfiguration, ConfigurationName>().Value, models.Create<TripPartForeignCountryModeConfiguration, ConfigurationName>().Value, models.Create<TripPartEuropeModeConfiguration, ConfigurationName>().Value);
            var algorithm = new TripAllowanceAlgorithm(dictionary, cache, models.Create<TripHomelandAllowanceDurationSourceConfiguration, ConfigurationName>().Value);
            var creator = new TripsFromItemsCreator(models, factory, container.Resolve<ILicenseVerifierService>(), rateDate, calculationDate, new TripNumberGenerator(factory), parts, environment, algorithm, loader, cache, activities, places);
            // month.AddMonths(1) keeps the day, so a month given as its first day passes the first
            // day of the following month.
            foreach (var trip in creator.Create(driver, items, month.AddMonths(1)))
            {
                // Only the homeland allowance is labelled PLN; the away allowance is printed
                // without a currency. The parts are listed as country code and part size.
                Console.WriteLine($"  podróż {trip.TripNumber}: dieta krajowa {trip.HomelandAllowanceAmount} PLN, zagraniczna {trip.AwayAllowanceAmount}; części: {string.Join(", ", trip.TripParts.Select(x => $"{x.Country.Code} {x.PartSize}"))}");
            }
        }

        /// <summary>The month's timesheet as TimesheetGenerator prepares it, and its totals.</summary>
        public static void PrintTimesheet(IUnityContainer container, Driver driver, DateTime month)
        {
            var factory = container.Resolve<IUnitOfWorkFactory>();
            var models = container.Resolve<IModelCreator>();
            // The settlement period comes from the stored timesheet settlement configuration, and
            // the loader receives it before Load is called.
            var timesheet = new TimesheetLoader(factory, models, driver, models.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration).Load(month);
            // The activity window runs from seven days before month to seven days after the same
            // day of the next month. For example, a month starting on the 1st covers from the
            // 7th-to-last day of the previous month to the 8th of the next month.
            var activities = container.Resolve<IActivitiesLoader>().LoadActivities(driver, month.AddDays(-7), month.AddMonths(1).AddDays(7));
            var generator = new TimesheetGenerator(factory, models, new ViolationRetriever(factory), container.Resolve<IActivitiesLoader>(), container.Resolve<IDriverPlacesLoader>(),
                new CountriesDictionary(factory), new DriverActivityForAllVehiclesValidator(), new QuarterExchangeRateModel(factory), container.Resolve<AvailableVersionsModel>(), new TripCountryChangesFinder(factory, models),
                new MonthPayrollModel(new List<Driver> { driver }, month, month.AddMonths(1).AddDays(-1), factory, models), container.Resolve<ILicenseVerifierService>(), new HashSet<int>(), false) { TimesheetDriver = driver };
            // The driver configuration is read from its model at the moment preparation runs.
            Program.Run("  przygotowanie", () => generator.PrepareTimesheetData(timesheet, activities, models.Create<TimesheetDriverConfigurationModel>().Configuration));
            // The active part is read only after PrepareTimesheetData has been given the
            // timesheet.
            var part = timesheet.ActiveTimesheetPart;
            // Sums every date's cell for event type T, and a missing cell value counts as zero.
            // For example, cells of 8:00, empty and 7:30 give 15:30.
            TimeSpan Total<T>() where T : TimesheetEventBase<TimeSpan> => part.GetEvent<T>().TimesheetDateToValue.Values.Aggregate(TimeSpan.Zero, (t, c) => t + (c.CellValue?.Value ?? TimeSpan.Zero));
            // Working days are the part's days flagged IsWorkingDay, whatever their totals are.
            Console.WriteLine($"  dni robocze: {part.TimesheetPartDays.Count(d => d.IsWorkingDay)}, plan: {Total<PlannedScheduledWorkTimeTimesheetEvent>()}, nocne: {Total<NightWorkTimeEvent>()}, odpoczynki: {Total<RestsTimesheetEvent>()}");
        }
    }
}
