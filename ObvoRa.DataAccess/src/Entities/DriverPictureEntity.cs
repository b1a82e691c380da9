/*
 * Holds one picture's raw bytes for a driver id, with equality over the key, the driver id and the
 * data.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A driver's picture.
    /// </summary>
    public class DriverPictureEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverPictureEntity>
    {
        public int DriverPictureEntityId { get; set; }
        public int DriverId { get; set; }
        public byte[] PictureData { get; set; }

        public bool Equals(DriverPictureEntity other)
        {
            // object.Equals compares the byte arrays by reference, so identical images in separate
            // arrays are not equal; two null arrays are.
            return other != null && DriverPictureEntityId == other.DriverPictureEntityId && DriverId == other.DriverId && Equals(PictureData, other.PictureData);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriverPictureEntity)obj);
        }

        public override int GetHashCode()
        {
            return DriverPictureEntityId.GetHashCode();
        }
    }
}
