/*
 * Holds a printout on/off setting under a fixed key, parses it with Convert.ToBoolean and defaults
 * to true.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class PrintoutGenerationDateConfiguration : ConfigurationValueBase<bool>
    {
        public PrintoutGenerationDateConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("PrintoutGenerationDateConfiguration");
        public override bool DefaultValue => true;

        protected override bool ParseValue(string value)
        {
            // Stored text must be "True" or "False" in any letter case; other text such as "on"
            // throws FormatException.
            return Convert.ToBoolean(value);
        }
    }
}
