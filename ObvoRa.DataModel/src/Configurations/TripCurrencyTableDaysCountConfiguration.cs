/*
 * Holds a whole-number day count under a fixed key, parses it with int.Parse and defaults to 0.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TripCurrencyTableDaysCountConfiguration : ConfigurationValueBase<int>
    {
        public override ConfigurationName ConfigurationName => new ConfigurationName("TripCurrencyTableDaysCountConfiguration");
        public override int DefaultValue => 0;

        public TripCurrencyTableDaysCountConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        protected override int ParseValue(string value)
        {
            // Non-numeric text throws FormatException; "7" gives 7, and negative numbers pass
            // because nothing checks the range.
            return int.Parse(value);
        }
    }
}
