/*
 * Declares read-only license and installation details, such as key and license numbers, database,
 * company, expiration and lock dates, plus settable lock and out-of-date flags.
 */
using System;

namespace ObvoRa.DataModel.AppInfo
{
   public interface IApplicationInfo
   {
      int KeyNumber { get; }

      int LicenseNumber { get; }

      string LicenseType { get; }

      string Database { get; }

      string CompanyName { get; }

      bool IsWebSupport { get; }

      DateTime ExpirationDate { get; }

      DateTime LockDate { get; }

      bool IsLocked { get; set; }

      bool IsLicenseOutOfDate { get; set; }
   }
}
