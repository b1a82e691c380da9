/*
 * Reads and writes currency exchange rates through the unit of work's currency repository, keyed
 * by date, rate source and currency. The read methods run inside a no-tracking scope and turn
 * entities into business objects. The two AddOrUpdate methods load the stored rows with tracking,
 * split the incoming rates into new and existing ones by key, add the new ones and update the
 * existing rows in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class CurrencyExchangeRateStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public CurrencyExchangeRateStorage(IUnitOfWork unitOfWork)
        {
            // A null unit of work fails at construction with a plain Exception, so later methods
            // can rely on the field being set.
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }
            _unitOfWork = unitOfWork;
        }

        public decimal? GetValueForCurrency(DateTime date, CurrencyExchangeRateSourceType source, CurrencyCode currency)
        {
            using (_unitOfWork.SetNoTracking()) {
                // Needs an exact match on date, source and currency id; with no such row the
                // null-conditional yields null instead of throwing.
                return _unitOfWork.Currencies.GetAll()
                    .FirstOrDefault(x => x.CurrencyDate == date && x.ExchangeRateSource == source && x.CurrencyId == currency.Id)?.CurrencyRate;
            }
        }
        
        public decimal? GetNearestValueForCurrency(DateTime date, CurrencyExchangeRateSourceType source, CurrencyCode currency)
        {
            using (_unitOfWork.SetNoTracking()) {
                // Rows are sorted newest first, so the first match is the latest rate on or before
                // the date: with rates on the 1st and the 5th, asking for the 3rd returns the
                // 1st's rate. Null when no earlier rate exists.
                return _unitOfWork.Currencies.GetAll().OrderByDescending(x => x.CurrencyDate)
                .FirstOrDefault(x => x.CurrencyDate <= date && x.ExchangeRateSource == source && x.CurrencyId == currency.Id)?.CurrencyRate;
            }
        }
        
        public IEnumerable<CurrencyExchangeRate> LoadAll(DateTime date, CurrencyExchangeRateSourceType source)
        {
            using(_unitOfWork.SetNoTracking())
            {
                // The currency relation is included so the conversion can read it. ToList runs the
                // query while the no-tracking scope is open; the Select conversion runs later,
                // when the caller enumerates, over the already loaded list.
                return _unitOfWork.Currencies.IncludeRelation<CurrencyDictionaryEntity>(currency => currency.Currency).GetAll()
                    .Where(x => x.CurrencyDate == date && x.ExchangeRateSource == source).ToList()
                    .Select(entity => entity.ConvertToBusinessObject());
            }
        }

        public IEnumerable<CurrencyExchangeRate> LoadAll(CurrencyExchangeRateSourceType source)
        {
            using(_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.Currencies.IncludeRelation<CurrencyDictionaryEntity>(currency => currency.Currency).GetAll()
                    .Where(x => x.ExchangeRateSource == source).ToList()
                    .Select(entity => entity.ConvertToBusinessObject());
            }
        }

        public IEnumerable<CurrencyExchangeRate> LoadAllForCurrency(CurrencyCode currencyCode, CurrencyExchangeRateSourceType source)
        {
            using(_unitOfWork.SetNoTracking())
            {
                // The currency is matched by its code string on the related currency, not by id.
                return _unitOfWork.Currencies.IncludeRelation<CurrencyDictionaryEntity>(currency => currency.Currency).GetAll()
                    .Where(x => x.ExchangeRateSource == source && Equals(x.Currency.CurrencyCode, currencyCode.Code)).ToList()
                    .Select(entity => entity.ConvertToBusinessObject());
            }
        }
        
        public IEnumerable<CurrencyExchangeRate> LoadAddedManually(DateTime date)
        {
            using(_unitOfWork.SetNoTracking())
            {
                // Filters only by date and the manual flag, so manual rates from every source are
                // returned.
                return _unitOfWork.Currencies.IncludeRelation<CurrencyDictionaryEntity>(currency => currency.Currency).GetAll()
                    .Where(x => x.CurrencyDate == date && x.AddedManually).ToList()
                    .Select(entity => entity.ConvertToBusinessObject());
            }
        }

        public void AddOrUpdateManualEntries(List<CurrencyExchangeRate> manualEntries)
        {
            // Loaded without a no-tracking scope, so these entities can be passed on for update
            // below; every manual row of any date is read.
            List<CurrencyExchangeRateEntity> existingManualRates = _unitOfWork.Currencies.GetAll().Where(x => x.AddedManually).ToList();
            // A manual entry's key is currency id plus date. The two filters are exact opposites,
            // so each incoming entry is either added or replaced, never both.
            var entriesToAdd = manualEntries.Where(x => existingManualRates.All(y => y.CurrencyId != x.Currency.Id || y.CurrencyDate != x.CurrencyDate));
            var entriesToReplace = manualEntries.Where(x => existingManualRates.Any(y => y.CurrencyId == x.Currency.Id && y.CurrencyDate == x.CurrencyDate));

            _unitOfWork.Currencies.Add(entriesToAdd.Select(x => x.ConvertToEntity()).ToList());

            foreach (CurrencyExchangeRate rateToUpdate in entriesToReplace)
            {
                var existingCurrencyRate = existingManualRates.First(x => x.CurrencyId == rateToUpdate.Currency.Id && x.CurrencyDate == rateToUpdate.CurrencyDate);
                var convertedRate = rateToUpdate.ConvertToEntity();

                // The converted entity takes the stored row's id so both describe the same row
                // when handed to UpdateOriginalEntity.
                convertedRate.CurrencyExchangeRateEntityId = existingCurrencyRate.CurrencyExchangeRateEntityId;

                _unitOfWork.Currencies.UpdateOriginalEntity(existingCurrencyRate, convertedRate);
            }
        }

        public void AddOrUpdate(List<CurrencyExchangeRate> modifiedRates, DateTime date, CurrencyExchangeRateSourceType sourceType)
        {
            // Only rows for this date and source are loaded, so within them the currency id alone
            // identifies a row.
            List<CurrencyExchangeRateEntity> existingRates =
                _unitOfWork.Currencies.GetAll().Where(x => x.CurrencyDate == date && x.ExchangeRateSource == sourceType).ToList();
            // A rate is new when no loaded row has its currency id; a rate for a currency already
            // stored that day is replaced instead.
            var entriesToAdd = modifiedRates.Where(x => existingRates.All(y => (y.CurrencyId != x.Currency.Id)));
            var entriesToReplace = modifiedRates.Where(x => existingRates.Any(y => y.CurrencyId == x.Currency.Id));

            _unitOfWork.Currencies.Add(entriesToAdd.Select(x => x.ConvertToEntity()).ToList());

            foreach (CurrencyExchangeRate rateToUpdate in entriesToReplace)
            {
                var existingCurrencyRate = existingRates.First(x => x.CurrencyId == rateToUpdate.Currency.Id);
                var convertedRate = rateToUpdate.ConvertToEntity();

                convertedRate.CurrencyExchangeRateEntityId = existingCurrencyRate.CurrencyExchangeRateEntityId;
                
                _unitOfWork.Currencies.UpdateOriginalEntity(existingCurrencyRate, convertedRate);
            }
        }
    }
}
