/*
 * Holds one driver's declaration as a bindable view model: the driver, company and contract data,
 * the reporting period, the comment, and the chosen vehicles, countries, operation types and
 * transport types. Each collection setter also rebuilds a comma-joined text for display, and the
 * operation and transport type descriptions are converted back to enum values on demand. Changing
 * DateFrom re-runs validation through the validator passed in. That validator re-reads the
 * driver's active contract and updates Status and ValidationErrors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Company;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.DeclarationExport
{
    /// <summary>
    /// PropertyChangedBase supplies NotifyOfPropertyChange, so setters that call it update bound
    /// views. Driver, ActiveContract, Company, HourRate and WorkingStartTime are plain
    /// auto-properties that raise no notification.
    /// </summary>
    public class DeclarationWithVehicles : PropertyChangedBase
    {
        private readonly IDeclarationModelValidation _validator;
        private readonly IModelCreator _modelCreator;

        private DeclarationStatus _status;
        private string _validationErrors;
        private DateTime _dateFrom;
        private DateTime _dateTo;
        private string _commentToReport;
        private BindableCollection<Vehicle> _vehicles;
        private BindableCollection<Country> _countries;
        private BindableCollection<string> _operationTypesDescriptions;
        private BindableCollection<string> _transportTypesDescriptions;
        private string _formattedVehicles;
        private string _formattedCountries;
        private string _formattedOperationTypes;
        private string _formattedTransportTypes;

        /// <summary>
        /// This is the only constructor that enables revalidation. Without both dependencies,
        /// RefreshValidation does nothing.
        /// </summary>
        public DeclarationWithVehicles(IDeclarationModelValidation validator, IModelCreator modelCreator, DateTime dateFrom, DateTime dateTo, string comment)
            : this(dateFrom, dateTo, comment)
        {
            _validator = validator;
            _modelCreator = modelCreator;
        }

        /// <summary>
        /// All four collections start empty rather than null, but the formatted texts stay null
        /// until a collection setter runs.
        /// </summary>
        public DeclarationWithVehicles(DateTime dateFrom, DateTime dateTo, string comment)
        {
            _dateFrom = dateFrom;
            _dateTo = dateTo;
            _commentToReport = comment;
            _countries = new BindableCollection<Country>();
            _vehicles = new BindableCollection<Vehicle>();
            _operationTypesDescriptions = new BindableCollection<string>();
            _transportTypesDescriptions = new BindableCollection<string>();
        }

        public Driver Driver { get; set; }

        public DriverContract ActiveContract { get; set; }

        public Company Company { get; set; }

        public decimal HourRate { get; set; }

        public DateTime WorkingStartTime { get; set; }

        /// <summary>
        /// Setting a value always raises a change notification, even when the value is unchanged.
        /// </summary>
        public DeclarationStatus Status { get { return _status; }
            set
            {
                _status = value;
                NotifyOfPropertyChange(() => Status);
            }
        }

        public string ValidationErrors
        {
            get { return _validationErrors; }
            set
            {
                _validationErrors = value;
                NotifyOfPropertyChange(() => ValidationErrors);
            }
        }

        /// <summary>
        /// Validation runs before the DateFrom notification is raised. DateFrom only matters to
        /// revalidation when the driver has no active contract today.
        /// </summary>
        public DateTime DateFrom
        {
            get { return _dateFrom; }
            set
            {
                _dateFrom = value;
                RefreshValidation();
                NotifyOfPropertyChange(() => DateFrom);
            }
        }

        /// <summary>
        /// Unlike DateFrom, changing DateTo does not trigger revalidation.
        /// </summary>
        public DateTime DateTo
        {
            get { return _dateTo; }
            set
            {
                _dateTo = value;
                NotifyOfPropertyChange(() => DateTo);
            }
        }

        public string CommentToReport
        {
            get { return _commentToReport; }
            set
            {
                _commentToReport = value;
                NotifyOfPropertyChange(() => CommentToReport);
            }
        }

        /// <summary>
        /// Replacing the collection refreshes FormattedVehicles. Adding to or removing from the
        /// existing collection does not.
        /// </summary>
        public BindableCollection<Vehicle> Vehicles
        {
            get { return _vehicles; }
            set
            {
                _vehicles = value;
                // Items are joined through their ToString text, and a null collection produces an
                // empty string.
                FormattedVehicles = string.Join(",", _vehicles ?? new BindableCollection<Vehicle>());
                NotifyOfPropertyChange(() => Vehicles);
            }
        }

        public BindableCollection<Country> Countries
        {
            get { return _countries; }
            set
            {
                _countries = value;
                FormattedCountries = string.Join(",", _countries ?? new BindableCollection<Country>());
                NotifyOfPropertyChange(() => Countries);
            }
        }

        public BindableCollection<string> OperationTypesDescriptions
        {
            get { return _operationTypesDescriptions; }
            set
            {
                _operationTypesDescriptions = value;
                FormattedOperationTypes = string.Join(",", _operationTypesDescriptions ?? new BindableCollection<string>());
                NotifyOfPropertyChange(() => OperationTypesDescriptions);
            }
        }

        /// <summary>
        /// Each read builds a new list by mapping every description string back to its enum value
        /// with GetEnumByDescription.
        /// </summary>
        public List<ImiDeclarationOperationType> OperationTypes
        {
            get
            {
                return OperationTypesDescriptions.Select(
                    x => x.GetEnumByDescription<ImiDeclarationOperationType>()).ToList();
            }     
        }

        public BindableCollection<string> TransportTypesDescriptions
        {
            get { return _transportTypesDescriptions; }
            set
            {
                _transportTypesDescriptions = value;
                FormattedTransportTypes = string.Join(",", _transportTypesDescriptions ?? new BindableCollection<string>());
                NotifyOfPropertyChange(() => TransportTypesDescriptions);
            }
        }

        public List<ImiDeclarationTransportType> TransportTypes
        {
            get { return TransportTypesDescriptions.Select(
                    x => x.GetEnumByDescription<ImiDeclarationTransportType>()).ToList(); }
        }

        /// <summary>
        /// The stored text has every occurrence of the localized all-items entry followed by a
        /// comma removed from the incoming value.
        /// </summary>
        public string FormattedVehicles
        {
            get { return _formattedVehicles; }
            set
            {
                _formattedVehicles = value;
                _formattedVehicles = value.Replace(Resources.AllItems, "");
                _formattedVehicles = value.Replace(Resources.AllItems + ",", "");
                NotifyOfPropertyChange(() => FormattedVehicles);
            }
        }

        public string FormattedCountries
        {
            get { return _formattedCountries; }
            set
            {
                _formattedCountries = value;
                _formattedCountries = value.Replace(Resources.AllItems, "");
                _formattedCountries = value.Replace(Resources.AllItems + ",", "");
                NotifyOfPropertyChange(() => FormattedCountries);
            }
        }

        /// <summary>
        /// Null, empty or whitespace-only input is stored as an empty string instead of being
        /// split.
        /// </summary>
        public string FormattedOperationTypes
        {
            get { return _formattedOperationTypes; }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    _formattedOperationTypes = string.Empty;
                    NotifyOfPropertyChange(() => FormattedOperationTypes);

                    return;
                }

                // Entries are sorted but not trimmed. For example, "b,a" is stored as "a,b", while
                // "b, a" becomes " a,b" because the leading space sorts first.
                var values = value.Split(',');
                _formattedOperationTypes = string.Join(",", values.OrderBy(x => x));
                NotifyOfPropertyChange(() => FormattedOperationTypes);
            }
        }

        public string FormattedTransportTypes
        {
            get { return _formattedTransportTypes; }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    _formattedTransportTypes = string.Empty;
                    NotifyOfPropertyChange(() => FormattedTransportTypes);

                    return;
                }
                var values = value.Split(',');
                _formattedTransportTypes = string.Join(",", values.OrderBy(x => x));
                NotifyOfPropertyChange(() => FormattedTransportTypes);
            }
        }

        /// <summary>
        /// Recomputes the active contract and the validation state after the period changes, using
        /// the driver's contract reader.
        /// </summary>
        private void RefreshValidation()
        {
            // Declarations built with the constructor that has no dependencies skip revalidation
            // entirely.
            if (_validator == null || _modelCreator == null)
            {
                return;
            }

            // Driver must already be set here, because the reader is created from it.
            var driverModel = _modelCreator.Create<DriverContractReaderModel, Driver>(Driver);
            ActiveContract = driverModel.FindActiveContract(DateTime.Now.Date);

            // If no contract is active today, the contract active on the first day of the period
            // is used instead.
            if (ActiveContract == null)
            {
                ActiveContract = driverModel.FindActiveContract(DateFrom);
            }

            // An empty result means valid, matching the rule applied by the validator's own
            // RefreshModel.
            var validationResult = _validator.Validate(Company, Driver, ActiveContract);

            if (!string.IsNullOrEmpty(validationResult))
            {
                Status = DeclarationStatus.MissingData;
                ValidationErrors = validationResult;
            }
            else
            {
                Status = DeclarationStatus.Valid;
                ValidationErrors = string.Empty;
            }
        }
    }
}
