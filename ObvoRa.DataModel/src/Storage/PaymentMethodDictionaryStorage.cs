/*
 * Loads every stored payment-method entry and turns each into a PaymentMethod object, returned in
 * a collection that change-notifying UI bindings can watch.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class PaymentMethodDictionaryStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public PaymentMethodDictionaryStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        public IObservableCollection<PaymentMethod> GetPaymentMethods()
        {
            // ToList runs the query first, so each conversion happens in memory, and the returned
            // collection is a snapshot that later changes to the store don't update.
            return new BindableCollection<PaymentMethod>(_unitOfWork.PaymentMethodEntries.GetAll().ToList().Select(paymentMethod => paymentMethod.ConvertToPaymentMethodObject()));
        }
    }
}
