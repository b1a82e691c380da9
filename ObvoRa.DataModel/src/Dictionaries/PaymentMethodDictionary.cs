/*
 * Payment-method lookups by id through the base id map; each named property resolves a fixed id
 * and throws when storage lacks it.
 */
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Dictionaries
{
    public class PaymentMethodDictionary : DictionaryBase<PaymentMethod>
    {
        /// <summary>
        /// Public so callers can compare ids; Cash and Other use the literal ids 1 and 5.
        /// </summary>
        public const int PayrollId = 4;

        public PaymentMethodDictionary(IUnitOfWorkFactory unitOfWorkFactory):base(unitOfWorkFactory)
        {}

        protected override IObservableCollection<PaymentMethod> GetStorageValue()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var currencyDictionaryStorage = new PaymentMethodDictionaryStorage(unitOfWork);
                return currencyDictionaryStorage.GetPaymentMethods();
            }
        }

        public PaymentMethod Cash => GetObjectFromDictionary(1);
        public PaymentMethod Payroll => GetObjectFromDictionary(PayrollId);
        public PaymentMethod Other => GetObjectFromDictionary(5);
    }
}
