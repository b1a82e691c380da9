using System;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    /// <summary>
    /// A priced violation of one driver as stored. Equal when type, times, charges, symbol and
    /// weight match; the id and the ignore flag set by the user are not compared.
    /// </summary>
    public class DriverViolation : IEquatable<DriverViolation>
    {
        private decimal _driverCharge;
        private decimal _companyCharge;

        public int Id { get; set; }
        public int DriverId { get; set; }
        public Driver.Driver Driver { get; set; }
        public ViolationTypes Type { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public IDriverViolation Violation { get; set; }
        public string ChargeSymbol { get; set; }
        public string Weight { get; set; }
        public bool IgnoreViolationCharge { get; set; }

        public decimal DriverCharge
        {
            // With the ignore flag set, the charge reads as zero but the stored value is kept.
            // Clearing the flag brings it back.
            get { return IgnoreViolationCharge ? decimal.Zero : _driverCharge; }
            set { _driverCharge = value; }
        }

        public decimal CompanyCharge
        {
            get { return IgnoreViolationCharge ? decimal.Zero : _companyCharge; }
            set { _companyCharge = value; }
        }

        /// <summary>
        /// Exactly one of DriverCharge and IgnoredDriverCharge returns the stored value, so their
        /// sum always equals it.
        /// </summary>
        public decimal IgnoredDriverCharge => IgnoreViolationCharge ? _driverCharge : decimal.Zero;

        public decimal IgnoredCompanyCharge => IgnoreViolationCharge ? _companyCharge : decimal.Zero;

        public bool Equals(DriverViolation other)
        {
            // Compares the backing fields, so toggling IgnoreViolationCharge never changes
            // equality.
            return other != null && Type == other.Type && StartTime == other.StartTime && EndTime == other.EndTime
                   && _driverCharge == other._driverCharge && _companyCharge == other._companyCharge
                   && ChargeSymbol == other.ChargeSymbol && Weight == other.Weight;
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null for unrelated types, so Equals(object) is false for them.
            return Equals(obj as DriverViolation);
        }

        public override int GetHashCode()
        {
            // Uses only fields that Equals compares. Example: a type with value 2 contributes 794
            // before the times are xored in.
            return ((int)Type * 397) ^ StartTime.GetHashCode() ^ EndTime.GetHashCode();
        }
    }
}
