/*
 * Reads a port number as an integer on the administration configuration base, converting the text
 * with Convert.ToInt32 and defaulting to 0.
 */
using System;
using ObvoRa.DataAccess.Administration;

namespace ObvoRa.DataModel.Configurations
{
    public class TachobankPortConfiguration : AdministrationConfigurationValueBase<int>
    {
        public TachobankPortConfiguration()
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TachobankPortConfiguration");

        public override int DefaultValue => 0;

        protected override int ParseValue(string value)
        {
            // Null gives 0, non-numeric text throws FormatException, and no port range is
            // enforced, so "70000" passes.
            return Convert.ToInt32(value);
        }
    }
}
