using System;

namespace ObvoRa.DataAccess.Entities.Administration
{
    /// <summary>
    /// One addition or removal of an active driver, logged per company.
    /// </summary>
    public class ActiveDriversLog : AdministrationEntityDefaultFields, IEquatable<ActiveDriversLog>
    {
        public long ActiveDriversLogId { get; set; }
        public DateTime LogDate { get; set; }
        public bool IsAddOperation { get; set; }
        public long DriverId { get; set; }
        public string DriverName { get; set; }
        public string CompanyName { get; set; }
        public DateTime ExpirationDate { get; set; }
        public DateTime? OperationDate { get; set; }

        public bool Equals(ActiveDriversLog other)
        {
            return other != null && ActiveDriversLogId == other.ActiveDriversLogId && LogDate == other.LogDate && IsAddOperation == other.IsAddOperation && DriverId == other.DriverId && string.Equals(DriverName, other.DriverName) && string.Equals(CompanyName, other.CompanyName) && ExpirationDate == other.ExpirationDate && OperationDate == other.OperationDate;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((ActiveDriversLog)obj);
        }

        public override int GetHashCode()
        {
            return ActiveDriversLogId.GetHashCode();
        }
    }
}
