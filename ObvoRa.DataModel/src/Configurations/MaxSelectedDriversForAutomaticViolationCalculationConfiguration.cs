/*
 * Holds a whole-number setting under a fixed key, parses the stored text with int.Parse and
 * defaults to 10.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class MaxSelectedDriversForAutomaticViolationCalculationConfiguration : ConfigurationValueBase<int>
    {
        public MaxSelectedDriversForAutomaticViolationCalculationConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("MaxSelectedDriversForAutomaticViolationCalculationConfiguration");
        public override int DefaultValue => 10;

        protected override int ParseValue(string value)
        {
            // int.Parse throws FormatException for non-numeric text such as "ten" and
            // OverflowException for values outside the Int32 range; "25" yields 25.
            return int.Parse(value);
        }
    }
}
