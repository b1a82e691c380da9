/*
 * Holds one segment of a trip in one country: its country, start date, exchange-rate data, amount,
 * meal values with their InParticle flags, and a list of TripPartRate entries whose durations add
 * up to the segment length. The money, currency, rate-list and meal values raise change
 * notifications through Caliburn.Micro's PropertyChangedBase so bound views update, while Id,
 * Country, ExchangeRate, PartDate, Trip and PartSize do not. Equals compares segments on a few key
 * values, and Copy starts a new segment from an existing one.
 */
namespace ObvoRa.DataModel.Trips.TripParts
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Text;
    using Caliburn.Micro;
    using Storage;
    using Containers.Dictionaries;
    using Containers.Trips;

    public class TripPart : PropertyChangedBase, IEquatable<TripPart>
    {
        int _breakfast;
        int _dinner;
        int _supper;
        bool _breakfastInParticle;
        bool _dinnerInParticle;
        bool _supperInParticle;
        CurrencyAvailableStatus _currencyAvailableStatus;
        string _exchangeRateTableNumber;
        decimal _homelandCurrencyRate;
        decimal _amount;
        decimal _alimonyDeduction;
        CurrencyCode _amountCurrency;
        /// <summary>
        /// Left null by the constructor, so PartDuration, Equals and ToString only work once a
        /// caller or generator has assigned a list.
        /// </summary>
        List<TripPartRate> _partRates;

        public TripPart()
        {
            // PartSize is the only member the constructor fills; the country, the rate list and
            // the dates stay unset until assigned.
            PartSize = new TripFactor();
        }
        
        public int Id { get; set; }
        
        public Country Country { get; set; }

        /// <summary>
        /// These money and currency setters raise PropertyChanged on every assignment, even when
        /// the value does not change, unlike the meal setters further down.
        /// </summary>
        public CurrencyAvailableStatus CurrencyAvailableStatus { get { return _currencyAvailableStatus; } set { _currencyAvailableStatus = value; NotifyOfPropertyChange(() => CurrencyAvailableStatus); } }
        
        public decimal? ExchangeRate { get; set; }
        
        public string ExchangeRateTableNumber { get { return _exchangeRateTableNumber; } set { _exchangeRateTableNumber = value; NotifyOfPropertyChange(() => ExchangeRateTableNumber); } }
        
        public decimal HomelandCurrencyRate { get { return _homelandCurrencyRate; } set { _homelandCurrencyRate = value; NotifyOfPropertyChange(() => HomelandCurrencyRate); } }
        
        public decimal Amount { get { return _amount; } set { _amount = value; NotifyOfPropertyChange(() => Amount); } }

        public decimal AlimonyDeduction { get { return _alimonyDeduction; } set { _alimonyDeduction = value; NotifyOfPropertyChange(() => AlimonyDeduction); } }

        public CurrencyCode AmountCurrency { get { return _amountCurrency; } set { _amountCurrency = value; NotifyOfPropertyChange(() => AmountCurrency); } }
        
        public List<TripPartRate> PartRates { get { return _partRates; } set { _partRates = value; NotifyOfPropertyChange(() => PartRates); } }
        
        /// <summary>
        /// Sums DurationForRate over all rates, starting from zero, so an empty list gives
        /// TimeSpan.Zero; for example, rates of 3h and 5h30m give 8h30m.
        /// </summary>
        public TimeSpan PartDuration { get { return PartRates.Aggregate(new TimeSpan(), (sum, current) => current.DurationForRate + sum); } }
        
        public DateTime PartDate { get; set; }

        public int Breakfast
        {
            get
            {
                return _breakfast;
            }
            set
            {
                // Returning early on an equal value means bindings hear nothing when nothing
                // changed; every meal value and flag setter below uses the same guard.
                if (value == _breakfast) return;
                _breakfast = value;
                NotifyOfPropertyChange(() => Breakfast);
            }
        }

        public bool BreakfastInParticle
        {
            get
            {
                return _breakfastInParticle;
            }
            set
            {
                if (value.Equals(_breakfastInParticle)) return;
                _breakfastInParticle = value;
                NotifyOfPropertyChange(() => BreakfastInParticle);
            }
        }

        public bool DinnerInParticle
        {
            get
            {
                return _dinnerInParticle;
            }
            set
            {
                if (value.Equals(_dinnerInParticle)) return;
                _dinnerInParticle = value;
                NotifyOfPropertyChange(() => DinnerInParticle);
            }
        }

        public bool SupperInParticle
        {
            get
            {
                return _supperInParticle;
            }
            set
            {
                if (value.Equals(_supperInParticle)) return;
                _supperInParticle = value;
                NotifyOfPropertyChange(() => SupperInParticle);
            }
        }

        public int Dinner
        {
            get
            {
                return _dinner;
            }
            set
            {
                if (value == _dinner) return;
                _dinner = value;
                NotifyOfPropertyChange(() => Dinner);
            }
        }

        public int Supper
        {
            get
            {
                return _supper;
            }
            set
            {
                if (value == _supper) return;
                _supper = value;
                NotifyOfPropertyChange(() => Supper);
            }
        }

        public Trip Trip { get; set; }
    
        public TripFactor PartSize { get; set;}

        /// <summary>
        /// Two parts are equal when they have the same number of rates, the same country by
        /// object.Equals, the same calendar day of PartDate and the same HomelandCurrencyRate;
        /// amounts, meal values and the rates themselves are not compared.
        /// </summary>
        public bool Equals(TripPart other)
        {
            if (other == null)
                return false;

            if (PartRates.Count() != other.PartRates.Count())
            {
                return false;
            }

            // Only the date part of PartDate counts, so parts starting at 08:00 and at 22:00 on
            // the same day match.
            return object.Equals(Country, other.Country) && PartDate.Date.Equals(other.PartDate.Date) &&
                HomelandCurrencyRate == other.HomelandCurrencyRate;
        }

        /// <summary>
        /// Builds a one-line labelled summary of the country name, the summed rate duration, the
        /// start date, each rate's own text, Amount and HomelandCurrencyRate; Country and PartRates
        /// must both be set, or reading them throws.
        /// </summary>
        public override string ToString()
        {
            var tripPartDetails = new StringBuilder();

            tripPartDetails.Append("Kraj: ");
            tripPartDetails.Append(Country.Name);
            tripPartDetails.Append(" Czas: ");

            tripPartDetails.Append(PartRates.Aggregate(new TimeSpan(), (sum, current) => current.DurationForRate + sum));

            tripPartDetails.Append(" Początek: ");

            tripPartDetails.Append(PartDate.ToShortDateString());

            tripPartDetails.Append(" Stawki: ");
            tripPartDetails.Append(String.Join(", ", PartRates.Select(x => x.ToString())));

            tripPartDetails.Append(" Kwota: ");

            tripPartDetails.Append(Amount);

            tripPartDetails.Append(" Kwota PLN: ");
            tripPartDetails.Append(HomelandCurrencyRate);

            return tripPartDetails.ToString();
        }

        public TripPart Copy()
        {
            // MemberwiseClone is shallow, so the copy shares the same PartRates list, Country,
            // Trip and PartSize objects with the original, and a rate changed through one shows in
            // the other; only Id is reset, so the copy does not carry the original's Id.
            var tripPart = (TripPart)MemberwiseClone();
            tripPart.Id = 0;

            return tripPart;
        }
    }
}
