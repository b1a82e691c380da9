/*
 * Classifies a build date as Valid, Locked or Expiring and also returns a day count.
 */
using System;

namespace ObvoRa.DataModel.License.Interfaces
{
    public interface ILockDateVerifier
    {
        LockDateStatus Validate(DateTime buildDate, out int days);
    }

    public enum LockDateStatus
    {
        Valid, Locked, Expiring
    }
}
