/*
 * Holds the personal details of a representative for the Netherlands as change-notifying
 * properties. The Sex type comes from the Driver containers namespace, and the identifier is a
 * plain property with no notification.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Driver;
using System;

namespace ObvoRa.DataModel.Containers.Company
{
    public class HollandRepresentative : PropertyChangedBase
    {
        /// <summary>
        /// Assigned without notification, unlike every other property here.
        /// </summary>
        public int HollandRepresentativeId { get; set; }
        private string _surname;
        public string Surname
        {
            get { return _surname; }
            set
            {
                _surname = value;
                NotifyOfPropertyChange(() => Surname);
            }
        }

        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                NotifyOfPropertyChange(() => FirstName);
            }
        }

        /// <summary>
        /// Nullable, so an unknown birth date stays null rather than taking DateTime's default
        /// value.
        /// </summary>
        private DateTime? _birthday;
        public DateTime? Birthday
        {
            get { return _birthday; }
            set
            {
                _birthday = value;
                NotifyOfPropertyChange(() => Birthday);
            }
        }

        /// <summary>
        /// Backs the Email property and holds one string, not a collection.
        /// </summary>
        private string _emails;
        public string Email
        {
            get { return _emails; }
            set
            {
                _emails = value;
                NotifyOfPropertyChange(() => Email);
            }
        }

        private string _phoneNumber;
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
        /// Kept as text, so leading zeros in an identification number are preserved.
        /// </summary>
        private string _identificationNumber;
        public string IdentificationNumber
        {
            get { return _identificationNumber; }
            set
            {
                _identificationNumber = value;
                NotifyOfPropertyChange(() => IdentificationNumber);
            }
        }

        /// <summary>
        /// The property and its type share the name Sex, and C# resolves each use by context.
        /// </summary>
        private Sex _sex;
        public Sex Sex
        {
            get { return _sex; }
            set
            {
                _sex = value;
                NotifyOfPropertyChange(() => Sex);
            }
        }
    }
}
