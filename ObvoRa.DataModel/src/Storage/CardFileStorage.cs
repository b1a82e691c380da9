/*
 * Stores card files and links each one to either a driver card or a vehicle identification, and
 * loads them back by card number or registration number. CardFileStorage writes the file row and
 * then the link row through two helper stores that share its unit of work. Its loads and public
 * Add methods run inside a SetNoTracking scope that is disposed when the method ends. The
 * driver-side query projects into a light DTO, while the vehicle-side query returns link entities
 * with the file and vehicle relations included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Storage.UnityExtensions;

namespace ObvoRa.DataModel.Storage
{
    public class CardFileStorage : ICardFileStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly CardFileToDriverCardStorage _cardFileToDriverCardStorage;
        private readonly CardFileToVehicleIdentificationStorage _cardFileToVehicleIdentificationStorage;

        public CardFileStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
                throw new Exception("UnitOfWork nie może być nullem");

            _unitOfWork = unitOfWork;
            _cardFileToDriverCardStorage = new CardFileToDriverCardStorage(_unitOfWork);
            _cardFileToVehicleIdentificationStorage = new CardFileToVehicleIdentificationStorage(_unitOfWork);
        }

        /// <summary>
        /// ToList is called inside the using block, so the query runs while the no-tracking scope
        /// is still active and not later, after it has been disposed.
        /// </summary>
        public List<DriverCardFile> Load(List<DriverCardNumber> driverCardNumbers)
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _cardFileToDriverCardStorage.GetCardFiles(driverCardNumbers).
                    ToList().ConvertToBusinessObject().ToList();
             }
        }

        public List<VehicleCardFile> Load(List<VehicleRegistrationNumber> vehicleRegistrationNumbers)
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _cardFileToVehicleIdentificationStorage.GetCardFiles(vehicleRegistrationNumbers).
                    ToList().ConvertToBusinessObject().ToList();
            }
        }

        /// <summary>
        /// This method is private, so a file is always added together with a link through one of
        /// the public overloads. Its id is set on the business object by the after-commit action.
        /// </summary>
        private void Add(CardFile cardFile)
        {
            var entity = cardFile.ConvertToEntity();

            _unitOfWork.CardFiles.Add(entity);

            _unitOfWork.AddAfterCommitAction(() =>
            {
                cardFile.CardFileId = entity.CardFileEntityId;
                return;
            });

            _unitOfWork.StoreInMemoryChanges();
        }


        /// <summary>
        /// The link is created with cardFile.CardFileId as it stands right after Add(cardFile). The
        /// whole pair is written inside a no-tracking scope.
        /// </summary>
        public void Add(CardFile cardFile, DriverCardNumber driverCardNumber)
        {
            using (_unitOfWork.SetNoTracking())
            {
                Add(cardFile);
                _cardFileToDriverCardStorage.Add(driverCardNumber, cardFile.CardFileId);

                _unitOfWork.StoreInMemoryChanges();
            }
        }

        public void Add(CardFile cardFile, VehicleRegistrationNumber vehicleRegistrationNumber)
        {
            using (_unitOfWork.SetNoTracking())
            {
                Add(cardFile);
                _cardFileToVehicleIdentificationStorage.Add(vehicleRegistrationNumber, cardFile.CardFileId);

                _unitOfWork.StoreInMemoryChanges();
            }
        }
    }

    /// <summary>
    /// Writes and queries the rows that link card files to driver cards. Its Add method does not
    /// call StoreInMemoryChanges itself and relies on the caller to do it.
    /// </summary>
    public class CardFileToDriverCardStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public CardFileToDriverCardStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
                throw new Exception("UnitOfWork nie może być nullem");
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// An entity id of 0 or less is treated as an unknown card and raises an exception with the
        /// card number in the message, so no link row is queued.
        /// </summary>
        public void Add(DriverCardNumber driverCardNumber, int cardFileEntityId)
        {
            var driverCardEntityId = _unitOfWork.GetDriverCardEntityId(driverCardNumber);

            if(driverCardEntityId <= 0)
                throw new Exception("Brak entityId dla podanego numeru karty " + driverCardNumber.Value);

            var entity = new CardFileToDriverCardEntity()
            {
                CardFileEntityId = cardFileEntityId,
                DriverCardEntityId = driverCardEntityId
            };

            _unitOfWork.CardFileToDriverCards.Add(entity);

        }


        /// <summary>
        /// The query is returned without being run, so the filter executes only when the caller
        /// enumerates it. An empty list of card numbers matches no rows. Only the listed file and
        /// card columns are projected into CardFileLightDto.
        /// </summary>
        public IQueryable<CardFileLightDto> GetCardFiles(List<DriverCardNumber> driverCardNumbers)
        {
            var cardNumberValues = driverCardNumbers.Select(i => i.Value);


            return _unitOfWork.CardFileToDriverCards.IncludeRelation(i => i.CardFile).IncludeRelation(i => i.DriverCard).GetAll()
                .
                Where(i => cardNumberValues.Contains(i.DriverCard.CardNumber)).Select(x => new CardFileLightDto
                {
                    CardFileId = x.CardFileEntityId,
                    Name = x.CardFile.Name,
                    Directory = x.CardFile.Directory,
                    ContentCrc32 = x.CardFile.ContentCrc32,
                    CreationTime = x.CardFile.CreationTime,
                    LastAccessTime = x.CardFile.LastAccessTime,
                    LastWriteTime = x.CardFile.LastWriteTime,
                    Length = x.CardFile.Length,
                    FileSource = x.CardFile.Source,
                    DownloadTime = x.CardFile.DownloadTime,
                    PreviousDownloadTime = x.CardFile.PreviousDownloadTime,
                    FirstActivityTime = x.CardFile.FirstActivityTime,
                    LastActivityTime = x.CardFile.LastActivityTime,
                    Days = x.CardFile.Days,
                    DriverCardId = x.DriverCardEntityId,
                    DriverCardNumber = x.DriverCard.CardNumber,
                    CardIssuingNationCode = x.DriverCard.CardIssuingNationCode});
        }
    }

    /// <summary>
    /// The vehicle counterpart of the driver-card link store, and it has the same rule of not
    /// storing changes itself.
    /// </summary>
    public class CardFileToVehicleIdentificationStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public CardFileToVehicleIdentificationStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
                throw new Exception("UnitOfWork nie może być nullem");
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// A registration number that resolves to an entity id of 0 or less throws before any link
        /// row is queued.
        /// </summary>
        public void Add(VehicleRegistrationNumber vehicleRegistrationNumber, int cardFileEntityId)
        {
            var vehicleIdentificationEntityId = _unitOfWork.GetVehicleIdentificationEntityId(vehicleRegistrationNumber);

            if (vehicleIdentificationEntityId <= 0)
                throw new Exception("Brak entityId dla podanego numeru rejestracyjnego " + vehicleRegistrationNumber.Value);

            var entity = new CardFileToVehicleIdentificationEntity()
            {
                CardFileEntityId = cardFileEntityId,
                VehicleIdentificationEntityId = vehicleIdentificationEntityId
            };

            _unitOfWork.CardFileToVehicleIdentifications.Add(entity);

        }

        /// <summary>
        /// Returns unprojected link entities with the file and the vehicle identification included,
        /// for the caller to convert. Nothing runs until the result is enumerated.
        /// </summary>
        public IQueryable<CardFileToVehicleIdentificationEntity> GetCardFiles(List<VehicleRegistrationNumber> vehicleRegistrationNumbers)
        {
            var registrationNumbers = vehicleRegistrationNumbers.Select(i => i.Value);

            return _unitOfWork.CardFileToVehicleIdentifications.
                IncludeRelation(i => i.CardFile).IncludeRelation(i => i.VehicleIdentification).GetAll()
                .
                Where(i => registrationNumbers.Contains(i.VehicleIdentification.RegistrationNumber));
        }

    }

}
