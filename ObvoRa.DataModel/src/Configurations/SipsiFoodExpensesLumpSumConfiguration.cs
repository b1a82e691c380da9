/*
 * Reads a lump-sum amount as a double defaulting to 0.0, converting the text with double.TryParse
 * so that parsing never throws.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class SipsiFoodExpensesLumpSumConfiguration : ConfigurationValueBase<double>
    {
        public SipsiFoodExpensesLumpSumConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("SipsiFoodExpensesLumpSumConfiguration");

        public override double DefaultValue => 0.0;

        protected override double ParseValue(string value)
        {
            double lumpSum;
            // Parsing depends on the current culture's decimal and group separators.
            if (double.TryParse(value, out lumpSum))
            {
                return lumpSum;
            }
            // Null, empty or malformed text all end here with 0.0, the same as the default.
            return 0.0;
        }
    }
}
