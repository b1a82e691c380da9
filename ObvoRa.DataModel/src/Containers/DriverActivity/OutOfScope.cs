/*
 * Marks an out-of-scope period of one driver as a BaseEvent. Equals relies on BaseEvent.AreEqual
 * alone, while ContentEquals also requires the same IsModifiedByUser flag. OutOfScopeId and
 * DriverId take part in neither comparison.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class OutOfScope : BaseEvent, IEquatable<OutOfScope>, IContentComparable<OutOfScope>
    {
	    public int OutOfScopeId { get; set; }
        public int DriverId { get; set; }

        /// <summary>
        /// indicates, that the user modified it
        /// </summary>
        public bool IsModifiedByUser { get; set; }

        /// <summary>
        /// Copies only the id; times, driver and flags stay as they are.
        /// </summary>
        public void SetId(OutOfScope outOfScope)
        {
            OutOfScopeId = outOfScope.OutOfScopeId;
        }

        public bool Equals(OutOfScope other)
        {
            return AreEqual(this, other);
        }

        public bool ContentEquals(OutOfScope other)
        {
            if (!Equals(other))
                return false;

            if (IsModifiedByUser != other.IsModifiedByUser)
                return false;

            return true;
        }

        public override EventType EventType
        {
            get { return EventType.OutOfScope; }
        }

    }
}
