/*
 * Holds an administration log row about a company's active drivers and gives it value equality
 * over its scalar columns. The Company navigation is left out of the comparison.
 */
using System;

namespace ObvoRa.DataAccess.Entities.Administration
{
    /// <summary>
    /// One addition or removal of an active driver, logged per company.
    /// </summary>
    public class ActiveDriversLog : AdministrationEntityDefaultFields, IEquatable<ActiveDriversLog>
    {
        /// <summary>
        /// A long id, unlike the int ids of the company database entities.
        /// </summary>
        public long ActiveDriversLogId { get; set; }
        public DateTime LogDate { get; set; }
        public bool IsAddOperation { get; set; }
        public long DriverId { get; set; }
        public string DriverName { get; set; }
        public string CompanyName { get; set; }
        public DateTime ExpirationDate { get; set; }
        /// <summary>
        /// Nullable, unlike LogDate and ExpirationDate, which always carry a value; in Equals a
        /// null matches only null.
        /// </summary>
        public DateTime? OperationDate { get; set; }
        /// <summary>
        /// The columns the administration seed's indexes name (Company is the
        /// Company_CompanyConfigurationEntityId key of AddActiveDriversLogs).
        /// </summary>
        public DateTime Period { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// A plain int here, while ActiveDriverLogEntity stores its event as DriverLogEvent.
        /// </summary>
        public int Event { get; set; }
        public bool IsPro { get; set; }
        public CompanyConfigurationEntity Company { get; set; }

        public bool Equals(ActiveDriversLog other)
        {
            return other != null && ActiveDriversLogId == other.ActiveDriversLogId && LogDate == other.LogDate && IsAddOperation == other.IsAddOperation && DriverId == other.DriverId && string.Equals(DriverName, other.DriverName) && string.Equals(CompanyName, other.CompanyName) && ExpirationDate == other.ExpirationDate && OperationDate == other.OperationDate && Period == other.Period && IsActive == other.IsActive && Event == other.Event && IsPro == other.IsPro;
        }

        public override bool Equals(object obj)
        {
            // Needs the exact runtime type, so objects of a derived type never compare equal
            // through this overload.
            return obj != null && obj.GetType() == GetType() && Equals((ActiveDriversLog)obj);
        }

        public override int GetHashCode()
        {
            // Only the long id feeds the hash.
            return ActiveDriversLogId.GetHashCode();
        }
    }
}
