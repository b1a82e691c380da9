/*
 * Reads a lump-sum amount as a double that defaults to 0.0; the text goes through double.TryParse,
 * so parsing never throws.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class SipsiTravelExpensesLumpSumConfiguration : ConfigurationValueBase<double>
    {
        public SipsiTravelExpensesLumpSumConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("SipsiTravelExpensesLumpSumConfiguration");

        public override double DefaultValue => 0.0;

        protected override double ParseValue(string value)
        {
            double lumpSum;
            // With a culture whose decimal separator is '.', "30.5" gives 30.5; elsewhere the same
            // text may read differently.
            if (double.TryParse(value, out lumpSum))
            {
                return lumpSum;
            }
            // Malformed or null text falls back to 0.0, so it matches a stored zero.
            return 0.0;
        }
    }
}
