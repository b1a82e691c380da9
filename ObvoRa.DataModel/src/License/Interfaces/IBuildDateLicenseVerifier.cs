/*
 * Validates a build date against the license and returns an expiration date through an out
 * parameter.
 */
using System;

namespace ObvoRa.DataModel.License.Interfaces
{
    public interface IBuildDateLicenseVerifier
    {
        bool Validate(DateTime buildDate, out DateTime expirationDate);
    }
}
