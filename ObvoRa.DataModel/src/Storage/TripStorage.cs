/*
 * Reads and writes trips and their child rows (items, invoices, accommodations, parts and loans)
 * through one shared IUnitOfWork. Queries run inside SetNoTracking scopes, filter by driver and by
 * date ranges, and materialise entities before converting them to Trip business objects in memory.
 * Writes go through the same unit of work: Add builds the whole entity graph and registers
 * after-commit actions that copy generated ids back onto the business objects, while AddOrUpdate
 * replaces every child collection through the per-child storages. Both write paths first remove
 * the driver's temporary trips that overlap the saved trip.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Delegations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.DataModel.Storage
{
#pragma warning disable
    public class TripStorage : ITripStorage
    {
        /// <summary>
        /// The only state of the class; every query, insert and delete goes through it, and
        /// AddOrUpdate passes it on to the child storages so all their changes share this one unit
        /// of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public TripStorage(IUnitOfWork unitOfWork)
        {
            // A null unit of work is rejected at construction with a plain Exception, so later
            // members never check it again.
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Returns the numbers of all trips matching the SQL LIKE pattern, except the number of the
        /// passed trip itself, so a trip being edited does not collide with its own number; trip
        /// must not be null because its Id is read.
        /// </summary>
        public List<string> GetExistingNumbers(string likePattern, Trip trip)
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.Trips.GetAll()
                                  .Where(x => DbFunctions.Like(x.Number, likePattern)
                                              && x.TripEntityId != trip.Id)
                                  .Select(x => x.Number)
                                  .ToList();
            }
        }

        public bool TripNumberExists(string number, int tripId)
        {
            // FirstOrDefault over int ids yields 0 when no other trip has this number, so the
            // result is true only for a matching row with a positive id; unlike most queries here
            // it runs without a SetNoTracking scope.
            return _unitOfWork.Trips.GetAll().Where(x => x.Number == number
                                                       && x.TripEntityId != tripId).Select(x => x.TripEntityId).FirstOrDefault() > 0;
        }

        /// <summary>
        /// Delegates the date and driver filtering to the overload below, then narrows the loaded
        /// list in memory rather than in SQL.
        /// </summary>
        public ICollection<Trip> LoadAll(ICollection<DriverId> driversId, DateTime dateFrom, DateTime dateTo, TripFilter tripFilter, bool showOnlySettled, bool showOnlyPolish = false)
        {
            var trips = LoadAll(driversId, dateFrom, dateTo, tripFilter);

            if (showOnlySettled)
            {
                trips = trips.Where(x => x.IsTripSettled)
                             .ToList();
            }

            // A trip counts only when it has a single destination country that is marked Homeland;
            // trips with many destination countries or with no country are dropped.
            if (showOnlyPolish)
            {
                trips = trips.Where(x => !x.ManyDestinationCountries && x.DestinationCountry != null && x.DestinationCountry.Homeland)
                             .ToList();
            }

            return trips;
        }

        /// <summary>
        /// Builds one query filtered by driver ids, adds a date condition chosen by tripFilter, and
        /// converts the materialised rows; an empty driversId gives an empty result because
        /// Contains never matches.
        /// </summary>
        public ICollection<Trip> LoadAll(ICollection<DriverId> driversId, DateTime dateFrom, DateTime dateTo, TripFilter tripFilter = TripFilter.Started)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Only the raw id values are sent to the query, where Contains becomes a
                // membership test on DriverEntityId.
                var drivers = driversId.Select(x => x.Value);

                var queryable = _unitOfWork.Trips.IncludeRelation<CountryDictionaryEntity>(trip => trip.DestinationCountry)
                                           .IncludeRelation<DriverEntity>(trip => trip.Driver)
                                           .GetAll()
                                           .Where(x => drivers.Contains(x.DriverEntityId));

                // The Started, Ended, All and AllButSettlementMonth branches compare StartDate and
                // FinishDate with these converted values, while Calculated, Modified and
                // AllIntersectingPeriod use dateFrom and dateTo as passed.
                var dateFromInUtc = dateFrom.ConvertToUniversalTime();
                var dateToInUtc = dateTo.ConvertToUniversalTime();

                // Widens the range to whole months for SettlementMonth: a dateFrom on the 15th
                // becomes the 1st of that month, and a dateTo in February of a leap year becomes
                // the 29th, since DaysInMonth returns 29.
                var dateFromMonthFirstDay = new DateTime(dateFrom.Year, dateFrom.Month, 1);
                var dateToMonthLastDay = new DateTime(dateTo.Year, dateTo.Month, DateTime.DaysInMonth(dateTo.Year, dateTo.Month));

                switch (tripFilter)
                {
                    case TripFilter.Started:
                        queryable = queryable.Where(x => x.StartDate >= dateFromInUtc
                                                         && x.StartDate <= dateToInUtc);
                        break;

                    case TripFilter.Ended:
                        queryable = queryable.Where(x => x.FinishDate >= dateFromInUtc
                                                         && x.FinishDate <= dateToInUtc);
                        break;

                    case TripFilter.Calculated:
                        queryable = queryable.Where(x => x.CalculationDate >= dateFrom
                                                         && x.CalculationDate <= dateTo);
                        break;

                    case TripFilter.SettlementMonth:
                        queryable = queryable.Where(x => x.SettlementMonth >= dateFromMonthFirstDay
                                                         && x.SettlementMonth <= dateToMonthLastDay);
                        break;

                    // Because && binds tighter than ||, this matches a trip that starts in the
                    // range, ends in the range, spans the whole range, or has its settlement month
                    // in the widened month range; with a range from day 10 to day 20, a trip from
                    // day 5 to day 25 matches only through the third clause.
                    case TripFilter.All:
                        queryable = queryable.Where(x => x.StartDate >= dateFromInUtc
                                                             && x.StartDate <= dateToInUtc
                                                         || x.FinishDate >= dateFromInUtc
                                                             && x.FinishDate <= dateToInUtc
                                                         || x.StartDate <= dateFromInUtc
                                                             && x.FinishDate >= dateToInUtc
                                                         || x.SettlementMonth >= dateFromMonthFirstDay
                                                             && x.SettlementMonth <= dateToMonthLastDay);
                        break;

                    // Same three overlap clauses as All, without the settlement month alternative.
                    case TripFilter.AllButSettlementMonth:
                        queryable = queryable.Where(x => x.StartDate >= dateFromInUtc
                                                             && x.StartDate <= dateToInUtc
                                                         || x.FinishDate >= dateFromInUtc
                                                             && x.FinishDate <= dateToInUtc
                                                         || x.StartDate <= dateFromInUtc
                                                             && x.FinishDate >= dateToInUtc);
                        break;

                    case TripFilter.Modified:
                        queryable = queryable.Where(x => x.Modified >= dateFrom
                                                         && x.Modified <= dateTo);
                        break;

                    // A trip matches when it starts no later than dateTo and ends strictly after
                    // dateFrom, so a trip finishing exactly at dateFrom is left out.
                    case TripFilter.AllIntersectingPeriod:
                        queryable = queryable.Where(x => x.StartDate <= dateTo
                                                         && x.FinishDate > dateFrom);
                        break;
                    // Any other filter value adds no date condition, so every trip of the listed
                    // drivers is returned.
                    default:
                        break;
                }

                // The rows are materialised first and each entity is converted afterwards in
                // memory.
                return queryable.ToList()
                                .Select(entity => entity.ConvertToListBusinessObject())
                                .ToList();
            }
        }

        /// <summary>
        /// Paging is applied to all trips ordered by id before the homeland filter, so
        /// alreadyLoaded counts every trip row, not only the foreign trips returned; a chunk can
        /// hold fewer than chunkSize trips, even none, while later chunks still contain foreign
        /// trips.
        /// </summary>
        public ICollection<Trip> LoadAllForeignTrips(int chunkSize, int alreadyLoaded)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var trips = _unitOfWork.Trips.IncludeRelation<CountryDictionaryEntity>(trip => trip.DestinationCountry)
                                                        .IncludeRelation<DriverEntity>(trip => trip.Driver)
                                                        .GetAll()
                                                        .OrderBy(x => x.TripEntityId)
                                                        .Skip(alreadyLoaded)
                                                        .Take(chunkSize)
                                                        .Where(x => x.DestinationCountry.Homeland == false)
                                                        .ToList();

                return trips.Select(entity => entity.ConvertToListBusinessObject())
                            .ToList();
            }
        }

        /// <summary>
        /// Returns lightweight AlreadyExistingDelegation records for one driver's trips that
        /// overlap the period: a trip matches when it finishes strictly after dateFromInUtc and
        /// starts no later than dateToInUtc; with a period from day 10 to day 20, a trip ending on
        /// day 10 is excluded and one starting on day 20 is included.
        /// </summary>
        public ICollection<AlreadyExistingDelegation> LoadAllInPeriod(Driver driver, DateTime dateFromInUtc, DateTime dateToInUtc)
        {
            var existingDelegations = new List<AlreadyExistingDelegation>();
            var driverId = driver.DriverId;

            using (_unitOfWork.SetNoTracking())
            {
                // The projection into AlreadyExistingDelegation runs in the query, so only the
                // selected columns and the destination country name are read instead of whole trip
                // entities.
                existingDelegations = _unitOfWork.Trips.IncludeRelation<CountryDictionaryEntity>(trip => trip.DestinationCountry)
                                                       .GetAll()
                                                       .Where(x => x.DriverEntityId == driverId.Value && x.FinishDate > dateFromInUtc && x.StartDate <= dateToInUtc)
                                                       .Select(x => new AlreadyExistingDelegation
                                                       {
                                                           StartTime = x.StartDate,
                                                           EndTime = x.FinishDate,
                                                           DelegationId = x.TripEntityId,
                                                           DelegationNumber = x.Number,
															DestinationCountryName = x.DestinationCountry.CountryName,
													   Modified = x.Modified
                                                       })
                                                       .ToList();
            }

            // The Driver cannot be part of the query projection, so the passed driver object is
            // attached to each record after the results are loaded.
            existingDelegations.ForEach(x => x.Driver = driver);

            return existingDelegations;
        }

        /// <summary>
        /// Loads one driver's trips touching the period, with optional filters on temporary trips,
        /// ferry crossings and border switching.
        /// </summary>
        public ICollection<Trip> LoadTripsContainingPeriod(Driver driver, DateTime dateFrom, DateTime dateTo, bool roundEndDate = true, bool loadTmpTrips = true,
            bool withLocalDatetime = false, bool includeFerryCrossing = true, bool includeBorderSwitching = true)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Rounding moves dateTo to 23:59 of its own day before conversion, so trips
                // starting later that day still match; dateFrom is used unchanged.
                if (roundEndDate)
                {
                    dateTo = new DateTime(dateTo.Year, dateTo.Month, dateTo.Day, 23, 59, 0).ConvertToUniversalTime();
                }

                // The three alternatives match trips that cover dateFrom, that lie fully inside
                // the period, or that cover dateTo; with a period from day 10 to day 20, a trip
                // from day 8 to day 12 matches the first, one from day 12 to day 15 the second,
                // and one from day 18 to day 25 the third.
                var queryable = _unitOfWork.Trips.IncludeRelation<CountryDictionaryEntity>(trip => trip.DestinationCountry)
                                   .IncludeRelation<DriverEntity>(trip => trip.Driver)
                                   .GetAll()
                                   .Where(x => driver.DriverId == x.DriverEntityId)
                                   .Where(x => x.StartDate <= dateFrom && x.FinishDate >= dateFrom
                                               || x.StartDate >= dateFrom && x.FinishDate <= dateTo
                                               || x.StartDate <= dateTo && x.FinishDate >= dateTo);

                if (!loadTmpTrips)
                    queryable = queryable.Where(x => !x.IsTemporaryTrip);

                // Trips with a ferry crossing or a border switching are left out only on request.
                if (!includeFerryCrossing)
                    queryable = queryable.Where(x => !x.TripItems.Any(i => i.TripVehicleType == TripVehicleType.Ferry));
                if (!includeBorderSwitching)
                    queryable = queryable.Where(x => !x.TripItems.Any(i => i.EventId == TripEventEnum.ChangeCountry));

                var trips = queryable.ToList()
                                .Select(entity => entity.ConvertToListBusinessObject())
                                .ToList();
                // With local date-times the trips' start and end come back in local time.
                if (withLocalDatetime)
                    trips.ForEach(x => { x.StartDate = x.StartDate.ConvertToLocalTime(); x.EndDate = x.EndDate.ConvertToLocalTime(); });
                return trips;
            }
        }

        /// <summary>
        /// Converts the trip and each child collection to entities, links the children to the trip
        /// entity so that a single Trips.Add inserts the whole graph, and queues after-commit
        /// actions that copy database-generated ids back onto the business objects.
        /// </summary>
        public void Add(Trip trip)
        {
            var tripEntity = trip.ConvertToEntity();

            var tripItemEntities = new List<TripItemEntity>();

            foreach (var tripItem in trip.TripItems)
            {
                var itemEntity = tripItem.ConvertToEntity();

                tripItemEntities.Add(itemEntity);

                var item = tripItem;

                // The entity's generated key is only known after the commit, so the copy onto the
                // business object is deferred through the unit of work instead of being read now.
                _unitOfWork.AddAfterCommitAction(() => item.Id = itemEntity.TripItemEntityId);
            }

            tripEntity.TripItems = tripItemEntities;

            var tripInvoicesEntities = new List<TripInvoicesEntity>();

            foreach (var invoices in trip.TripInvoices)
            {
                var invoicesEntity = invoices.ConvertToEntity();

                tripInvoicesEntities.Add(invoicesEntity);

                var invoice = invoices;

                _unitOfWork.AddAfterCommitAction(() => invoice.Id = invoicesEntity.TripInvoicesEntityId);
            }

            tripEntity.TripInvoices = tripInvoicesEntities;

            var tripAccommodationEntities = new List<TripAccommodationEntity>();

            foreach (var accommodation in trip.TripAccommodations)
            {
                var accommodationEntity = accommodation.ConvertToEntity();

                tripAccommodationEntities.Add(accommodationEntity);

                var ac = accommodation;

                _unitOfWork.AddAfterCommitAction(() => ac.Id = accommodationEntity.TripAccommodationEntityId);
            }

            tripEntity.TripAccommodations = tripAccommodationEntities;

            var tripPartEntities = new List<TripPartEntity>();

            foreach (var part in trip.TripParts)
            {
                var partEntity = part.ConvertToEntity();

                tripPartEntities.Add(partEntity);

                var p = part;

                _unitOfWork.AddAfterCommitAction(() => p.Id = partEntity.TripPartEntityId);
            }

            tripEntity.TripParts = tripPartEntities;

            var tripLoanEntities = new List<TripLoanEntity>();

            foreach (var loan in trip.TripLoans)
            {
                var loanEntity = loan.ConvertToEntity();

                tripLoanEntities.Add(loanEntity);

                var l = loan;

                _unitOfWork.AddAfterCommitAction(() => l.Id = loanEntity.TripLoanEntityId);
            }

            tripEntity.TripLoans = tripLoanEntities;

            // Overlapping temporary trips of the same driver are removed before the new trip is
            // added, so the new trip replaces them.
            DeleteTemporaryTrip(trip);

            _unitOfWork.Trips.Add(tripEntity);

            // The trip's own id is queued after StoreInMemoryChanges, following the child id
            // actions registered in the loops above.
            _unitOfWork.StoreInMemoryChanges();
            _unitOfWork.AddAfterCommitAction(() => trip.Id = tripEntity.TripEntityId);
        }

        /// <summary>
        /// Deletes each temporary trip of this driver that overlaps the given trip: a temporary
        /// trip is kept only if it starts at or after the trip's end or finishes before the trip's
        /// start; for a trip from day 10 to day 12, a temporary trip from day 12 to day 14 is kept,
        /// but one from day 8 to day 10 is deleted because touching at the start counts as overlap.
        /// </summary>
        private void DeleteTemporaryTrip(Trip trip)
        {
            var driverId = trip.Driver.DriverId.Value;

            // The ids are materialised with ToList before deleting, so the deletes do not run
            // while the query result is still being enumerated.
            foreach (var id in _unitOfWork.Trips.GetAll().Where(x => x.DriverEntityId == driverId && x.IsTemporaryTrip && !(trip.EndDate <= x.StartDate || trip.StartDate > x.FinishDate)).Select(x => x.TripEntityId).ToList())
            {
                this.Delete(id);
            }
        }

        public void Delete(Trip trip)
        {
            Delete(trip.Id);
        }

        /// <summary>
        /// Child rows of every kind are deleted by their TripEntityId before the trip row they
        /// point to, so no child is left referring to a removed trip.
        /// </summary>
        public void Delete(int tripId)
        {
            _unitOfWork.TripInvoices.DeleteByExpression(x => x.TripEntityId == tripId);
            _unitOfWork.TripAccommodations.DeleteByExpression(x => x.TripEntityId == tripId);
            _unitOfWork.TripLoans.DeleteByExpression(x => x.TripEntityId == tripId);
            _unitOfWork.TripItems.DeleteByExpression(x => x.TripEntityId == tripId);
            _unitOfWork.TripParts.DeleteByExpression(x => x.TripEntityId == tripId);
            _unitOfWork.Trips.DeleteByExpression(x => x.TripEntityId == tripId);
        }

        /// <summary>
        /// With a time limit, only trips finishing strictly before it are removed, so a trip ending
        /// exactly at the limit is kept; without a limit, all trips of the driver and their child
        /// rows are deleted.
        /// </summary>
        public void DeleteOldTrips(Driver driver, DateTime? timeLimit)
        {
            var driverId = driver.DriverId.Value;

            if (timeLimit.HasValue)
            {
                // Child rows are selected through their Trip navigation, so they go first, while
                // the parent trips still exist for these filters to match.
                _unitOfWork.TripInvoices.DeleteByExpression(x => x.Trip.DriverEntityId == driverId && x.Trip.FinishDate < timeLimit.Value);
                _unitOfWork.TripAccommodations.DeleteByExpression(x => x.Trip.DriverEntityId == driverId && x.Trip.FinishDate < timeLimit.Value);
                _unitOfWork.TripLoans.DeleteByExpression(x => x.Trip.DriverEntityId == driverId && x.Trip.FinishDate < timeLimit.Value);
                _unitOfWork.TripItems.DeleteByExpression(x => x.Trip.DriverEntityId == driverId && x.Trip.FinishDate < timeLimit.Value);
                _unitOfWork.TripParts.DeleteByExpression(x => x.Trip.DriverEntityId == driverId && x.Trip.FinishDate < timeLimit.Value);
                _unitOfWork.Trips.DeleteByExpression(x => x.DriverEntityId == driverId && x.FinishDate < timeLimit.Value);

                return;
            }

            _unitOfWork.TripInvoices.DeleteByExpression(x => x.Trip.DriverEntityId == driverId);
            _unitOfWork.TripAccommodations.DeleteByExpression(x => x.Trip.DriverEntityId == driverId);
            _unitOfWork.TripLoans.DeleteByExpression(x => x.Trip.DriverEntityId == driverId);
            _unitOfWork.TripItems.DeleteByExpression(x => x.Trip.DriverEntityId == driverId);
            _unitOfWork.TripParts.DeleteByExpression(x => x.Trip.DriverEntityId == driverId);
            _unitOfWork.Trips.DeleteByExpression(x => x.DriverEntityId == driverId);
        }

        /// <summary>
        /// Loads the trip with its destination country, driver and driver cards, then fills each
        /// child collection with a separate query that carries the includes that child kind needs,
        /// and converts the assembled entity graph into a full business object.
        /// </summary>
        public Trip Load(int id)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var tripEntity = _unitOfWork.Trips.IncludeRelation<CountryDictionaryEntity>(trip => trip.DestinationCountry)
                                              .IncludeRelation<DriverEntity>(trip => trip.Driver)
                                              .IncludeRelation<List<DriverCardEntity>>(trip => trip.Driver.DriverCards)
                                              .GetByExpression(trip => trip.TripEntityId == id);

                tripEntity.TripItems = _unitOfWork.TripItems.IncludeRelation<CountryDictionaryEntity>(entity => entity.DestinationCountry)
                                                        .IncludeRelation<VehicleEntity>(entity => entity.Vehicle)
                                                        .IncludeRelation<List<VehicleIdentificationEntity>>(entity => entity.Vehicle.VehicleIdentifications)
                                                        .Find(entity => entity.TripEntityId == id)
                                                        .ToList();

                tripEntity.TripInvoices = _unitOfWork.TripInvoices.IncludeRelation<CurrencyDictionaryEntity>(entity => entity.Currency)
                                                              .IncludeRelation<PaymentMethodDictionaryEntity>(entity => entity.PaymentMethod)
                                                              .Find(entity => entity.TripEntityId == id)
                                                              .ToList();

                tripEntity.TripAccommodations = _unitOfWork.TripAccommodations.IncludeRelation<CurrencyDictionaryEntity>(entity => entity.Currency)
                                                                          .IncludeRelation<CountryDictionaryEntity>(entity => entity.Country)
                                                                          .Find(entity => entity.TripEntityId == id)
                                                                          .ToList();

                // Parts load two levels deep: their rates and the currency of each rate, which the
                // included Select path pulls into the same query.
                tripEntity.TripParts = _unitOfWork.TripParts.IncludeRelation<CountryDictionaryEntity>(entity => entity.Country)
                                                        .IncludeRelation<CurrencyDictionaryEntity>(entity => entity.AmountCurrency)
                                                        .IncludeRelation<List<TripPartRateEntity>>(entity => entity.PartRates)
                                                        .IncludeRelation<IEnumerable<CurrencyDictionaryEntity>>(entity => entity.PartRates.Select(y => y.RateCurrency))
                                                        .Find(entity => entity.TripEntityId == id)
                                                        .ToList();

                tripEntity.TripLoans = _unitOfWork.TripLoans.IncludeRelation<CurrencyDictionaryEntity>(entity => entity.Currency)
                                                        .Find(entity => entity.TripEntityId == id)
                                                        .ToList();

                return tripEntity.ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Unknown ids fall back to Add; for an existing trip every child collection is replaced
        /// rather than matched: all stored rows of that kind for the trip are removed, then the
        /// passed ones are added again with their Trip back-reference set.
        /// </summary>
        public void AddOrUpdate(Trip selectedTrip)
        {

            if (!_unitOfWork.Trips.Exists(entity => entity.TripEntityId == selectedTrip.Id))
            {
                this.Add(selectedTrip);
                return;
            }

            // The converted entity supplies the id for the child removals and is the object later
            // passed to Trips.Update.
            var tripEntity = selectedTrip.ConvertToEntity();

            //Remove previous items
            var tripItemStorage = new TripItemStorage(this._unitOfWork);
            tripItemStorage.RemoveAll(tripEntity.TripEntityId);

            //Save passed items
            foreach (var tripItem in selectedTrip.TripItems)
            {
                // Each child is pointed back at the trip before saving, so the child storage can
                // use the owning trip.
                tripItem.Trip = selectedTrip;
                tripItemStorage.Add(tripItem);
            }

            //Remove previous invoices
            var tripInvoicesStorage = new TripInvoicesStorage(this._unitOfWork);
            tripInvoicesStorage.RemoveAll(tripEntity.TripEntityId);

            //Save passed invoices
            foreach (var tripInvoices in selectedTrip.TripInvoices)
            {
                tripInvoices.Trip = selectedTrip;
                tripInvoicesStorage.Add(tripInvoices);
            }

            //Remove previous accommodations
            var tripAccommodationsStorage = new TripAccommodationsStorage(this._unitOfWork);
            tripAccommodationsStorage.RemoveAll(tripEntity.TripEntityId);

            //Save passed accommodations
            foreach (var tripAccommodations in selectedTrip.TripAccommodations)
            {
                tripAccommodations.Trip = selectedTrip;
                tripAccommodationsStorage.Add(tripAccommodations);
            }

            //Remove previous parts
            var tripPartStorage = new TripPartStorage(this._unitOfWork);
            tripPartStorage.RemoveAll(tripEntity.TripEntityId);

            //Save passed parts
            foreach (var tripPart in selectedTrip.TripParts)
            {
                tripPart.Trip = selectedTrip;
                tripPartStorage.Add(tripPart);
            }

            //Remove previous loans
            var tripLoansStorage = new TripLoanStorage(this._unitOfWork);
            tripLoansStorage.RemoveAll(tripEntity.TripEntityId);

            //Save passed loans
            foreach (var tripLoan in selectedTrip.TripLoans)
            {
                tripLoan.Trip = selectedTrip;
                tripLoansStorage.Add(tripLoan);
            }

            // As in Add, overlapping temporary trips of the driver are removed before the trip
            // itself is updated.
            DeleteTemporaryTrip(selectedTrip);

            this._unitOfWork.Trips.Update(tripEntity);
        }

        /// <summary>
        /// Loads each trip's entity with tracking so the changed IsTripSettled flag is seen by the
        /// unit of work; trips whose id has no row are skipped, and this method calls no save
        /// itself.
        /// </summary>
        public void SettleTrips(List<Trip> trips)
        {
            foreach (var trip in trips)
            {
                var tripEntity = this._unitOfWork.Trips.FindWithTracking(x => x.TripEntityId == trip.Id).FirstOrDefault();

                if (tripEntity != null)
                {
                    tripEntity.IsTripSettled = true;
                }
            }
        }
    }
}
