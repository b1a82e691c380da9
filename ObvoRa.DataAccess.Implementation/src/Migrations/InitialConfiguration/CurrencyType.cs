namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    /// <summary>
    /// Currency ids as Configuration seeds them (CurrencyDictionaryEntityId).
    /// </summary>
    public enum CurrencyType
    {
        Eur = 2
    }
}
