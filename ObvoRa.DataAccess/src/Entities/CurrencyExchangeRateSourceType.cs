namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Sources the exchange rates can come from; values are stored by position, so do not reorder
    /// them.
    /// </summary>
    public enum CurrencyExchangeRateSourceType
    {
        Nbp,
        QuarterWge,
        Ecb,
        /// <summary>
        /// The quarterly rates seeded with the system.
        /// </summary>
        SystemType = QuarterWge,
        /// <summary>
        /// No source given: the daily rates.
        /// </summary>
        None = Nbp
    }
}
