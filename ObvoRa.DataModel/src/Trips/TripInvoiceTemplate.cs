/*
 * A bindable invoice template holding a selection flag, description, amount, currency and payment
 * method. Every setter except the identifier raises a property-change notification through
 * Caliburn.Micro, so bound views update.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Trips
{
    public class TripInvoiceTemplate : PropertyChangedBase
    {
        private bool _isSelected;
        private string _description;
        private decimal _amount;
        private CurrencyCode _currency;
        private PaymentMethod _paymentMethod;

        /// <summary>
        /// Changing the identifier raises no notification.
        /// </summary>
        public int TripInvoiceTemplateId { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // As in the other setters, the value is stored and announced even when it has not
                // changed.
                _isSelected = value;
                // The lambda form names the property without a string literal.
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyOfPropertyChange(() => Description);
            }
        }

        public decimal Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                NotifyOfPropertyChange(() => Amount);
            }
        }

        public CurrencyCode Currency
        {
            get { return _currency; }
            set
            {
                _currency = value;
                NotifyOfPropertyChange(() => Currency);
            }
        }

        public PaymentMethod PaymentMethod
        {
            get { return _paymentMethod; }
            set
            {
                _paymentMethod = value;
                NotifyOfPropertyChange(() => PaymentMethod);
            }
        }
    }
}
