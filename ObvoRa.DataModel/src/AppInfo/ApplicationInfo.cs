/*
 * Exposes license and installation details for the running application, reading them on demand
 * from the product license manager, the logged-user service, the config file and the company
 * table. Most license-derived values are computed on first read and cached in private fields,
 * where MinValue or null means not yet loaded. A forced license from the logged user overrides the
 * license number on every read, and expiry dates are capped at ObvoRaMaxUpdateDate. IsLocked and
 * IsLicenseOutOfDate are plain flags that callers set, and IsLocked starts as true.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.License;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.AppInfo
{
    public class ApplicationInfo : IApplicationInfo
    {
        /// <summary>
        /// Upper bound for update expiry. ExpirationDate returns it when the main product feature
        /// is licensed, and it clamps any later software-update date to it.
        /// </summary>
        public static readonly DateTime ObvoRaMaxUpdateDate = new DateTime(2023, 12, 31);
        private readonly IProductLicenseManager _productLicenseManager;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly ILoggedUserService _loggedUserService;
        /// <summary>
        /// MinValue marks not yet loaded for both dates, so a license whose computed date is
        /// MinValue is looked up again on each read.
        /// </summary>
        private DateTime _expirationDate = DateTime.MinValue;
        private DateTime _lockDate = DateTime.MinValue;
        private int? _keyNumber;
        private int? _licenseNumber;
        private string _licenseType;
        private string _database;
        private bool _isLocked = true;
        private bool _isLicenseOutOfDate = false;

        public ApplicationInfo(IProductLicenseManager productLicenseManager, IUnitOfWorkFactory unitOfWorkFactory, ILoggedUserService loggedUserService)
        {
            _productLicenseManager = productLicenseManager;
            _loggedUserService = loggedUserService;
            _unitOfWorkFactory = unitOfWorkFactory;
        }


        public int KeyNumber
        {
            get
            {
                if (_keyNumber == null)
                {
                    // Loaded once from the license manager; later reads return the cached id.
                    _keyNumber = _productLicenseManager.GetKeyId();
                }
                return _keyNumber.Value;
            }
        }

        public int LicenseNumber
        {
            get
            {
                // A forced license from the logged-user service wins over the license manager and
                // is checked on every read, so it is never stored in _licenseNumber.
                var forceLicense = _loggedUserService.GetForcedLicense();
                if (forceLicense != null)
                {
                    return forceLicense.Value;
                }

                if (_licenseNumber == null)
                {
                    _licenseNumber = _productLicenseManager.GetLicenseIdentification().Value;
                }
                return _licenseNumber.Value;
            }
        }

        public string LicenseType
        {
            get
            {
                if (_licenseType == null)
                {
                    // LITE when no Timesheet feature is licensed; EWID when Timesheet is present
                    // but neither Trips nor Violations is; otherwise STD.
                    var lite = _productLicenseManager.GetAvailableFeatures().FirstOrDefault(f => f.ProductFeature == ProductFeature.Timesheet) == null;
                    var ewid = _productLicenseManager.GetAvailableFeatures().FirstOrDefault(f => f.ProductFeature == ProductFeature.Timesheet) != null && _productLicenseManager.GetAvailableFeatures().FirstOrDefault(f => f.ProductFeature == ProductFeature.Trips) == null && _productLicenseManager.GetAvailableFeatures().FirstOrDefault(f => f.ProductFeature == ProductFeature.Violations) == null;
                    _licenseType = lite ? "LITE" : ewid ? "EWID" : "STD";

                    var limit = _productLicenseManager.GetDriverLimit();
                    // Appends the driver limit, or U for limits of 500 and up. For example,
                    // Timesheet only with limit 50 and WebSupport gives "EWID50 WEB", while all
                    // features with limit 600 gives "STDU".
                    _licenseType += limit < 500 ? limit.ToString() : "U";
                    if (_productLicenseManager.GetAvailableFeatures().FirstOrDefault(f => f.ProductFeature == ProductFeature.WebSupport) != null)
                    {
                        _licenseType += " WEB";
                    }
                }

                return _licenseType;
            }
        }

        public DateTime ExpirationDate
        {
            get
            {
                if (_expirationDate == DateTime.MinValue)
                {
                    var productLicenseFeature = _productLicenseManager.GetAvailableFeatures().FirstOrDefault(f => f.ProductFeature == ProductFeature.ProductMain);
                    // With the main product feature present, the cap date is returned directly and
                    // is not stored in _expirationDate.
                    if (productLicenseFeature != null)
                    {
                        return ObvoRaMaxUpdateDate;
                    }

                    var softwareUpdateFeature = _productLicenseManager.GetAvailableFeatures().FirstOrDefault(f => f.ProductFeature == ProductFeature.SoftwareUpdate);
                    // With no software-update feature but with the EWI system feature, expiry is
                    // unlimited and MaxValue is cached.
                    if (softwareUpdateFeature == null)
                    {
                        var ewiProductFeature = _productLicenseManager.GetAvailableFeatures().Any(f => f.ProductFeature == ProductFeature.EwiSystemMain);
                        // no EWI or Timesheet Software Update - it means that EWI is unlimited
                        if (ewiProductFeature)
                        {
                            _expirationDate = DateTime.MaxValue;
                            return _expirationDate;
                        }
                    }
                    // Only an expiration-date license yields a date; a missing feature or any
                    // other license kind leaves MinValue.
                    var expirationDateLicense = softwareUpdateFeature?.FeatureLicense as FeatureLicenseExpirationDate;
                    _expirationDate = expirationDateLicense?.ExpirationDate ?? DateTime.MinValue;
                    // Expiry dates are capped at ObvoRaMaxUpdateDate.
                    if (_expirationDate > ObvoRaMaxUpdateDate)
                    {
                        _expirationDate = ObvoRaMaxUpdateDate;
                    }
                }

                return _expirationDate;
            }
        }

        public DateTime LockDate
        {
            get
            {
                if (_lockDate == DateTime.MinValue)
                {
                    // The lock date comes from the main product feature's expiration-date license.
                    // Without one it stays MinValue and is looked up again on the next read.
                    var productLicenseFeature = _productLicenseManager.GetAvailableFeatures().FirstOrDefault(f => f.ProductFeature == ProductFeature.ProductMain);
                    var expirationDateLicense = productLicenseFeature?.FeatureLicense as FeatureLicenseExpirationDate;
                    _lockDate = expirationDateLicense?.ExpirationDate ?? DateTime.MinValue;
                }

                return _lockDate;
            }
        }

        public string Database
        {
            get
            {
                // Read from the ObvoRaConnectionString entry of the config file; DataSource is
                // the server, not the catalog name.
                if (string.IsNullOrEmpty(_database))
                {
                    var connectionStringBuilder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["ObvoRaConnectionString"].ConnectionString);
                    _database = connectionStringBuilder.DataSource;
                }

                return _database;
            }
        }

        public string CompanyName
        {
            get
            {
                // When the logged user has no company the name is empty and no database access
                // happens.
                if (_loggedUserService.GetCompany() == null)
                {
                    return string.Empty;
                }

                // Opens a connection for the current thread and disposes it once the name has been
                // read.
                using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var companyStorage = new CompanyStorage(connection);
                    // Takes the first stored company. An empty table falls back to the Name of a
                    // new Company instance.
                    var currentCompany = companyStorage.LoadAll().FirstOrDefault() ?? new DataModel.Containers.Company.Company();
                    return currentCompany.Name;
                }
            }
        }

        /// <summary>
        /// False when the logged user has no company.
        /// </summary>
        public bool IsWebSupport => _loggedUserService.GetCompany()?.WebSupport ?? false;

        public bool IsLocked
        {
            get => _isLocked;
            set => _isLocked = value;
        }

        public bool IsLicenseOutOfDate
        {
            get => _isLicenseOutOfDate;
            set => _isLicenseOutOfDate = value;
        }
    }
}
