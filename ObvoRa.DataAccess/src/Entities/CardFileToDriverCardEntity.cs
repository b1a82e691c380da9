/*
 * Maps a link row between a card file and a driver card. Equality uses the row id and both foreign
 * keys, not the loaded CardFile or DriverCard.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Links a card file to the driver card it was read from.
    /// </summary>
    public class CardFileToDriverCardEntity : EntityDefaultFieldsWithCustomerId, IEquatable<CardFileToDriverCardEntity>
    {
        public int CardFileToDriverCardEntityId { get; set; }
        public int CardFileEntityId { get; set; }
        public virtual CardFileEntity CardFile { get; set; }
        public int DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }

        public bool Equals(CardFileToDriverCardEntity other)
        {
            // Two rows that link the same file and card are still unequal if their own ids differ.
            return other != null && CardFileToDriverCardEntityId == other.CardFileToDriverCardEntityId && CardFileEntityId == other.CardFileEntityId && DriverCardEntityId == other.DriverCardEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((CardFileToDriverCardEntity)obj);
        }

        public override int GetHashCode()
        {
            // The hash uses only the link id.
            return CardFileToDriverCardEntityId.GetHashCode();
        }
    }
}
