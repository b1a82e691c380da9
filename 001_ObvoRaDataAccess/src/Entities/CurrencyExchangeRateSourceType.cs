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
        /// The seeded quarterly rates: CurrencyExchangeRateEntity_add_source stores the quarterly
        /// rows as 1.
        /// </summary>
        SystemType = QuarterWge,
        /// <summary>
        /// The daily table the currency table reads: CurrencyExchangeRateEntity_add_source stores
        /// its rows as 0, and the NBP downloader saves them with the default source.
        /// </summary>
        None = Nbp
    }
}
