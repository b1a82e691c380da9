namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Reads recently searched values by key.
    /// </summary>
    internal interface IRecentEntryStorage
    {
        /// <summary>
        /// Gets recently searched value
        /// </summary>
        /// <param name="entryName">key to searched</param>
        string GetValue(string entryName);
    }
}
