/*
 * Wraps an integer driver number in an object compared by value, so instances with equal numbers
 * are equal and hash alike, and converts implicitly to and from int.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverId : PropertyChangedBase, IUniqueId<DriverId>, IEquatable<DriverId>
    {
        public DriverId(int driverId)
        {
            Value = driverId;
        }

        public int Value { get; private set; }

        public bool EqualsId(DriverId other)
        {
            return Equals(other);
        }

        public bool Equals(DriverId other)
        {
            // A null argument yields false.
            return other != null && Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DriverId);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Throws NullReferenceException when the instance is null.
        /// </summary>
        public static implicit operator int(DriverId driverId)
        {
            return driverId.Value;
        }

        /// <summary>
        /// Each conversion creates a new instance: converting 5 twice gives two objects that are
        /// equal but not the same reference.
        /// </summary>
        public static implicit operator DriverId(int driverId)
        {
            return new DriverId(driverId);
        }
    }
}
