/*
 * Vehicle holds a vehicle's details as bindable properties that raise change notifications through
 * Caliburn.Micro's PropertyChangedBase, so a bound view updates when a setter runs. The
 * registration number, its alias and the country code are not stored on the vehicle. They are read
 * through LastVehicleIdentification, the newest entry in VehicleIdentifications, so they follow
 * whichever identification is latest. Identity checks compare registration numbers when both sides
 * have one and otherwise fall back to VehicleId, and both Equals overloads go to that check.
 * IsTheSame is looser: it succeeds when the two identification lists share any registration value.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Interfaces;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace ObvoRa.DataModel.Containers.Vehicle {
    [DebuggerDisplay("{RegistrationNumber.Value}, {VinNumber}")]
    public class Vehicle : PropertyChangedBase, IIdentifiable<Vehicle,VehicleId>, IUniqueId<Vehicle>, IEquatable<Vehicle>,IMeaningEquatable<Vehicle>, IActivable, IIdentifiableByString{

        private ObservableCollection<VehicleIdentification> _vehicleIdentifications;

        public VehicleId VehicleId {
            get; set;
        }

        /// <summary>
        /// Returns null when there are no identifications. Otherwise it returns the latest
        /// identification's number, so it changes when VehicleIdentifications changes, though this
        /// property raises no notification of its own.
        /// </summary>
        public VehicleRegistrationNumber RegistrationNumber {
            get {
                if(LastVehicleIdentification == null) return null;
                else return LastVehicleIdentification.RegistrationNumber;
            }
        }

        /// <summary>
        /// Gives an empty string both when there is no registration number and when its alias is
        /// null, so this property and ToString never return null.
        /// </summary>
        public string AliasOfRegistrationNumber {
            get {
                return RegistrationNumber?.AliasOfRegistrationNumber ?? String.Empty;
            }
        }

        /// <summary>
        /// The setter notifies only for this property. The values derived from it, such as
        /// RegistrationNumber, LastVehicleIdentification and RegistrationCountryCode, are not
        /// re-announced.
        /// </summary>
        public ObservableCollection<VehicleIdentification> VehicleIdentifications {
            get {
                return _vehicleIdentifications;
            }

            set {
                _vehicleIdentifications = value;
                NotifyOfPropertyChange(() => VehicleIdentifications);
            }
        }

        /// <summary>
        /// The list is sorted again on every read, and RegistrationNumber and
        /// RegistrationCountryCode each read it. The newest EquipmentCurrentDateTime wins, and ties
        /// go to the newest Created. Nulls sort lowest in LINQ, so in descending order they come
        /// last. Example: A and B share an equipment time and B was created later, so B is picked;
        /// C, with a null equipment time, loses to both.
        /// </summary>
        public VehicleIdentification LastVehicleIdentification {
            get {
                if(VehicleIdentifications != null && VehicleIdentifications.Count > 0) {
                    return VehicleIdentifications.OrderByDescending(i => i.EquipmentCurrentDateTime)
                    .ThenByDescending(x => x.Created).First();
                } else {
                    return null;
                }
            }
        }

    
        private bool _isActive;

        public bool IsActive {
            get {
                return _isActive;
            }

            set {
                
                    _isActive = value;
                    NotifyOfPropertyChange(() => IsActive);
                
            }
        }

        private bool _isSelected;

        public bool IsSelected {
            get {
                return _isSelected;
            }

            set {
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        private String _make;

        public String Make {
            get {
                return _make;
            }

            set {
                _make = value;
                NotifyOfPropertyChange(() => Make);
            }
        }

        private String _model;

        public String Model {
            get {
                return _model;
            }

            set {
                _model = value;
                NotifyOfPropertyChange(() => Model);
            }
        }

        private String _registryNumber;

        public String RegistryNumber {
            get {
                return _registryNumber;
            }

            set {
                _registryNumber = value;
                NotifyOfPropertyChange(() => RegistryNumber);
            }
        }

        private String _company;

        public String Company {
            get {
                return _company;
            }

            set {
                _company = value;
                NotifyOfPropertyChange(() => Company);
            }
        }

        /// <summary>
        /// The code from RegistrationCountryCode is passed to NationalityCodesConverter as is,
        /// including the 0 it yields when there is no identification.
        /// </summary>
        public String RegistrationCountry {
            get {
                return NationalityCodesConverter.GetSymbolFromCode(RegistrationCountryCode);
            }
        }

        /// <summary>
        /// Reads from and writes to the latest identification. With none, get returns 0 and set is
        /// dropped without effect. The setter raises no change notification.
        /// </summary>
        public int RegistrationCountryCode {
            get {
                if(LastVehicleIdentification == null) return 0;
                return LastVehicleIdentification.RegistrationCountryCode;
            }
            set {
                if(LastVehicleIdentification == null) return;
                LastVehicleIdentification.RegistrationCountryCode = value;
            }
        }

        private String _vinNumber;

        public String VinNumber {
            get {
                return _vinNumber;
            }

            set {
                _vinNumber = value;
                NotifyOfPropertyChange(() => VinNumber);
            }
        }

        private DateTime? _purchaseDate;
        public DateTime? PurchaseDate {
            get {
                return _purchaseDate;
            }

            set {
                _purchaseDate = value;
                NotifyOfPropertyChange(() => PurchaseDate);
            }
        }

        private DateTime? _saleDate;
        public DateTime? SaleDate {
            get {
                return _saleDate;
            }

            set {
                _saleDate = value;
                NotifyOfPropertyChange(() => SaleDate);
            }
        }

        private String _phoneNumber;
        public String PhoneNumber {
            get {
                return _phoneNumber;
            }

            set {
                _phoneNumber = value;
                NotifyOfPropertyChange(() => PhoneNumber);
            }
        }

        private decimal? _counterState;
        public decimal? CounterState {
            get {
                return _counterState;
            }

            set {
                _counterState = value;
                NotifyOfPropertyChange(() => CounterState);
            }
        }

        /// <summary>
        /// Unlike the other settable properties here, Days is a plain auto-property and raises no
        /// change notification.
        /// </summary>
        public int Days {
            get; set;
        }

        private DateTime? _counterStateDate;
        public DateTime? CounterStateDate {
            get {
                return _counterStateDate;
            }

            set {
                _counterStateDate = value;
                NotifyOfPropertyChange(() => CounterStateDate);
            }
        }

        private DateTime? _insuranceValidityDate;
        public DateTime? InsuranceValidityDate {
            get {
                return _insuranceValidityDate;
            }

            set {
                _insuranceValidityDate = value;
                NotifyOfPropertyChange(() => InsuranceValidityDate);
            }
        }

        private DateTime? _checkupDate;
        public DateTime? CheckupDate {
            get {
                return _checkupDate;
            }

            set {
                _checkupDate = value;
                NotifyOfPropertyChange(() => CheckupDate);
            }
        }

        private String _comments;
        public String Comments {
            get {
                return _comments;
            }

            set {
                _comments = value;
                NotifyOfPropertyChange(() => Comments);
            }
        }

        private VehicleType _type;
        public VehicleType Type {
            get {
                return _type;
            }

            set {
                _type = value;
                NotifyOfPropertyChange(() => Type);
            }
        }

        /// <summary>
        /// Registration numbers take precedence. When both vehicles have one, their comparison is
        /// final even if the VehicleIds differ. VehicleId values are compared only when either side
        /// lacks a registration number. A null other gives false, and so do two vehicles with
        /// neither key, including a vehicle compared with itself.
        /// </summary>
        public bool EqualsId(Vehicle other) {
            if(RegistrationNumber != null) {
                if(other?.RegistrationNumber != null) {
                    return RegistrationNumber.EqualsId(other.RegistrationNumber);
                }
            }
            if(VehicleId != null) {
                if(other?.VehicleId != null) {
                    return VehicleId.Value == other.VehicleId.Value;
                }
            }
            return false;

        }

        public bool Equals(Vehicle other) {
            return EqualsId(other);
        }

        /// <summary>
        /// Null or non-Vehicle objects are never equal. Vehicles go through the same EqualsId path.
        /// </summary>
        public override bool Equals(Object obj) {
            var item = obj as Vehicle;
            if(item == null) return false;
            return Equals(item);
        }

        /// <summary>
        /// Hash is constant because Equals can match on registration alone or on VehicleId, and
        /// both may change; this keeps equal vehicles hashing alike in dictionaries and sets.
        /// </summary>
        public override int GetHashCode() {
            return 0;
        }

        public VehicleId GetId() {
            return VehicleId;
        }

        /// <summary>
        /// Needs VehicleId to be set. Invariant culture keeps the string the same whatever the
        /// thread culture is.
        /// </summary>
        public string GetUniqueString() {
            return VehicleId.Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the same VehicleIdentifications
        /// collection and its entries, and changes to them show through both objects.
        /// </summary>
        public object Clone() {
            return MemberwiseClone() as Vehicle;
        }

        /// <summary>
        /// False when either list is null, and false for empty lists, since nothing can match.
        /// Every identification must have a RegistrationNumber because .Value is read for each one.
        /// The other side's values are gathered into a list once, while this side is walked lazily
        /// and stops at the first match. Example: this {"A1","B2"} and other {"B2"} give true on
        /// the second value.
        /// </summary>
        public bool IsTheSame(Vehicle other) {
            if(other == null || other.VehicleIdentifications == null) return false;
            if(VehicleIdentifications == null ) return false;

            var reg = VehicleIdentifications.Select(i => i.RegistrationNumber.Value);
            var otherReg = other.VehicleIdentifications.Select(i => i.RegistrationNumber.Value).ToList();
            foreach(var thisRegistr in reg) {
                if(otherReg.Any(i => i == thisRegistr)) {
                    return true;
                }
            }

            return false;
        }

        public override string ToString() {
            return AliasOfRegistrationNumber;
        }
    }
}
