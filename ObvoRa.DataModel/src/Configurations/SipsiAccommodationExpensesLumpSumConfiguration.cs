/*
 * Reads a lump-sum amount as a double that defaults to 0.0; parsing goes through double.TryParse,
 * so bad text never raises an error.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class SipsiAccommodationExpensesLumpSumConfiguration : ConfigurationValueBase<double>
    {
        public SipsiAccommodationExpensesLumpSumConfiguration(IUnitOfWorkFactory unitOfWorkFactory) 
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("SipsiAccommodationExpensesLumpSumConfiguration");

        public override double DefaultValue => 0.0;

        protected override double ParseValue(string value)
        {
            double lumpSum;
            // TryParse follows the current culture, so "12,5" reads as 12.5 only where the comma
            // is the decimal separator.
            if (double.TryParse(value, out lumpSum))
            {
                return lumpSum;
            }
            // Unparseable or null text also yields 0.0, so it looks the same as a stored zero.
            return 0.0;
        }
    }
}
