/*
 * Reads, validates, writes and deletes drivers and their driver cards through one shared unit of
 * work. It converts between entities and business objects with ConvertToEntity and
 * ConvertToBusinessObject. Add and AddOrUpdate first fill empty country ids with the homeland,
 * then check that CustomId, ExternalId and GpsId are unique. They queue the entities and register
 * after-commit actions that copy database ids back onto the business driver and its cards, then
 * call StoreInMemoryChanges. Most lookups resolve a countries dictionary from the Unity container
 * for the conversion. Card deletion deletes or detaches every row that refers to the card before
 * removing the card itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using log4net;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Exceptions;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Storage.UnityExtensions;
using Country = ObvoRa.DataModel.Containers.Dictionaries.Country;
using Driver = ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Storage
{
	public class DriverStorage : IDriverStorage
	{
		/// <summary>
		/// Every repository call, in-memory store and after-commit action in this class goes
		/// through this single unit of work.
		/// </summary>
		private readonly IUnitOfWork _unitOfWork;

		public DriverStorage(IUnitOfWork unitOfWork)
		{
			// A null unit of work fails at construction with a plain Exception, so no method needs
			// its own null check.
			_unitOfWork = unitOfWork ?? throw new Exception("UnitOfWork nie może być nullem");
		}

		public int CountActiveDrivers()
		{
			// Tracking is switched off because the entities are only counted. Only rows with
			// IsActive set are counted.
			using (_unitOfWork.SetNoTracking())
				return _unitOfWork.Drivers.GetAll().Count(i => i.IsActive);
		}

		public ICollection<Driver.Driver> LoadAll(bool loadActiveOnly = true)
		{
			using (_unitOfWork.SetNoTracking())
			{
				// The null-conditional call leaves the dictionary null when no IModelCreator
				// resolves, and the conversion then receives null.
				var countriesDictionary = UnityContainerHelper.ResolveType<IModelCreator>()
					?.Create<CountriesDictionary>();

				// Cards are included so that every business driver carries its cards. The IsActive
				// filter is applied before ToList, so with loadActiveOnly true only active rows
				// are read.
				var driverEntities = _unitOfWork.Drivers.IncludeRelation(i => i.DriverCards).GetAll();

				var drivers = loadActiveOnly ? driverEntities.Where(i => i.IsActive).ToList() : driverEntities.ToList();
				var businessDrivers = drivers.Select(driver => driver.ConvertToBusinessObject(countriesDictionary))
											 .ToList();
				return businessDrivers;
			}
		}

		/// <summary>
		/// Dodawanie kierowcy do bazy danych.
		/// </summary>
		/// <param name="driver">Kierowca</param>
		public void Add(Driver.Driver driver)
		{
			// The entity is built first so that the default countries and the uniqueness checks
			// act on the values that will be stored.
			var driverEntity = driver.ConvertToEntity();
			// Runs before validation, so each zero country id is already replaced by the homeland
			// when the entity is queued.
			SetDefaultCountry(driverEntity);
			//Walidacja
			CheckDriverCustomId(driverEntity);
			// Each check throws a Duplicate…Exception carrying "Surname Name", and the entity is
			// then never added.
			CheckDriverExternalId(driverEntity);
			CheckDriverGpslId(driverEntity);

			_unitOfWork.Drivers.Add(driverEntity);
			// The database id exists only after commit, so it is copied back later. Until then
			// driver.DriverId keeps its current value.
			_unitOfWork.AddAfterCommitAction(() => driver.DriverId = driverEntity.DriverEntityId);

			//Po Update kierowcy, karteczki kierowcy maja ustawione Id po Commit. Trzeba je posetowac recznie wprzód
			AfterCommitActionActualizeDriverCardIdsBasedOnDriverCardEntityId(driver.DriverCards,
				driverEntity.DriverCards);

			// Keeps the queued driver, its cards and the registered actions in the unit of work's
			// in-memory changes.
			_unitOfWork.StoreInMemoryChanges();
		}

		/// <summary>
		/// driverCardDetails only decides the early true result. The card numbers checked are all
		/// those in driver.DriverCards, compared against one snapshot of card numbers and their
		/// owners.
		/// </summary>
		public bool IsDriverCardUnique(Driver.Driver driver, DriverCardDetails driverCardDetails)
		{
			//przejście testowe
			if (driverCardDetails == null || driverCardDetails.CardNumber == null)
				return true;

			//nie jest potrzebne nowe zapytanie do bazy. Wystarcza tu jedyie stworzenie blisko 1 tys nowych wierszy do List
			List<DriverUnityExtension.CardNumberAndDriverId>
				cardAndDriverIds = _unitOfWork.GetAllCardAndDriverIds(); //Wywołanie tylko jedno na DriverStorage

			//Kierowca ma driverId=0, dlatego że to kierowca w ktorym szukamy numer karty
			if (driver.DriverId == null || driver.DriverId.Value == 0)
			{
				// A driver without an id is not unique if any stored driver owns any of its card
				// numbers.
				if (_unitOfWork.GetDriverEntityIdByCardNumber(cardAndDriverIds,
						driver.DriverCards.Select(i => i.CardNumber)).Any())
				{
					return false;
				}
			}
			else
			{
				// A saved driver may own its own cards. For driver 7, owners [7] give true, while
				// owners [7, 12] count one foreign owner and give false.
				if (_unitOfWork.GetDriverEntityIdByCardNumber(cardAndDriverIds, driver.DriverCards.Select(i => i.CardNumber))
							   .Count(x => x != driver.DriverId.Value) > 0)
				{
					return false;
				}
			}

			return true;
		}

		public Driver.Driver GetDriverEntityBySsnOrCardNumber(string ssn, string cardNumber)
		{
			// A row matches when PESEL equals the given ssn or one of its cards has the given
			// number. An empty or null argument disables its branch, so with both empty nothing
			// matches.
			var driverEntity = _unitOfWork.Drivers
										  .IncludeRelation(r => r.DriverCards)
										  .GetAll()
										  .FirstOrDefault(x =>
											  !string.IsNullOrEmpty(ssn) && x.PESEL == ssn ||
											  !string.IsNullOrEmpty(cardNumber) && x.DriverCards.Any(c => c.CardNumber == cardNumber));

			// Returns null when nothing matches. No countries dictionary is passed to the
			// conversion here.
			return driverEntity?.ConvertToBusinessObject();
		}

		/// <summary>
		/// Uzytkownik przy dodawaniu danych ECDF z jednego pliku, bedzie mogł wybrac że 1 karta w tym pliku należy do 
		/// innego kierowcy (operacja Re-Assign). Wtym Commit in memory znajduje się zmiana przypisania karty do 
		/// szukanego kierowcy i odłączenie jej od obecnego.
		/// </summary>
		public void AssignCardToAnotherDriver(Driver.Driver currentDriver, DriverCardDetails driverCardDetails, Driver.Driver driverToAssign)
		{
			// Without a card number there is nothing to reassign, and the method returns silently.
			if (driverCardDetails == null || driverCardDetails.CardNumber == null)
				return;

			// The entity is built with the target driver's id, so the Update moves the card to
			// that driver. DriverId.Value throws if the target has no id.
			var driverCard = driverCardDetails.ConvertToEntity(driverToAssign.DriverId.Value);

			//Jawna informacja że karta jest przypisana manualnie. W przypadku sciągania danych z karty numer automatyczny nie jest potrzebny
			driverCard.IsAttachedByUser = true;

			_unitOfWork.DriverCards.Update(driverCard);
		}

		/// <summary>
		/// Usuwanie kierowcy
		/// Dodanie usuwania danych w Attestation i Data Access Events
		/// </summary>
		public void DeleteDriver(Driver.Driver driver)
		{
			// DriverId.Value throws InvalidOperationException when the driver has never been given
			// an id.
			var driverId = driver.DriverId.Value;

			// Attestations, data access events and violations tied to the driver are deleted
			// first, and the driver row is deleted last.
			using (_unitOfWork.SetNoTracking())
			{
				// USUWANIE DANYCH DRIVER AUTHORISATION		   SW-3934
				_unitOfWork.DriverAttestations.DeleteByExpression(x => x.DriverEntityId == driverId);

				// USUWANIE DOSTEPU DO DANYCH				   SW-3934
				_unitOfWork.DataAccessEvents.DeleteByExpression(x => x.DriverEntityId == driverId);

				// Usuwanie Violations 						   SW-3934
				_unitOfWork.ViolationsOutOfDates.DeleteByExpression(x => x.DriverEntityId == driverId);

				//usuwanie tylko po kluczu DriverEntityId
				_unitOfWork.Drivers.DeleteByExpression(x => x.DriverEntityId == driverId);
			}
		}

		/// <summary>
		/// Usuwanie karty kierowcy
		/// </summary>
		public void DeleteDriverCard(Driver.Driver currentDriver, DriverCardDetails driverCardDetails)
		{
			using (_unitOfWork.SetNoTracking())
			{
				// An id of 0 means the card was never stored, so there is nothing to delete.
				if (driverCardDetails == null || driverCardDetails.DriverCardId == 0)
					return;
				var id = driverCardDetails.DriverCardId;

				// Rows that belong only to the card, such as activities, places, download history
				// and merged activities, are deleted outright.
				_unitOfWork.DriverActivities.DeleteByExpression(x => x.DriverCardEntityId == id);
				_unitOfWork.DriverCardActivities.DeleteByExpression(x => x.DriverCardEntityId == id);
				_unitOfWork.DriverOutOfScopes.DeleteByExpression(x => x.DriverCardEntityId == id);
				_unitOfWork.DriverPlaces.DeleteByExpression(x => x.DriverCardEntityId == id);
				_unitOfWork.DriverGnssPlaceRecords.DeleteByExpression(x => x.DriverCardEntityId == id);
				_unitOfWork.DriverCardDownloadHistory.DeleteByExpression(x => x.DriverCardEntityId == id);
				_unitOfWork.CardFileToDriverCards.DeleteByExpression(x => x.DriverCardEntityId == id);
				_unitOfWork.MergedDriverActivities.DeleteByExpression(x => x.DriverCardEntityId == id);
				_unitOfWork.VehiclesUsed.DeleteByExpression(x => x.DriverCardEntityId == id);

				// Vehicle events without a vehicle identification (id 0) are deleted. Those that
				// still belong to a vehicle are kept, and the loop below only clears their card
				// reference.
				_unitOfWork.VehicleEvents.DeleteByExpression(x => x.DriverCardEntityId == id &&
																  x.VehicleIdentificationEntityId == 0);
				foreach (var vehicleEvent in _unitOfWork.VehicleEvents.GetAll()
														.Where(x => x.DriverCardEntityId == id))
				{
					vehicleEvent.DriverCardEntityId = null;
					_unitOfWork.VehicleEvents.Update(vehicleEvent);
				}

				// Vehicle faults follow the same rule as vehicle events: unlinked ones are deleted
				// and vehicle-linked ones are detached.
				_unitOfWork.VehicleFaults.DeleteByExpression(x => x.DriverCardEntityId == id &&
																  x.VehicleIdentificationEntityId == 0);
				foreach (var vehicleEvent in _unitOfWork.VehicleFaults.GetAll()
														.Where(x => x.DriverCardEntityId == id))
				{
					vehicleEvent.DriverCardEntityId = null;
					_unitOfWork.VehicleFaults.Update(vehicleEvent);
				}

				// Vehicle-side records are kept for the vehicle; only their link to the card is
				// set to null and stored through Update.
				foreach (var vehicleActivity in _unitOfWork.VehicleActivities.GetAll()
														   .Where(x => x.DriverCardEntityId == id))
				{
					vehicleActivity.DriverCardEntityId = null;
					_unitOfWork.VehicleActivities.Update(vehicleActivity);
				}

				foreach (var vehicleActivity in _unitOfWork.VehicleCardActivities.GetAll()
														   .Where(x => x.DriverCardEntityId == id))
				{
					vehicleActivity.DriverCardEntityId = null;
					_unitOfWork.VehicleCardActivities.Update(vehicleActivity);
				}

				foreach (var vehicleActivity in _unitOfWork.VehicleOdometerValues.GetAll()
														   .Where(x => x.DriverCardEntityId == id))
				{
					vehicleActivity.DriverCardEntityId = null;
					_unitOfWork.VehicleOdometerValues.Update(vehicleActivity);
				}

				foreach (var vehicleActivity in _unitOfWork.VehicleOutOfScopes.GetAll()
														   .Where(x => x.DriverCardEntityId == id))
				{
					vehicleActivity.DriverCardEntityId = null;
					_unitOfWork.VehicleOutOfScopes.Update(vehicleActivity);
				}

				foreach (var vehiclePlaces in _unitOfWork.VehiclePlaces.GetAll()
														 .Where(x => x.DriverCardEntityId == id))
				{
					vehiclePlaces.DriverCardEntityId = null;
					_unitOfWork.VehiclePlaces.Update(vehiclePlaces);
				}

				foreach (var vehicleGnssPlaceRecord in _unitOfWork.VehicleGnssPlaceRecords.GetAll()
																  .Where(x => x.DriverCardEntityId == id))
				{
					vehicleGnssPlaceRecord.DriverCardEntityId = null;
					_unitOfWork.VehicleGnssPlaceRecords.Update(vehicleGnssPlaceRecord);
				}

				// The detachments are stored before the card row is deleted, so no kept vehicle
				// record still points at the removed card.
				_unitOfWork.StoreInMemoryChanges();

				_unitOfWork.DriverCards.DeleteByExpression(x => x.DriverCardEntityId == id);
			}
		}


		/// <summary>
		/// Dodawanie/Aktualizacja kierowcy
		/// </summary>
		/// <param name="driver">Kierowca</param>
		public void AddOrUpdate(Driver.Driver driver)
		{
			// An id of 0 means the driver is new and goes through Add. A null DriverId makes this
			// cast throw.
			if ((int)driver.DriverId == 0)
			{
				Add(driver);
				return;
			}

			var driverId = driver.DriverId.Value;
			var driverEntity = driver.ConvertToEntity();

			//Aktualizuej Row Version z Db - #16097157
			var currentDriverEntity = _unitOfWork.Drivers.GetByExpression(x => x.DriverEntityId == driverId);
			if (currentDriverEntity != null)
			{
				driverEntity.RowVersion = currentDriverEntity.RowVersion;
			}

			SetDefaultCountry(driverEntity);
			//Walidacja
			CheckDriverCustomId(driverEntity);
			CheckDriverExternalId(driverEntity);
			CheckDriverGpslId(driverEntity);

			// Cards are queued before the driver. Cards with id 0 are added, and the rest are
			// updated together with their download history.
			AddOrUpdateCards(driverEntity.DriverCards);
			_unitOfWork.Drivers.Update(driverEntity);

			//Po Update kierowcy, karteczki kierowcy maja ustawione Id po Commit. Trzeba je posetowac recznie wprzód
			AfterCommitActionActualizeDriverCardIdsBasedOnDriverCardEntityId(driver.DriverCards,
				driverEntity.DriverCards);

			// The after-commit action registered above fills the card ids once the new cards have
			// been given ids.
			_unitOfWork.StoreInMemoryChanges();
		}

		/// <summary>
		/// Dodawanie bądź pominęcie jesli kierowca z daną kartą istnieje
		/// </summary>
		public List<Driver.Driver> AddIfNotExist(List<Driver.Driver> drivers)
		{
			var notAddedDrivers = new List<Driver.Driver>();
			// The snapshot of card owners is taken once, before the loop, so each check sees only
			// the owners present at that point.
			var cardAndDriverIds = _unitOfWork
				.GetAllCardAndDriverIds(); //Wywołanie tylko jedno na DriverStorage

			foreach (var driver in drivers)
			{
				// A driver any of whose card numbers already has an owner is skipped and returned
				// to the caller instead of being added.
				if (_unitOfWork.GetDriverEntityIdByCardNumber(cardAndDriverIds,
						driver.DriverCards.Select(i => i.CardNumber)).Any())
				{
					notAddedDrivers.Add(driver);
					continue; //pomijamy kierowce pozniej wyświetlimy wiadomość
				}

				Add(driver);
			}

			return notAddedDrivers;
		}

		/// <summary>
		/// Like the three setters below, this reads the row by id, returns silently if it is
		/// missing, and queues an explicit Update of the one changed field.
		/// </summary>
		public void UpdatePositionInFrance(int driverId, string positionInFrance)
		{
			using (_unitOfWork.SetNoTracking())
			{
				var driver = _unitOfWork.Drivers.GetAll().FirstOrDefault(x => x.DriverEntityId == driverId);

				if (driver == null)
					return;

				driver.PositionInFrance = positionInFrance;
				_unitOfWork.Drivers.Update(driver);
			}
		}

		public void UpdateSex(int driverId, Sex driverSex)
		{
			using (_unitOfWork.SetNoTracking())
			{
				var driver = _unitOfWork.Drivers.GetAll().FirstOrDefault(x => x.DriverEntityId == driverId);

				if (driver == null)
					return;

				// The Sex value is stored as its numeric value in a short column.
				driver.DriverSex = (short)driverSex;
				_unitOfWork.Drivers.Update(driver);
			}
		}

		public void UpdateWorkingStart(int driverId, DateTime? workingStartTime)
		{
			using (_unitOfWork.SetNoTracking())
			{
				var driver = _unitOfWork.Drivers.GetAll().FirstOrDefault(x => x.DriverEntityId == driverId);

				if (driver == null)
					return;

				driver.WorkingStartTime = workingStartTime;
				_unitOfWork.Drivers.Update(driver);
			}
		}

		public void UpdatePositionInAustria(int driverId, string positionInAustria)
		{
			using (_unitOfWork.SetNoTracking())
			{
				var driver = _unitOfWork.Drivers.GetAll().FirstOrDefault(x => x.DriverEntityId == driverId);

				if (driver == null)
					return;

				driver.PositionInAustria = positionInAustria;
				_unitOfWork.Drivers.Update(driver);
			}
		}

		public Driver.Driver Load(int driverId)
		{
			// Returns null when no driver has this id. Otherwise the driver is converted with the
			// countries dictionary.
			var driverEntity = _unitOfWork.GetDriverEntityById(driverId);

			if (driverEntity == null)
				return null;

			var countriesDictionary = UnityContainerHelper.ResolveType<IModelCreator>()
				?.Create<CountriesDictionary>();

			var driver = driverEntity.ConvertToBusinessObject(countriesDictionary);

			return driver;
		}

		public List<Driver.Driver> Load(string driverFullName)
		{
			// An empty or null name returns null rather than an empty list.
			if (string.IsNullOrEmpty(driverFullName))
				return null;

			var countriesDictionary = UnityContainerHelper.ResolveType<IModelCreator>()
				?.Create<CountriesDictionary>();

			// With a space, all spaces are removed and the text is lowercased before comparing
			// with Name+Surname and Surname+Name. For example, "Ab Cd" becomes "abcd", which
			// matches Name "Ab" with Surname "Cd" in either order. GpsId is compared with the
			// unchanged input.
			if (driverFullName.IndexOf(" ") != -1)
			{
				var firstNameAndSurname = driverFullName.Replace(" ", "").ToLower();

				//Do uzycia LINQ to SQL nalezy poprzedzic ToList()
				var drivers = _unitOfWork.Drivers
										 .IncludeRelation(i => i.DriverCards)
										 .GetAll()
										 .Where(d => (d.Name + d.Surname).Replace(" ", "").ToLower() ==
													 firstNameAndSurname
													 || (d.Surname + d.Name).Replace(" ", "").ToLower() ==
													 firstNameAndSurname
													 || d.GpsId == driverFullName);
				var businessDrivers = drivers.ToList()
											 .Select(d => d.ConvertToBusinessObject(countriesDictionary))
											 .ToList();
				return businessDrivers;
			}

			// Without a space, only an exact Surname or GpsId match counts, with no case folding.
			var driversEntitites = _unitOfWork.Drivers
											  .IncludeRelation(i => i.DriverCards)
											  .GetAll()
											  .Where(d => d.Surname == driverFullName ||
														  d.GpsId == driverFullName);
			var driversList = driversEntitites.ToList()
											  .Select(d => d.ConvertToBusinessObject(countriesDictionary))
											  .ToList();
			return driversList;
		}

		public ICollection<Driver.Driver> Load(List<int> ids)
		{
			using (_unitOfWork.SetNoTracking())
			{
				//Do uzycia LINQ to SQL nalezy poprzedzic ToList()
				var drivers = _unitOfWork.Drivers
										 .IncludeRelation(i => i.DriverCards)
										 .GetAll()
										 .Where(d => ids.Contains(d.DriverEntityId))
										 .ToList();

				// No countries dictionary is passed here, unlike the other Load overloads.
				var businessDrivers = drivers.Select(driver => driver.ConvertToBusinessObject())
											 .ToList();
				return businessDrivers;
			}
		}

		public Driver.Driver Load(IEnumerable<DriverCardNumber> driverCards)
		{
			var driverEntity = _unitOfWork.GetDriverEntityByCardNumber(driverCards);
			if (driverEntity == null)
				return null;

			var countriesDictionary = UnityContainerHelper.ResolveType<IModelCreator>()
				?.Create<CountriesDictionary>();
			var driver = driverEntity.ConvertToBusinessObject(countriesDictionary);
			return driver;
		}

		public List<Driver.Driver> LoadAll(IEnumerable<DriverCardNumber> driverCards)
		{
			using (_unitOfWork.SetNoTracking())
			{
				var cardAndDriverIds =
					_unitOfWork.GetAllCardAndDriverIds(); //Wywołanie tylko jedno na DriverStorage

				// This yields the ids of the stored owners of the given card numbers. Each owner
				// is then loaded and converted one by one.
				var ids = _unitOfWork.GetDriverEntityIdByCardNumber(cardAndDriverIds, driverCards);


				var countriesDictionary = UnityContainerHelper.ResolveType<IModelCreator>()
															  ?.Create<CountriesDictionary>();
				var drivers = new List<Driver.Driver>();

				foreach (var id in ids)
				{
					drivers.Add(_unitOfWork.GetDriverEntityById(id).ConvertToBusinessObject(countriesDictionary));
				}

				return drivers;
			}
		}

		public void ActivateOrDeactivateDrivers(List<Driver.Driver> drivers)
		{
			// DriverId.Value throws if any driver in the list has no id.
			var driversIds = drivers.Select(x => x.DriverId.Value)
									.ToList();

			var driversToUpdate = _unitOfWork.Drivers
											 .GetAll()
											 .Where(x => driversIds.Contains(x.DriverEntityId))
											 .ToList();

			// This flips the state rather than setting it, so an active driver becomes inactive
			// and an inactive one becomes active. Contains matches each id at most once.
			driversToUpdate.ForEach(x => x.IsActive = !x.IsActive);

			_unitOfWork.Drivers.Update(driversToUpdate);
		}

		private void CheckDriverCustomId(DriverEntity driverEntity)
		{
			if (!String.IsNullOrEmpty(driverEntity.CustomId))
			{
				// Rows with the same DriverEntityId are excluded, so a driver that keeps its own
				// CustomId passes. The check is skipped for an empty value.
				if (_unitOfWork.Drivers
							   .GetAll()
							   .Count(x => x.CustomId == driverEntity.CustomId &&
										   x.DriverEntityId != driverEntity.DriverEntityId) > 0)
				{
					throw new DuplicateDriverCustomIdException(driverEntity.Surname + " " + driverEntity.Name);
				}
			}
		}

		private void CheckDriverExternalId(DriverEntity driverEntity)
		{
			if (!String.IsNullOrEmpty(driverEntity.ExternalId))
			{
				if (_unitOfWork.Drivers
							   .GetAll()
							   .Count(x => x.ExternalId == driverEntity.ExternalId &&
										   x.DriverEntityId != driverEntity.DriverEntityId) > 0)
				{
					throw new DuplicateDriverExternalIdException(driverEntity.Surname + " " + driverEntity.Name);
				}
			}
		}

		private void CheckDriverGpslId(DriverEntity driverEntity)
		{
			if (!String.IsNullOrEmpty(driverEntity.GpsId))
			{
				if (_unitOfWork.Drivers
							   .GetAll()
							   .Count(x => x.GpsId == driverEntity.GpsId &&
										   x.DriverEntityId != driverEntity.DriverEntityId) > 0)
				{
					throw new DuplicateDriverGpsIdException(driverEntity.Surname + " " + driverEntity.Name);
				}
			}
		}

		private void AddOrUpdateCards(IEnumerable<DriverCardEntity> driverCardEntities)
		{
			foreach (var driverCardEntity in driverCardEntities)
			{
				// An id of 0 marks a card that is not stored yet.
				if (driverCardEntity.DriverCardEntityId == 0)
				{
					_unitOfWork.DriverCards.Add(driverCardEntity);
				}
				else
				{
					// History ids are first resolved from stored rows by card id and download
					// time. Entries still at 0 after that are then added as new rows.
					ActualizeCardDownloadHistoryEntityIdBasedOnDownloadTime(driverCardEntity.CardDownloadHistory);
					AddNotExistingCardDownloadHistory(driverCardEntity.CardDownloadHistory);
					_unitOfWork.DriverCards.Update(driverCardEntity);
				}
			}
		}

		private void ActualizeCardDownloadHistoryEntityIdBasedOnDownloadTime(
			List<DriverCardDownloadHistoryEntity> cardDownloadHistory)
		{
			if (cardDownloadHistory == null || !cardDownloadHistory.Any())
				return;

			foreach (var driverCardHistory in cardDownloadHistory)
			{
				var driverCardDownloadHistoryId =
					GetDriverCardDownloadHistoryIdBasedOnDownloadTime(driverCardHistory.DriverCardEntityId,
						driverCardHistory.DownloadTime);

				//przypisanie wartości
				driverCardHistory.DriverCardDownloadHistoryEntityId = driverCardDownloadHistoryId;
			}
		}

		private int GetDriverCardDownloadHistoryIdBasedOnDownloadTime(int driverCardEntityId, DateTime downloadTime)
		{
			// Returns the id of the first stored row for the card with exactly this download time,
			// or 0 when there is none.
			var driverCardHistoryId = _unitOfWork.DriverCardDownloadHistory
												 .GetAll()
												 .Where(i => i.DriverCardEntityId == driverCardEntityId
															 && i.DownloadTime == downloadTime)
												 .Select(i => i.DriverCardDownloadHistoryEntityId)
												 .ToList();

			if (driverCardHistoryId.Any())
				return driverCardHistoryId.First();

			return 0;
		}

		public Driver.Driver GetDriverEntityByExternalId(string externalId)
		{
			// Pobieramy referencje do słownika krajów.
			var countriesDictionary = UnityContainerHelper.ResolveType<IModelCreator>()
														  ?.Create<CountriesDictionary>();

			// The first driver whose ExternalId equals the argument is returned. A null argument
			// is compared as it is.
			var driverEntity = _unitOfWork.Drivers.IncludeRelation(r => r.DriverCards)
										  .GetAll()
										  .FirstOrDefault(i => i.ExternalId == externalId);

			if (driverEntity == null)
			{
				return null;
			}

			return driverEntity.ConvertToBusinessObject(countriesDictionary);
		}

		public Driver.Driver GetDriverEntityByCustomId(string customId)
		{
			// Pobieramy referencje do słownika krajów.
			var countriesDictionary = UnityContainerHelper.ResolveType<IModelCreator>()
														  ?.Create<CountriesDictionary>();

			// Same lookup as by ExternalId, using CustomId.
			var driverEntity = _unitOfWork.Drivers.IncludeRelation(r => r.DriverCards)
										  .GetAll()
										  .FirstOrDefault(i => i.CustomId == customId);

			if (driverEntity == null)
			{
				return null;
			}

			return driverEntity.ConvertToBusinessObject(countriesDictionary);
		}

		public Driver.Driver GetDriverEntityByPesel(string pesel)
		{
			var countriesDictionary = UnityContainerHelper.ResolveType<IModelCreator>()
														  ?.Create<CountriesDictionary>();

			// Same lookup as by ExternalId, using PESEL.
			var driverEntity = _unitOfWork.Drivers.IncludeRelation(r => r.DriverCards)
										  .GetAll()
										  .FirstOrDefault(i => i.PESEL == pesel);

			if (driverEntity == null)
			{
				return null;
			}

			return driverEntity.ConvertToBusinessObject(countriesDictionary);
		}

		#region private methods

		private void SetDefaultCountry(DriverEntity entity)
		{
			// When all five country ids are set, the homeland is not loaded at all.
			if (entity.BirthCountryId != 0
				&& entity.NationalityId != 0
				&& entity.CountryId != 0
				&& entity.A1CertificateIssuerId != 0
				&& entity.DriverIdCardNumberIssuingCountryId != 0
			   )
			{
				return;
			}

			// The homeland is read once through a CountriesDictionaryStorage on the same unit of
			// work. Only ids equal to 0 are replaced: with BirthCountryId 0 and the other four
			// set, only BirthCountryId changes.
			var countryDictionary = new CountriesDictionaryStorage(_unitOfWork);
			var defaultCountry = countryDictionary.GetHomeland();

			// Ustawiamy dla kierowcy wartości domyślne.
			if (entity.BirthCountryId == 0)
			{
				entity.BirthCountryId = defaultCountry.Id;
			}

			if (entity.NationalityId == 0)
			{
				entity.NationalityId = defaultCountry.Id;
			}

			if (entity.CountryId == 0)
			{
				entity.CountryId = defaultCountry.Id;
			}

			if (entity.A1CertificateIssuerId == 0)
			{
				entity.A1CertificateIssuerId = defaultCountry.Id;
			}

			if (entity.DriverIdCardNumberIssuingCountryId == 0)
			{
				entity.DriverIdCardNumberIssuingCountryId = defaultCountry.Id;
			}
		}

		private void AddNotExistingCardDownloadHistory(List<DriverCardDownloadHistoryEntity> cardDownloadHistory)
		{
			if (cardDownloadHistory == null || !cardDownloadHistory.Any())
				return;

			// Only entries still at id 0 are added. ToList takes a snapshot before the adds.
			foreach (var item in cardDownloadHistory
				.Where(i => i.DriverCardDownloadHistoryEntityId == 0)
				.ToList())
			{
				_unitOfWork.DriverCardDownloadHistory.Add(item);
			}
		}

		private void AfterCommitActionActualizeDriverCardIdsBasedOnDriverCardEntityId(
			IEnumerable<DriverCardDetails> driverCards, List<DriverCardEntity> driverCardEntities
		 )
		{
			// This runs after commit, when every card has its database id. Each business card is
			// matched to its entity by CardNumber.Value, and First throws
			// InvalidOperationException if no entity has that number.
			_unitOfWork.AddAfterCommitAction(() =>
			{
				if (driverCards == null)
					return;

				foreach (var driverCard in driverCards)
				{
					//Pozeruje najpierw po Commit
					driverCard.DriverCardId = driverCardEntities
											  .First(i => i.CardNumber == driverCard.CardNumber.Value)
											  .DriverCardEntityId;
				}
			}
						);
		}

		#endregion
	}
}
