/*
 * Three currency availability states; Retrieved is 0 and so the default value.
 */
namespace ObvoRa.DataModel.Storage
{
    public enum CurrencyAvailableStatus
    {
        Retrieved,
        AddedManually,
        Missing
    }
}
