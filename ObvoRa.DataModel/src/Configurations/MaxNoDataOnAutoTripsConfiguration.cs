/*
 * Integer setting with a default of 0; stored text is converted with int.Parse.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class MaxNoDataOnAutoTripsConfiguration : ConfigurationValueBase<int>
    {
        public MaxNoDataOnAutoTripsConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("MaxNoDataOnAutoTripsConfiguration"); }
        }

        public override int DefaultValue {
            get { return 0; }
        }

        protected override int ParseValue(string value)
        {
            // A sign and surrounding whitespace are accepted, so "-3" gives -3. Non-numeric text
            // throws FormatException instead of returning the default.
            return int.Parse(value);
        }
    }
}
