/*
 * Wraps a configuration key string; two names are the same identity when their strings match under
 * case-sensitive ordinal comparison.
 */
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Configurations
{
    public class ConfigurationName : IUniqueId<ConfigurationName>
    {
        public ConfigurationName(string name)
        {
            Value = name;
        }

        public string Value { get; private set; }

        public bool EqualsId(ConfigurationName other)
        {
            return Value.Equals(other.Value);
        }
    }
}
