/*
 * Holds a string setting in the main configuration table with an empty default and no parsing.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class DefaultTripTargetConfiguration : ConfigurationValueBase<string>
    {
        public DefaultTripTargetConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            // Null or empty input is stored and cached as string.Empty.
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("DefaultTripTargetConfiguration");
            }
        }

        public override string DefaultValue
        {
            get
            {
                return string.Empty;
            }
        }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
