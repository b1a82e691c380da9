namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Reads configuration values by key.
    /// </summary>
    internal interface IConfigurationStorage
    {
        /// <summary>
        /// Gets configuration value by key
        /// </summary>
        /// <param name="entryName">key to searched</param>
        string GetValue(string entryName);
    }
}
