/*
 * Throttles license checks. The first call always allows one. After that, calls are refused for 24
 * hours after the last allowed check, but only when the application's license number is 444; with
 * any other number every call is allowed. The lock makes reading and updating the last-check time
 * atomic across threads.
 */
using ObvoRa.DataModel.AppInfo;
using ObvoRa.DataModel.License.Interfaces;
using System;

namespace ObvoRa.DataModel.License
{
    public class LicenseCheckManager : ILicenseCheckManager
    {
        private readonly IApplicationInfo _applicationInfo;
        private readonly ILicenseVerifierService _licenseVerifierService;

        private readonly object _synch = new object();

        private DateTime _lastLicenseCheck = DateTime.MinValue;

        public LicenseCheckManager(IApplicationInfo applicationInfo, ILicenseVerifierService licenseVerifierService)
        {
            _applicationInfo = applicationInfo;
            _licenseVerifierService = licenseVerifierService;
        }

        public bool CanPerformLicenseCheck()
        {
            lock (_synch)
            {
                // MinValue marks that no check has been allowed yet in this instance's lifetime.
                if (_lastLicenseCheck == DateTime.MinValue)
                {
                    _lastLicenseCheck = DateTime.Now;
                    return true;
                }

                // Example: with license 444, a call 23 hours after the last allowed check returns
                // false and leaves the time unchanged, while one at 25 hours returns true.
                if (_applicationInfo.LicenseNumber == 444 &&
                    (DateTime.Now - _lastLicenseCheck < TimeSpan.FromHours(24)))
                {
                    return false;
                }

                // Each allowed call restarts the window, so the 24 hours count from the most
                // recent allowed check.
                _lastLicenseCheck = DateTime.Now;
                return true;
            }
        }
    }
}
