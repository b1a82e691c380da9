namespace ObvoRa.DataModel.License.Interfaces
{
    /// <summary>
    /// Licence kind of one key feature (perpetual, expiration date, execution count, days to expiration).
    /// </summary>
    public interface IFeatureLicense
    {
    }
}
