/*
 * Holds a company's registration, address and contact data as a Caliburn.Micro change-notifying
 * object. Each setter stores its value and then raises PropertyChanged for that property, even
 * when the value has not changed. Id is a plain auto-property and raises nothing. Address is
 * read-only and is built from Street, BuildingNumber and FlatNumber on every read. The constructor
 * creates the director object and the two representative objects, and callers fill those through
 * their own properties rather than replacing them.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Containers.Company
{
    public class Company : PropertyChangedBase
    {

        private string _name;

        private string _legalStatus;

        private string _nip;

        private string _regon;

        private string _city;

        private string _street;

        /// <summary>
        /// Holds a reference to a dictionary entry. Country equality compares Id only, so two
        /// different instances with the same Id count as the same country.
        /// </summary>
        private Country _country;

        private string _post;

        private string _buildingNumber;

        private string _flatNumber;

        private string _www;

        private string _email;

        private string _mobilePhone;

        private string _officePhone;

        private string _fax;

        private string _krs;

        private string _contactPerson;

        private string _postalCode;

        private string _position;

        private string _licenseNumber;

        /// <summary>
        /// Creates the three nested objects up front, so Director, FranceRepresentative and
        /// HollandRepresentative are non-null on any new Company and bindings to their members work
        /// at once. Their setters are private, so no code outside this class can swap them for null
        /// or for another instance.
        /// </summary>
        public Company()
        {
            FranceRepresentative = new FranceRepresentative();
            HollandRepresentative = new HollandRepresentative();
            Director = new CompanyDirector();
        }

        /// <summary>
        /// Id has no backing field and no notification, so a change to it is not pushed to bound
        /// views.
        /// </summary>
        public int Id { get; set; }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public string LegalStatus
        {
            get => _legalStatus;
            set
            {
                _legalStatus = value;
                NotifyOfPropertyChange(() => LegalStatus);
            }
        }

        public string Nip
        {
            get => _nip;
            set
            {
                _nip = value;
                NotifyOfPropertyChange(() => Nip);
            }
        }

        public string Regon
        {
            get => _regon;
            set
            {
                _regon = value;
                NotifyOfPropertyChange(() => Regon);
            }
        }

        public string City
        {
            get => _city;
            set
            {
                _city = value;
                NotifyOfPropertyChange(() => City);
            }
        }

        public string Street
        {
            get => _street;
            set
            {
                _street = value;
                NotifyOfPropertyChange(() => Street);
            }
        }

        public Country Country
        {
            get => _country;
            set
            {
                _country = value;
                NotifyOfPropertyChange(() => Country);
            }
        }

        public string Post
        {
            get => _post;
            set
            {
                _post = value;
                NotifyOfPropertyChange(() => Post);
            }
        }

        public string BuildingNumber
        {
            get => _buildingNumber;
            set
            {
                _buildingNumber = value;
                NotifyOfPropertyChange(() => BuildingNumber);
            }
        }

        public string FlatNumber
        {
            get => _flatNumber;
            set
            {
                _flatNumber = value;
                NotifyOfPropertyChange(() => FlatNumber);
            }
        }

        public string Www
        {
            get => _www;
            set
            {
                _www = value;
                NotifyOfPropertyChange(() => Www);
            }
        }

        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                NotifyOfPropertyChange(() => Email);
            }
        }

        public string MobilePhone
        {
            get => _mobilePhone;
            set
            {
                _mobilePhone = value;
                NotifyOfPropertyChange(() => MobilePhone);
            }
        }

        public string OfficePhone
        {
            get => _officePhone;
            set
            {
                _officePhone = value;
                NotifyOfPropertyChange(() => OfficePhone);
            }
        }

        public string Fax
        {
            get => _fax;
            set
            {
                _fax = value;
                NotifyOfPropertyChange(() => Fax);
            }
        }

        public string Krs
        {
            get => _krs;
            set
            {
                _krs = value;
                NotifyOfPropertyChange(() => Krs);
            }
        }

        public string ContactPerson
        {
            get => _contactPerson;
            set
            {
                _contactPerson = value;
                NotifyOfPropertyChange(() => ContactPerson);
            }
        }

        public string PostalCode
        {
            get => _postalCode;
            set
            {
                _postalCode = value;
                NotifyOfPropertyChange(() => PostalCode);
            }
        }

        public string Position
        {
            get => _position;
            set
            {
                _position = value;
                NotifyOfPropertyChange(() => Position);
            }
        }

        public string LicenseNumber
        {
            get => _licenseNumber;
            set
            {
                _licenseNumber = value;
                NotifyOfPropertyChange(() => LicenseNumber);
            }
        }


        /// <summary>
        /// Address is computed on each read and raises no change notification of its own. The
        /// Street, BuildingNumber and FlatNumber setters notify only their own names, so a view
        /// bound to Address shows the new text only when it reads the value again.
        /// </summary>
        public string Address
        {
            get
            {
                // Street and BuildingNumber are always joined with one space, and string
                // concatenation treats null as empty text. A null Street with BuildingNumber "5"
                // therefore gives " 5".
                string address = Street + " " + BuildingNumber;
                // The flat part is added only when FlatNumber has text. Street "Long",
                // BuildingNumber "5" and FlatNumber "12" give "Long 5/12", while an empty
                // FlatNumber gives "Long 5".
                if (!string.IsNullOrEmpty(FlatNumber))
                    address += "/" + FlatNumber;
                return address;
            }
        }

        public CompanyDirector Director { get; private set; }
        public FranceRepresentative FranceRepresentative { get; private set; }
        public HollandRepresentative HollandRepresentative { get; private set; }
    }
}
