/*
 * Holds one trip as a bindable model: header data, five child collections, and PLN subtotals that
 * are assigned from outside rather than computed here from the collections. Most setters raise a
 * Caliburn.Micro property-change notification so bound views refresh, and a few also announce a
 * related property. The settlement figures (Amount, AmountToPay, AmountToReturn and the rest) are
 * derived on each read from the stored subtotals. Copy produces a detached duplicate whose child
 * objects are copied and pointed back at the new trip.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Trips.TripParts;
using ObvoRa.Localization.Properties;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Trips
{
	public class Trip:PropertyChangedBase
	{
		private BindableCollection<TripItem> _tripItems;
		private BindableCollection<TripInvoices> _tripInvoices;
		private BindableCollection<TripAccommodation> _tripAccommodations;
		/// <summary>
		/// Backs both TripParts and TripAlimentations, so assigning either property replaces the
		/// collection seen through both, though each setter announces only its own name.
		/// </summary>
		private BindableCollection<TripPart> _tripParts;
		private DateTime _calculationDate;
		private DateTime _settlementMonth;
		private BindableCollection<TripLoan> _tripLoans;
		private DateTime _exchangeRateDate;
		private Country _destinationCountry;
		private bool _manyDestinationCountries;
		private DateTime _startDate;
		private DateTime _endDate;
		private DateTime? _creationDate;
		private DateTime? _modificationDate;
		private decimal _plnInvoicesSum;
		private decimal _plnAccommodationsSum;
		private decimal _plnLoansSum;
		private decimal _tripPartsSum;
		private TimeSpan _timeLengthHome;
		private TimeSpan _timeLengthAway;
		private string _vehicleRegistrationNumberLabel;
		private bool _isSelected;
		private string _tripTarget;
		private decimal _alimonyDeduction;
		private bool _isTripSettled;
		private bool _isMultiCurrency;
		private bool _isTemporaryTrip;
		private long? _tmsTripId;

		/// <summary>
		/// These auto-properties raise no change notification, so bindings do not see later
		/// assignments to them.
		/// </summary>
		public int Id { get; set; }
		public DateTime? Modified { get; set; }
		public Driver Driver { get; set; }
		public Vehicle Vehicle { get; set; }

		/// <summary>
		/// CalculationDate must be assigned before SettlementMonth, which reads it; e.g. a
		/// calculation date on the 17th gives a settlement month on day 1 of that month. A new trip
		/// also starts flagged as settled.
		/// </summary>
		public Trip()
		{
			_tripItems = new BindableCollection<TripItem>();
			_tripInvoices = new BindableCollection<TripInvoices>();
			_tripAccommodations = new BindableCollection<TripAccommodation>();
			_tripParts = new BindableCollection<TripPart>();
			_tripLoans = new BindableCollection<TripLoan>();
			_isTripSettled = true;
			CalculationDate = DateTime.Now.Date;
			SettlementMonth = new DateTime(CalculationDate.Year,CalculationDate.Month,1);
		}

		public string TripNumberPattern { get; set; }

		public string TripTarget
		{
			get { return _tripTarget; }
			set
			{
				_tripTarget = value;
				NotifyOfPropertyChange(()=>TripTarget);
			}
		}

		public DateTime ExchangeRateDate
		{
			get { return _exchangeRateDate; }
			set
			{
				_exchangeRateDate = value;
				NotifyOfPropertyChange(()=>ExchangeRateDate);
			}
		}

		/// <summary>
		/// Also announces TripNumber so views re-read it when the calculation date changes.
		/// </summary>
		public DateTime CalculationDate
		{
			get { return _calculationDate; }
			set
			{
				_calculationDate = value;
				NotifyOfPropertyChange(() => CalculationDate);
				NotifyOfPropertyChange(() => TripNumber);
			}
		}

		public DateTime SettlementMonth
		{
			get { return _settlementMonth; }
			set
			{
				_settlementMonth = value;
				NotifyOfPropertyChange(()=>SettlementMonth);
			}
		}

		public BindableCollection<TripItem> TripItems
		{
			get { return _tripItems; }
			set
			{
				_tripItems = value;
				NotifyOfPropertyChange(() => TripItems);
			}
		}

		public BindableCollection<TripInvoices> TripInvoices
		{
			get { return _tripInvoices; }
			set
			{
				_tripInvoices = value;
				NotifyOfPropertyChange(() => TripInvoices);
			}
		}

		/// <summary>
		/// Also announces PLNAccommodationsSum so bindings re-read that figure when the collection
		/// is swapped.
		/// </summary>
		public BindableCollection<TripAccommodation> TripAccommodations
		{
			get { return _tripAccommodations; }
			set
			{
				_tripAccommodations = value;
				NotifyOfPropertyChange(() => TripAccommodations);
				NotifyOfPropertyChange(() => PLNAccommodationsSum);
			}
		}

		public BindableCollection<TripPart> TripParts
		{
			get { return _tripParts; }
			set
			{
				_tripParts = value;
				NotifyOfPropertyChange(() => TripParts);
			}
		}

		public BindableCollection<TripPart> TripAlimentations
		{
			get { return _tripParts; }
			set
			{
				_tripParts = value;
				NotifyOfPropertyChange(() => TripAlimentations);
			}
		}

		public BindableCollection<TripLoan> TripLoans
		{
			get { return _tripLoans; }
			set
			{
				_tripLoans = value;
				NotifyOfPropertyChange(() => TripLoans);
			}
		}

		/// <summary>
		/// A stored value assigned from outside; it is not recalculated from TripAccommodations.
		/// </summary>
		public decimal PLNAccommodationsSum
		{
			get
			{
				return _plnAccommodationsSum;
			}
			set
			{
				_plnAccommodationsSum = value;
				NotifyOfPropertyChange(()=>PLNAccommodationsSum);
			}
		}

		public decimal AlimonyDeduction
		{
			get
			{
				return _alimonyDeduction;
			}
			set
			{
				_alimonyDeduction = value;
				NotifyOfPropertyChange(()=>AlimonyDeduction);
			}
		}

		/// <summary>
		/// Because PLNLoansSum returns the negated field, this equals accommodations + invoices +
		/// parts + _plnLoansSum; e.g. 100 + 50 + 200 with a stored loan of -300 gives PLNLoansSum
		/// 300 and Amount 50. Derived amounts raise no notifications, and the subtotal setters do
		/// not announce them.
		/// </summary>
		public decimal Amount
		{
			get { return PLNAccommodationsSum + PLNInvoicesSum + TripPartsSum - PLNLoansSum; }
		}

		/// <summary>
		/// Keeps only a positive balance; an Amount of -40 yields 0 here.
		/// </summary>
		public decimal AmountToPay
		{
			get { return Amount>0?Amount:0.0M; }
		}

		/// <summary>
		/// Turns a negative balance into a positive figure; an Amount of -40 yields 40 here, and
		/// any Amount of zero or more yields 0.
		/// </summary>
		public decimal AmountToReturn
		{
			get { return Amount<0?-Amount:0.0M; }
		}

		public decimal AmountWithoutLoans
		{
			get { return PLNAccommodationsSum + PLNInvoicesSum + TripPartsSum; }
		}

		/// <summary>
		/// Starts from Amount, which already has loans taken off, so the result can fall below
		/// zero.
		/// </summary>
		public decimal AmountReducedByAlimony
		{
			get { return Amount - AlimonyDeduction; }
		}

		public decimal PLNInvoicesSum
		{
			get
			{
				return _plnInvoicesSum;
			}
			set
			{
				_plnInvoicesSum = value;
				NotifyOfPropertyChange(()=>PLNInvoicesSum);
			}
		}

		/// <summary>
		/// The getter flips the sign of the stored value, so setting 300 reads back as -300. Copy
		/// relies on the raw field when it flips the sign for loaded trips.
		/// </summary>
		public decimal PLNLoansSum
		{
			get { return -_plnLoansSum; }
			set
			{
				_plnLoansSum = value;
				NotifyOfPropertyChange(()=>PLNLoansSum);
			}
		}

		public string TripNumber { get; set; }

		public DateTime StartDate
		{
			get { return _startDate; }
			set
			{
				_startDate = value;
				NotifyOfPropertyChange(() => StartDate);
			}
		}

		public DateTime EndDate
		{
			get
			{
				return _endDate;
			}
			set
			{
				_endDate = value;
				NotifyOfPropertyChange(() => EndDate);
			}
		}

		public DateTime? CreationDate
		{
			get { return _creationDate; }
			set
			{
				_creationDate = value;
				NotifyOfPropertyChange(() => CreationDate);
			}
		}

		public DateTime? ModificationDate
		{
			get { return _modificationDate; }
			set
			{
				_modificationDate = value;
				NotifyOfPropertyChange(() => ModificationDate);
			}
		}

		public TimeSpan TimeLengthHome
		{
			get { return _timeLengthHome; }
			set
			{
				_timeLengthHome = value;
				NotifyOfPropertyChange(()=>TimeLengthHome);
			}
		}

		public TimeSpan TimeLengthAway
		{
			get { return _timeLengthAway; }
			set
			{
				_timeLengthAway = value;
				NotifyOfPropertyChange(()=>TimeLengthAway);
			}
		}

		public string DestinationCountryLabel
		{
			// When ManyDestinationCountries is false, DestinationCountry must be set, since its
			// Name is read without a null check.
			get { return ManyDestinationCountries ? Resources.ManyDestinationCountries : DestinationCountry.Name; }
		}

		public Country DestinationCountry
		{
			get { return _destinationCountry; }
			set
			{
				// When a country is already set and Country.Equals reports the new value as equal,
				// the assignment and the notification are skipped; when none is set yet, any value
				// is stored.
				if(DestinationCountry!=null && DestinationCountry.Equals(value))
					return;
				_destinationCountry = value;
				NotifyOfPropertyChange(()=>DestinationCountry);
			}
		}

		public bool IsDestinationCountryModifiedByUser { get; set; }

		public bool IsHomelandTrip
		{
			// A missing country counts as not homeland instead of throwing.
			get { return DestinationCountry?.Homeland == true; }
		}

		public bool ManyDestinationCountries
		{
			get { return _manyDestinationCountries; }
			set
			{
				_manyDestinationCountries = value;
				NotifyOfPropertyChange(() => ManyDestinationCountries);
			}
		}

		public decimal TripPartsSum
		{
			get { return _tripPartsSum; }
			set
			{
				_tripPartsSum = value;
				NotifyOfPropertyChange(()=>TripPartsSum);
			}
		}

		public string VehicleRegistrationNumberLabel
		{
			get { return _vehicleRegistrationNumberLabel; }
			set
			{
				_vehicleRegistrationNumberLabel = value;
				NotifyOfPropertyChange(()=>VehicleRegistrationNumberLabel);
			}
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				NotifyOfPropertyChange(()=>IsSelected);
			}
		}

		public bool IsTripSettled
		{
			get { return _isTripSettled; }
			set
			{
				_isTripSettled = value;
				NotifyOfPropertyChange(()=>IsTripSettled);
			}
		}

		public bool IsMultiCurrency
		{
			get { return _isMultiCurrency; }
			set
			{
				_isMultiCurrency = value;
				NotifyOfPropertyChange(()=>IsMultiCurrency);
			}
		}

		public bool IsTemporaryTrip
		{
			get { return _isTemporaryTrip; }
			set
			{
				_isTemporaryTrip = value;
				NotifyOfPropertyChange(()=>IsTemporaryTrip);
			}
		}

		public bool IsAccommodationModifiedByUser { get; set; }

		public long? TmsTripId
		{
			get { return _tmsTripId; }
			set
			{
				_tmsTripId = value;
				NotifyOfPropertyChange(()=>TmsTripId);
			}
		}

		public TripPartGenerationMode? HomlandPartGenerationMode { get; set; }
		public TripPartGenerationMode? ForeignCountryPartGenerationMode { get; set; }
		public string HomelandAllowanceSize { get; set; }
		public string AwayAllowanceSize { get; set; }
		public decimal HomelandAccommodationsAmount { get; set; }
		public decimal AwayAccommodationsAmount { get; set; }
		public int HomelandAccommodationsCount { get; set; }
		public int AwayAccommodationsCount { get; set; }
		public decimal HomelandAllowanceAmount { get; set; }
		public decimal AwayAllowanceAmount { get; set; }

		/// <summary>
		/// MemberwiseClone copies fields shallowly, so Driver, Vehicle, DestinationCountry and the
		/// scalar values are shared with the original, while Id is reset to 0 and the TMS id is
		/// cleared through the field without notification.
		/// </summary>
		public Trip Copy(bool isLoadedTrip=true, bool copyTripItems=true)
		{
			var copy = (Trip) MemberwiseClone();
			copy.Id = 0;
            copy._tmsTripId = null;
			if (isLoadedTrip)
			{
				// For a loaded trip the raw loan field is negated, so a source reading PLNLoansSum
				// 300 gives a copy reading -300.
				copy._plnLoansSum = -copy._plnLoansSum;
			}
			// Each collection is rebuilt from per-item copies; without this the clone would share
			// the original's collection objects.
			copy.TripItems = new BindableCollection<TripItem>(TripItems.Select(x => x.Copy()));
			// Only TripItems depends on copyTripItems; the other four collections are always
			// copied.
			if (!copyTripItems)
			{
				// Without its items the copy keeps only the trip's header data.
				copy.TripItems = new BindableCollection<TripItem>();
			}
			// Each copied child is pointed back at the new trip so it no longer refers to the
			// source.
			copy.TripItems.ForEach(x => x.Trip = copy);
			// Assigning TripParts also replaces TripAlimentations, since both use the same field.
			copy.TripParts = new BindableCollection<TripPart>(TripParts.Select(x => x.Copy()));
			copy.TripParts.ForEach(x => x.Trip = copy);
			copy.TripInvoices =  new BindableCollection<TripInvoices>(TripInvoices.Select(x => x.Copy()));
			copy.TripInvoices.ForEach(x => x.Trip = copy);
			copy.TripLoans =new BindableCollection<TripLoan>(TripLoans.Select(x => x.Copy()));
			copy.TripLoans.ForEach(x => x.Trip = copy);
			copy.TripAccommodations = new BindableCollection<TripAccommodation>(TripAccommodations.Select(x => x.Copy()));
			copy.TripAccommodations.ForEach(x => x.Trip = copy);
			return copy;

		}
	}
}
