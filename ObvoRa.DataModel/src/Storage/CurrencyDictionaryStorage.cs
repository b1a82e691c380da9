/*
 * Reads currency dictionary entries through the injected unit of work and turns them into
 * CurrencyCode objects, and adds new ones. The read methods open a no-tracking scope and
 * materialize the rows before converting them. Add queues the entity and registers an after-commit
 * callback that copies the entity's key back into the caller's object.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class CurrencyDictionaryStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// A null unit of work is rejected here, so every method can use _unitOfWork without
        /// checking it.
        /// </summary>
        public CurrencyDictionaryStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
                throw new Exception("UnitOfWork nie może być nullem");
            _unitOfWork = unitOfWork;
        }

        public IObservableCollection<CurrencyCode> GetCurrencies()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // ToList loads the entries inside the no-tracking scope, and the conversion then
                // runs on those loaded entities.
                return
                    new BindableCollection<CurrencyCode>(_unitOfWork.CurrencyEntries.GetAll()
                        .ToList()
                        .Select(currency => currency.ConvertToCurrencyObject()));
            }
        }

        public CurrencyCode GetCurrencyFromCode(string code)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Returns the default value when no entry has this code; if several match, the
                // first one loaded wins.
                return
                    _unitOfWork.CurrencyEntries.GetAll()
                        .Where(x => x.CurrencyCode.Equals(code))
                        .ToList()
                        .Select(currency => currency.ConvertToCurrencyObject())
                        .FirstOrDefault();
            }
        }

        public void Add(CurrencyCode currencyCode)
        {
            var currencyEntity = currencyCode.ConvertToEntity();
            _unitOfWork.CurrencyEntries.Add(currencyEntity);
            // The callback copies the entity's key into currencyCode.Id, so the Id holds the
            // stored key only after the unit of work runs its after-commit actions.
            _unitOfWork.AddAfterCommitAction(() =>
            {
                currencyCode.Id = currencyEntity.CurrencyDictionaryEntityId;
            });
        }
    }
}
