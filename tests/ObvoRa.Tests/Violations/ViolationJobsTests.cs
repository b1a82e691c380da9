/*
 * Runs the activity and violation services end to end against the company and administration
 * databases from the shared fixture, with the services wired in a Unity container. Each test
 * stores a driver with one card and its card activities, and may store user edits, vehicle
 * activities or places. It then either saves the merged timeline through SaveMerged or computes
 * and stores violations through Update, and reads the result back through loaders, retrievers and
 * models. Writes made through an explicit unit of work are committed before it is disposed, and a
 * later step opens a new one to read them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.DataModel.Models.OutOfScopes;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataModel.ViolationAlgorithm;
using ObvoRa.Tests.DataAccess;
using Unity;
using Unity.Lifetime;
using Xunit;
using ActivityTypes = ObvoRa.DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes;

namespace ObvoRa.Tests.Violations
{
    /// <summary>The violation jobs, joined as the services join them (ObvoRa.TransicsDataCollectorService's Bootstrapper), on the database stand-in.</summary>
    [Collection("DataAccess")]
    public class ViolationJobsTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// UTC midnight; activity hours in the helpers are offsets from it, and negative ones reach
        /// into earlier days.
        /// </summary>
        private static readonly DateTime Monday = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Static and bumped with Interlocked.Increment, so every stored card number differs even
        /// though all tests write to the same databases.
        /// </summary>
        private static int _cardSeed;
        /// <summary>
        /// A new container for each test instance. The constructor also puts it into the static
        /// UnityContainerHelper.Container, which holds whichever instance was constructed last.
        /// </summary>
        private readonly IUnityContainer _container = new UnityContainer();
        private readonly IUnitOfWorkFactory _factory;

        public ViolationJobsTests(DatabaseFixture databases)
        {
            // Assigned before any registration; the DataAccess collection keeps xUnit from running
            // these tests in parallel with others in that collection, which share this static.
            UnityContainerHelper.Container = _container;
            // The fixture's two context factories are registered as instances, so every resolved
            // service reaches the same company and administration databases.
            _container.RegisterInstance<IObvoRaContextFactory>(databases.Company);
            _container.RegisterInstance<IAdministrationTachoContextFactory>(databases.Administration);
            // ContainerControlledLifetimeManager makes each registration a singleton within this
            // container, so repeated Resolve calls in a test return the same object.
            _container.RegisterType<IAdministrationUnitOfWorkFactory, AdministrationUnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IModelCreator, ModelCreatorImpl>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IUnitOfWorkFactory, UnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ICountryHelper, CountryHelper>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IMergedActivitiesSaver, MergedActivitiesSaver>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IVehicleActivitiesLoader, VehicleActivitiesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IActivitiesLoader, ActivitiesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IDriverPlacesLoader, DriverPlacesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IViolationCalculator, ViolationCalculator>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IViolationUpdater, ViolationUpdater>(new ContainerControlledLifetimeManager());
            _factory = _container.Resolve<IUnitOfWorkFactory>();
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                // Seeds a homeland country and its currency only when none exists, because the
                // database is shared between tests and a later constructor run finds the row.
                // Nation 41 is the same code the cards and places below use.
                if (!unitOfWork.CountriesEntries.Find(x => x.Homeland).Any())
                {
                    unitOfWork.CountriesEntries.Add(new CountryDictionaryEntity { CountryDictionaryEntityId = 1, CountryName = "Polska", CountryCode = "PL", NationId = 41, Homeland = true,
                        Currency = new CurrencyDictionaryEntity { CurrencyDictionaryEntityId = 1, CurrencyCode = "PLN", CurrencyName = "złoty" } });
                    unitOfWork.Commit();
                }
            }
        }

        /// <summary>A driver with one card stored, and the card's activities (type, start hour, end hour from Monday 00:00).</summary>
        private Driver StoreDriver(params (ActivityTypes Type, double From, double To)[] activities)
        {
            // The card number is T plus a 15-digit counter, for example T000000000000001 for the
            // first card, with nation 41. The card is valid for three years after Monday, so it
            // covers every test time.
            var card = new DriverCardDetails { CardNumber = new DriverCardNumber("T" + Interlocked.Increment(ref _cardSeed).ToString("D15"), 41), CardValidTo = Monday.AddYears(3), CardHolderSurname = "Kowalski", CardHolderFirstNames = "Jan" };
            // DriverId starts at 0. The driver is stored and committed in its own unit of work
            // before the activities, so the second step links the activities to a card that has
            // already been saved.
            var driver = new Driver { DriverId = 0, Name = "Jan", Surname = "Kowalski", DriverCards = new ObservableCollection<DriverCardDetails> { card } };
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                new DriverStorage(unitOfWork).Add(driver);
                unitOfWork.Commit();
            }
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                var related = activities.Select(a =>
                {
                    // Each tuple becomes a driver-slot activity offset from Monday; for example,
                    // (Driving, 0, 4) runs from 00:00 to 04:00.
                    var activity = new RelatedDriverActivity { Type = a.Type, StartTime = Monday.AddHours(a.From), EndTime = Monday.AddHours(a.To), Slot = DriverActivity.TachoSlot.Driver };
                    // Links the activity to the stored card by its number and its card id.
                    activity.SetRelatedDriver(card.CardNumber, card.DriverCardId);
                    return activity;
                }).ToList();
                new DriverActivityStorage(unitOfWork).AddOrUpdate(driver, related);
                unitOfWork.Commit();
            }
            return driver;
        }

        /// <summary>
        /// Three 4-hour drives separated by one-hour rests give 12 hours of driving on Monday. A
        /// 48-hour rest comes before them and a rest up to hour 72 after, with a work hour at -49
        /// opening the record.
        /// </summary>
        private static readonly (ActivityTypes, double, double)[] TwelveHoursOfDriving =
        {
            (ActivityTypes.Work, -49, -48), (ActivityTypes.Rest, -48, 0), (ActivityTypes.Driving, 0, 4), (ActivityTypes.Rest, 4, 5),
            (ActivityTypes.Driving, 5, 9), (ActivityTypes.Rest, 9, 10), (ActivityTypes.Driving, 10, 14), (ActivityTypes.Rest, 14, 72)
        };

        /// <summary>
        /// Runs the violation updater in a fresh unit of work and commits. onActivitiesChanged is
        /// passed through as the second argument, and the third argument is always true.
        /// </summary>
        private void Update(Driver driver, bool onActivitiesChanged = false)
        {
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                _container.Resolve<IViolationUpdater>().Update(driver, onActivitiesChanged, true, unitOfWork);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Four hours of driving between day-long rests, used as the base for the edit, place and
        /// vehicle tests.
        /// </summary>
        private static readonly (ActivityTypes, double, double)[] FourHoursOfDriving = { (ActivityTypes.Rest, -24, 0), (ActivityTypes.Driving, 0, 4), (ActivityTypes.Rest, 4, 24) };

        /// <summary>
        /// A single unit of work is opened for all drivers; the saver is resolved for each driver,
        /// and one commit follows the whole loop.
        /// </summary>
        private void SaveMerged(params Driver[] drivers)
        {
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                drivers.ToList().ForEach(d => _container.Resolve<IMergedActivitiesSaver>().SaveMergedActivities(d));
                unitOfWork.Commit();
            }
        }

        /// <summary>Monday's merged activities up to the given hour, as "Type [out of scope] from-to".</summary>
        private string Timeline(Driver driver, double toHour, bool outOfScope = false) => string.Join("|", _container.Resolve<IActivitiesLoader>()
            .LoadActivities(driver, Monday, Monday.AddHours(toHour)).Where(a => a.StartTime >= Monday && a.EndTime <= Monday.AddHours(toHour) && a.Duration > TimeSpan.Zero)
            .Select(a => $"{a.Type}{(outOfScope ? " " + a.OutOfScopeDriving : "")} {(a.StartTime - Monday).TotalHours}-{(a.EndTime - Monday).TotalHours}"));

        /// <summary>
        /// Loads the stored violations over a window from a week before Monday to a week after.
        /// </summary>
        private List<DriverViolation> StoredViolations(Driver driver) =>
            new ViolationRetriever(_factory).LoadCalculation(new List<Driver> { driver }, Monday.AddDays(-7), Monday.AddDays(7)).Violations;

        [Fact]
        public void UpdateStoresChargedViolationsOfTooLongDailyDriving()
        {
            var driver = StoreDriver(TwelveHoursOfDriving);

            Update(driver);

            // Single: twelve hours of driving gives exactly one daily-driving violation, which
            // starts at the first drive at Monday 00:00.
            var violation = StoredViolations(driver).Single(v => v.Type == ViolationTypes.DailyDrivingTime);
            Assert.Equal(Monday, violation.StartTime);
            Assert.True(violation.DriverCharge > 0);
            // Only the tariff prefix of the symbol is checked, not the exact symbol.
            Assert.Contains("5.", violation.ChargeSymbol);
        }

        [Fact]
        public void SecondUpdateOnUnchangedActivitiesKeepsTheStoredViolationsAndEvents()
        {
            var driver = StoreDriver(TwelveHoursOfDriving);
            Update(driver);
            // Puts violation ids and negated event ids into one sorted list. Negating the event
            // ids keeps them apart from violation ids, so a change to either kind of id alters the
            // list.
            Func<List<int>> ids = () => StoredViolations(driver).Select(v => v.Id).Concat(new ViolationRetriever(_factory)
                .LoadEvents(new List<Driver> { driver }, Monday.AddDays(-7), Monday.AddDays(7)).Select(e => -e.Id)).OrderBy(x => x).ToList();
            var first = ids();

            // A second run over the same, unchanged activities.
            Update(driver);

            // Identical ids mean the second update neither deleted nor re-inserted the stored
            // violation and event rows.
            Assert.Equal(first, ids());
        }

        [Fact]
        public void SkippedDriverIsOnlyMarkedOutOfDateWhenActivitiesChange()
        {
            var driver = StoreDriver(TwelveHoursOfDriving);
            // The flag is set only on the in-memory driver passed to Update, after the driver was
            // stored.
            driver.SkipViolationCalculation = true;

            // With onActivitiesChanged true, the skipped driver gets no violations but is expected
            // to be flagged as out of date.
            Update(driver, onActivitiesChanged: true);

            Assert.Empty(StoredViolations(driver));
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                // A read-only check; this unit of work is never committed.
                Assert.True(new ViolationsOutOfDatesStorage(unitOfWork).IsViolationsOutOfDate(driver));
            }
        }

        [Fact]
        public void UserEditsAreMergedIntoTheTimeline()
        {
            var driver = StoreDriver(FourHoursOfDriving);
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                // A manual 4-6 work edit placed right after the card's driving.
                new DriverActivitiesWriter(driver, new UserModifiedDriverActivityStorage(unitOfWork, driver)).SaveActivitiesChanges(new List<DriverActivity>
                    { new DriverActivity { Type = ActivityTypes.Work, StartTime = Monday.AddHours(4), EndTime = Monday.AddHours(6), IsModifiedByUser = true, ManualEntry = true } });
                // A user-made out-of-scope span 0-2 that covers the first half of the driving.
                new OutOfScopesWriter(new UserModifiedOutOfScopeStorage(unitOfWork, driver), null, null).SaveOutOfScopeChanges(new List<OutOfScope>
                    { new OutOfScope { StartTime = Monday, EndTime = Monday.AddHours(2), IsModifiedByUser = true, DriverId = driver.DriverId } });
                unitOfWork.Commit();
            }
            // The merge combines card activities, user edits and out-of-scope spans into the
            // timeline that Timeline reads below.
            SaveMerged(driver);

            // The split at the out-of-scope border also leaves a zero-length rest between the two drivings.
            Assert.Equal("Driving True 0-2|Driving False 2-4|Work False 4-6|Rest False 6-24", Timeline(driver, 24, outOfScope: true));
        }

        [Fact]
        public void RevertingADayRestoresTheCardActivities()
        {
            var driver = StoreDriver(FourHoursOfDriving);
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                var writer = new DriverActivitiesWriter(driver, new UserModifiedDriverActivityStorage(unitOfWork, driver));
                // A work edit over hours 1-6, covering most of the card driving.
                writer.SaveActivitiesChanges(new List<DriverActivity> { new DriverActivity { Type = ActivityTypes.Work, StartTime = Monday.AddHours(1), EndTime = Monday.AddHours(6), IsModifiedByUser = true } });
                // The user changes for Monday are removed in the same unit of work before the
                // commit, so the merge is expected to see only card data.
                writer.RemoveUserChangesForDates(new List<DateTime> { Monday });
                unitOfWork.Commit();
            }
            SaveMerged(driver);

            // The card's driving 0-4 and the rest after it come back unchanged.
            Assert.Equal("Driving 0-4|Rest 4-24", Timeline(driver, 24));
        }

        [Fact]
        public void AUserEditMovedOntoAnotherEditReplacesIt()
        {
            // Work 1-2 and availability 3-4 are edited in; then the availability is changed to work 1-2, on top of the first edit.
            var driver = StoreDriver(FourHoursOfDriving);
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                new DriverActivitiesWriter(driver, new UserModifiedDriverActivityStorage(unitOfWork, driver)).SaveActivitiesChanges(new List<DriverActivity>
                    { new DriverActivity { Type = ActivityTypes.Work, StartTime = Monday.AddHours(1), EndTime = Monday.AddHours(2), IsModifiedByUser = true },
                      new DriverActivity { Type = ActivityTypes.Availability, StartTime = Monday.AddHours(3), EndTime = Monday.AddHours(4), IsModifiedByUser = true } });
                unitOfWork.Commit();
            }
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                var storage = new UserModifiedDriverActivityStorage(unitOfWork, driver);
                // Loads the stored availability edit back, so the change below is made to that
                // record rather than written as a new entry.
                var moved = storage.LoadUserModifiedEvents(new List<Driver> { driver }, Monday, Monday.AddHours(24)).Single(a => a.Type == ActivityTypes.Availability);
                moved.Type = ActivityTypes.Work;
                moved.StartTime = Monday.AddHours(1);
                moved.EndTime = Monday.AddHours(2);
                // The moved edit now covers 1-2 like the first work edit, and a plain driving
                // entry 2-4 fills the hours it left.
                new DriverActivitiesWriter(driver, storage).SaveActivitiesChanges(new List<DriverActivity>
                    { moved, new DriverActivity { Type = ActivityTypes.Driving, StartTime = Monday.AddHours(2), EndTime = Monday.AddHours(4) } });
                unitOfWork.Commit();
            }
            SaveMerged(driver);

            // Only one Work 1-2 remains and hours 2-4 show driving, so the availability no longer
            // appears.
            Assert.Equal("Driving 0-1|Work 1-2|Driving 2-4|Rest 4-24", Timeline(driver, 24));
        }

        [Fact]
        public void PlaceEnteredByTheUserIsLoadedWithTheDriversPlaces()
        {
            var driver = StoreDriver(FourHoursOfDriving);
            // A zero-length begin place at Monday with nation 41, tied to the stored card.
            var place = new DriverPlace { StartTime = Monday, EndTime = Monday, EntryType = DriverPlace.PlaceEntryType.Begin, NationCode = 41, DriverId = driver.DriverId };
            place.SetRelatedDriver(driver.DriverCards[0].CardNumber, driver.DriverCards[0].DriverCardId);
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                // Saved through the user-modified place storage, which is why the loaded place is
                // expected to be flagged as user-made.
                new DriverPlacesWriter(_factory, new UserModifiedDriverPlaceStorage(unitOfWork, driver), new DriverPlacesStorage(unitOfWork), null).SaveDriverPlaceChanges(new List<DriverPlace> { place });
                unitOfWork.Commit();
            }

            // Places are loaded against the driver's full list of activities.
            var places = _container.Resolve<IDriverPlacesLoader>().LoadAllDriverPlaces(driver, _container.Resolve<IActivitiesLoader>().LoadAllDriverActivities(driver));

            var loaded = Assert.Single(places);
            // The single loaded place keeps its start time and entry type and is flagged as
            // modified by the user.
            Assert.Equal((Monday, DriverPlace.PlaceEntryType.Begin, true), (loaded.StartTime, loaded.EntryType, loaded.IsModifiedByUser));
        }

        [Fact]
        public void DayDetailsAndDayAggregatesShowTheDrivingDay()
        {
            var driver = StoreDriver(TwelveHoursOfDriving);
            Update(driver);

            var details = new DriverDayDetailsRetriever(_factory, _container.Resolve<IModelCreator>(), _container.Resolve<IActivitiesLoader>())
                .GetDayDetails(Monday, Monday.AddDays(1).AddSeconds(-1), new List<Driver> { driver }).Single();
            // The work summary of 14 equals the span from hour 0 to hour 14: the 12 driving hours
            // plus the two one-hour rests between them.
            Assert.Equal((TimeSpan.FromHours(12), TimeSpan.FromHours(14)), (details.DrivingTimeSummary, details.WorkTimeSummary));

            var days = new DriverDayActivityAgregator(_container.Resolve<IActivitiesLoader>(), _container.Resolve<IVehicleActivitiesLoader>())
                .GetDayActivitiesBasedOnActivityModel(driver, Monday.AddDays(-3), Monday.AddDays(3));
            // Within the window of three days either side of Monday, only the days of the month
            // from 2 to 6 count as complete card days. The card records run from hour -49 to hour
            // 72.
            Assert.Equal("2 3 4 5 6", string.Join(" ", days.Where(d => d.CompleteDriverCardActivity).Select(d => d.ActivityDayLocalTimeDate.Day)));

            var dayAgregate = new DriverDayAgregateModel(_factory, new ViolationRetriever(_factory), _container.Resolve<IActivitiesLoader>(), _container.Resolve<IVehicleActivitiesLoader>(), driver);
            // DriverCalendarModel.GetDaysForYear adds TMS texts through a WPF value converter (PresentationFramework), so it can't run here; its day source can.
            var monday = dayAgregate.GetDayActivities(Monday.AddDays(-1), Monday.AddDays(2)).Single(d => d.ActivityDayLocalTimeDate == Monday);
            // Monday has full card data and at least one violation stored by the update.
            Assert.Equal((true, true), (monday.CompleteDriverCardActivity, monday.ViolationCount > 0));
        }

        [Fact]
        public void ReputationIndexCountsTheCompanyWeightsOfTheStoredViolations()
        {
            var driver = StoreDriver(TwelveHoursOfDriving);
            Update(driver);
            // The company weight is the part after the first backslash of each stored Weight; the
            // asserts count these parts as BPN or PN.
            var weights = StoredViolations(driver).Select(v => v.Weight.Split('\\')[1]).ToList();

            var index = new CompanyReputationIndexModel(_container.Resolve<IModelCreator>(), _container, _factory, new ViolationRetriever(_factory), CancellationToken.None)
                .GetCompanyReputationIndex(Monday.AddDays(-3), Monday.AddDays(3), new List<Driver> { driver });

            var details = index.DriversViolationDetails.Single();
            // The index's BPN and PN counts must match the stored weights, and the driver has
            // contract days on all 7 calendar days of the window.
            Assert.Equal((weights.Count(w => w == "BPN"), weights.Count(w => w == "PN"), 7), (details.LBPN, details.LPN, details.DaysWithContractInPeriod));
            // CWPN is LBPN + LPN / 3 rounded to two places; for example, 1 BPN and 1 PN give 1.33.
            Assert.Equal(Math.Round(details.LBPN + details.LPN / 3.0, 2), index.CWPN);
        }

        [Fact]
        public void RemainingDrivingTimeIsTheShorterOfTheBreakAndDailyLimits()
        {
            // Three hours of driving that end at Monday 03:00, after a 48-hour rest.
            var driver = StoreDriver((ActivityTypes.Work, -49, -48), (ActivityTypes.Rest, -48, 0), (ActivityTypes.Driving, 0, 3));
            Update(driver);

            // The model is evaluated at 03:00, the moment the driving ends.
            var model = new DriverAvailableTimeModel(driver, Monday.AddHours(3), false, _container.Resolve<IModelCreator>(), new ViolationRetriever(_factory), _container.Resolve<IActivitiesLoader>());

            // 1.5 hours are left, so the limit before a break works out to 3 + 1.5 = 4.5 hours.
            Assert.Equal(TimeSpan.FromHours(1.5), model.GetRemainingDrivingTime());
            // The daily remainder is not tied to a fixed number: it is the model's own maximum
            // minus the 3 hours driven.
            Assert.Equal(model.GetMaxDailyDrivingTime() - TimeSpan.FromHours(3), model.GetRemainingDailyDrivingTime());
        }

        [Fact]
        public void VehicleUnitDrivingFillsTheCardsGap()
        {
            // The card shows NoData for hours 0-4, the span where the vehicle unit reports
            // driving.
            var driver = StoreDriver((ActivityTypes.Rest, -24, 0), (ActivityTypes.NoData, 0, 4), (ActivityTypes.Rest, 4, 24));
            // The vehicle is stored with both the normalized and the spaced registration; its
            // generated id links the vehicle activity below.
            var vehicle = new VehicleIdentificationEntity { RegistrationNumber = "WX12345", NotNormalizedRegistrationNumber = "WX 12345", RegistrationCountryCode = 41, Vehicle = new VehicleEntity { IsActive = true, RegistryNumber = "WX12345" } };
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                unitOfWork.VehicleIdentifications.Add(vehicle);
                unitOfWork.Commit();
            }
            var driving = new VehicleSourceDriverActivity { Type = ActivityTypes.Driving, StartTime = Monday.AddHours(1), EndTime = Monday.AddHours(3), Slot = DriverActivity.TachoSlot.Driver };
            driving.SetRelatedDriver(driver.DriverCards[0].CardNumber, driver.DriverCards[0].DriverCardId);
            // Linked to the vehicle by its id only, with null as the first argument.
            driving.SetRelatedVehicleIdentification(null, vehicle.VehicleIdentificationEntityId);
            // This writer is given the factory rather than a unit of work, so nothing is committed
            // here.
            new VehicleActivitiesWriter(_factory).SaveActivitiesChanges(new List<VehicleSourceDriverActivity> { driving });
            SaveMerged(driver);

            // The vehicle driving 1-3 replaces that stretch of the card's NoData, and NoData
            // remains on either side.
            Assert.Equal("NoData 0-1|Driving 1-3|NoData 3-4", Timeline(driver, 4));
        }

        [Fact]
        public void BreakSplitCountsOnlyAsFifteenThenThirtyMinutes()
        {
            // Drives 0-2.5, takes 15 minutes, drives 2.75-4.5, then takes 30 minutes: 2.5 + 1.75 =
            // 4.25 hours of driving before the 30-minute part, followed by three more hours.
            var fifteenThenThirty = StoreDriver((ActivityTypes.Work, -49, -48), (ActivityTypes.Rest, -48, 0), (ActivityTypes.Driving, 0, 2.5), (ActivityTypes.Rest, 2.5, 2.75),
                (ActivityTypes.Driving, 2.75, 4.5), (ActivityTypes.Rest, 4.5, 5), (ActivityTypes.Driving, 5, 8), (ActivityTypes.Rest, 8, 24));
            // The same 45 minutes in the reverse order: 30 minutes at 2.5-3, driving 3-4.75, then
            // 15 minutes at 4.75-5.
            var thirtyThenFifteen = StoreDriver((ActivityTypes.Work, -49, -48), (ActivityTypes.Rest, -48, 0), (ActivityTypes.Driving, 0, 2.5), (ActivityTypes.Rest, 2.5, 3),
                (ActivityTypes.Driving, 3, 4.75), (ActivityTypes.Rest, 4.75, 5), (ActivityTypes.Driving, 5, 8), (ActivityTypes.Rest, 8, 24));
            var calculator = _container.Resolve<IViolationCalculator>();
            // Both timelines are saved as merged activities in one unit of work before either
            // calculation runs.
            SaveMerged(fifteenThenThirty, thirtyThenFifteen);

            Assert.DoesNotContain(calculator.Calculate(fifteenThenThirty).Violations, v => v.Type == ViolationTypes.DrivingWithoutBreak);
            // The same total break taken as 30 then 15 minutes is expected to produce a
            // driving-without-break violation.
            Assert.Contains(calculator.Calculate(thirtyThenFifteen).Violations, v => v.Type == ViolationTypes.DrivingWithoutBreak);
        }
    }
}
