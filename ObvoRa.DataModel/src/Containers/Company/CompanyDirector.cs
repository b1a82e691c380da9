/*
 * Holds the personal, birth and address data of a company's director as a Caliburn.Micro
 * change-notifying object. Each setter stores its value and raises PropertyChanged for its own
 * property, with no check for an unchanged value. Company creates one instance in its constructor
 * and exposes it through a read-only Director property, so edits go into that single object.
 * Unlike Company, Address here is a plain stored string, not a value built from parts.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using System;

namespace ObvoRa.DataModel.Containers.Company
{
    public class CompanyDirector : PropertyChangedBase
    {
        private string _surname;

        private string _firstName;

        /// <summary>
        /// The field is nullable, so a missing birth date is held as null rather than as a default
        /// DateTime.
        /// </summary>
        private DateTime? _birthday;

        private string _birthPlace;

        /// <summary>
        /// BirthCountry and Country are separate Country references that are set independently.
        /// Both compare by Id.
        /// </summary>
        private Country _birthCountry;

        private string _address;

        private string _city;

        private string _postalCode;

        private Country _country;

        /// <summary>
        /// Backs the Email property, which reads and writes this field and notifies under the name
        /// Email.
        /// </summary>
        private string _emails;

        private string _phoneNumber;

        private string _identificationNumber;

        /// <summary>
        /// Sex is a type from the Driver namespace, reused here for the director.
        /// </summary>
        private Sex _sex;

        /// <summary>
        /// An identifier with no change notification, unlike every other property of this class.
        /// </summary>
        public int CompanyDirectorId { get; set; }

        public string Surname
        {
            get => _surname;
            set
            {
                _surname = value;
                NotifyOfPropertyChange(() => Surname);
            }
        }

        public string FirstName
        {
            get => _firstName;
            set
            {
                _firstName = value;
                NotifyOfPropertyChange(() => FirstName);
            }
        }

        public DateTime? Birthday
        {
            get => _birthday;
            set
            {
                _birthday = value;
                NotifyOfPropertyChange(() => Birthday);
            }
        }

        public string BirthPlace
        {
            get => _birthPlace;
            set
            {
                _birthPlace = value;
                NotifyOfPropertyChange(() => BirthPlace);
            }
        }

        public Country BirthCountry
        {
            get => _birthCountry;
            set
            {
                _birthCountry = value;
                NotifyOfPropertyChange(() => BirthCountry);
            }
        }

        public string Address
        {
            get => _address;
            set
            {
                _address = value;
                NotifyOfPropertyChange(() => Address);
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

        public string PostalCode
        {
            get => _postalCode;
            set
            {
                _postalCode = value;
                NotifyOfPropertyChange(() => PostalCode);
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

        public string Email
        {
            get => _emails;
            set
            {
                _emails = value;
                NotifyOfPropertyChange(() => Email);
            }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                _phoneNumber = value;
                NotifyOfPropertyChange(() => PhoneNumber);
            }
        }

        public string IdentificationNumber
        {
            get => _identificationNumber;
            set
            {
                _identificationNumber = value;
                NotifyOfPropertyChange(() => IdentificationNumber);
            }
        }

        public Sex Sex
        {
            get => _sex;
            set
            {
                _sex = value;
                NotifyOfPropertyChange(() => Sex);
            }
        }
    }
}
