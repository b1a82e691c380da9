/*
 * Answers license questions for the application: whether a feature, the active-driver limit or a
 * UI tab is allowed. The feature list and driver limit are read from the license manager once per
 * instance and cached, so a changed key is only seen by a new instance. License numbers up to 100
 * count as service licenses with every feature. Web-support or demo installations get a fixed set
 * of export, import and trip features unless the key lists DisabledWebSupport. Active drivers are
 * counted fresh from the database on each limit check.
 */
using System.Collections.Generic;
using System.Linq;
using Aladdin.HASP.Envelope;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.AppInfo;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.License
{
    public class LicenseVerifierService : ILicenseVerifierService
    {
        public const int UltimateLicenseDriversLimit = 500;

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IProductLicenseManager _productLicenseManager;
        private readonly IApplicationInfo _applicationInfo;

        /// <summary>
        /// Null until AvailableFeatures first runs; an empty list from the manager is then cached
        /// like any other.
        /// </summary>
        private List<Feature> _features;
        /// <summary>
        /// Nullable so that a stored limit of zero can be told apart from a limit not yet read.
        /// </summary>
        private int? _driverLimit;

        public LicenseVerifierService(IUnitOfWorkFactory unitOfWorkFactory,
            IProductLicenseManager productLicenseManager,
            IApplicationInfo applicationInfo)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _productLicenseManager = productLicenseManager;
            _applicationInfo = applicationInfo;
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public bool IsServiceLicense()
        {
            // Same bound as ProductLicenseManager.ServiceLicenseIdLimit; a license number of
            // exactly 100 still counts.
            return _applicationInfo.LicenseNumber <= 100;
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public bool CheckLicense(ProductFeature productFeature)
        {
            //Service license has all features
            if (_applicationInfo.LicenseNumber <= 100)
            {
                return true;
            }

            //All features for web support demo
            if (_applicationInfo.IsWebSupport || _applicationInfo.LicenseNumber == ProductLicenseManager.DemoVersionId)
            {
                // All() over an empty feature list is true, so a key reporting no features still
                // gets the web-support grant.
                if (AvailableFeatures.All(i => i.ProductFeature != ProductFeature.DisabledWebSupport))
                {
                    switch (productFeature)
                    {
                        case ProductFeature.TimesheetBonusMode:
                        case ProductFeature.R2PayerExport:
                        case ProductFeature.EnovaExport:
                        case ProductFeature.MerinsoftExport:
                        case ProductFeature.OptimaExport:
                        case ProductFeature.OptimaAmountsExport:
                        case ProductFeature.SapExport:
                        case ProductFeature.NavigatorImportExport:
                        case ProductFeature.SymfoniaExport:
                        case ProductFeature.TrimbleImport:
                        case ProductFeature.TomTomImport:
                        case ProductFeature.SipsiExport:
                        case ProductFeature.AustriaExport:
                        case ProductFeature.NaviFleetImport:
                        case ProductFeature.MilogExport:
                        case ProductFeature.HollandExport:
                        case ProductFeature.TachobankImport:
                        case ProductFeature.DriversToExternalSystemExport:
                        case ProductFeature.FreeDaysExport:
                        case ProductFeature.EnovaFullExport:
                        case ProductFeature.DriversListExport:
                        case ProductFeature.PretorExport:
                        case ProductFeature.GratyfikantExport:
                        case ProductFeature.ImiExport:
                        case ProductFeature.TmsImport:
                        case ProductFeature.WebSupportExport:
                        case ProductFeature.FavoriteReports:
                        case ProductFeature.TripsGenerators:
                        case ProductFeature.TripsGroupMode:
                        case ProductFeature.TripsAutoInvoices:
                            return true;
                    }
                }
            }

            // Reached for features outside the switch, for disabled web support and for ordinary
            // licenses; then only the key's own feature list decides.
            return AvailableFeatures.Any(i => i.ProductFeature == productFeature);
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public bool CheckLicense(ProductLimit productLimit)
        {
            switch (productLimit)
            {
                case ProductLimit.ActiveDriverCount:
                    var driversCount = GetActiveDriversCount();
                    var driverLimit = DriverLimit;
                    // Strictly less than: with a limit of 50, 49 active drivers pass and 50 fail.
                    if (driversCount < driverLimit)
                    {
                        return true;
                    }
                    break;
            }

            // Any ProductLimit other than ActiveDriverCount is denied.
            return false;
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public bool CheckLicenseForTab(string tab)
        {
            // EwiSystemMain on the key unlocks every tab before the tab is even mapped.
            if (AvailableFeatures.Any(x => x.ProductFeature == ProductFeature.EwiSystemMain))
            {
                return true;
            }

            ProductFeature feature = MapTabToFeature(tab);
            // Empty or unrecognised tabs map to Default and are allowed.
            if (feature == ProductFeature.Default)
            {
                return true;
            }

            // Unlike CheckLicense, this logs in to the key for the feature itself rather than
            // reading the cached feature list.
            return _productLicenseManager.IsValidLicenseForFeature(feature);
        }

        private ProductFeature MapTabToFeature(string tab)
        {
            if (string.IsNullOrEmpty(tab))
            {
                return ProductFeature.Default;
            }

            // Matching is by path suffix, so any prefix before the view path is ignored; both
            // timesheet views map to one feature.
            if (tab.EndsWith("Views/Timesheet/DriverTimesheetView.xaml") ||
                tab.EndsWith("Views/Timesheet/DriverTimesheetGroupView.xaml"))
            {
                return ProductFeature.Timesheet;
            }

            if (tab.EndsWith("Views/Trips/TripsListView.xaml"))
            {
                return ProductFeature.Trips;
            }

            if (tab.EndsWith("Views/Drivers/ViolationsView.xaml"))
            {
                return ProductFeature.Violations;
            }

            if (tab.EndsWith("Views/Printout/PrintoutView.xaml"))
            {
                return ProductFeature.Printing;
            }

            if (tab.EndsWith("Views/Import/ImportDataView.xaml"))
            {
                return ProductFeature.Import;
            }

            return ProductFeature.Default;
        }

        /// <summary>
        /// Queried from the license manager on first access and reused for the life of this
        /// instance.
        /// </summary>
        public List<Feature> AvailableFeatures { get { return _features ?? (_features = _productLicenseManager.GetAvailableFeatures()); } }
        /// <summary>
        /// Read from the key once; later calls return the cached value even if the key changes.
        /// </summary>
        public int DriverLimit { get { if (!_driverLimit.HasValue) { _driverLimit = _productLicenseManager.GetDriverLimit(); } return _driverLimit.Value; } }

        /// <summary>
        /// Opens a fresh unit of work per call, so the count reflects the database at the moment of
        /// the check.
        /// </summary>
        private int GetActiveDriversCount()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var driverStorage = new DriverStorage(unitOfWork);
                return driverStorage.CountActiveDrivers();
            }
        }
    }
}
