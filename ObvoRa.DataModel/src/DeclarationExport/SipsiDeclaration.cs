/*
 * Holds one driver's declaration for a date range as a bindable object built on the Caliburn.Micro
 * PropertyChangedBase. SipsiDeclarationModel.RefreshModel fills the driver, company, contract,
 * hourly rate and start-date properties, then sets Status and ValidationErrors. The status, error
 * text, dates and the three expense payment choices with their lump sums raise change
 * notifications through NotifyOfPropertyChange. Driver, ActiveContract, Company, HourRate and
 * WorkingStartTime are plain properties with no notification.
 */
using Caliburn.Micro;
using System;
using ObvoRa.DataModel.Containers.Company;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.DeclarationExport
{
    public class SipsiDeclaration : PropertyChangedBase
    {
        /// <summary>
        /// The travel, food and accommodation expenses each take one of these values, and each has
        /// its own lump-sum amount. An unset field takes the first member, DirectPayment, because
        /// enum fields default to 0.
        /// </summary>
        public enum SipsiPaymentType
        {
            DirectPayment,
            ReimbusmentByEmployer,
            LumpSum,
            OtherPayment
        }


        /// <summary>
        /// These properties raise no change notification. RefreshModel assigns them before it sets
        /// Status, so a handler reacting to the Status change sees them already current.
        /// </summary>
        public Driver Driver { get; set; }
        public DriverContract ActiveContract { get; set; }

        public Company Company { get; set; }

        /// <summary>
        /// Zero when there is no active contract or no rate is configured for today and the
        /// contract's qualifications.
        /// </summary>
        public decimal HourRate { get; set; }

        /// <summary>
        /// Holds DateTime.MinValue when neither the driver's own start date nor a first contract is
        /// known.
        /// </summary>
        public DateTime WorkingStartTime { get; set; }

        private DeclarationStatus _status;

        public DeclarationStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                NotifyOfPropertyChange(() => Status);
            }
        }

        private string _validationErrors;

        /// <summary>
        /// Newline-terminated localized messages, one per missing item. It is an empty string when
        /// Status is Valid.
        /// </summary>
        public string ValidationErrors
        {
            get { return _validationErrors; }
            set
            {
                _validationErrors = value;
                NotifyOfPropertyChange(() => ValidationErrors);
            }
        }

        private DateTime _dateFrom;
        
        public DateTime DateFrom
        {
            get { return _dateFrom; }
            set
            {
                _dateFrom = value;
                NotifyOfPropertyChange(() => DateFrom);
            }
        }



        private DateTime _dateTo;

        public DateTime DateTo
        {
            get { return _dateTo; }
            set
            {
                _dateTo = value;
                NotifyOfPropertyChange(() => DateTo);
            }
        }

        private SipsiPaymentType _travelExpensesPaymentType;

        public SipsiPaymentType TravelExpensesPaymentType
        {
            get { return _travelExpensesPaymentType; }
            set
            {
                _travelExpensesPaymentType = value;
                NotifyOfPropertyChange(() => TravelExpensesPaymentType);
            }
        }

        private double _travelExpensesLumpSum;

        /// <summary>
        /// Kept apart from the payment type. Changing TravelExpensesPaymentType away from LumpSum
        /// leaves this amount as it is.
        /// </summary>
        public double TravelExpensesLumpSum
        {
            get { return _travelExpensesLumpSum; }
            set
            {
                _travelExpensesLumpSum = value;
                NotifyOfPropertyChange(() => TravelExpensesLumpSum);
            }
        }

        private SipsiPaymentType _foodExpensesPaymentType;

        public SipsiPaymentType FoodExpensesPaymentType
        {
            get { return _foodExpensesPaymentType; }
            set
            {
                _foodExpensesPaymentType = value;
                NotifyOfPropertyChange(() => FoodExpensesPaymentType);
            }
        }

        private double _foodExpensesLumpSum;

        public double FoodExpensesLumpSum
        {
            get { return _foodExpensesLumpSum; }
            set
            {
                _foodExpensesLumpSum = value;
                NotifyOfPropertyChange(() => FoodExpensesLumpSum);
            }
        }

        private SipsiPaymentType _accommodationExpensesPaymentType;

        public SipsiPaymentType AccommodationExpensesPaymentType
        {
            get { return _accommodationExpensesPaymentType; }
            set
            {
                _accommodationExpensesPaymentType = value;
                NotifyOfPropertyChange(() => AccommodationExpensesPaymentType);
            }
        }

        private double _accommodationExpensesLumpSum;

        public double AccommodationExpensesLumpSum
        {
            get { return _accommodationExpensesLumpSum; }
            set
            {
                _accommodationExpensesLumpSum = value;
                NotifyOfPropertyChange(() => AccommodationExpensesLumpSum);
            }
        }
    }
}
