/*
 * Exposes two authenticated POST routes for one company's vehicles, with the company named in the
 * JSON body: /vehicles returns every vehicle with its registration identifications, and
 * /vehicles/add inserts or updates one vehicle. Each request finds the company through
 * GetCompanyByName. It then writes the company's UniqueIdentifier into the shared context factory
 * before opening units of work. Adding runs ValidateModel first, builds a VehicleEntity from the
 * request, and lets TryUpdateVehicle merge it into a stored vehicle when a positive existing
 * VehicleId is given. Otherwise the entity is inserted. Validation errors and results go back as
 * OperationResult JSON with HTTP 200.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Nancy;
using Nancy.Extensions;
using Nancy.IO;
using Newtonsoft.Json;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Extensions;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.IntegrationDataModel.Model;
using ObvoRa.IntegrationService.Extensions;
using ListExtension = ObvoRa.DataAccess.Extensions.ListExtension;

namespace ObvoRa.IntegrationService.Modules
{
    public class VehicleModule : SecureModule
    {
        /// <summary>
        /// Shared per module instance; its DatabaseName is reassigned on every request before any
        /// unit of work is opened.
        /// </summary>
        private readonly IObvoRaContextFactory _contextFactory;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly ILog _logger = LogManager.GetLogger(typeof(VehicleModule));
        
        public VehicleModule(IAdministrationUnitOfWorkFactory adminUnitOfWorkFactory, IObvoRaContextFactory contextFactory, IUnitOfWorkFactory unitOfWorkFactory) : base(adminUnitOfWorkFactory)
        {
            _contextFactory = contextFactory;
            _unitOfWorkFactory = unitOfWorkFactory;
            this.RequiresDatabaseModelCompabilityCheck(contextFactory, unitOfWorkFactory, adminUnitOfWorkFactory);
            Post["/vehicles"] = p => GetVehicles();
            Post["/vehicles/add"] = p => AddVehicle();
        }
        
        private Response GetVehicles()
        {        
            var requestBody = RequestStream.FromStream(Request.Body).AsString();
            _logger.Debug("Pobieranie pojazdów " + requestBody);

            // Malformed JSON throws JsonReaderException, which LoggingErrorHandler maps to 400; a
            // body of null deserializes to null and fails on the next line as a generic 500.
            var requestModel = JsonConvert.DeserializeObject<BaseModel>(requestBody);

            var company = GetCompanyByName(requestModel.CompanyUniqueIdentifier);
            if (company == null)
            {
                _logger.Error("Brak firmy o nazwie " + requestModel.CompanyUniqueIdentifier);
                return GetResponseForEmptyCompany(requestModel.CompanyUniqueIdentifier);
            }
            
            // Must precede CreateNewConnection, because the connection is opened after the factory
            // has been pointed at this company.
            _contextFactory.DatabaseName = company.UniqueIdentifier;
            
            using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection(true))
            {
                var dbResult = unitOfWork.Vehicles.IncludeRelation(x => x.VehicleIdentifications).GetAll();
                // IsBus is true only for VehicleType.Bus, while VehicleType carries the numeric
                // enum value; CompanyUniqueIdentifier is filled from the company's CompanyName.
                var result = dbResult.Select(x => new Vehicle()
                {
                    VehicleId = x.VehicleEntityId,
                    CompanyUniqueIdentifier = company.CompanyName,
                    VehicleIdentifications = x.VehicleIdentifications.Select(y => new VehicleIdentification()
                    {
                        RegistrationNumber = y.RegistrationNumber,
                        RegistrationCountryCode = y.RegistrationCountryCode,
                        EquipmentCurrentDateTime = y.EquipmentCurrentDateTime,
                        NextCalibrationDate =  y.NextCalibrationDate,
                        PreviousDownloadTime = y.PreviousDownloadTime,
                        CalibrationDate = y.CalibrationDate,
                        ModificationDate = y.Modified
                    }).ToList(),
                    Make = x.Make,
                    Model = x.Model,
                    VinNumber = x.VinNumber,
                    PurchaseDate = x.PurchaseDate,
                    SaleDate = x.SaleDate,
                    CounterState = x.CounterState,
                    CounterStateDate = x.CounterStateDate,
                    IsBus = x.Type == VehicleType.Bus,
                    VehicleType = (int)x.Type,
                    ModificationDate = x.Modified
                }).ToList();
                
                return Response.AsJson(result, HttpStatusCode.OK);
            }
        }

        /// <summary>
        /// Company lookup, validation, the update attempt and the insert run in this order, and
        /// each early exit still replies with HTTP 200.
        /// </summary>
        private Response AddVehicle()
        {
            var addVehicleResult = new OperationResult();            

            var requestBody = RequestStream.FromStream(Request.Body).AsString();
            _logger.Debug("Dodawanie pojazdu " + requestBody);
            
            var requestModel = JsonConvert.DeserializeObject<Vehicle>(requestBody);
            
            var company = GetCompanyByName(requestModel.CompanyUniqueIdentifier);
            if (company == null)
            {
                return GetResponseForEmptyCompany(requestModel.CompanyUniqueIdentifier);
            }
            
            _contextFactory.DatabaseName = company.UniqueIdentifier;

            // The errors that ValidateModel collected go back with Result -1 and the default 200
            // status.
            if (!ValidateModel(requestModel, company, addVehicleResult)) return Response.AsJson(addVehicleResult);
            
            // Validation above has already run with the original id. For example, -5 is turned
            // into 0 here, so TryUpdateVehicle returns false and a new vehicle is inserted.
            if (requestModel.VehicleId < 0)
            {
                requestModel.VehicleId = 0;
            }

            // New vehicles are always marked active and external; the ModificationDate fields in
            // the request are not mapped.
            var newVehicle = new VehicleEntity
            {
                IsActive = true,
                Make = requestModel.Make,
                Model = requestModel.Model,
                VinNumber = requestModel.VinNumber,
                PurchaseDate = requestModel.PurchaseDate,
                SaleDate = requestModel.SaleDate,
                CounterState = requestModel.CounterState,
                CounterStateDate = requestModel.CounterStateDate,
                Type = requestModel.IsBus ? VehicleType.Bus : (VehicleType)requestModel.VehicleType,
                Source = EntitySource.External,
                VehicleIdentifications = requestModel.VehicleIdentifications.Select(x => new VehicleIdentificationEntity
                {
                    RegistrationNumber = x.RegistrationNumber,
                    RegistrationCountryCode = x.RegistrationCountryCode,
                    EquipmentCurrentDateTime = x.EquipmentCurrentDateTime,
                    NextCalibrationDate = x.NextCalibrationDate,
                    PreviousDownloadTime = x.PreviousDownloadTime,
                    CalibrationDate = x.CalibrationDate
                }).ToList()
            };
            
            // On success TryUpdateVehicle has copied the stored id into newVehicle, which is why
            // the id can be returned here without an insert.
            if (TryUpdateVehicle(newVehicle, requestModel))
            {
                _logger.Debug("Aktualizacja pojazdu o numerze rejestracyjnym " + requestModel.VehicleIdentifications?.FirstOrDefault()?.RegistrationNumber + " Id = " + newVehicle.VehicleEntityId);
                addVehicleResult.Result = newVehicle.VehicleEntityId;
                
                return Response.AsJson(addVehicleResult, HttpStatusCode.OK);
            }
            
            using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection(shouldCheckPrefix: true))
            {
                unitOfWork.Vehicles.Add(newVehicle);
                unitOfWork.Commit();
            }
            
            _logger.Debug("Dodanie nowego pojazdu o numerze rejestracyjnym " + requestModel.VehicleIdentifications?.FirstOrDefault()?.RegistrationNumber + " Id = " + newVehicle.VehicleEntityId);
            // Result is read from newVehicle after the commit, for both the insert path and the
            // update path.
            addVehicleResult.Result = newVehicle.VehicleEntityId;

            return Response.AsJson(addVehicleResult, HttpStatusCode.OK);
        }

        /// <summary>
        /// Returns false, with nothing written, when the id is not positive or no stored vehicle
        /// has it; the caller then inserts a new vehicle instead.
        /// </summary>
        private bool TryUpdateVehicle(VehicleEntity vehicle, Vehicle model)
        {            
            if (model.VehicleId <= 0)
            {
                return false;
            }
            
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(shouldCheckPrefix: true))
            {
                // Identifications are loaded with the vehicle so the stored list can be compared
                // against the incoming one.
                var entity = unitOfWork.Vehicles.IncludeRelation(x => x.VehicleIdentifications).GetAll().FirstOrDefault(x => x.VehicleEntityId == model.VehicleId);
                if (entity == null)
                {
                    return false;
                }

                vehicle.VehicleEntityId = entity.VehicleEntityId;
                
                // Stored and incoming identifications are paired by RegistrationNumber. Only
                // NewItems and ModifiedItems are written below, so a stored number missing from
                // the request is left in place.
                var calculateDifference = entity.VehicleIdentifications.CalculateDifference(vehicle.VehicleIdentifications, id => id.RegistrationNumber);
                
                // New identifications are attached to the stored vehicle's id before they are
                // added.
                calculateDifference.NewItems.ForEach(id =>
                {
                    id.VehicleEntityId = entity.VehicleEntityId;
                    unitOfWork.VehicleIdentifications.Add(id);
                });
                calculateDifference.ModifiedItems.ForEach(id =>
                {
                    id.Modified.VehicleEntityId = entity.VehicleEntityId;
                    // The stored row's key and vehicle id are copied onto the incoming copy, so
                    // the update targets the existing identification row.
                    id.Modified.VehicleIdentificationEntityId = id.Source.VehicleIdentificationEntityId;
                    unitOfWork.VehicleIdentifications.UpdateOriginalEntity(id.Source, id.Modified);
                });
                                
                // The vehicle's own fields are applied after its identifications, and a single
                // Commit saves both.
                unitOfWork.Vehicles.UpdateOriginalEntity(entity, vehicle);
                
                unitOfWork.Commit();
            }

            return true;
        }

        /// <summary>
        /// Fills response with errors, sets Result -1 on any failure, and returns whether the model
        /// passed. The two shape checks stop at the first problem, but the duplicate check reports
        /// every clashing number.
        /// </summary>
        private bool ValidateModel(Vehicle vehicle, CompanyConfigurationEntity company, OperationResult response)
        {
            var success = true;
            
            // A null list and an empty list are both rejected, because a vehicle needs at least
            // one registration.
            if (vehicle.VehicleIdentifications == null || !vehicle.VehicleIdentifications.Any())
            {
                response.Errors.Add(new OperationError()
                {
                    Message = "Pojazd musi posiadać numer rejestracyjny"
                });
                
                response.Result = -1;
                success = false;
            } 
            else if (vehicle.VehicleIdentifications.Any(x => string.IsNullOrEmpty(x.RegistrationNumber)))
            {
                response.Errors.Add(new OperationError()
                {
                    Field = nameof(VehicleIdentification.RegistrationNumber),
                    Message = "Numer rejestracyjny nie może być pusty"
                });
                
                response.Result = -1;
                success = false;
            }
            else
            {
                // Repeats the database selection so that this lookup reads the same company
                // database as the caller.
                _contextFactory.DatabaseName = company.UniqueIdentifier;
                
                using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection(shouldCheckPrefix: true))
                {
                    foreach (var identification in vehicle.VehicleIdentifications)
                    {
                        // Matches rows owned by other vehicles only, so an update may keep its own
                        // numbers. For a new vehicle with VehicleId 0, every matching stored row
                        // counts.
                        var vehicleWithTheSameIdentifier = unitOfWork.VehicleIdentifications.GetAll().FirstOrDefault(x => x.RegistrationNumber == identification.RegistrationNumber && x.VehicleEntityId != vehicle.VehicleId);
                        if (vehicleWithTheSameIdentifier != null)
                        {
                            response.Errors.Add(new OperationError()
                            {
                                Field = nameof(VehicleIdentification.RegistrationNumber),
                                Message = "Istnieje już pojazd o takim numerze rejestracyjnym " + identification.RegistrationNumber
                            });
                
                            response.Result = -1;
                            success = false;
                        }
                    }
                }
            }
            
            return success;
        }

        /// <summary>
        /// JSON shape of one registration identification; ModificationDate is filled only when
        /// reading and is ignored when adding.
        /// </summary>
        public class VehicleIdentification
        {
            public string RegistrationNumber { get; set; }
            public int RegistrationCountryCode { get; set; }
            public DateTime? EquipmentCurrentDateTime { get; set; }
            public DateTime? NextCalibrationDate { get; set; }
            public DateTime? PreviousDownloadTime { get; set; }
            public DateTime? CalibrationDate { get; set; }
            public DateTime? ModificationDate { get; set; }
        }
        
        /// <summary>
        /// Request and response model for a vehicle. VehicleId 0 or below means insert; a positive
        /// existing id means update.
        /// </summary>
        public class Vehicle : BaseModel
        {
            public int VehicleId { get; set; }
            public List<VehicleIdentification> VehicleIdentifications { get; set; }
            public string Make { get; set; }
            public string Model { get; set; }
            public string VinNumber { get; set; }
            public DateTime? PurchaseDate { get; set; }
            public DateTime? SaleDate { get; set; }
            public decimal? CounterState { get; set; }
            public DateTime? CounterStateDate { get; set; }
            public bool IsBus { get; set; }
            public int VehicleType { get; set; }
            public DateTime? ModificationDate { get; set; }
        }    
    }
}
