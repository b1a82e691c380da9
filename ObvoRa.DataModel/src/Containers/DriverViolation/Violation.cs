/*
 * Bindable record of one driver violation that raises change notifications. Confirmed is not
 * stored here; it is read from and written to the shared IConfirmedViolationModel, keyed by the
 * constructor's driver and ViolationId. IgnoreViolationCharge moves both charges from the plain
 * properties to the Ignored ones, and the formatted strings then show them in parentheses.
 */
using System.Globalization;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class Violation : Caliburn.Micro.PropertyChangedBase
    {
        public Violation(
            IConfirmedViolationModel confirmedViolationModel,
            Driver.Driver driver)
        {
            _confirmedViolationModel = confirmedViolationModel;
            // Confirmed uses this driver and never the settable Driver property below, so the two
            // can differ.
            _driver = driver;
        }

        /// <summary>
        /// This is the confirmation key. While it is 0, Confirmed reads true and writes are
        /// dropped, so set it before binding Confirmed.
        /// </summary>
        public int ViolationId { get; set; }
        public IDriverViolation ViolationData { get; set; }
        public ViolationTypes ViolationType { get; set; }
        public string ViolationTypeName { get; set; }

        public bool Confirmed
        {
            get { return _confirmedViolationModel.IsViolationConfirmed(_driver, ViolationId); }
            set
            {
                // The value lives in the shared model. Other Violation objects built with the same
                // model, driver id and ViolationId see the change, but they raise no notification.
                _confirmedViolationModel.ConfirmViolation(_driver, ViolationId, value);
                NotifyOfPropertyChange(() => Confirmed);
            }
        }

        public bool IgnoreViolationCharge
        {
            get { return _ignoreViolationCharge; }
            set
            {
                _ignoreViolationCharge = value;
                // Every charge property below reads this flag, so each one is announced for bound
                // views to refresh.
                NotifyOfPropertyChange(() => IgnoreViolationCharge);
                NotifyOfPropertyChange(() => DriverCharge);
                NotifyOfPropertyChange(() => CompanyCharge);
                NotifyOfPropertyChange(() => IgnoredDriverCharge);
                NotifyOfPropertyChange(() => IgnoredCompanyCharge);
                NotifyOfPropertyChange(() => FormattedDriverCharge);
                NotifyOfPropertyChange(() => FormattedCompanyCharge);
            }
        }

        public Driver.Driver Driver { get; set; }
        public string DriverName { get; set; }
        public string TypeName { get; set; }
        public string ChargeSymbol { get; set; }

        public decimal DriverCharge
        {
            get
            {
                if (_ignoreViolationCharge)
                    return decimal.Zero;
                return _driverCharge;
            }
            // Stores the raw amount even while ignored and raises no notification. The getter
            // returns zero until the flag is cleared.
            set { _driverCharge = value; }
        }

        public string FormattedDriverCharge
        {
            get
            {
                if (IgnoreViolationCharge)
                    return "(" + IgnoredDriverCharge.ToString("#,#0", CultureInfo.GetCultureInfo("pl-PL")) + ")";
                return DriverCharge.ToString("#,#0", CultureInfo.GetCultureInfo("pl-PL"));
            }
        }

        public decimal CompanyCharge
        {
            get
            {
                if (_ignoreViolationCharge)
                    return decimal.Zero;
                return _companyCharge;
            }
            set { _companyCharge = value; }
        }

        public string FormattedCompanyCharge
        {
            get
            {
                if (IgnoreViolationCharge)
                    return "(" + IgnoredCompanyCharge.ToString("#,#0", CultureInfo.GetCultureInfo("pl-PL")) + ")";
                return CompanyCharge.ToString("#,#0", CultureInfo.GetCultureInfo("pl-PL"));
            }
        }

        public decimal IgnoredDriverCharge
        {
            get
            {
                // Complement of DriverCharge: for a given flag value, only one of the pair returns
                // the stored amount and the other returns zero.
                if (!_ignoreViolationCharge)
                    return decimal.Zero;
                return _driverCharge;
            }
        }

        public decimal IgnoredCompanyCharge
        {
            get
            {
                if (!_ignoreViolationCharge)
                    return decimal.Zero;
                return _companyCharge;
            }
        }

        public string ViolationWeight { get; set; }
        public int ViolationNumber { get; set; }
        public bool IsModified { get; set; }

        readonly IConfirmedViolationModel _confirmedViolationModel;
        readonly Driver.Driver _driver;

        bool _ignoreViolationCharge;
        decimal _driverCharge;
        decimal _companyCharge;
    }
}
