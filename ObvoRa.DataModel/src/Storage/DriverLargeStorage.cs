/*
 * Loads a driver with its card activities and places, and saves a full driver data set by
 * inserting it as a new driver or merging it into stored rows. Each Load overload finds the driver
 * entity by card numbers, or by id when the driver has no cards, and builds a DriverLarge through
 * ConvertToBusinessObject. AddOrUpdate first sets each card's LastCardActivity from the incoming
 * card activities, then looks up the stored driver by card numbers and falls back to its id. When
 * nothing is stored, Add inserts the driver and bulk-adds every non-null collection. Otherwise
 * UpdateEntity merges the driver and then, one collection at a time and per driver card id, merges
 * the incoming records against the stored rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Storage.UnityExtensions;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Works through one IUnitOfWork, passed in the constructor and shared with every storage it
    /// creates, so all reads and writes here go through that one unit.
    /// </summary>
    public class DriverLargeStorage : IDriverLargeStorage
    {
        /// <summary>
        /// Shared with _driverStorage and with the ActiveDriverLogStorage and DriverActivityStorage
        /// instances created in the methods below.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Saves the driver record itself; the collections attached to a DriverLarge are written by
        /// this class.
        /// </summary>
        private readonly DriverStorage _driverStorage;

        /// <summary>
        /// The DriverStorage is built on the same unit of work, so driver writes and collection
        /// writes go through one unit.
        /// </summary>
        public DriverLargeStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _driverStorage = new DriverStorage(_unitOfWork);
        }

        /// <summary>
        /// Potrzebne tylko przy szybkim wejsciu na kierowce w interface
        /// </summary>
        public DriverLarge Load(Driver driver, DateTime startDate, DateTime endDate)
        {
            // A driver with no cards cannot be matched by card number, so it is loaded by
            // DriverId; that path needs DriverId to be set.
            if (!driver.DriverCards.Any())
            {
                // Only the driver is loaded here; the empty lists give a DriverLarge with no card
                // activities or places instead of null collections.
                var driverEntity = _unitOfWork.GetDriverEntityById(driver.DriverId.Value);
                return ConvertToBusinessObject(driverEntity, new List<DriverCardActivityEntity>(), new List<DriverPlaceEntity>());
            }

            // Cards are passed on by card number only, so the driver is found again by its
            // numbers, not by the given DriverId.
            return Load(driver.DriverCards.Select(i => i.CardNumber), startDate, endDate);
        }

        /// <summary>
        /// Keeps only records whose time span overlaps the open window (startDate, endDate); both
        /// tests are strict. With a window from 08:00 to 10:00, an activity from 07:00 to 08:00 is
        /// left out because its EndTime is not after 08:00, while one from 09:30 to 11:00 is kept.
        /// </summary>
        public DriverLarge Load(IEnumerable<DriverCardNumber> driverCards, DateTime startDate, DateTime endDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Turned into a list once, so the driver lookup and the card number projection
                // read the same sequence.
                var driverCardNumbersExtendSeries = driverCards.ToList();
                var driverEntity = _unitOfWork.GetDriverEntityByCardNumber(driverCardNumbersExtendSeries);
#pragma warning disable CC0057 // Unused 'this' parameter/local function
                // Raw card number values, used as the Contains filter in both queries below.
                var cardNumbers = driverCardNumbersExtendSeries.Select(i => i.Value);
#pragma warning restore CC0057 // Unused 'this' parameter/local function

                var cardActivitiesEntities = _unitOfWork.DriverCardActivities
                    .IncludeRelation(i => i.DriverCard)
                    .GetAll()
                    .Where(cardActivity => cardNumbers.Contains(cardActivity.DriverCard.CardNumber))
                    .Where(a => a.EndTime > startDate && a.StartTime < endDate)
                    .ToList();

                // Places use the same card number filter and the same overlap test as the card
                // activities above.
                var cardPlacesEntities = _unitOfWork.DriverPlaces
                    .IncludeRelation(i => i.DriverCard)
                    .GetAll()
                    .Where(place => cardNumbers.Contains(place.DriverCard.CardNumber))
                    .Where(a => a.EndTime > startDate && a.StartTime < endDate)
                    .ToList();

                // Returns null when no driver entity matches the card numbers.
                return ConvertToBusinessObject(driverEntity, cardActivitiesEntities, cardPlacesEntities);
            }
        }

        /// <summary>
        /// Potrzebne tylko przy szybkim wejsciu na kierowce w interface
        /// </summary>
        public DriverLarge Load(Driver driver)
        {
            // Same fallback as the dated overload: with no cards the driver comes from DriverId,
            // with empty activity and place lists.
            if (!driver.DriverCards.Any())
            {
                var driverEntity = _unitOfWork.GetDriverEntityById(driver.DriverId.Value);
                return ConvertToBusinessObject(driverEntity, new List<DriverCardActivityEntity>(), new List<DriverPlaceEntity>());
            }

            // Without a date window, every stored card activity and place for these card numbers
            // is loaded.
            return Load(driver.DriverCards.Select(i => i.CardNumber));
        }

        /// <summary>
        /// Same lookup as the dated overload but with no time filter, so the result holds the whole
        /// stored history of card activities and places for the given cards.
        /// </summary>
        public DriverLarge Load(IEnumerable<DriverCardNumber> driverCards)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var driverCardNumbersExtendSeries = driverCards.ToList();
                var driverEntity = _unitOfWork.GetDriverEntityByCardNumber(driverCardNumbersExtendSeries);
#pragma warning disable CC0057 // Unused 'this' parameter/local function
                var cardNumbers = driverCardNumbersExtendSeries.Select(i => i.Value);
#pragma warning restore CC0057 // Unused 'this' parameter/local function

                // Filters only by card number; the list grows with the number of stored records
                // for the cards.
                var cardActivitiesEntities = _unitOfWork.DriverCardActivities
                    .IncludeRelation(i => i.DriverCard)
                    .GetAll()
                    .Where(cardActivity => cardNumbers.Contains(cardActivity.DriverCard.CardNumber)).ToList();

                var cardPlacesEntities = _unitOfWork.DriverPlaces
                    .IncludeRelation(i => i.DriverCard)
                    .GetAll()
                    .Where(place => cardNumbers.Contains(place.DriverCard.CardNumber)).ToList();

                return ConvertToBusinessObject(driverEntity, cardActivitiesEntities, cardPlacesEntities);
            }
        }

        /// <summary>
        /// Returns Add when no stored driver matches and Update otherwise; isPro is only written
        /// into the active driver log entry.
        /// </summary>
        public AddOrUpdateStatus AddOrUpdate(DriverLarge driver, bool isPro)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Runs before the lookup and before any card id mapping, so
                // GetDriverCardsDictionary later orders cards by the LastCardActivity values set
                // here.
                ActualizeDriverCartLastActivityBasedOnCardActivities(driver);
                // Card numbers are tried first; the id lookup below runs only when no driver has
                // these cards and the incoming driver carries an id.
                var driverEntity = _unitOfWork.GetDriverEntityByCardNumber(driver.Driver.DriverCards.Select(i => i.CardNumber));
                if (driverEntity == null && driver.Driver.DriverId != null)
                {
                    driverEntity = _unitOfWork.GetDriverEntityById((int)driver.Driver.DriverId);
                }

                // Both branches write a log entry: the add branch here, the update branch inside
                // UpdateEntity.
                var logStorage = new ActiveDriverLogStorage(_unitOfWork);
                // A null entity after both lookups means the driver is treated as new.
                if (driverEntity == null)
                {
                    Add(driver);
                    // A new driver is always logged as active. Period is the first day of the
                    // current month in local time: a save on the 17th of a month logs the 1st of
                    // that month.
                    logStorage.AddLog(new ActiveDriverLog
                    {
                        Driver = driver.Driver,
                        DriverName = driver.Driver.Name,
                        DriverSurname = driver.Driver.Surname,
                        IsActive = true,
                        Period = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                        IsPro = isPro,
                    });
                    return AddOrUpdateStatus.Add;
                }
                else
                {
                    // IsActive is read before the merge and written back after it, so the merged
                    // result always keeps the incoming driver's active flag.
                    var isActive = driver.Driver.IsActive;
                    // The stored driver is converted and merged with the incoming one, and the
                    // merged driver replaces driver.Driver, so UpdateEntity works with the
                    // combined data.
                    driver.Driver = driverEntity.ConvertToBusinessObject().MergeDriverInDriverLarge(driver.Driver);
                    driver.Driver.IsActive = isActive;
                    // Writes the merged driver, its log entry and every collection.
                    UpdateEntity(driver, isPro);
                    return AddOrUpdateStatus.Update;
                }
            }
        }

        /// <summary>
        /// Inserts a new driver and then bulk-adds its collections with no merge against stored
        /// rows.
        /// </summary>
        private void Add(DriverLarge driver)
        {
            // The driver is saved before the card ids are mapped, so the dictionary reads the
            // DriverCardId values as they stand after this insert.
            _driverStorage.Add(driver.Driver);

            // Collections must carry the final card ids before they are converted to entities,
            // because the entities built below take their card ids from these objects.
            ActualizeDriverCardIdsBasedOnDriverCardNumbers(driver);

            // Each null collection stays null through the null-conditional calls and is skipped in
            // BulkInsertLargeData.
            var relatedDriverActivities = driver.DriverActivities?.ConvertToEntity();
            var driverCardActivities = driver.DriverCardActivities?.ConvertToEntity();
            var driverPlaces = driver.DriverPlaces?.ConvertToEntity();
            var driverOutOfScopes = driver.DriverOutOfScopes?.ConvertToEntity();
            var vehiclesUsed = driver.VehiclesUsed?.ConvertToEntity();
            var faults = driver.Faults?.Select(e => e.ConvertToEntity()).ToList();
            var events = driver.Events?.Select(e => e.ConvertToEntity()).ToList();
            var gnssRecords = driver.GnssPlaceRecords?.Select(x => x.ConvertToEntity()).ToList();


            // Adds all collections in one pass; stored rows are not read, so nothing is merged or
            // deduplicated here.
            BulkInsertLargeData(relatedDriverActivities, driverCardActivities, driverPlaces, driverOutOfScopes, vehiclesUsed, faults, events, gnssRecords);
        }

        /// <summary>
        /// Saves the driver, logs it, then merges each collection, always mapping card ids first.
        /// </summary>
        private void UpdateEntity(DriverLarge driver, bool isPro)
        {
            // Opens a second SetNoTracking scope inside the one already opened by AddOrUpdate.
            using (_unitOfWork.SetNoTracking())
            {
                // Goes through AddOrUpdate on the driver storage, so the driver row is written
                // even though it was already found to exist.
                _driverStorage.AddOrUpdate(driver.Driver);
                var logStorage = new ActiveDriverLogStorage(_unitOfWork);
                // Logs the flag that AddOrUpdate restored after the merge, with the same
                // first-of-month period as in the add path.
                logStorage.AddLog(new ActiveDriverLog
                {
                    Driver = driver.Driver,
                    DriverName = driver.Driver.Name,
                    DriverSurname = driver.Driver.Surname,
                    IsActive = driver.Driver.IsActive,
                    Period = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    IsPro = isPro,
                });

                // Must run before the merges below: each of them groups records by DriverCardId,
                // and the ids set here decide which stored rows a group is compared with.
                ActualizeDriverCardIdsBasedOnDriverCardNumbers(driver);
                // Activities go to DriverActivityStorage as a whole; the other collections are
                // merged here per card id.
                AddOrUpdateActivities(driver);
                AddOrUpdateCardActivities(driver);
                AddOrUpdatePlaces(driver);
                AddOrUpdateOutOfScope(driver);
                AddOrUpdateVehiclesUsed(driver);
                AddOrUpdateEvents(driver);
                AddOrUpdateFaults(driver);
                AddOrUpdateGnssRecordscope(driver);
            }
        }

        /// <summary>
        /// Null Events means no event changes; an empty list produces no groups and no work.
        /// </summary>
        private void AddOrUpdateEvents(DriverLarge driver)
        {
            if (driver.Events == null)
                return;

            // Stored events are loaded per card, so the incoming events are split by their card id
            // first.
            var driverEvents = driver.Events.GroupBy(i => i.DriverCardId);
            foreach (var groupedByDriverCardEvents in driverEvents)
            {
                AddOrUpdateEvents(groupedByDriverCardEvents.ToList(), groupedByDriverCardEvents.Key);
            }
        }

        /// <summary>
        /// Loads the stored events of one card, merges the incoming events with them, then adds the
        /// new ones and updates the changed ones. Stored events that match no incoming event are
        /// not touched here.
        /// </summary>
        private void AddOrUpdateEvents(List<VehicleEvent> events, int driverCardId)
        {
            // ToList ends the query before the conversion, so the conversion to business objects
            // runs on loaded entities.
            var mergeResult = VehicleEventMerge.Merge(_unitOfWork.VehicleEvents
                                                          .IncludeRelation(i => i.DriverCard)
                                                          .IncludeRelation(i => i.DriverCard.Driver)
                                                          .GetAll()
                                                          .Where(i => i.DriverCardEntityId == driverCardId)
                                                          .ToList()
                                                          .Select(e => e.ConvertToBusinessObject()).ToList(),
                events);

            // NewAddElements and ChangedElements may be null or empty; either case skips the
            // matching write.
            if (mergeResult.NewAddElements != null && mergeResult.NewAddElements.Any())
            {
                var eventEntity = mergeResult.NewAddElements.Select(e => e.ConvertToEntity()).ToList();
                _unitOfWork.VehicleEvents.Add(eventEntity);
            }

            if (mergeResult.ChangedElements != null && mergeResult.ChangedElements.Any())
            {
                var eventEntity = mergeResult.ChangedElements.Select(e => e.ConvertToEntity()).ToList();
                _unitOfWork.VehicleEvents.Update(eventEntity);
            }

        }

        /// <summary>
        /// Same per-card pattern as events: null Faults skips the step and each card id group is
        /// merged on its own.
        /// </summary>
        private void AddOrUpdateFaults(DriverLarge driver)
        {
            if (driver.Faults == null)
                return;

            var driverFaults = driver.Faults.GroupBy(i => i.DriverCardId);
            foreach (var groupedByDriverCardFaults in driverFaults)
            {
                AddOrUpdateFaults(groupedByDriverCardFaults.ToList(), groupedByDriverCardFaults.Key);
            }
        }

        /// <summary>
        /// Stored faults for the card are loaded with their card and driver, merged with the
        /// incoming faults, then new faults are added and changed ones updated.
        /// </summary>
        private void AddOrUpdateFaults(List<VehicleFault> events, int driverCardId)
        {
            var mergeResult = VehicleFaultMerge.Merge(_unitOfWork.VehicleFaults
                                                          .IncludeRelation(i => i.DriverCard)
                                                          .IncludeRelation(i => i.DriverCard.Driver)
                                                          .GetAll()
                                                          .Where(i => i.DriverCardEntityId == driverCardId)
                                                          .ToList()
                                                          .Select(e => e.ConvertToBusinessObject()).ToList(),
                events);

            if (mergeResult.NewAddElements != null && mergeResult.NewAddElements.Any())
            {
                var eventEntity = mergeResult.NewAddElements.Select(e => e.ConvertToEntity()).ToList();
                _unitOfWork.VehicleFaults.Add(eventEntity);
            }

            if (mergeResult.ChangedElements != null && mergeResult.ChangedElements.Any())
            {
                var eventEntity = mergeResult.ChangedElements.Select(e => e.ConvertToEntity()).ToList();
                _unitOfWork.VehicleFaults.Update(eventEntity);
            }

        }

        /// <summary>
        /// W przypadku gdy dodajemy duzo danych, nie sa one juz napewno ustawione bo przy pierwszym operacji zostaly zainsertowane
        /// wiec nie mozna uwzglednic tego dodtego elementu w dictionary, w zwiazku z czym zostaje zdodany driverCardId dla ktorego
        /// nie ma nic w bazie.
        /// </summary>
        private void ActualizeDriverCardIdsBasedOnDriverCardNumbers(DriverLarge driver)
        {
            // Maps card numbers to card ids from the driver's own cards and writes those ids into
            // every collection. The same dictionary is used for all eight collections, so each
            // record with a given card number gets the same id.
            var driverCardDic = GetDriverCardsDictionary(driver.Driver);
            driver.DriverActivities.ActualizeDriverCardIdBasedOnDriverCardNumber(driverCardDic);
            driver.DriverCardActivities.ActualizeDriverCardIdBasedOnDriverCardNumber(driverCardDic);
            driver.DriverPlaces.ActualizeDriverCardIdBasedOnDriverCardNumber(driverCardDic);
            driver.DriverOutOfScopes.ActualizeDriverCardIdBasedOnDriverCardNumber(driverCardDic);
            driver.VehiclesUsed.ActualizeDriverCardIdBasedOnDriverCardNumber(driverCardDic);
            driver.Events.ActualizeDriverCardIdBasedOnDriverCardNumber(driverCardDic);
            driver.Faults.ActualizeDriverCardIdBasedOnDriverCardNumber(driverCardDic);
            driver.GnssPlaceRecords.ActualizeDriverCardIdBasedOnDriverCardNumber(driverCardDic);
        }

        /// <summary>
        /// Builds a map from card number to card id for the driver's cards. When several cards
        /// share a number, the first one in the order wins: latest LastCardActivity first, then
        /// latest CardValidTo. For example, two cards with number X and ids 5 and 9, where card 9
        /// has the later last activity, map X to 9.
        /// </summary>
        private Dictionary<string, int> GetDriverCardsDictionary(Driver driver)
        {
            var dic = new Dictionary<string, int>();

            // The order matters only for repeated card numbers, since ContainsKey below keeps the
            // first entry and ignores the rest.
            foreach (var driverCard in driver.DriverCards.OrderByDescending(i => i.LastCardActivity).ThenByDescending(i => i.CardValidTo))
            {
                if (!dic.ContainsKey(driverCard.CardNumber.Value))
                    dic[driverCard.CardNumber.Value] = driverCard.DriverCardId;
            }

            return dic;
        }

        /// <summary>
        /// Sets LastCardActivity on the driver's cards from the latest StartTime of the incoming
        /// card activities for each card number.
        /// </summary>
        private void ActualizeDriverCartLastActivityBasedOnCardActivities(DriverLarge driver)
        {
            if (driver.DriverCardActivities == null)
                return;

            // Groups by card number value, not by card id, because the card ids are mapped only
            // later in the save.
            foreach (var cardActivitiesByDriverCardNumberGroup in driver.DriverCardActivities.GroupBy(i => i.DriverCardNumber.Value))
            {
                var driverCardNumber = cardActivitiesByDriverCardNumberGroup.Key;
                // The latest StartTime is used, not the latest EndTime. For a group with
                // activities starting at 06:00 and at 14:00, the result is 14:00.
                var maxCardActivity = cardActivitiesByDriverCardNumberGroup.Max(i => i.StartTime);
                // The value is assigned even when it is earlier than the card's current
                // LastCardActivity, and it goes to every card with that number.
                driver.Driver.DriverCards.Where(i => i.CardNumber.Value == driverCardNumber).ToList().ForEach(i => { i.LastCardActivity = maxCardActivity; }); ;
            }
        }

        /// <summary>
        /// Adds each non-null collection through the unit of work; an empty collection is still
        /// passed to Add.
        /// </summary>
        private void BulkInsertLargeData(ICollection<DriverActivityEntity> activities,
            ICollection<DriverCardActivityEntity> cardActivities,
            ICollection<DriverPlaceEntity> places,
            ICollection<DriverOutOfScopeEntity> outOfScopes,
            ICollection<VehiclesUsedEntity> vehiclesUsed,
            ICollection<VehicleFaultEntity> faults,
            ICollection<VehicleEventEntity> events,
            ICollection<DriverGnssPlaceRecordEntity> gnssRecords)
        {
            if (activities != null)
            {
                _unitOfWork.DriverActivities.Add(activities);
            }

            if (cardActivities != null)
            {
                _unitOfWork.DriverCardActivities.Add(cardActivities);
            }

            if (places != null)
            {
                _unitOfWork.DriverPlaces.Add(places);
            }

            if (outOfScopes != null)
            {
                _unitOfWork.DriverOutOfScopes.Add(outOfScopes);
            }

            if (vehiclesUsed != null)
            {
                _unitOfWork.VehiclesUsed.Add(vehiclesUsed);
            }

            if (faults != null)
            {
                _unitOfWork.VehicleFaults.Add(faults);
            }

            if (events != null)
            {
                _unitOfWork.VehicleEvents.Add(events);
            }

            if (gnssRecords != null)
            {
                _unitOfWork.DriverGnssPlaceRecords.Add(gnssRecords);
            }
        }


        /// <summary>
        /// Returns null for a null entity, so both Load paths return null when no driver is found.
        /// </summary>
        private DriverLarge ConvertToBusinessObject(DriverEntity entity, List<DriverCardActivityEntity> driverCardActivityEntity, List<DriverPlaceEntity> driverPlaceEntity)
        {
            if (entity == null)
                return null;

            // When IModelCreator cannot be resolved, the null-conditional call passes a null
            // dictionary to the conversion.
            var countriesDictionary = UnityContainerHelper.ResolveType<IModelCreator>()?.Create<CountriesDictionary>();
            var driver = entity.ConvertToBusinessObject(countriesDictionary);

            // Only card activities and places are filled; the other collections of the returned
            // DriverLarge keep their default values.
            return new DriverLarge
            {
                Driver = driver,
                DriverCardActivities = driverCardActivityEntity.ConvertToBusinessObject(),
                DriverPlaces = driverPlaceEntity.ConvertToBusinessObject()
            };
        }

        /// <summary>
        /// Every activity goes to DriverActivityStorage together with the driver; the null check
        /// and merge rules for activities are left to that storage.
        /// </summary>
        private void AddOrUpdateActivities(DriverLarge driver)
        {
            var driverActivityStorage = new DriverActivityStorage(_unitOfWork);
            driverActivityStorage.AddOrUpdate(driver.Driver, driver.DriverActivities);
        }

        /// <summary>
        /// Null DriverCardActivities skips the step; otherwise the activities are merged separately
        /// for each card id.
        /// </summary>
        private void AddOrUpdateCardActivities(DriverLarge driver)
        {
            if (driver.DriverCardActivities == null)
                return;

            // The group key is the card id set by ActualizeDriverCardIdsBasedOnDriverCardNumbers,
            // so records with the same card number always fall into one group.
            var driverCardActivities = driver.DriverCardActivities.GroupBy(i => i.DriverCardId);
            foreach (var driverCardActivity in driverCardActivities)
            {
                var driverCardActivityId = driverCardActivity.Key;
                AddOrUpdateCardActivities(driverCardActivity.ToList(), driverCardActivityId);
            }
        }

        /// <summary>
        /// All stored card activities of the card are loaded without a date filter, merged with the
        /// incoming ones, and only new or changed results are written.
        /// </summary>
        private void AddOrUpdateCardActivities(List<DriverCardActivity> driverCardActivities, int driverCardId)
        {
            var mergeResult = NoChangeEventMerge.Merge(_unitOfWork.DriverCardActivities
                                                           .IncludeRelation(i => i.DriverCard)
                                                           .GetAll()
                                                           .Where(cardActivity => cardActivity.DriverCardEntityId == driverCardId)
                                                           .ToList()
                                                           .ConvertToBusinessObject(),
                driverCardActivities);

            // New elements are added and changed ones updated; stored activities missing from the
            // incoming list stay as they are.
            if (mergeResult.NewAddElements != null && mergeResult.NewAddElements.Any())
            {
                var driverCardActivityEntity = mergeResult.NewAddElements.ConvertToEntity();
                _unitOfWork.DriverCardActivities.Add(driverCardActivityEntity);
            }

            if (mergeResult.ChangedElements != null && mergeResult.ChangedElements.Any())
            {
                var driverCardActivityEntity = mergeResult.ChangedElements.ConvertToEntity();
                _unitOfWork.DriverCardActivities.Update(driverCardActivityEntity);
            }

        }

        /// <summary>
        /// Places are merged per card id with an upper date limit. The limit is the driver's
        /// CardValidTo plus one year, or one year from now when CardValidTo is not set.
        /// </summary>
        private void AddOrUpdatePlaces(DriverLarge driver)
        {
            if (driver.DriverPlaces == null)
                return;

            // CardValidTo is read from the driver, not from each card, so every card group gets
            // the same limit.
            var maxDate = (driver.Driver.CardValidTo ?? DateTime.Now).AddYears(1);
            var driverCardActivities = driver.DriverPlaces.GroupBy(i => i.DriverCardId);
            foreach (var driverCardActivity in driverCardActivities)
            {
                var driverCardActivityId = driverCardActivity.Key;
                AddOrUpdatePlaces(driverCardActivity.ToList(), driverCardActivityId, maxDate);
            }
        }

        /// <summary>
        /// Stored places of the card are merged with the incoming ones using maxDate, then new
        /// places are added and changed ones updated.
        /// </summary>
        private void AddOrUpdatePlaces(ICollection<DriverPlace> driverPlaces, int driverCardId, DateTime maxDate)
        {
            var mergeResult = DriverPlaceMerge.Merge(_unitOfWork.DriverPlaces
                                                         .IncludeRelation(i => i.DriverCard)
                                                         .GetAll()
                                                         .Where(place => place.DriverCardEntityId == driverCardId)
                                                         .ToList()
                                                         .ConvertToBusinessObject(),
                driverPlaces, maxDate);

            if (mergeResult.NewAddElements != null && mergeResult.NewAddElements.Any())
            {
                var driverCardPlaceEntity = mergeResult.NewAddElements.ConvertToEntity();
                _unitOfWork.DriverPlaces.Add(driverCardPlaceEntity);
            }

            if (mergeResult.ChangedElements != null && mergeResult.ChangedElements.Any())
            {
                var driverCardPlaceEntity = mergeResult.ChangedElements.ConvertToEntity();
                _unitOfWork.DriverPlaces.Update(driverCardPlaceEntity);
            }
        }

        /// <summary>
        /// Out of scope records follow the same per-card pattern and are skipped when the
        /// collection is null.
        /// </summary>
        private void AddOrUpdateOutOfScope(DriverLarge driver)
        {
            if (driver.DriverOutOfScopes == null)
                return;

            var driverCardOutOfScope = driver.DriverOutOfScopes.GroupBy(i => i.DriverCardId);
            foreach (var driverOutOfScope in driverCardOutOfScope)
            {
                var driverCardActivityId = driverOutOfScope.Key;
                AddOrUpdateOutOfScope(driverOutOfScope.ToList(), driverCardActivityId);
            }
        }

        /// <summary>
        /// Loads the card's stored out of scope rows, merges them with the incoming ones, adds the
        /// new results and updates the changed ones.
        /// </summary>
        private void AddOrUpdateOutOfScope(ICollection<RelatedOutOfScope> driverOutOfScopes, int driverCardId)
        {
            var mergeResult = NoChangeEventMerge.Merge(_unitOfWork.DriverOutOfScopes
                                                           .IncludeRelation(i => i.DriverCard)
                                                           .GetAll()
                                                           .Where(place => place.DriverCardEntityId == driverCardId)
                                                           .ToList()
                                                           .ConvertToBusinessObject(),
                driverOutOfScopes);

            if (mergeResult.NewAddElements != null && mergeResult.NewAddElements.Any())
            {
                var driverCardOutOfScopeEntity = mergeResult.NewAddElements.ConvertToEntity();
                _unitOfWork.DriverOutOfScopes.Add(driverCardOutOfScopeEntity);
            }

            if (mergeResult.ChangedElements != null && mergeResult.ChangedElements.Any())
            {
                var driverCardOutOfScopeEntity = mergeResult.ChangedElements.ConvertToEntity();
                _unitOfWork.DriverOutOfScopes.Update(driverCardOutOfScopeEntity);
            }

        }

        /// <summary>
        /// Vehicles used are grouped by card id and merged per card; a null collection skips the
        /// step.
        /// </summary>
        private void AddOrUpdateVehiclesUsed(DriverLarge driver)
        {
            if (driver.VehiclesUsed == null)
                return;

            var vehiclesUsedByDriver = driver.VehiclesUsed.GroupBy(i => i.DriverCardId);
            foreach (var vehiclesUsed in vehiclesUsedByDriver)
            {
                var vehicleUsedDriverCardId = vehiclesUsed.Key;
                AddOrUpdateVehiclesUsed(vehiclesUsed.ToList(), vehicleUsedDriverCardId);
            }
        }

        /// <summary>
        /// Merges incoming vehicles used with the stored rows of one card, adding new rows and
        /// updating changed ones.
        /// </summary>
        private void AddOrUpdateVehiclesUsed(ICollection<VehiclesUsed> vehiclesUsed, int driverCardId)
        {
            // Only stored rows whose Source is VehiclesUsedSource.Card take part in the merge.
            // Rows from other sources are never updated here.
            var mergeResult = VehiclesUsedMerge.Merge(_unitOfWork.VehiclesUsed
                                                          .IncludeRelation(i => i.DriverCard)
                                                          .GetAll()
                                                          .Where(x => x.DriverCardEntityId == driverCardId && x.Source == (int)VehiclesUsedSource.Card)
                                                          .ToList()
                                                          .ConvertToBusinessObject(),
                vehiclesUsed, onlyMergeWithDatesOutOfScope: true);

            // The new elements are converted and added in one call; changed rows are updated
            // below.
            if (mergeResult.NewAddElements != null && mergeResult.NewAddElements.Any())
            {
                _unitOfWork.VehiclesUsed.Add(mergeResult.NewAddElements.ConvertToEntity());
            }

            if (mergeResult.ChangedElements != null && mergeResult.ChangedElements.Any())
            {
                var driverCardOutOfScopeEntity = mergeResult.ChangedElements.ConvertToEntity();
                _unitOfWork.VehiclesUsed.Update(driverCardOutOfScopeEntity);
            }
        }

        /// <summary>
        /// GNSS place records are merged per card id; a null collection skips the step.
        /// </summary>
        private void AddOrUpdateGnssRecordscope(DriverLarge driver)
        {
            if (driver.GnssPlaceRecords == null)
                return;

            foreach (var driverCardGnssPlaceRecords in driver.GnssPlaceRecords.GroupBy(i => i.DriverCardId))
            {
                AddOrUpdateGnssRecordscope(driverCardGnssPlaceRecords.ToList(), driverCardGnssPlaceRecords.Key);
            }
        }


        /// <summary>
        /// Loads the stored GNSS records of the card, merges them with the incoming ones, then adds
        /// new records and updates changed ones.
        /// </summary>
        private void AddOrUpdateGnssRecordscope(ICollection<DriverGnssPlaceRecord> gnssRecords, int driverCardId)
        {
            var mergeResult = NoChangeEventMerge.Merge(_unitOfWork.DriverGnssPlaceRecords
                                                           .IncludeRelation(i => i.DriverCard)
                                                           .GetAll()
                                                           .Where(place => place.DriverCardEntityId == driverCardId)
                                                           .ToList()
                                                            .ConvertAll(x => x.ConvertToBusinessObject()),
                gnssRecords);

            if (mergeResult.NewAddElements != null && mergeResult.NewAddElements.Any())
            {
                // ConvertAll already returns a list, so the added ToList builds a second list with
                // the same entities.
                _unitOfWork.DriverGnssPlaceRecords.Add(mergeResult.NewAddElements.ConvertAll(x => x.ConvertToEntity()).ToList());
            }

            if (mergeResult.ChangedElements != null && mergeResult.ChangedElements.Any())
            {
                _unitOfWork.DriverGnssPlaceRecords.Update(mergeResult.ChangedElements.ConvertAll(x => x.ConvertToEntity()).ToList());
            }
        }
    }
}
