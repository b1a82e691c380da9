/*
 * Wraps an integer vehicle identifier as an object compared and hashed only by its number, with
 * implicit conversions both ways so it can be used where a plain int is expected.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.Vehicle {
    public class VehicleId : PropertyChangedBase, IUniqueId<VehicleId>, IEquatable<VehicleId> {
        public VehicleId(int vehicleId) {
            Value = vehicleId;
        }

        public int Value { get; private set; }

        public bool EqualsId(VehicleId other) {
            return Equals(other);
        }

        public bool Equals(VehicleId other) {
            if ((object)other == null) return false;
            return Value == other.Value;
        }

        public override bool Equals(object obj) => Equals(obj as VehicleId);

        public override int GetHashCode() {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Reads Value directly, so converting a null VehicleId throws a NullReferenceException.
        /// </summary>
        public static implicit operator int (VehicleId vehicleId) {
            return vehicleId.Value;
        }

        /// <summary>
        /// Each conversion builds a new instance, but instances made from the same int are still
        /// equal because comparison uses Value.
        /// </summary>
        public static implicit operator VehicleId (int vehicleId) {
            return new VehicleId(vehicleId);
        }
    }
}
