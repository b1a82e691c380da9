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
        Ecb
    }
}
