/*
 * A typed configuration value with a settable value, a default and its ConfigurationName.
 */
namespace ObvoRa.DataModel.Configurations.Interfaces
{
   public interface IConfigurationValue<T>
   {
      T Value { get; set; }

      T DefaultValue { get; }

      ConfigurationName ConfigurationName { get; }
   }
}
