/*
 * Extends a typed configuration value with its available values, keyed by string.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.Configurations.Interfaces
{
   public interface IDictionaryConfigurationValue<T>: IConfigurationValue<T>
   {
      IDictionary<string, T> AvailableValues { get; }
   }
}
