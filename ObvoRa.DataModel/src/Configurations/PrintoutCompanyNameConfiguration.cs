/*
 * Holds an on/off setting under a fixed key, parses it with Convert.ToBoolean and defaults to
 * true.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class PrintoutCompanyNameConfiguration : ConfigurationValueBase<bool>
    {
        public PrintoutCompanyNameConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("PrintoutCompanyNameConfiguration");
        public override bool DefaultValue => true;

        protected override bool ParseValue(string value)
        {
            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws
            // FormatException for other text such as "1" or "yes".
            return Convert.ToBoolean(value);
        }
    }
}
