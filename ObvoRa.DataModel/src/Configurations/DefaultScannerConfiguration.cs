/*
 * Packs three scanner properties into one separator-joined string setting and splits them back out
 * on each property read. DefaultIfEmpty has no effect on SetProperties, because even all-empty
 * input yields ";;".
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class DefaultScannerConfiguration : ConfigurationValueBase<string>
    {
        /// <summary>
        /// Values are joined without escaping. A separator inside a scanner name shifts the fields
        /// that follow it.
        /// </summary>
        public const char ScannerPropertiesSeparator = ';';

        /// <summary>
        /// Field positions within the joined string; SetProperties writes the fields in this order.
        /// </summary>
        public const int ScannerIdIndex = 0;

        public const int ScannerNameIndex = 1;

        public const int DriverIdIndex = 2;

        public DefaultScannerConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public string ScannerId
        {
            get { return GetScannerProperty(ScannerIdIndex); }
        }

        public string ScannerName
        {
            get { return GetScannerProperty(ScannerNameIndex); }
        }

        public string DriverId
        {
            get { return GetScannerProperty(DriverIdIndex); }
        }

        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("DefaultScannerConfiguration");
            }
        }

        /// <summary>
        /// The default ";" splits into two empty fields, so all three properties read as empty.
        /// </summary>
        public override string DefaultValue
        {
            get { return ScannerPropertiesSeparator.ToString(); }
        }

        public void SetProperties(string scannerId, string scannerName, string driverId)
        {
            // Null parts become empty fields. For example, ("S1", null, "D7") is stored as
            // "S1;;D7".
            Value = (scannerId ?? string.Empty) + ScannerPropertiesSeparator + (scannerName ?? string.Empty) + ScannerPropertiesSeparator + (driverId ?? string.Empty);
        }

        protected override string ParseValue(string value)
        {
            return value;
        }

        /// <summary>
        /// Splits the cached Value on every call. A missing trailing field returns empty, so
        /// "S1;Flatbed" gives DriverId "".
        /// </summary>
        private string GetScannerProperty(int index)
        {
            var values = Value.Split(ScannerPropertiesSeparator);

            if (values.Length <= index)
            {
                return string.Empty;
            }

            return values[index];
        }
    }
}
