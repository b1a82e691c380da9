/*
 * Holds one driver's identity, contact, licence, card and permit data as a bindable model: the
 * stored properties raise change notifications through the Caliburn.Micro base class so bound
 * views can refresh. Identity, equality and hashing rest only on DriverId, while the IsTheSame
 * overloads give a looser match by shared card numbers. CardNumber and CardValidTo are not stored
 * here; both read through LastValidDriverCard, which picks one entry from DriverCards. The Pesel
 * setter can fill DriverSex and Birthday falls back to the Pesel, but an explicitly set DriverSex
 * or Birthday takes precedence over what the Pesel yields.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.Driver
{
	public class Driver : PropertyChangedBase, IIdentifiable<Driver, DriverId>, IUniqueId<Driver>, IEquatable<Driver>, IMeaningEquatable<Driver>, ICloneable, IIdentifiableByString, IActivable
	{
		#region Variables
		private bool _isActive;
		private bool _isSelected;

		private string _pesel;
		private string _customId;
		private string _gpsId;
		private string _phoneNumber;
		private string _email;
		private string _name;
		private string _surname;
		private string _drivingLicenceNumber;
		private string _externalId;

		private DateTime? _drivingLicenceValidTo;
		/// <summary>
		/// May be null; LastValidDriverCard and CardNumber then return null, CardValidTo falls back
		/// to the current time, and both IsTheSame overloads return false.
		/// </summary>
		private ObservableCollection<DriverCardDetails> _driverCards;
		private DateTime? _workingStartTime;

		private DateTime? _birthday;
		private string _placeOfBirth;
		private Country _birthCountry;
		private Sex _driverSex;
		private string _address;
		private string _city;
		private Country _country;
		private string _postalCode;
		private Country _nationality;
		private string _workPermitNumber;
		private DateTime? _workPermitStartDate;
		private DateTime? _workPermitExpirationDate;
		private string _workPermitIssuingAuthority;
		private string _residencePermitNumber;
		private DateTime? _residencePermitStartDate;
		private DateTime? _residencePermitExpirationDate;
		private string _residencePermitIssuingAuthority;
		private string _positionInFrance;
		private string _positionInAustria;

		private bool _skipViolationCalculation;

		private bool _isA1CertificateIssued;
		private string _a1CertificateNumber;
		private string _licenseType;
		private Country _a1CertificateIssuer;

		private IdentityDocumentType _driverDocumentType;
		private DateTime? _documentValidFrom;
		private DateTime? _documentValidTo;
		private string _driverIdCardNumber;
		private Country _driverIdCardNumberIssuingCountry;
		#endregion
		#region Properties

		/// <summary>
		/// Unique id.
		/// </summary>
		public DriverId DriverId { get; set; }

		/// <summary>
		/// Is driver active
		/// </summary>
		public bool IsActive
		{
			get { return _isActive; }
			set
			{
				// Like the other stored properties, the setter raises the notification even when
				// the new value equals the old one; no equality check guards the event.
				_isActive = value;
				NotifyOfPropertyChange( () => IsActive );
			}
		}

		/// <summary>
		/// Is driver selected
		/// </summary>
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				NotifyOfPropertyChange( () => IsSelected );
			}
		}

		/// <summary>
		/// Pesel
		/// </summary>
		public string Pesel
		{
			get { return _pesel; }
			set
			{
				_pesel = value;
				// Sex is derived only while it is still NotSet, which the constructor guarantees
				// for a new instance; once it is set, by an earlier Pesel or directly, later Pesel
				// changes leave it untouched.
				if ( DriverSex == Sex.NotSet )
				{
					// Assigning through the property rather than the field raises a DriverSex
					// notification, which fires before the Pesel notification below.
					DriverSex = PeselHelper.GetSexFromPesel( _pesel );
				}
				NotifyOfPropertyChange(() => Pesel);
			}
		}

		/// <summary>
		/// Custom id.
		/// </summary>
		public string CustomId
		{
			get { return _customId; }
			set
			{
				_customId = value;
				NotifyOfPropertyChange(() => CustomId);
			}
		}

		/// <summary>
		/// Gps id.
		/// </summary>
		public string GpsId
		{
			get { return _gpsId; }
			set
			{
				_gpsId = value;
				NotifyOfPropertyChange(() => GpsId);
			}
		}

		/// <summary>
		/// Phone number.
		/// </summary>
		public string PhoneNumber
		{
			get { return _phoneNumber; }
			set
			{
				_phoneNumber = value;
				NotifyOfPropertyChange(() => PhoneNumber);
			}
		}

		/// <summary>
		/// Email
		/// </summary>
		public string Email
		{
			get { return _email; }
			set
			{
				_email = value;
				NotifyOfPropertyChange(() => Email);
			}
		}

		/// <summary>
		/// Gets full name([Surname] [Name]
		/// </summary>
		public string FullName => $"{Surname} {Name}";

		/// <summary>
		/// Driver's first name
		/// </summary>
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				NotifyOfPropertyChange(() => Name);
			}
		}

		/// <summary>
		/// Driver's surname
		/// </summary>
		public string Surname
		{
			get { return _surname; }
			set
			{
				_surname = value;
				NotifyOfPropertyChange(() => Surname);
			}
		}

		/// <summary>
		/// Driving licence number
		/// </summary>
		public string DrivingLicenceNumber
		{
			get { return _drivingLicenceNumber; }
			set
			{
				_drivingLicenceNumber = value;
				NotifyOfPropertyChange(() => DrivingLicenceNumber);
			}
		}

		/// <summary>
		/// External id
		/// </summary>
		public string ExternalId
		{
			get { return _externalId; }
			set
			{
				_externalId = value;
				NotifyOfPropertyChange(() => ExternalId);
			}
		}

		/// <summary>
		/// Driving licence valid to
		/// </summary>
		public DateTime? DrivingLicenceValidTo
		{
			get { return _drivingLicenceValidTo; }
			set
			{
				_drivingLicenceValidTo = value;
				NotifyOfPropertyChange(() => DrivingLicenceValidTo);
			}
		}

		/// <summary>
		/// List of cards
		/// </summary>
		public ObservableCollection<DriverCardDetails> DriverCards
		{
			get { return _driverCards; }
			set
			{
				_driverCards = value;
				// Only DriverCards is notified; CardNumber, CardValidTo and LastValidDriverCard
				// are computed from it and raise no notification of their own, and this class does
				// not forward changes made inside the collection.
				NotifyOfPropertyChange( () => DriverCards );
			}
		}

		/// <summary>
		/// Card number (from LastValidDriverCard)
		/// </summary>
		public DriverCardNumber CardNumber
		{
			get
			{
				DriverCardDetails details = LastValidDriverCard;
				// Null when there is no card to choose from.
				return details?.CardNumber;
			}
		}

		/// <summary>
		/// Card valid to (from LastValidDriverCard)
		/// </summary>
		public DateTime? CardValidTo
		{
			get
			{
				DriverCardDetails details = LastValidDriverCard;
				DateTime? cardValidTo = details?.CardValidTo;
				// Both a missing card and a DateTime.MinValue date are replaced by the current
				// local time, so the getter never returns null and, with no cards at all, reports
				// the moment of the call.
				if ( cardValidTo == null || cardValidTo == DateTime.MinValue )
				{
					// Card cannot have Card date = 0000-00-00 00:00:00.000
					cardValidTo = DateTime.Now;
				}

				return cardValidTo;
			}

			set
			{
				DriverCardDetails details = LastValidDriverCard;
				// Writes through to the card chosen by LastValidDriverCard; with no cards or a
				// null value the assignment is dropped, and no property change is raised in either
				// case.
				if ( details != null && value != null )
				{
					details.CardValidTo = (DateTime)value;
				}
			}
		}

		/// <summary>
		/// Last valid driver card
		/// </summary>
		public DriverCardDetails LastValidDriverCard
		{
			get
			{
				if ( DriverCards != null && DriverCards.Count > 0 )
				{
					// Sorts by LastCardActivity, falling back to CardValidTo for cards without
					// activity, and takes the latest. Example: card A has no activity and
					// CardValidTo three days ago, card B has LastCardActivity one week ago; A's
					// key is later, so A is returned. OrderByDescending is stable, so on equal
					// keys the card earlier in the collection wins.
					return DriverCards
						.OrderByDescending(
						                      i =>
						                      i.LastCardActivity ??
						                      i.CardValidTo).First();
				}

				return null;
			}
		}

		/// <summary>
		/// Working start time in VMU
		/// </summary>
		public DateTime? WorkingStartTime
		{
			get { return _workingStartTime; }
			set
			{
				_workingStartTime = value;
				NotifyOfPropertyChange(() => WorkingStartTime);
			}
		}

		/// <summary>
		/// Birthday
		/// </summary>
		public DateTime? Birthday
		{
			get
			{
				// An explicitly set birthday wins; setting it back to null restores the Pesel
				// fallback below.
				if ( _birthday.HasValue )
				{
					return _birthday;
				}

				// Only an 11-character Pesel is passed to PeselHelper; any other length gives
				// null. Changing Pesel raises no Birthday notification even though this value can
				// change with it.
				if ( !string.IsNullOrEmpty( Pesel ) && Pesel.Length == 11 )
				{
					return PeselHelper.GetBirthDay( Pesel );
				}

				return null;
			}

			set
			{
				_birthday = value;
				NotifyOfPropertyChange(() => Birthday);
			}
		}

		/// <summary>
		/// Place of birth
		/// </summary>
		public string PlaceOfBirth
		{
			get { return _placeOfBirth; }
			set
			{
				_placeOfBirth = value;
				NotifyOfPropertyChange(() => PlaceOfBirth);
			}
		}

		/// <summary>
		/// Birth country
		/// </summary>
		public Country BirthCountry
		{
			get { return _birthCountry; }
			set
			{
				_birthCountry = value;
				NotifyOfPropertyChange(() => BirthCountry);
			}
		}

		/// <summary>
		/// Driver sex
		/// </summary>
		public Sex DriverSex
		{
			get { return _driverSex; }
			set
			{
				_driverSex = value;
				NotifyOfPropertyChange(() => DriverSex);
			}
		}

		/// <summary>
		/// Address
		/// </summary>
		public string Address
		{
			get { return _address; }
			set
			{
				_address = value;
				NotifyOfPropertyChange(() => Address);
			}
		}

		/// <summary>
		/// City
		/// </summary>
		public string City
		{
			get { return _city; }
			set
			{
				_city = value;
				NotifyOfPropertyChange(() => City);
			}
		}

		/// <summary>
		/// Country
		/// </summary>
		public Country Country
		{
			get { return _country; }
			set
			{
				_country = value;
				NotifyOfPropertyChange(() => Country);
			}
		}

		/// <summary>
		/// Postal code
		/// </summary>
		public string PostalCode
		{
			get { return _postalCode; }
			set
			{
				_postalCode = value;
				NotifyOfPropertyChange(() => PostalCode);
			}
		}

		/// <summary>
		/// Nationality
		/// </summary>
		public Country Nationality
		{
			get { return _nationality; }
			set
			{
				_nationality = value;
				NotifyOfPropertyChange(() => Nationality);
			}
		}

		/// <summary>
		/// Work permit number
		/// </summary>
		public string WorkPermitNumber
		{
			get { return _workPermitNumber; }
			set
			{
				_workPermitNumber = value;
				NotifyOfPropertyChange(() => WorkPermitNumber);
			}
		}

		/// <summary>
		/// Work permit start date
		/// </summary>
		public DateTime? WorkPermitStartDate
		{
			get { return _workPermitStartDate; }
			set
			{
				_workPermitStartDate = value;
				NotifyOfPropertyChange(() => WorkPermitStartDate);
			}
		}

		/// <summary>
		/// Work permit expiring date
		/// </summary>
		public DateTime? WorkPermitExpirationDate
		{
			get { return _workPermitExpirationDate; }
			set
			{
				_workPermitExpirationDate = value;
				NotifyOfPropertyChange(() => WorkPermitExpirationDate);
			}
		}

		/// <summary>
		/// Work permit issuing authority
		/// </summary>
		public string WorkPermitIssuingAuthority
		{
			get { return _workPermitIssuingAuthority; }
			set
			{
				_workPermitIssuingAuthority = value;
				NotifyOfPropertyChange(() => WorkPermitIssuingAuthority);
			}
		}

		/// <summary>
		/// Residence permit number
		/// </summary>
		public string ResidencePermitNumber
		{
			get { return _residencePermitNumber; }
			set
			{
				_residencePermitNumber = value;
				NotifyOfPropertyChange(() => ResidencePermitNumber);
			}
		}

		/// <summary>
		/// Residence permit start date
		/// </summary>
		public DateTime? ResidencePermitStartDate
		{
			get { return _residencePermitStartDate; }
			set
			{
				_residencePermitStartDate = value;
				NotifyOfPropertyChange(() => ResidencePermitStartDate);
			}
		}

		/// <summary>
		/// Residence permit expiring date
		/// </summary>
		public DateTime? ResidencePermitExpirationDate
		{
			get { return _residencePermitExpirationDate; }
			set
			{
				_residencePermitExpirationDate = value;
				NotifyOfPropertyChange(() => ResidencePermitExpirationDate);
			}
		}

		/// <summary>
		/// Residence permit issuing authority
		/// </summary>
		public string ResidencePermitIssuingAuthority
		{
			get { return _residencePermitIssuingAuthority; }
			set
			{
				_residencePermitIssuingAuthority = value;
				NotifyOfPropertyChange(() => ResidencePermitIssuingAuthority);
			}
		}

		/// <summary>
		/// Position in Frane
		/// </summary>
		public string PositionInFrance
		{
			get { return _positionInFrance; }
			set
			{
				_positionInFrance = value;
				NotifyOfPropertyChange(() => PositionInFrance);
			}
		}

		/// <summary>
		/// Position in Austria
		/// </summary>
		public string PositionInAustria
		{
			get { return _positionInAustria; }
			set
			{
				_positionInAustria = value;
				NotifyOfPropertyChange(() => PositionInAustria);
			}
		}

		/// <summary>
		/// Skip violation calculation
		/// </summary>
		public bool SkipViolationCalculation
		{
			get { return _skipViolationCalculation; }
			set
			{
				_skipViolationCalculation = value;
				NotifyOfPropertyChange(() => SkipViolationCalculation);
			}
		}

		/// <summary>
		/// Is A1 certificate Issued
		/// </summary>
		public bool IsA1CertificateIssued
		{
			get { return _isA1CertificateIssued; }
			set
			{
				_isA1CertificateIssued = value;
				NotifyOfPropertyChange( () => IsA1CertificateIssued );
			}
		}

		/// <summary>
		/// Is A1 certificate number
		/// </summary>
		public string A1CertificateNumber
		{
			get { return _a1CertificateNumber; }
			set
			{
				_a1CertificateNumber = value;
				NotifyOfPropertyChange( () => A1CertificateNumber );
			}
		}

		/// <summary>
		/// License type
		/// </summary>
		public string LicenseType
		{
			get { return _licenseType; }
			set
			{
				_licenseType =value;
				NotifyOfPropertyChange( () => LicenseType );
			}
		}

		/// <summary>
		/// Is A1 certificate Issuer
		/// </summary>
		public Country A1CertificateIssuer
		{
			get { return _a1CertificateIssuer; }
			set
			{
				_a1CertificateIssuer = value;
				NotifyOfPropertyChange( () => A1CertificateIssuer );
			}
		}

		/// <summary>
		/// DriverDocumentType
		/// </summary>
		public IdentityDocumentType DriverDocumentType
		{
			get { return _driverDocumentType; }
			set
			{
				_driverDocumentType = value;
				NotifyOfPropertyChange( () => DriverDocumentType );
			}
		}

		/// <summary>
		/// DocumentValidFrom
		/// </summary>
		public DateTime? DocumentValidFrom
		{
			get { return _documentValidFrom; }
			set
			{
				_documentValidFrom = value;
				NotifyOfPropertyChange( () => DocumentValidFrom );
			}
		}

		/// <summary>
		/// DocumentValidTo
		/// </summary>
		public DateTime? DocumentValidTo
		{
			get { return _documentValidTo; }
			set
			{
				_documentValidTo = value;
				NotifyOfPropertyChange( () => DocumentValidTo );
			}
		}

		/// <summary>
		/// DriverIdCardNumber
		/// </summary>
		public string DriverIdCardNumber
		{
			get { return _driverIdCardNumber; }
			set
			{
				_driverIdCardNumber = value;
				NotifyOfPropertyChange( () => DriverIdCardNumber );
			}
		}

		/// <summary>
		/// DriverIdCardNumberIssuingCountry
		/// </summary>
		public Country DriverIdCardNumberIssuingCountry
		{
			get { return _driverIdCardNumberIssuingCountry; }
			set
			{
				_driverIdCardNumberIssuingCountry = value;
				NotifyOfPropertyChange( () => DriverIdCardNumberIssuingCountry );
			}
		}

		#endregion
		#region Life and death

		/// <inheritdoc />
		public Driver()
		{
			// Starting at NotSet is what lets the first Pesel assignment fill DriverSex.
			_driverSex = Sex.NotSet;
		}

		#endregion
		#region Public methods

		/// <summary>
		/// Checks if two objects are the same by value.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool EqualsId( Driver other )
		{
			// A null argument counts as equal when this driver has no id, so an id-less driver
			// equals null and two id-less drivers equal each other.
			if ( other == null )
			{
				return GetId() == null;
			}
			if ( GetId() == null )
			{
				return other.GetId() == null;
			}

			// With this id present, the comparison is delegated to DriverId.EqualsId, including
			// when the other driver's id is null.
			return GetId().EqualsId( other.GetId() );
		}

		/// <summary>
		/// Checks if two objects are the same by value.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals( Driver other )
		{
			// Equality is by id only, so drivers with different names but the same DriverId are
			// equal; this also drives lookups such as DriversGroup.ContentEquals.
			return EqualsId( other );
		}

		/// <summary>
		/// Gets id.
		/// </summary>
		public DriverId GetId()
		{
			return DriverId;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// MemberwiseClone copies the fields one by one, so references such as DriverId point
			// to the same objects as in the original.
			var driver = ( Driver )MemberwiseClone();
			if ( DriverCards != null )
			{
				// A new collection is built so adding or removing cards on the clone leaves the
				// original's list alone, but the DriverCardDetails items are shared, so editing a
				// card, including through the CardValidTo setter, affects both.
				driver.DriverCards = new ObservableCollection<DriverCardDetails>( DriverCards );
			}

			return driver;
		}

		public string GetUniqueString()
		{
			if ( DriverId == null )
			{
				return "0";
			}

			// InvariantCulture keeps the string independent of the current culture's number
			// formatting.
			return DriverId.Value.ToString( CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// Same if similiar card.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool IsTheSame( Driver other )
		{
			// Matching needs cards on both sides; a null other or either side without a card
			// collection gives false.
			if ( other?.DriverCards == null )
			{
				return false;
			}
			if ( DriverCards == null )
			{
				return false;
			}

			// Each side contributes both forms of every card number, ValueUnique and Value, so a
			// ValueUnique on one side may match a plain Value on the other. Example: one card here
			// gives two strings, three cards on the other side give six, and up to twelve string
			// comparisons decide the result.
			var thisCardNumbers = DriverCards.Select( i => i.CardNumber.ValueUnique ).ToList();
			thisCardNumbers.AddRange( DriverCards.Select( i => i.CardNumber.Value ) );

			var otherCardNumbers = other.DriverCards.Select( i => i.CardNumber.ValueUnique ).ToList();
			otherCardNumbers.AddRange( other.DriverCards.Select( i => i.CardNumber.Value ) );

			// True as soon as any single string is shared; an empty card collection on either side
			// gives false.
			return thisCardNumbers.Any( thisCard => otherCardNumbers.Any( i => i == thisCard ) );
		}

		/// <summary>
		/// Same if similiar card.
		/// </summary>
		/// <param name="cardNumber"></param>
		/// <returns></returns>

		public bool IsTheSame(DriverCardNumber cardNumber )
		{
			if ( cardNumber == null )
			{
				return false;
			}
			if ( DriverCards == null )
			{
				return false;
			}

			var thisCardNumbers = DriverCards.Select( i => i.CardNumber.ValueUnique ).ToList();
			thisCardNumbers.AddRange( DriverCards.Select( i => i.CardNumber.Value ) );
	

			// The given number is expanded into the same two forms, so this check mirrors the
			// driver-to-driver overload with a single card on the other side.
			var givenCardNumbers = new System.Collections.Generic.List<string>(); 
			givenCardNumbers.Add( cardNumber.ValueUnique );
			givenCardNumbers.Add( cardNumber.Value );
		
			return thisCardNumbers.Any( thisCard => givenCardNumbers.Any( i => i == thisCard ) );
		}
		#endregion
		#region Overrides

		public override bool Equals( object obj )
		{
			// The exact runtime types must match, so a Driver and an instance of a derived type
			// are never equal through this overload even with the same id.
			if ( null == obj || this.GetType() != obj.GetType() )
			{
				return false;
			}

			return Equals( obj as Driver );
		}

		public override int GetHashCode()
		{
			// Every driver without an id hashes to 0, which keeps hashing consistent with EqualsId
			// treating id-less drivers as equal.
			return GetId()?.GetHashCode() ?? 0;
		}

		public override string ToString()
		{
			// FullName puts the surname first and a null part becomes empty, so Surname null and
			// Name "X" give " X".
			return FullName;
		}

		#endregion
	}
}
