/*
 * Currency lookups by numeric id through the base id map or by code string through a second map
 * filled from the same storage load. PLN is resolved by id 1 and the others by code, and an
 * unknown code or id throws.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Storage;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Dictionaries
{
    public class CurrencyDictionary : DictionaryBase<CurrencyCode>
    {
        /// <summary>
        /// Keyed by Code with the default case-sensitive comparer, so "eur" misses, reloads, and
        /// then throws.
        /// </summary>
        protected IDictionary<string, CurrencyCode> _currencyByCodeDictionary;

        public CurrencyDictionary(IUnitOfWorkFactory unitOfWorkFactory):base(unitOfWorkFactory)
        {
            _currencyByCodeDictionary = new Dictionary<string, CurrencyCode>();
        }

        protected override IObservableCollection<CurrencyCode> GetStorageValue()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var currencyDictionaryStorage = new CurrencyDictionaryStorage(unitOfWork);
                return currencyDictionaryStorage.GetCurrencies();
            }
        }

        /// <summary>
        /// Each access goes through the map and hits storage only on a miss.
        /// </summary>
        public CurrencyCode PLN => GetObjectFromDictionary(1);
        public CurrencyCode EUR => GetObjectFromDictionary("EUR");
        public CurrencyCode Nok => GetObjectFromDictionary("NOK");
        public CurrencyCode Dkk => GetObjectFromDictionary("DKK");

        public CurrencyCode GetObjectFromDictionary(string currencyCode)
        {
            // A miss reloads everything into the code map, replacing entries already present, so
            // an unknown code reaches the not-found exception.
            if (!_currencyByCodeDictionary.ContainsKey(currencyCode))
            {
                var values = GetStorageValue();
                // When two rows share a code, the one loaded later stays in the map.
                foreach (var idv in values)
                {
                    _currencyByCodeDictionary[idv.Code] = idv;
                }
            }

            if (_currencyByCodeDictionary.TryGetValue(currencyCode, out CurrencyCode idValue))
            {
                return idValue;
            }

            throw new Exception(@"Currency code not found - " + currencyCode);
        }
    }
}
