/*
 * Reads an integer setting that defaults to 50 and parses the text with int.Parse; this class
 * applies no range check, so values such as -5 or 500 pass through.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ScanBrightnessConfiguration : ConfigurationValueBase<int>
    {
        public ScanBrightnessConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName =>
            new ConfigurationName("ScanBrightnessConfiguration");

        public override int DefaultValue => 50;

        protected override int ParseValue(string value)
        {
            // Non-numeric text throws FormatException, and null throws ArgumentNullException.
            return int.Parse(value);
        }
    }
}
