/*
 * Stores a driver card's number, issuing nation, validity, holder names and dates, and its link to
 * a driver, plus the list of its downloads. Equals compares every scalar column and the driver
 * key; the Driver and CardDownloadHistory navigations play no part, so loading or changing the
 * download list does not alter equality.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A driver card and its holder's details as read from the card.
    /// </summary>
    public class DriverCardEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverCardEntity>
    {
        public int DriverCardEntityId { get; set; }
        public string CardNumber { get; set; }
        public int CardIssuingNationCode { get; set; }
        public DateTime? CardValidFrom { get; set; }
        /// <summary>
        /// Unlike the other card dates, CardValidTo is required and holds DateTime.MinValue when
        /// never set.
        /// </summary>
        public DateTime CardValidTo { get; set; }
        public DateTime? CardIssueDate { get; set; }
        public string CardHolderSurname { get; set; }
        public string CardHolderFirstNames { get; set; }
        public DateTime? CardHolderBirthDate { get; set; }
        public DateTime? CardDownloadDate { get; set; }
        public DateTime? LastCardActivity { get; set; }
        public bool IsAttachedByUser { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }
        /// <summary>
        /// No initializer is given, so the list is null until assigned; callers must check before
        /// adding.
        /// </summary>
        public virtual List<DriverCardDownloadHistoryEntity> CardDownloadHistory { get; set; }

        public bool Equals(DriverCardEntity other)
        {
            return other != null && DriverCardEntityId == other.DriverCardEntityId && string.Equals(CardNumber, other.CardNumber) && CardIssuingNationCode == other.CardIssuingNationCode && CardValidFrom == other.CardValidFrom && CardValidTo == other.CardValidTo && CardIssueDate == other.CardIssueDate && string.Equals(CardHolderSurname, other.CardHolderSurname) && string.Equals(CardHolderFirstNames, other.CardHolderFirstNames) && CardHolderBirthDate == other.CardHolderBirthDate && CardDownloadDate == other.CardDownloadDate && LastCardActivity == other.LastCardActivity && IsAttachedByUser == other.IsAttachedByUser && DriverEntityId == other.DriverEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverCardEntity)obj);
        }

        public override int GetHashCode()
        {
            // Only the key feeds the hash, so all unsaved cards still holding the default key 0
            // land in one bucket.
            return DriverCardEntityId.GetHashCode();
        }
    }
}
