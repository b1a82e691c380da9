using System;
using System.Collections.Generic;
using Caliburn.Micro;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Dictionaries
{
    /// <summary>
    /// Lookup list loaded from the database, with items cached by Id on first use.
    /// </summary>
    public abstract class DictionaryBase<T> 
        where T:PropertyChangedBase,IDictionaryItemBase
    {
        protected readonly IUnitOfWorkFactory _unitOfWorkFactory;
        protected IDictionary<int, T> _staticDictionary;

        protected DictionaryBase(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _staticDictionary = new Dictionary<int, T>();
        }

        public IObservableCollection<T> Values => GetStorageValue();    

        /// <summary>
        /// A miss reloads all values and stores them in the id map, replacing entries
        /// already present, so an id that does not exist reaches the not-found exception.
        /// </summary>
        protected T GetObjectFromDictionary(int valueId)
        {
            if (!_staticDictionary.ContainsKey(valueId))
            {
                var values = GetStorageValue();
                foreach (var idv in values)
                {
                    _staticDictionary[idv.Id] = idv;
                }
            }

            if (_staticDictionary.TryGetValue(valueId, out T idValue))
            {
                return idValue;
            }

            // Reached when the id is absent even after a reload.
            throw new Exception($@"Wartości nie ma w słowniku - {valueId}");
        }
        
        /// <summary>
        /// Each implementation opens its own connection; Values calls this on every access.
        /// </summary>
        protected abstract IObservableCollection<T> GetStorageValue();
    }
}
