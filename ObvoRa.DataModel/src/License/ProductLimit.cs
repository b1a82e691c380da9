namespace ObvoRa.DataModel.License
{
    /// <summary>
    /// Numeric license limits, as opposed to on/off features.
    /// </summary>
    public enum ProductLimit
    {
        /// <summary>
        /// Max driver count - null for unlimited
        /// </summary>
        ActiveDriverCount
    }
}
