namespace ObvoRa.Shared.Enums
{
    /// <summary>
    /// Currency ids as Configuration seeds them (CurrencyDictionaryEntityId).
    /// </summary>
    public enum Currencies
    {
        EUR = 2,
        DKK = 8,
        NOK = 15,
        GBP = 22
    }
}
