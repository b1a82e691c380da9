/*
 * Carries a driver card's identity, holder, validity dates, download data and activity counts. It
 * derives from PropertyChangedBase, but its auto-properties raise no change notices, so a bound
 * view shows only the values present when it reads them.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.DriverActivity;
using System;
using System.Collections.ObjectModel;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverCardDetails : PropertyChangedBase
    {
        #region Properties

        public int DriverCardId { get; set; }

        public DriverCardNumber CardNumber { get; set; }

        public int CardIssuingNationCode { get; set; }

        public DateTime? CardValidFrom { get; set; }

        /// <summary>
        /// Unlike the other dates this one is not nullable, so an unset expiry reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime CardValidTo { get; set; }

        public DateTime? CardIssueDate { get; set; }

        public DateTime? CardHolderBirthDate { get; set; }

        public string CardHolderFirstNames { get; set; }

        public string CardHolderSurname { get; set; }

        public DriverCardDownload CardDownloadDate { get; set; }

        public DateTime? LastCardActivity { get; set; }

        public int DaysInFile { get; set; }

        public int ActivityDays { get; set; }

        public bool IsAttachedByUser { get; set; }

        public ObservableCollection<DateTime> CardDownloadHistory { get; set; }

        #endregion
    }
}
