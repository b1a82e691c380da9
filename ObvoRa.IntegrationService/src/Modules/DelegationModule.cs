/*
 * Lets an external travel system list, create, update and delete trips ("delegations") through
 * four POST routes, each working against the database of one company. Every handler reads the JSON
 * body, looks up the company by its identifier and sets the shared context factory's DatabaseName
 * to that company's identifier before it opens any unit of work. Add and update both validate the
 * incoming model, convert it into an unsaved TripEntity with parts, items and accommodations, and
 * then try to overwrite the stored trip that has the same external id. If there is none, they
 * insert a new trip. Delete removes a trip's child rows before the trip itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nancy;
using Nancy.Extensions;
using Newtonsoft.Json;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.IntegrationDataModel.Extensions;
using ObvoRa.IntegrationDataModel.Model;
using ObvoRa.IntegrationDataModel.Storage;
using ObvoRa.IntegrationService.Extensions;
using OperationError = ObvoRa.IntegrationDataModel.Model.OperationError;
using OperationResult = ObvoRa.IntegrationDataModel.Model.OperationResult;
using ILog = log4net.ILog;
using LogManager = log4net.LogManager;

namespace ObvoRa.IntegrationService.Modules
{
    public class DelegationModule : SecureModule
    {
      

        /// <summary>
        /// Each request overwrites this factory's DatabaseName. The handlers rely on the name being
        /// set before they create a unit of work.
        /// </summary>
        private readonly IObvoRaContextFactory _contextFactory;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly ILog _logger = LogManager.GetLogger(typeof(DelegationModule));

        /// <summary>
        /// Hands the administration factory to the base module, keeps the two tenant factories and
        /// runs the database model compatibility check with all three. It then registers the
        /// routes. All of them are POST, because even the read route needs the company identifier
        /// that comes in the body.
        /// </summary>
        public DelegationModule(IAdministrationUnitOfWorkFactory adminUnitOfWorkFactory, IObvoRaContextFactory contextFactory,
            IUnitOfWorkFactory unitOfWorkFactory) : base(adminUnitOfWorkFactory)
        {
            _contextFactory = contextFactory;
            _unitOfWorkFactory = unitOfWorkFactory;
            this.RequiresDatabaseModelCompabilityCheck(contextFactory, unitOfWorkFactory, adminUnitOfWorkFactory);

            Post["/delegations"] = parameters =>
            {
                return GetDelegations();
            };

            Post["/delegations/add"] = parameters =>
            {
                return AddDelegation();
            };

            Post["/delegations/update"] = parameters =>
            {
                return UpdateDelegation();
            };

            Post["/delegations/delete"] = parameters =>
            {
                return DeleteDelegation();
            };
            
        }

        /// <summary>
        /// Returns the trip's internal id in Result, or -1 with the collected errors when
        /// validation fails. Because an existing trip is matched by external id first, sending the
        /// same trip twice overwrites it rather than duplicating it.
        /// </summary>
        private Response AddDelegation()
        {
            var response = new OperationResult();
            var modelString = Request.Body.AsString();
            _logger.Debug("Dodawanie nowej delegacji " + modelString);
            var model = JsonConvert.DeserializeObject<ObvoRaDelegation>(modelString);

            // An unknown company ends the request here, before anything is validated or written.
            var company = GetCompanyByName(model.CompanyUniqueIdentifier);
            if (company == null)
            {
                return GetResponseForEmptyCompany(model.CompanyUniqueIdentifier);
            }

            // This must come before ValidateModel, because validation already looks up drivers and
            // currencies through units of work.
            _contextFactory.DatabaseName = company.UniqueIdentifier;

            if (!ValidateModel(model, response)) return Response.AsJson(response);

            // ConvertToEntity may clamp negative ids on the model. TryUpdateTrip then sees the
            // clamped value, so a negative external id is treated like 0 and always leads to an
            // insert.
            var dbModel = ConvertToEntity(model);
            if (TryUpdateTrip(dbModel,model))
            {
                _logger.Warn($"Próba dodania istniejącej delegacji, wykonano aktualizację, TmsId = {dbModel.TmsTripId} Id = {dbModel.TripEntityId}");
                response.Result = dbModel.TripEntityId;
                return Response.AsJson(response);
            }
            

            // The trip is inserted together with its child collections. TripEntityId is read after
            // Commit and returned as the new id.
            using (var uow = _unitOfWorkFactory.CreateNewConnection())
            {
                uow.Trips.Add(dbModel);
                uow.Commit();
            }

            _logger.Debug($"Dodanie nowej delegacji, TmsId = {dbModel.TmsTripId} Id = {dbModel.TripEntityId}");

            response.Result = dbModel.TripEntityId;
            return Response.AsJson(response);
        }

        /// <summary>
        /// Does the same steps as AddDelegation. Only the log levels differ: updating a trip that
        /// does not exist inserts a new one and logs a warning.
        /// </summary>
        private Response UpdateDelegation()
        {
            var response = new OperationResult();
            var modelString = Request.Body.AsString();
            _logger.Debug("Aktualizacja delegacji " + modelString);
            var model = JsonConvert.DeserializeObject<ObvoRaDelegation>(modelString);

            var company = GetCompanyByName(model.CompanyUniqueIdentifier);
            if (company == null)
            {
                return GetResponseForEmptyCompany(model.CompanyUniqueIdentifier);
            }

            _contextFactory.DatabaseName = company.UniqueIdentifier;
            
            if (!ValidateModel(model, response)) return Response.AsJson(response);

            var dbModel = ConvertToEntity(model);
            if (TryUpdateTrip(dbModel,model))
            {
                _logger.Debug($"Aktualizacja delegacji, TmsId = {dbModel.TmsTripId} Id = {dbModel.TripEntityId}");
                response.Result = dbModel.TripEntityId;
                return Response.AsJson(response);
            }

            using (var uow = _unitOfWorkFactory.CreateNewConnection())
            {
                uow.Trips.Add(dbModel);
                uow.Commit();
            }
            _logger.Warn($"Próba aktualizacji nieistniejącej delegacji, utworzono nowy wpis, TmsId = {dbModel.TmsTripId} Id = {dbModel.TripEntityId}");
            response.Result = dbModel.TripEntityId;
            return Response.AsJson(response);
        }

        /// <summary>
        /// The body names a trip by its external id (IdToDelete). Result is the number of trips
        /// removed, which is 0 when nothing matched.
        /// </summary>
        private Response DeleteDelegation()
        {
            var response = new OperationResult();
            var modelString = Request.Body.AsString();
            _logger.Debug("Usunięcie delegacji " + modelString);
            var model = JsonConvert.DeserializeObject<RecordToDelete>(modelString);

            var company = GetCompanyByName(model.CompanyUniqueIdentifier);
            if (company == null)
            {
                return GetResponseForEmptyCompany(model.CompanyUniqueIdentifier);
            }

            _contextFactory.DatabaseName = company.UniqueIdentifier;

            using (var uow = _unitOfWorkFactory.CreateNewConnection())
            {
                // An id of 0 or below gives an empty list without a query, so it never deletes
                // anything. Every trip that shares the external id is collected, so duplicates are
                // all removed.
                var tripIdList = model.IdToDelete > 0
                    ? uow.Trips.GetAll().Where(x => x.TmsTripId == model.IdToDelete).Select(x => x.TripEntityId).ToList()
                    : new List<int>();
                
                if (!tripIdList.Any())
                {
                    _logger.Warn($"Próba usunięcia nieistniejącej delegacji, TmsId = {model.IdToDelete}");
                    response.Result = 0;
                    return Response.AsJson(response);
                }


                // Child tables go first and the trip row last, so no invoice, accommodation, loan,
                // item or part is left pointing at a deleted trip. For example, external id 57
                // matched by two trips runs this block twice and returns 2. The single Commit
                // below covers every delete.
                foreach (var idToDelete in tripIdList)
                {
                    uow.TripInvoices.DeleteByExpression(x => x.TripEntityId == idToDelete);
                    uow.TripAccommodations.DeleteByExpression(x => x.TripEntityId == idToDelete);
                    uow.TripLoans.DeleteByExpression(x => x.TripEntityId == idToDelete);
                    uow.TripItems.DeleteByExpression(x => x.TripEntityId == idToDelete);
                    uow.TripParts.DeleteByExpression(x => x.TripEntityId == idToDelete);
                    uow.Trips.DeleteByExpression(x => x.TripEntityId == idToDelete);

                }
                

                uow.Commit();
                _logger.Info($"Próba usunięcia delegacji o TmsId = {model.IdToDelete} spowodowała usunięcie {tripIdList.Count()}rekordów");
                response.Result = tripIdList.Count();
                return Response.AsJson(response);
            }
        }

        /// <summary>
        /// Builds an unsaved TripEntity and fills in its derived totals. It also changes the model
        /// passed in: negative DelegationIdFromTms and DelegationId become 0.
        /// </summary>
        private TripEntity ConvertToEntity(ObvoRaDelegation model)
        {
            if (model.DelegationIdFromTms < 0)
            {
                model.DelegationIdFromTms = 0;
            }
            if (model.DelegationId < 0)
            {
                model.DelegationId = 0;
            }
            var dbModel = new TripEntity {TmsTripId = model.DelegationIdFromTms};
            // A null driver becomes 0 here, but ValidateModel has already rejected null and
            // non-positive ids.
            dbModel.DriverEntityId = model.DriverId ?? 0;
            dbModel.Number = model.DelegationNumber;
            // Start and finish are converted to UTC with the extension. The settlement and
            // exchange-rate dates are copied unchanged.
            dbModel.StartDate = model.StartDate.ConvertToUniversalTime();
            dbModel.FinishDate = model.FinishDate.ConvertToUniversalTime();
            dbModel.CalculationDate = model.SettlementDate;
            dbModel.ExchangeRateDate = model.ExchangeRateDate;
            dbModel.Source = EntitySource.TravelManagementSystem;
            // Each allowance becomes one TripPartEntity holding exactly one rate, whose duration
            // is AllowanceTime in ticks. HomelandCurrencyRate is amount times exchange rate,
            // rounded to 2 places away from zero; for example 45.5 × 4.3125 = 196.21875 gives
            // 196.22. A denominator of 0 or below is stored as 1. Null allowances give an empty
            // list.
            dbModel.TripParts = model.Allowances != null ? model.Allowances.Select(x =>
            {
                return new TripPartEntity
                {
                    PartRates = new List<TripPartRateEntity>
                    {
                        new TripPartRateEntity
                        {
                            RateValue = x.AllowanceRate,
                            DurationForRate = x.AllowanceTime.Ticks,
                            RateCurrencyId = GetCurrencyIdBySymbol(x.AllowanceCurrency)
                            
                        }
                    },
                    TripEntityId = model.DelegationId,
                    Amount = x.AllowanceAmount,
                    AmountCurrencyId = GetCurrencyIdBySymbol(x.AllowanceCurrency),
                    CountryId = GetCountryIdByCode(x.AllowanceCountry),
                    HomelandCurrencyRate = Math.Round(x.AllowanceAmount * x.ExchangeRate, 2, MidpointRounding.AwayFromZero),
                    ExchangeRate = x.ExchangeRate,
                    PartSizeNumeratorPart = x.AllowanceQuantityNumeratorPart,
                    PartSizeDenominatorPart = x.AllowanceQuantityDenominatorPart > 0 ? x.AllowanceQuantityDenominatorPart : 1
                };
            }).ToList():new List<TripPartEntity>();
            // The item timeline is built with a begin event, the country changes and a finish
            // event; see ConvertCountryChanges.
            dbModel.TripItems = ConvertCountryChanges(model);

            var returnValue = dbModel;

            // Each accommodation entry expands into AccomodationCounter rows, one per consecutive
            // calendar day starting at AccommodationStartDate with its time dropped. A start on
            // day D with counter 3 gives rows for D, D+1 and D+2. A counter of 0 or below adds
            // nothing. AccommodationEndDate is not used here.
            returnValue.TripAccommodations = new List<TripAccommodationEntity>();
            if (model.Accommodations != null)
            {
                foreach (var accommodation in model.Accommodations)
                {
                    var acccomodationDay = accommodation.AccommodationStartDate;
                    // The country and currency ids are looked up once per entry, not once per
                    // generated day.
                    var accommodationCountryId = GetCountryIdByCode(accommodation.AccommodationCountry);
                    var accommodationCurrencyId = GetCurrencyIdBySymbol(accommodation.AccommodationCurrency);
                    for (var i = 0; i < accommodation.AccomodationCounter; i++)
                    {
                        returnValue.TripAccommodations.Add(new TripAccommodationEntity()
                        {
                            TripEntityId = model.DelegationId,
                            Amount = accommodation.AccommodationRate,
                            CountryId = accommodationCountryId,
                            CurrencyId = accommodationCurrencyId,
                            Date = acccomodationDay.Date,
                            ExchangeRate = accommodation.ExchangeRate,
                            RateDate = accommodation.ExchangeRateDate
                        });

                        acccomodationDay = acccomodationDay.AddDays(1);
                    }
                }
            }


            SetDestinationCountry(returnValue, model);

            if (model.Allowances != null)
            {
                // Hours of allowances whose country is exactly "PL" count as home time and all
                // others as away time. For example, 10h PL, 30h DE and 8h PL give HomeLength 18h
                // and AwayLength 30h.
                returnValue.HomeLength = TimeSpan.FromHours(model.Allowances
                    .Where(x => x.AllowanceCountry == "PL")
                    .Sum(x => x.AllowanceTime.TotalHours));

                returnValue.AwayLength = TimeSpan.FromHours(model.Allowances
                    .Where(x => x.AllowanceCountry != "PL")
                    .Sum(x => x.AllowanceTime.TotalHours));
            }


            if (returnValue.TripAccommodations != null)
            {
                // Because there is one row per night, each night's amount times exchange rate is
                // rounded and then summed. A rate of 100 at 4.5 for 3 nights gives 1350.00. The ??
                // binds looser than *, so a null product counts as 0.
                returnValue.AmountAccommodations = returnValue.TripAccommodations.Sum(x =>
                    Math.Round(x.Amount * x.ExchangeRate ?? 0.0M, 2, MidpointRounding.AwayFromZero));
            }

            if (returnValue.TripParts != null)
            {
                // This sums the already rounded per-part values, so it can differ from rounding a
                // single grand total.
                returnValue.AmountAllowance = returnValue.TripParts.Sum(x => x.HomelandCurrencyRate);
            }


            return returnValue;
        }


        /// <summary>
        /// Runs every check without stopping at the first failure. Each failure appends an
        /// OperationError with a field name and message and sets Result to -1. The method returns
        /// false if any check failed.
        /// </summary>
        private bool ValidateModel(ObvoRaDelegation model, OperationResult response)
        {
            var result = true;
            
            if (model.DriverId == null || model.DriverId.Value <=0)
            {
                response.Errors.Add(new OperationError{Field = nameof(model.DriverId), Message = "Nieprawidłowy identyfikator kierowcy"});
                response.Result = -1;
                result = false;
            }
            else
            {
                // The driver lookup uses the thread's connection without change tracking. It only
                // runs when the id is positive.
                using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread())
                using (uow.SetNoTracking())
                {
                    var driverExist = uow.Drivers.GetAll().FirstOrDefault(x => x.DriverEntityId == model.DriverId) != null;
                    if (!driverExist)
                    {
                        response.Errors.Add(new OperationError{Field = nameof(model.DriverId),Message = "Brak kierowcy o podanym id - "+model.DriverId});
                        response.Result = -1;
                        result = false;
                    }
                }
            }
            
           
            // IsValidDate rejects only DateTime.MinValue and MaxValue. MinValue is the default
            // left in a DateTime when the JSON omits the date.
            if (!IsValidDate(model.ExchangeRateDate))
            {
                response.Errors.Add(new OperationError{Field = nameof(model.ExchangeRateDate), Message = "Nieprawidłowa data"});
                response.Result = -1;
                result = false;
            }

            if (!IsValidDate(model.SettlementDate))
            {
                response.Errors.Add(new OperationError{Field = nameof(model.SettlementDate), Message = "Nieprawidłowa data"});
                response.Result = -1;
                result = false;
            }

            if (!IsValidDate(model.StartDate))
            {
                response.Errors.Add(new OperationError{Field = nameof(model.StartDate), Message = "Nieprawidłowa data"});
                response.Result = -1;
                result = false;
            }

            if (!IsValidDate(model.FinishDate))
            {
                response.Errors.Add(new OperationError{Field = nameof(model.FinishDate), Message = "Nieprawidłowa data"});
                response.Result = -1;
                result = false;
            }

            // Finish must be strictly later than start, so equal timestamps fail.
            if (model.FinishDate <= model.StartDate)
            {
                response.Errors.Add(new OperationError { Field = nameof(model.FinishDate), Message = "Data końca delegacji musi być większa od daty początku" });
                response.Result = -1;
                result = false;
            }

            // Destination country is optional. Leaving it blank marks the trip as having many
            // destination countries later in SetDestinationCountry.
            if (!string.IsNullOrWhiteSpace(model.DestinationCountry))
            {
                if (!IsCountryValid(model.DestinationCountry))
                {
                    response.Errors.Add(new OperationError { Field = nameof(model.DestinationCountry), Message = "Nieprawidłowy symbol kraju delegacji " + model.DestinationCountry });
                    response.Result = -1;
                    result = false;
                }
            }

            if (model.Allowances != null)
            {
                // An allowance amount or rate of zero passes, but the exchange rate must be above
                // zero.
                foreach (var allowance in model.Allowances)
                {
                    if (!IsCountryValid(allowance.AllowanceCountry))
                    {
                        response.Errors.Add(new OperationError{Field = nameof(allowance.AllowanceCountry), Message = "Nieprawidłowy symbol kraju delegacji "+allowance.AllowanceCountry});
                        response.Result = -1;
                        result = false;
                    }
                    if (!IsCurrencyValid(allowance.AllowanceCurrency))
                    {
                        response.Errors.Add(new OperationError{Field = nameof(allowance.AllowanceCurrency), Message = "Nieprawidłowy symbol waluty "+ allowance.AllowanceCurrency});
                        response.Result = -1;
                        result = false;
                    }

                    if (allowance.AllowanceAmount < 0)
                    {
                        response.Errors.Add(new OperationError{Field = nameof(allowance.AllowanceAmount), Message = "Kwota diety musi być dodatnia"});
                        response.Result = -1;
                        result = false;

                    }

                    if (allowance.ExchangeRate <= 0)
                    {
                        response.Errors.Add(new OperationError{Field = nameof(allowance.ExchangeRate), Message = "Kurs waluty musi być większy od zera"});
                        response.Result = -1;
                        result = false;
                    }

                    if(allowance.AllowanceRate <0)
                    {
                        response.Errors.Add(new OperationError { Field = nameof(allowance.AllowanceRate), Message = "Stawka diety musi być dodatnia" });
                        response.Result = -1;
                        result = false;
                    }
                }
            }

            if (model.Accommodations != null)
            {
                // Counts calendar days inclusively, using the times as sent. A start on day D at
                // 22:00 and a finish on D+2 at 06:00 give 2 + 1 = 3, so at most 3 nights per entry
                // are allowed.
                var tripDays = (model.FinishDate.Date - model.StartDate.Date).Days + 1;
                foreach (var accommodation in model.Accommodations)
                {
                    if (accommodation.AccomodationCounter > tripDays)
                    {
                        response.Errors.Add(new OperationError
                        {
                            Field = nameof(accommodation.AccomodationCounter),
                            Message = "Liczba noclegów przekracza długość delegacji"
                        });
                        response.Result = -1;
                        result = false;
                    }

                    if (!IsCountryValid(accommodation.AccommodationCountry))
                    {
                        response.Errors.Add(new OperationError
                        {
                            Field = "AccomodationCountry",
                            Message = "Nieprawidłowy symbol kraju delegacji " + accommodation.AccommodationCountry
                        });
                        response.Result = -1;
                        result = false;
                    }

                    if (!IsCurrencyValid(accommodation.AccommodationCurrency))
                    {
                        response.Errors.Add(new OperationError
                        {
                            Field = "AccomodationCurrency",
                            Message = "Nieprawidłowy symbol waluty " + accommodation.AccommodationCurrency
                        });
                        response.Result = -1;
                        result = false;
                    }

                    if (accommodation.AccommodationRate < 0)
                    {
                        response.Errors.Add(new OperationError
                        {
                            Field = nameof(accommodation.AccommodationRate),
                            Message = "Stawka noclegu musi być dodatnia"
                        });
                        response.Result = -1;
                        result = false;
                    }

                    if (accommodation.ExchangeRate <= 0)
                    {
                        response.Errors.Add(new OperationError
                        {
                            Field = nameof(accommodation.ExchangeRate),
                            Message = "Kurs waluty musi większy od zera"
                        });
                        response.Result = -1;
                        result = false;
                    }

                    if (!IsValidDate(accommodation.ExchangeRateDate))
                    {
                        response.Errors.Add(new OperationError
                        {
                            Field = nameof(accommodation.ExchangeRateDate),
                            Message = "Nieprawidłowa data"
                        });
                        response.Result = -1;
                        result = false;
                    }

                    if (!IsValidDate(accommodation.AccommodationStartDate))
                    {
                        response.Errors.Add(new OperationError
                        {
                            Field = nameof(accommodation.AccommodationStartDate),
                            Message = "Nieprawidłowa data"
                        });
                        response.Result = -1;
                        result = false;
                    }

                    if (!IsValidDate(accommodation.AccommodationEndDate))
                    {
                        response.Errors.Add(new OperationError
                        {
                            Field = nameof(accommodation.AccommodationEndDate),
                            Message = "Nieprawidłowa data"
                        });
                        response.Result = -1;
                        result = false;
                    }

                }
            }


            // Every country change must name a known country and have a set date. Their order is
            // not checked.
            if (model.CountryChanges != null)
            {
                foreach (var country in model.CountryChanges)
                {
                    if (!IsCountryValid(country.Country))
                    {
                        response.Errors.Add(new OperationError{Field = nameof(country.Country), Message = "Nieprawidłowy symbol zmiany kraju - "+country.Country});
                        response.Result = -1;
                        result = false;
                    }

                    if (!IsValidDate(country.ChangeDate))
                    {
                        response.Errors.Add(new OperationError{Field= nameof(country.ChangeDate), Message = "Nieprawidłowa data"});
                        response.Result = -1;
                        result = false;
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Returns false without touching the database when the external id is 0 or below or no
        /// trip has it. Otherwise it rewrites the first trip with that id from the new entity and
        /// commits. Invoices and loans on the stored trip are left in place.
        /// </summary>
        private bool TryUpdateTrip(TripEntity trip,ObvoRaDelegation model)
        {

            if (model.DelegationIdFromTms <= 0)
            {
                return false;
            }
            
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var entity = uow.Trips.GetAll().FirstOrDefault(x => x.TmsTripId == model.DelegationIdFromTms);
                if (entity == null)
                {
                    return false;
                }
                // Copies the stored id onto the new entity, so the caller's response reports the
                // existing trip's id.
                trip.TripEntityId = entity.TripEntityId;


                // The item, part and accommodation collections are replaced wholesale: old rows
                // are deleted, then the new ones are added under the stored trip id.
                uow.TripItems.DeleteByExpression(x => x.TripEntityId == entity.TripEntityId);
                uow.TripParts.DeleteByExpression(x => x.TripEntityId == entity.TripEntityId);
                uow.TripAccommodations.DeleteByExpression(x => x.TripEntityId == entity.TripEntityId);

                foreach (var item in trip.TripItems)
                {
                    item.TripEntityId = entity.TripEntityId;
                    uow.TripItems.Add(item);
                }

                foreach (var part in trip.TripParts)
                {
                    part.TripEntityId = entity.TripEntityId;
                    uow.TripParts.Add(part);
                }

                foreach (var accommodation in trip.TripAccommodations)
                {
                    accommodation.TripEntityId = entity.TripEntityId;
                    uow.TripAccommodations.Add(accommodation);
                }

                // Runs after the child rows are re-added. The one Commit that follows covers the
                // deletes, the adds and the trip update together.
                uow.Trips.UpdateOriginalEntity(entity,trip);
                uow.Commit();
            }

            return true;
        }

        /// <summary>
        /// The body only has to carry the company identifier. Unlike the other handlers, a missing
        /// company is also logged as an error. All of the company's trips are returned as JSON,
        /// with the company name passed to the storage.
        /// </summary>
        private Response GetDelegations()
        {
            var jsonRequest = Request.Body.AsString();
            _logger.Debug("Pobieranie delegacji " + jsonRequest);

            var requestModel = JsonConvert.DeserializeObject<BaseModel>(jsonRequest);


            var company = GetCompanyByName(requestModel.CompanyUniqueIdentifier);
            if (company == null)
            {
                _logger.Error("Brak firmy o nazwie " + requestModel.CompanyUniqueIdentifier);
                return GetResponseForEmptyCompany(requestModel.CompanyUniqueIdentifier);
            }

            _contextFactory.DatabaseName = company.UniqueIdentifier;
            using (var uow = _unitOfWorkFactory.CreateNewConnection())
            {
                var storage = new DelegationStorage(uow);

            

                return Response.AsJson(storage.GetAll(company.CompanyName));
            }
        }

        /// <summary>
        /// Maps the symbol to a nationality code with the extension and accepts only codes 1 to 49.
        /// </summary>
        private bool IsCountryValid(string countrySymbol)
        {
            var countryId = countrySymbol.GetNationalityCodeFromCountryIsoSymbol();
            if (countryId <= 0 || countryId > 49)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Blank symbols are invalid. Otherwise the symbol is valid when a currency row has exactly
        /// that code and an id above zero; FirstOrDefault yields 0 when no row matches.
        /// </summary>
        private bool IsCurrencyValid(string symbol)
        {
            if (string.IsNullOrWhiteSpace(symbol))
            {
                return false;
            }
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread())
            using (uow.SetNoTracking())
            {
                return uow.CurrencyEntries.GetAll().Where(x => x.CurrencyCode == symbol)
                    .Select(x => x.CurrencyDictionaryEntityId).FirstOrDefault() > 0;
            }
        }

        /// <summary>
        /// Runs the same query as IsCurrencyValid but returns the id itself. Blank or unknown
        /// symbols give 0.
        /// </summary>
        private int GetCurrencyIdBySymbol(string symbol)
        {
            if (string.IsNullOrWhiteSpace(symbol))
            {
                return 0;
            }
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread())
            using (uow.SetNoTracking())
            {
                return uow.CurrencyEntries.GetAll().Where(x => x.CurrencyCode == symbol)
                    .Select(x => x.CurrencyDictionaryEntityId).FirstOrDefault();
            }
        }

        private bool IsValidDate(DateTime date)
        {
            if (date > DateTime.MinValue && date < DateTime.MaxValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the code to a nation id, then returns the id of the country dictionary row with
        /// that NationId. Blank or unmatched codes give 0. Each call opens its own connection
        /// scope.
        /// </summary>
        private int GetCountryIdByCode(string countryCode)
        {
            if (string.IsNullOrWhiteSpace(countryCode))
            {
                return 0;
            }
            var nationId = countryCode.GetNationalityCodeFromCountryIsoSymbol();
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread())
            using (uow.SetNoTracking())
            {
                return uow.CountriesEntries.IncludeRelation(country => country.Currency).GetAll().Where(x => x.NationId == nationId).Select(x => x.CountryDictionaryEntityId).FirstOrDefault();
            }
        }

        /// <summary>
        /// The list always begins with a Begin event at StartDate in "PL" and ends with a Finish
        /// event at FinishDate in "PL". Country changes sit between them in input order and are not
        /// sorted, so two changes give four items. TryUpdateTrip overwrites their TripEntityId when
        /// a stored trip exists.
        /// </summary>
        private List<TripItemEntity> ConvertCountryChanges(ObvoRaDelegation model)
        {
            var items = new List<TripItemEntity>();
            items.Add(new TripItemEntity
            {
                TripEntityId = model.DelegationId,
                EventDate = model.StartDate.ConvertToUniversalTime(),
                DestinationCountryId = GetCountryIdByCode("PL"),
                EventId = TripEventEnum.Begin
            });
            if (model.CountryChanges!=null && model.CountryChanges.Any())
            {
                items.AddRange(model.CountryChanges.Select(x => new TripItemEntity
                {
                    TripEntityId = model.DelegationId,
                    EventDate = x.ChangeDate.ConvertToUniversalTime(),
                    DestinationCountryId = GetCountryIdByCode(x.Country),
                    IsTransit = x.IsTransit,
                    VehicleId = x.VehicleId,
                    EventId = TripEventEnum.ChangeCountry
                }));
            }
            
            items.Add(new TripItemEntity
            {
                TripEntityId = model.DelegationId,
                EventDate = model.FinishDate.ConvertToUniversalTime(),
                DestinationCountryId = GetCountryIdByCode("PL"),
                EventId = TripEventEnum.Finish
            });
            return items;
        }

        /// <summary>
        /// A blank destination sets ManyDestinationCountries and leaves the destination id unset.
        /// Otherwise the id comes from GetCountryIdByCode, and the flag is not set here.
        /// </summary>
        private void SetDestinationCountry(TripEntity trip, ObvoRaDelegation model)
        {
            if (string.IsNullOrWhiteSpace(model.DestinationCountry))
            {
                trip.ManyDestinationCountries = true;
                return;
            }

            trip.DestinationCountryEntityId = GetCountryIdByCode(model.DestinationCountry);
        }
    }
}
