namespace ObvoRa.DataModel.Extensions
{
    using ObvoRa.DataModel.Configurations.Interfaces;

    /// <summary>
    /// Provides extension methods to support configuration saving.
    /// </summary>
    public static class ConfigurationSaveExtension
    {
        /// <summary>
        /// Saves the value on the provided configuration if new value was provided.
        /// </summary>
        /// <typeparam name="T">The type of configurationValue.</typeparam>
        /// <typeparam name="TValue">The type of the value that contains in the configurationValue.</typeparam>
        /// <param name="configuration">The configuration to be updated.</param>
        /// <param name="newValue">The new value that should be saved in the configuration.</param>
        public static void SaveValue<T, TValue>(this T configuration, TValue newValue)
            where T : IConfigurationValue<TValue>
        {
            // The value is set only when it differs, so setting an equal value causes no write; a
            // null current Value throws a NullReferenceException.
            if (!configuration.Value.Equals(newValue))
            {
                configuration.Value = newValue;
            }
        }
    }
}
