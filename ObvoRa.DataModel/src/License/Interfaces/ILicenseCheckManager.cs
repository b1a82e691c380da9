/*
 * Reports whether a license check may be performed.
 */
namespace ObvoRa.DataModel.License.Interfaces
{
    public interface ILicenseCheckManager
    {
        bool CanPerformLicenseCheck();
    }
}
