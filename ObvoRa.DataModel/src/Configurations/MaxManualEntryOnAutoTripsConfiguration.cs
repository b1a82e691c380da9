/*
 * Integer setting with a default of 45; stored text is converted with int.Parse.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class MaxManualEntryOnAutoTripsConfiguration : ConfigurationValueBase<int>
    {
        public MaxManualEntryOnAutoTripsConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("MaxManualEntryOnAutoTripsConfiguration"); }
        }

        public override int DefaultValue {
            get { return 45; }
        }

        protected override int ParseValue(string value)
        {
            // "45" and " 45 " both parse to 45. Text such as "45min" throws FormatException, and
            // values outside the Int32 range throw OverflowException.
            return int.Parse(value);
        }
    }
}
