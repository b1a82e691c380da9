/*
 * Bindable trip records (accommodation, loan, invoice, allowance configuration and part rate),
 * each derived from Caliburn.Micro's PropertyChangedBase so every setter can raise change
 * notifications for bound views. Setters for amount, currency, date and rate inputs also notify
 * the dependent AmountPLN (and Rate), so a view re-reads the converted value whenever an input
 * moves. TripAccommodation computes AmountPLN on every read through CurrencyConverter, while
 * TripLoan and TripInvoices only store AmountPLN and Rate as values assigned from outside.
 * SetAccommodationAllowance loads TripAllowanceConfiguration entries for the accommodation's
 * Country and copies the matching accommodation rate, currency and exchange rate into the entry.
 * The Copy and Clone methods use MemberwiseClone, so copies share Trip, Country and CurrencyCode
 * references, and each resets Id to 0.
 */
using System;
using System.Globalization;
using System.Text;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Converters.Currencies;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Containers.Trips
{
    using System.Linq;

    /// <summary>
    /// Accommodation entry for a trip; its PLN value is derived from Amount and ExchangeRate rather
    /// than stored.
    /// </summary>
    public class TripAccommodation : PropertyChangedBase, IEquatable<TripAccommodation>
    {
        private DateTime _date;
        private string _cityName;
        private Country _country;
        private decimal _amount;
        private CurrencyCode _currency;
        private DateTime _rateDate;
        private string _invoiceNumber;
        /// <summary>
        /// Stays null until a caller or SetAccommodationAllowance assigns a rate; AmountPLN reads
        /// it on every access.
        /// </summary>
        private decimal? _exchangeRate;
        private bool _isOnRegularRest;
        private CurrencyAvailableStatus _currencyAvailableStatus;
        private DateTime? _accommodationStartDate;
        private string _exchangeRateTableNumber;

        public int Id { get; set; }

        public TripAccommodation()
        {
            // New entries start deleteable; the flag is a plain auto-property, so changing it
            // later raises no notification.
            IsDeleteable = true;
        }

        public CurrencyAvailableStatus CurrencyAvailableStatus
        {
            get
            {
                return _currencyAvailableStatus;
            }
            set
            {
                _currencyAvailableStatus = value;
                NotifyOfPropertyChange(() => CurrencyAvailableStatus);
            }
        }



        public DateTime? AccommodationStartDate
        {
            get { return _accommodationStartDate; }
            set
            {
                // Nullable<DateTime>.Equals treats two nulls as equal, so clearing an already
                // empty start date raises nothing.
                if (value.Equals(_accommodationStartDate)) return;
                _accommodationStartDate = value;
                NotifyOfPropertyChange(() => AccommodationStartDate);
            }
        }

        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (value.Equals(_date)) return;
                _date = value;
                NotifyOfPropertyChange(() => Date);
            }
        }

        public string CityName
        {
            get { return _cityName; }
            set
            {
                if (Equals(value, _cityName)) return;
                _cityName = value;
                NotifyOfPropertyChange(() => CityName);
            }
        }

        public Country Country
        {
            get { return _country; }
            set
            {
                if (Equals(value, _country)) return;
                _country = value;
                NotifyOfPropertyChange(() => Country);
            }
        }

        public decimal Amount
        {
            get { return _amount; }
            set
            {
                if (value == _amount) return;
                _amount = value;
                NotifyOfPropertyChange(() => Amount);
                // AmountPLN has no setter of its own, so every input that feeds or relates to it
                // must raise its notification here.
                NotifyOfPropertyChange(() => AmountPLN);
            }
        }

        public CurrencyCode Currency
        {
            get { return _currency; }
            set
            {
                // A null currency is silently ignored, so the setter can never clear Currency; the
                // previous value is kept.
                if (value == null) return;
                if (Equals(value, _currency)) return;
                _currency = value;
                NotifyOfPropertyChange(() => Currency);
                NotifyOfPropertyChange(() => AmountPLN);
            }
        }

        public DateTime RateDate
        {
            get { return _rateDate; }
            set
            {
                if (value.Equals(_rateDate)) return;
                _rateDate = value;
                NotifyOfPropertyChange(() => RateDate);
                NotifyOfPropertyChange(() => AmountPLN);
            }
        }

        public string InvoiceNumber
        {
            get { return _invoiceNumber; }
            set
            {
                if (value == _invoiceNumber) return;
                _invoiceNumber = value;
                NotifyOfPropertyChange(() => InvoiceNumber);
            }
        }

        public decimal AmountPLN
        {
            get
            {
                // Recomputed on every read with a fresh converter and nothing cached, so the
                // result always follows the current _amount and ExchangeRate.
                var currencyConverter = new CurrencyConverter();
                return currencyConverter.ConvertCurrency(_amount, ExchangeRate).Amount;
            }
        }

        public Trip Trip
        {
            get; set;
        }

        /// <summary>
        /// No equality check: assigning the same rate still raises both notifications.
        /// </summary>
        public decimal? ExchangeRate
        {
            get { return _exchangeRate; }
            set
            {
                _exchangeRate = value;
                NotifyOfPropertyChange(() => ExchangeRate);
                NotifyOfPropertyChange(() => AmountPLN);
            }
        }

        public bool IsOnRegularRest
        {
            get { return _isOnRegularRest; }
            set
            {
                _isOnRegularRest = value;
                NotifyOfPropertyChange(() => IsOnRegularRest);
            }
        }

        public string ExchangeRateTableNumber
        {
            get { return _exchangeRateTableNumber; }
            set
            {
                _exchangeRateTableNumber = value; 
                NotifyOfPropertyChange(()=>ExchangeRateTableNumber);
            }
        }

        public bool IsDeleteable { get; set; }

        /// <summary>
        /// Two entries match when date, city, country, amount, currency, rate date, regular-rest
        /// flag, invoice number and start date agree; Id, ExchangeRate, table number, Trip,
        /// IsDeleteable and CurrencyAvailableStatus are ignored.
        /// </summary>
        public bool Equals(TripAccommodation other)
        {
            if (other == null) return false;
            // Each reference field counts as equal when both sides are null or when the left one
            // Equals the right, e.g. two entries with null CityName and equal other fields compare
            // equal.
            if (Date.Equals(other.Date)
                && ((CityName == null && other.CityName == null) || (CityName != null && CityName.Equals(other.CityName)))
                && ((Country == null && other.Country == null) || (Country != null && Country.Equals(other.Country)))
                && Amount.Equals(other.Amount)
                && ((Currency == null && other.Currency == null) || (Currency != null && Currency.Equals(other.Currency)))
                && RateDate.Equals(other.RateDate)
                && IsOnRegularRest.Equals(other.IsOnRegularRest)
                && ((InvoiceNumber == null && other.InvoiceNumber == null) || (InvoiceNumber != null && InvoiceNumber.Equals(other.InvoiceNumber)))
                && ((AccommodationStartDate == null && other.AccommodationStartDate == null) || (AccommodationStartDate == other.AccommodationStartDate)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a one-line summary with Polish labels; Date uses the current culture's short
        /// date, while the start date uses a fixed sortable format.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("Data: ");
            stringBuilder.Append(Date.ToShortDateString());
            if (AccommodationStartDate.HasValue)
            {
                stringBuilder.Append(" Początek noclegu: ");
                stringBuilder.Append(AccommodationStartDate.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            }

            if (CityName != null)
            {
                stringBuilder.Append(" Miasto: ");
                stringBuilder.Append(CityName);
            }
            if (Country != null)
            {
                stringBuilder.Append(" Państwo: ");
                stringBuilder.Append(Country.Name);
            }
            // The amount is preceded by a space, but the currency name is appended directly after
            // it with no separator.
            stringBuilder.Append(" ");
            stringBuilder.Append(Amount);
            if (Currency != null)
            {
                stringBuilder.Append(Currency.Name);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Fills Amount, Currency, ExchangeRate and the table number from the allowance
        /// configuration for Country; RateDate must already be set, because it selects the exchange
        /// rate.
        /// </summary>
        public void SetAccommodationAllowance(ITripAllowanceLoader allowanceLoader, ICurrencyTableCache currencyTable)
        {
            var configuration = allowanceLoader.LoadTripAllowanceForCountry(Country);

            // With no configuration for the country the entry falls back to zero in PLN and
            // returns; ExchangeRate and the table number keep whatever they held before.
            if (configuration == null || !configuration.Any())
            {
                Amount = decimal.Zero;
                Currency = currencyTable.Pln;
                return;
            }

            var curencyConverter = new CurrencyConverter();
            // Picks the latest entry whose DateFrom is on or before Date, e.g. entries starting on
            // day 1 and day 10 give day 10 for Date on day 15 and day 1 for day 5. Entries with
            // null DateFrom never match here, because comparing with null is false. They are used
            // only as the fallback when no dated entry applies.
            var allowanceRate = configuration.Where(x => x.Country.Equals(Country) && Date >= x.DateFrom)
                                             .OrderByDescending(t => t.DateFrom)
                                             .FirstOrDefault() ?? configuration.FirstOrDefault(x => x.Country.Equals(Country) && x.DateFrom == null);
            // A matching entry without an accommodation rate is treated like a missing
            // configuration: zero in PLN.
            if (allowanceRate == null || allowanceRate.AllowanceAccomodationRate == null)
            {
                Amount = decimal.Zero;
                Currency = currencyTable.Pln;
                return;
            }
            Amount = (decimal)allowanceRate.AllowanceAccomodationRate;
            // Currency must be assigned before the lookup below, because the rate is fetched for
            // the Currency property and not for the configuration's field.
            Currency = allowanceRate.AllowanceAccomodationCurrency;
            var exchangeRate = curencyConverter.ConvertCurrencyToPLN(Amount, currencyTable.GetExchangeRateForCurrency(RateDate, Currency));
            ExchangeRate = exchangeRate.ExchangeRate;
            // Written to the field directly, so no ExchangeRateTableNumber notification is raised,
            // unlike the ExchangeRate assignment above.
            _exchangeRateTableNumber = exchangeRate.ExchangeRateTableNumber;
        }

        /// <summary>
        /// Shallow copy with Id reset to 0; the copy shares Trip, Country and Currency objects with
        /// the source.
        /// </summary>
        public TripAccommodation Copy()
        {
            var accCopy = (TripAccommodation)MemberwiseClone();
            accCopy.Id = 0;
            return accCopy;
        }
    }

    /// <summary>
    /// Loan taken for a trip. Rate and AmountPLN are stored values supplied from outside, and the
    /// Amount, Currency and CurrencyDate setters only notify them so bound views re-read the stored
    /// numbers.
    /// </summary>
    public class TripLoan : PropertyChangedBase, ICurrencyElement
    {
        public int Id { get; set; }
        private decimal _amount;
        private DateTime _loanDate;
        private DateTime _currencyDate;
        private Trip _trip;
        private CurrencyCode _currency;
        private decimal? _rate;
        private decimal _amountPLN;
        private string _loanNumber;
        private string _name;
        private string _exchangeRateTableNumber;
        private CurrencyAvailableStatus _currencyAvailableStatus;

        public decimal Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                if (value == _amount) return;
                _amount = value;
                NotifyOfPropertyChange(() => Amount);
                NotifyOfPropertyChange(() => AmountPLN);
            }
        }

        /// <summary>
        /// No equality check: assigning the current value still raises a notification.
        /// </summary>
        public string LoanNumber
        {
            get { return _loanNumber; }
            set 
            {
                _loanNumber = value;
                NotifyOfPropertyChange(() => LoanNumber);
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public DateTime LoanDate
        {
            get { return _loanDate; }
            set
            {
                if (value.Equals(_loanDate)) return;
                _loanDate = value;
                NotifyOfPropertyChange(() => LoanDate);
            }
        }

        public DateTime CurrencyDate
        {
            get { return _currencyDate; }
            set
            {
                if (value.Equals(_currencyDate)) return;
                _currencyDate = value;
                NotifyOfPropertyChange(() => CurrencyDate);
                NotifyOfPropertyChange(() => Rate);
                NotifyOfPropertyChange(() => AmountPLN);
            }
        }

        public Trip Trip
        {
            get { return _trip; }
            set
            {
                if (Equals(value, _trip)) return;
                _trip = value;
                NotifyOfPropertyChange(() => Trip);
            }
        }

        public CurrencyCode Currency
        {
            get
            {
                return _currency;
            }
            set
            {
                // Unlike TripAccommodation.Currency, null is accepted here and clears the
                // currency.
                if (Equals(value, _currency)) return;
                _currency = value;
                NotifyOfPropertyChange(() => Currency);
                NotifyOfPropertyChange(() => Rate);
                NotifyOfPropertyChange(() => AmountPLN);
            }
        }

        /// <summary>
        /// Plain storage without notification; a view refreshes this value only when Amount,
        /// Currency or CurrencyDate raises it.
        /// </summary>
        public decimal AmountPLN {
            get { return _amountPLN; }
            set { _amountPLN = value; }
        }
        /// <summary>
        /// Also unnotified when set directly; the currency and date setters are what prompt views
        /// to re-read it.
        /// </summary>
        public decimal? Rate {
            get
            {
                return _rate;
            }
            set { _rate = value; }
        }

        public string ExchangeRateTableNumber
        {
            get { return _exchangeRateTableNumber; }
            set
            {
                _exchangeRateTableNumber = value;
                NotifyOfPropertyChange( () => ExchangeRateTableNumber);
            }
        }

        public CurrencyAvailableStatus CurrencyAvailableStatus
        {
            get
            {
                return _currencyAvailableStatus;
            }
            set
            {
                _currencyAvailableStatus = value;
                NotifyOfPropertyChange(()=> CurrencyAvailableStatus);
            }
        }

        /// <summary>
        /// Shallow copy with Id reset to 0; Trip and Currency references are shared with the source
        /// loan.
        /// </summary>
        public TripLoan Copy()
        {
            var loanCopy = (TripLoan)MemberwiseClone();
            loanCopy.Id = 0;
            return loanCopy;
        }

    }

    /// <summary>
    /// Per-country allowance rates valid between DateFrom and DateTo, each rate paired with its own
    /// currency property: daily, accommodation, hotel limitation and sanitarity.
    /// </summary>
    public class TripAllowanceConfiguration : PropertyChangedBase
    {
        public int Id { get; set; }

        private Country _country;
        private decimal _allowanceRate;
        private decimal? _allowanceAccomodationRate;
        private CurrencyCode _allowanceCurrency;
        private DateTime? _dateFrom;
        private DateTime? _dateTo;
        private CurrencyCode _allowanceAccomodationCurrency;
        /// <summary>
        /// Backs AllowanceHotelLimitationRate despite the shorter field name.
        /// </summary>
        private decimal? _allowanceLimitationRate;
        private decimal? _allowanceSanitarityRate;
        private CurrencyCode _allowanceHotelLimitationCurrency;
        private CurrencyCode _allowanceSanitarityCurrency;

        public Country Country
        {
            get { return _country; }
            set
            {
                _country = value;
                NotifyOfPropertyChange(() => Country);
            }
        }

        public DateTime? DateFrom
        {
            get { return _dateFrom; }
            set
            {
                _dateFrom = value;
                NotifyOfPropertyChange(() => DateFrom);
            }
        }

        public DateTime? DateTo
        {
            get { return _dateTo; }
            set
            {
                _dateTo = value;
                NotifyOfPropertyChange(() => DateTo);
            }
        }

        public decimal AllowanceRate
        {
            get { return _allowanceRate; }
            set
            {
                _allowanceRate = value;
                NotifyOfPropertyChange(() => AllowanceRate);
            }
        }

        public decimal? AllowanceAccomodationRate
        {
            get { return _allowanceAccomodationRate; }
            set
            {
                _allowanceAccomodationRate = value;
                NotifyOfPropertyChange(() => AllowanceAccomodationRate);
            }
        }

        public decimal? AllowanceHotelLimitationRate
        {
            get { return _allowanceLimitationRate; }
            set
            {
                _allowanceLimitationRate = value;
                NotifyOfPropertyChange(() => AllowanceHotelLimitationRate);
            }
        }

        public decimal? AllowanceSanitarityRate
        {
            get { return _allowanceSanitarityRate; }
            set
            {
                _allowanceSanitarityRate = value;
                NotifyOfPropertyChange(() => AllowanceSanitarityRate);
            }
        }

        public CurrencyCode AllowanceCurrency
        {
            get { return _allowanceCurrency; }
            set
            {
                _allowanceCurrency = value;
                NotifyOfPropertyChange(() => AllowanceCurrency);
            }
        }

        public CurrencyCode AllowanceAccomodationCurrency
        {
            get { return _allowanceAccomodationCurrency; }
            set
            {
                _allowanceAccomodationCurrency = value;
                NotifyOfPropertyChange(() => AllowanceAccomodationCurrency);
            }
        }

        public CurrencyCode AllowanceHotelLimitationCurrency
        {
            get { return _allowanceHotelLimitationCurrency; }
            set
            {
                _allowanceHotelLimitationCurrency = value;
                NotifyOfPropertyChange(() => AllowanceHotelLimitationCurrency);
            }
        }

        public CurrencyCode AllowanceSanitarityCurrency
        {
            get { return _allowanceSanitarityCurrency; }
            set
            {
                _allowanceSanitarityCurrency = value;
                NotifyOfPropertyChange(()=>AllowanceSanitarityCurrency);
            }
        }

        /// <summary>
        /// Uses today's local date; a null bound is open and both bounds are inclusive, e.g. DateTo
        /// equal to today is active, DateTo yesterday or DateFrom tomorrow is not.
        /// SetAccommodationAllowance does not use this check and also ignores DateTo.
        /// </summary>
        public bool IsActive()
        {
            // && binds tighter than ||, so each bound is tested on its own; with both bounds null
            // the entry is always active.
            if ((DateFrom != null && DateFrom > DateTime.Now.Date) || DateTo != null && DateTo < DateTime.Now.Date)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shallow clone with Id reset to 0; Country and every CurrencyCode are shared with the
        /// source entry.
        /// </summary>
        public TripAllowanceConfiguration Clone()
        {
            var clone = (TripAllowanceConfiguration)MemberwiseClone();
            clone.Id = 0;

            return clone;
        }

    }

    /// <summary>
    /// Invoice paid during a trip. Like TripLoan, Rate and AmountPLN are stored values, and most
    /// setters here notify even when the value is unchanged.
    /// </summary>
    public class TripInvoices : PropertyChangedBase, ICurrencyElement
    {
        public int Id { get; set; }
        private DateTime _invoiceDate;
        private string _description;
        private decimal _amount;
        private CurrencyCode _currency;
        private DateTime _currencyDate;
        private PaymentMethod _paymentMethod;
        private decimal _amountPLN;
        private decimal? _rate;
        private string _invoiceNumber;
        private string _exchangeRateTableNumber;
        private CurrencyAvailableStatus _currencyAvailableStatus;

        public DateTime InvoiceDate
        {
            get { return _invoiceDate; }
            set
            {
                _invoiceDate = value;
                NotifyOfPropertyChange(() => InvoiceDate);
            }
        }

        public string InvoiceNumber
        {
            get { return _invoiceNumber; }
            set
            {
                _invoiceNumber = value;
                NotifyOfPropertyChange(() => InvoiceNumber);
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

        /// <summary>
        /// No equality check, so re-assigning the same amount still notifies Amount and AmountPLN.
        /// </summary>
        public decimal Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                NotifyOfPropertyChange(() => Amount);
                NotifyOfPropertyChange(() => AmountPLN);
            }
        }

        public CurrencyCode Currency
        {
            get
            {
                return _currency;
            }
            set
            {
                // Accepts null and always notifies Currency, Rate and AmountPLN.
                _currency = value;
                NotifyOfPropertyChange(() => Currency);
                NotifyOfPropertyChange(() => Rate);
                NotifyOfPropertyChange(() => AmountPLN);
            }
        }

        public DateTime CurrencyDate
        {
            get { return _currencyDate; }
            set
            {
                // The only invoice setter that skips unchanged values, so re-setting the same date
                // raises no Rate or AmountPLN refresh.
                if (_currencyDate == value) return;
                _currencyDate = value;
                NotifyOfPropertyChange(() => CurrencyDate);
                NotifyOfPropertyChange(() => Rate);
                NotifyOfPropertyChange(() => AmountPLN);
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

        /// <summary>
        /// Stored without notification; a view sees updates only through the Amount, Currency or
        /// CurrencyDate notifications.
        /// </summary>
        public decimal AmountPLN {
            get { return _amountPLN; }
            set { _amountPLN = value; }
        }
        public decimal? Rate
        {
            get
            {
                return _rate;
            }
            set { _rate = value; }
        }

        public string ExchangeRateTableNumber
        {
            get { return _exchangeRateTableNumber; }
            set { _exchangeRateTableNumber = value; NotifyOfPropertyChange(()=>ExchangeRateTableNumber);}
        }

        public Trip Trip { get; set; }

        public CurrencyAvailableStatus CurrencyAvailableStatus
        {
            get
            {
                return _currencyAvailableStatus;
            }
            set
            {
                _currencyAvailableStatus = value;
                NotifyOfPropertyChange(()=> CurrencyAvailableStatus);
            }
        }

        /// <summary>
        /// Shallow copy with Id reset to 0; Trip, Currency and PaymentMethod values are taken as
        /// they stand.
        /// </summary>
        public TripInvoices Copy()
        {
            var invoiceCopy = (TripInvoices)MemberwiseClone();
            invoiceCopy.Id = 0;
            return invoiceCopy;
        }
    }

    /// <summary>
    /// Rate value in a currency applied for a duration within a TripPart; it has no Id and no copy
    /// method.
    /// </summary>
    public class TripPartRate : PropertyChangedBase, IEquatable<TripPartRate>
    {
        private DateTime _rateDateFrom;
        private decimal _rateValue;
        private CurrencyCode _currency;
        private TimeSpan _durationForRate;
        private TripPart _tripPart;

        public DateTime RateDateFrom
        {
            get { return _rateDateFrom; }
            set
            {
                _rateDateFrom = value;
                NotifyOfPropertyChange(()=>RateDateFrom);
            }
        }

        public decimal RateValue
        {
            get { return _rateValue; }
            set
            {
                _rateValue = value;
                NotifyOfPropertyChange(()=>RateValue);
            }
        }

        public CurrencyCode Currency
        {
            get { return _currency; }
            set
            {
                _currency = value;
                NotifyOfPropertyChange(()=>Currency);
            }
        }

        public TimeSpan DurationForRate
        {
            get { return _durationForRate; }
            set
            {
                _durationForRate = value;
                NotifyOfPropertyChange(()=>DurationForRate);
            }
        }

        public TripPart TripPart
        {
            get { return _tripPart; }
            set
            {
                _tripPart = value;
                NotifyOfPropertyChange(()=>TripPart);
            }
        }

        /// <summary>
        /// Compares duration, value and currency only; RateDateFrom and TripPart are ignored. An
        /// instance whose Currency is null never equals anything, itself included, because the
        /// comparison sits inside the non-null branch.
        /// </summary>
        public bool Equals(TripPartRate other)
        {
            if (other == null) return false;
            if (Currency != null)
            {
                // ReSharper disable CompareOfFloatsByEqualityOperator
                if (DurationForRate.Equals(other.DurationForRate) && RateValue.Equals(other.RateValue) && ((Currency == null && other.Currency == null) || Currency.Equals(other.Currency))) return true;
                // ReSharper restore CompareOfFloatsByEqualityOperator
            }
            return false;
        }

        /// <summary>
        /// Formats with the invariant culture, so 12.5 in a currency named X always gives "12.5 X"
        /// whatever the machine locale; a decimal's stored scale shows, so 12.50m prints "12.50".
        /// </summary>
        public override string ToString()
        {
            if (Currency != null)
            {
                return RateValue.ToString(CultureInfo.InvariantCulture) + " " + Currency.Name;
            }
            return RateValue.ToString(CultureInfo.InvariantCulture);
        }
    }

}
