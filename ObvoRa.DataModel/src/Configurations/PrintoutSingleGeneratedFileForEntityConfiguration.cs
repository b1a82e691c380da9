/*
 * Reads a boolean setting that defaults to true, converting the text with Convert.ToBoolean
 * instead of going through the yes/no dictionary base.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class PrintoutSingleGeneratedFileForEntityConfiguration : ConfigurationValueBase<bool>
    {
        public PrintoutSingleGeneratedFileForEntityConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("PrintoutSingleGeneratedFileForEntityConfiguration");

        public override bool DefaultValue => true;

        protected override bool ParseValue(string value)
        {
            // Accepts "True" or "false" in any case and with surrounding spaces; "1" or "yes"
            // throw FormatException, and null yields false.
            return Convert.ToBoolean(value);
        }
    }
}
