/*
 * Holds a printout on/off setting under a fixed key, parses it with Convert.ToBoolean and defaults
 * to false.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class PrintoutDriverSignatureConfiguration : ConfigurationValueBase<bool>
    {
        public PrintoutDriverSignatureConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("PrintoutDriverSignatureConfiguration");
        public override bool DefaultValue => false;

        protected override bool ParseValue(string value)
        {
            // Convert.ToBoolean reads "true" or "FALSE" regardless of case and throws
            // FormatException for anything else, such as "0".
            return Convert.ToBoolean(value);
        }
    }
}
