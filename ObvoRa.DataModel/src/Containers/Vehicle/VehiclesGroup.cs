/*
 * VehiclesGroup extends BaseGroup with a list of vehicles. Equals compares only GroupId.
 * ContentEquals also checks the base content and the vehicle lists, matching vehicles by
 * Vehicle.Equals in any order.
 */
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Containers.Vehicle;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Containers.Vehicle {
    public class VehiclesGroup : BaseGroup, IEquatable<VehiclesGroup> {

        public IList<Vehicle> Vehicles {
            get; set;
        }

        public bool Equals(VehiclesGroup other) {
            return GroupId == other.GroupId;
        }

        /// <summary>
        /// A non-VehiclesGroup argument makes the cast throw, while null passes through and gives
        /// false. Two null lists count as equal. Counts must match, and each vehicle here must have
        /// an equal in the other list; the other side is not checked back, so {A,A} matches {A,B}.
        /// </summary>
        public override bool ContentEquals(BaseGroup other) {
            var otherGroup = (VehiclesGroup) other;
            if(otherGroup == null) return false;
            if(base.ContentEquals(otherGroup) == false) return false;

            if(Vehicles == null && otherGroup.Vehicles == null) return true;
            if(Vehicles == null || otherGroup.Vehicles == null) return false;
            if(Vehicles.Count != otherGroup.Vehicles.Count) return false;
            foreach(var driver in Vehicles) {
                if(otherGroup.Vehicles.Any(i => i.Equals(driver)) == false) {
                    return false;
                }
            }
            return true;
        }
    }
}
