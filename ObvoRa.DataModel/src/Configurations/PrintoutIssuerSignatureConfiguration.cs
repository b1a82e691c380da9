/*
 * Holds a printout on/off setting under a fixed key, parses it with Convert.ToBoolean and defaults
 * to false.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class PrintoutIssuerSignatureConfiguration : ConfigurationValueBase<bool>
    {
        public PrintoutIssuerSignatureConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("PrintoutIssuerSignatureConfiguration");
        public override bool DefaultValue => false;

        protected override bool ParseValue(string value)
        {
            // Convert.ToBoolean accepts only "True" or "False", ignoring case; other stored text
            // such as "y" throws FormatException.
            return Convert.ToBoolean(value);
        }
    }
}
