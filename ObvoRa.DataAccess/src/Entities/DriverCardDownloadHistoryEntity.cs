/*
 * Records a single download time against a driver card id, with equality over the key, the time
 * and the card id.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// One download of a driver card.
    /// </summary>
    public class DriverCardDownloadHistoryEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverCardDownloadHistoryEntity>
    {
        public int DriverCardDownloadHistoryEntityId { get; set; }
        public DateTime DownloadTime { get; set; }
        /// <summary>
        /// Only the foreign key is held here; there is no navigation back to the card, while
        /// DriverCardEntity.CardDownloadHistory lists these rows.
        /// </summary>
        public int DriverCardEntityId { get; set; }

        public bool Equals(DriverCardDownloadHistoryEntity other)
        {
            return other != null && DriverCardDownloadHistoryEntityId == other.DriverCardDownloadHistoryEntityId && DownloadTime == other.DownloadTime && DriverCardEntityId == other.DriverCardEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverCardDownloadHistoryEntity)obj);
        }

        public override int GetHashCode()
        {
            return DriverCardDownloadHistoryEntityId.GetHashCode();
        }
    }
}
