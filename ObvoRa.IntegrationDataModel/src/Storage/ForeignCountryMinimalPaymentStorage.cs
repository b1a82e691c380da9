/*
 * Maps foreign-country amount records from timesheets into TmsForeignCountryMinimalPayment models.
 * GetAllInPeriod finds the ids of every timesheet part owned by the driver's timesheets. It then
 * keeps the amount records that belong to those parts and whose period lies wholly inside the
 * requested range. Load fetches one record by id and finds its driver through the timesheet that
 * owns the record's part. Both paths query through GetAllForeignCountryAmounts, whose eager loads
 * supply the country data ConvertToTmsModel reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.IntegrationDataModel.Extensions;
using ObvoRa.IntegrationDataModel.Model;


namespace ObvoRa.IntegrationDataModel.Storage
{
    public class ForeignCountryMinimalPaymentStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public ForeignCountryMinimalPaymentStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public List<TmsForeignCountryMinimalPayment> GetAllInPeriod(DateTime periodBeginDate, DateTime periodEndDate, int driverId, string companyUniqueIdentifier)
        {
            // Flattens every part of each of the driver's timesheets into a list of part ids; a
            // driver with no timesheets yields an empty list, so the method returns an empty list.
            var driverTimesheetPartsId = _unitOfWork.TimesheetRepository
                .IncludeRelation(x => x.TimesheetParts)
                .IncludeRelation(x => x.TimesheetParts.Select(y => y.PartForeignAmounts))
                .GetAll()
                .Where(x => x.DriverEntityId == driverId)
                .SelectMany(x => x.TimesheetParts, (timesheet, timesheetPart) => timesheetPart.TimesheetPartEntityId)
                .ToList();

            // Both bounds are inclusive and the whole period must fit. With a range of Jan 1 to
            // Jan 31, a Jan 1 to Jan 31 record is kept, but a Dec 15 to Jan 15 record is dropped.
            var minimalPaymentForeignCounries = GetAllForeignCountryAmounts()
                .Where(x => x.PeriodStartDate >= periodBeginDate && x.PeriodEndDate <= periodEndDate &&
                            driverTimesheetPartsId.Any(
                                id => id == x.TimesheetPartEntityId))
                .ToList();

            var tmsPayments = new List<TmsForeignCountryMinimalPayment>();
            foreach (var minimalPaymentForeignCounry in minimalPaymentForeignCounries)
            {
                tmsPayments.Add(ConvertToTmsModel(minimalPaymentForeignCounry, driverId, companyUniqueIdentifier));
            }

            return tmsPayments;
        }


        public TmsForeignCountryMinimalPayment Load(long minimalPaymentId, string companyName)
        {
            var foreignAmounts =
                GetAllForeignCountryAmounts().FirstOrDefault(x => x.TimesheetForeignCountryAmountsEntityId == minimalPaymentId);

            if (foreignAmounts == null)
                return null;

            // Uses First, so a record whose part belongs to no timesheet makes this throw
            // InvalidOperationException instead of returning null.
            var driverId =
                _unitOfWork.TimesheetRepository
                    .IncludeRelation(x => x.TimesheetParts)
                    .GetAll()
                    .Where(x => x.TimesheetParts.Any(y => y.TimesheetPartEntityId == foreignAmounts.TimesheetPartEntityId))
                    .Select(x => x.DriverEntityId)
                    .First();

            return ConvertToTmsModel(foreignAmounts,driverId,companyName);
        }

        /// <summary>
        /// Eager-loads the country, homeland and currency relations so the mapping can read them
        /// after the query has run.
        /// </summary>
        private IQueryable<TimesheetForeignCountryAmountsEntity> GetAllForeignCountryAmounts()
        {
            return _unitOfWork.TimesheetForeignCountryAmountsRepository
                .IncludeRelation(x => x.MinimumLevelRateForAccomodationInCountryCurrencyCurrencyEntity)
                .IncludeRelation(x => x.HomelandCountryEntity)
                .IncludeRelation(x => x.HomelandCountryEntity.Currency)
                .IncludeRelation(x => x.CountryDictionaryEntity)
                .IncludeRelation(x => x.CountryDictionaryEntity.Currency)
                .IncludeRelation(x => x.CurrencyDictionaryEntity)
                .GetAll();
        }

        /// <summary>
        /// The month bounds come straight from the record's period dates. The country code is
        /// derived from the country's NationId, so CountryDictionaryEntity must be loaded and
        /// non-null. companyName becomes the CompanyUniqueIdentifier.
        /// </summary>
        private TmsForeignCountryMinimalPayment ConvertToTmsModel(TimesheetForeignCountryAmountsEntity entity, int driverId, string companyName)
        {
            return new TmsForeignCountryMinimalPayment
            {
                ForeignCountryMinimalPaymentId = entity.TimesheetForeignCountryAmountsEntityId,
                CompanyUniqueIdentifier = companyName,
                MonthFirstDay = entity.PeriodStartDate,
                MonthLastDay = entity.PeriodEndDate,
                Modified = entity.Modified,
                Created = entity.Created,
                DriverId = driverId,
                ForeignCountryCurrencyExchangeRate = entity.CountryCurrencyExchangeRate,
                ForeignCountry =
                    NationalityCodesConverter.GetCountryIsoSymbolFromNationalityCode(
                        entity.CountryDictionaryEntity.NationId),
                AmountToPay = entity.AmountToPayInHomelandCurrency
            };
        }
    }
}
