/*
 * Holds the details of a company's representative for France. Its properties raise a
 * Caliburn.Micro change notification on every set so bound forms refresh, and it also has a plain
 * identifier and a nested enum that chooses where documents are kept.
 */
using Caliburn.Micro;

namespace ObvoRa.DataModel.Containers.Company
{
    public class FranceRepresentative : PropertyChangedBase
    {
        /// <summary>
        /// A plain auto-property, so changing it raises no notification, unlike the other members.
        /// </summary>
        public int FranceRepresentativeId { get; set; }

        /// <summary>
        /// With no value assigned, the field defaults to SecureStoragePlace, the enum's first
        /// member with value 0.
        /// </summary>
        private DocumentStorageLocation _documentLocation;
        public DocumentStorageLocation DocumentLocation
        {
            get { return _documentLocation; }
            set
            {
                _documentLocation = value;
                NotifyOfPropertyChange(() => DocumentLocation);
            }
        }

        private string _companyName;
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                NotifyOfPropertyChange(() => CompanyName);
            }
        }

        private string _address;
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                NotifyOfPropertyChange(() => Address);
            }
        }

        private string _city;
        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                NotifyOfPropertyChange(() => City);
            }
        }

        private string _postalCode;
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
        /// Email and Phone are kept as entered strings and may be null.
        /// </summary>
        private string _email;
        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                NotifyOfPropertyChange(() => Email);
            }
        }

        private string _phone;
        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                NotifyOfPropertyChange(() => Phone);
            }
        }

        /// <summary>
        /// Stored as free text; neither this setter nor any other in the class checks format or
        /// length.
        /// </summary>
        private string _siretNumber;
        public string SiretNumber
        {
            get { return _siretNumber; }
            set
            {
                _siretNumber = value;
                NotifyOfPropertyChange(() => SiretNumber);
            }
        }

        /// <summary>
        /// Because it is nested in the class, outside code names it
        /// FranceRepresentative.DocumentStorageLocation. Its members are 0 and 1 in order.
        /// </summary>
        public enum DocumentStorageLocation
        {
            SecureStoragePlace,
            RepresentativeAddress,
        }
    }
}
