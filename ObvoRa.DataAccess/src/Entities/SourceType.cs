namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Normal is 0, so an item with no source set counts as Normal.
    /// </summary>
    public enum SourceType
    {
        /// <summary>
        /// Normal item
        /// </summary>
        Normal,
        /// <summary>
        /// Item created by import
        /// </summary>
        File
    }
}
