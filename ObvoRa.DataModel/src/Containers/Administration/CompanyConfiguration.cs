/*
 * A bindable company record for administration screens. Most properties raise change
 * notifications. The identifier is truncated to a maximum length. Assigned user logins are held as
 * one separator-joined string, with a list view parsed from it on demand.
 */
namespace ObvoRa.DataModel.Containers.Administration
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using ObvoRa.DataModel.Validation;

    public class CompanyConfiguration : ModelErrorInfoBase
    {
        /// <summary>
        /// For example, a 60-character identifier keeps only its first 50 characters.
        /// </summary>
        public const int UniqueIdentifierMaxLength = 50;

        private bool _webSupport;
        private bool _subscriptionEnabled;
        private string _companyName;
        private string _description;
        private string _uniqueIdentifier;
        private string _assignedUsers;

        /// <summary>
        /// These two are plain auto-properties and raise no change notification.
        /// </summary>
        public long CompanyId { get; set; }

        public bool IsNewCompany { get; set; }

        public bool WebSupport
        {
            get
            {
                return _webSupport;
            }
            set
            {
                _webSupport = value;
                NotifyOfPropertyChange(() => WebSupport);
            }
        }

        public bool SubscriptionEnabled
        {
            get
            {
                return _subscriptionEnabled;
            }
            set
            {
                _subscriptionEnabled = value; 
                NotifyOfPropertyChange(() => SubscriptionEnabled);
            }
        }

        public string CompanyName
        {
            get
            {
                return _companyName;
            }
            set
            {
                _companyName = value;
                NotifyOfPropertyChange(() => CompanyName);
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                NotifyOfPropertyChange(() => Description);
            }
        }

        public string UniqueIdentifier
        {
            get
            {
                return _uniqueIdentifier;
            }
            set
            {
                _uniqueIdentifier = value;

                // Truncation happens before the notification, so bindings see the shortened text.
                // Null is kept as null.
                if (_uniqueIdentifier != null && _uniqueIdentifier.Length > UniqueIdentifierMaxLength)
                {
                    _uniqueIdentifier = _uniqueIdentifier.Substring(0, UniqueIdentifierMaxLength);
                }

                NotifyOfPropertyChange(() => UniqueIdentifier);
            }
        }

        public string AssignedUsers
        {
            get
            {
                return _assignedUsers;
            }
            set
            {
                _assignedUsers = value;
                NotifyOfPropertyChange(() => AssignedUsers);
            }
        }

        /// <summary>
        /// A new list is built on each access, so editing it does not change AssignedUsers. Entries
        /// are not trimmed. "a;b" gives ["a","b"], "a;;b" keeps an empty middle entry, and null or
        /// whitespace gives an empty list.
        /// </summary>
        public List<string> AssignedLogins
        {
            get
            {
                if (_assignedUsers == null || string.IsNullOrWhiteSpace(_assignedUsers))
                {
                    return new List<string>();
                }

                return _assignedUsers.Split(';').ToList();
            }
        }

        /// <summary>
        /// The " (PRO)" suffix follows WebSupport. A null CompanyName yields just the suffix or an
        /// empty string.
        /// </summary>
        public override string ToString()
        {
            return CompanyName + (WebSupport ? " (PRO)" : string.Empty);
        }

        /// <summary>
        /// Decomposes to FormD, drops non-spacing marks and recomposes, so "é" becomes "e". Letters
        /// with no decomposition, such as "ł", are kept unchanged.
        /// </summary>
        private string RemoveDiacritics(string text)
        {
            var formD = text.Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder();

            foreach (var ch in formD)
            {
                var uc = CharUnicodeInfo.GetUnicodeCategory(ch);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(ch);
                }
            }

            return sb.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
