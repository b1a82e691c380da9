/*
 * Holds at most one leave-addition component per driver day type, keyed by the day type cast to
 * int. Callers fetch components or create them lazily through the two GetOrCreate overloads, test
 * for them, and add or remove them. They can also enumerate all stored components, in whatever
 * order the dictionary's values come.
 */
using System.Collections;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAdditionForLeavesContainer : IEnumerable<TimesheetAdditionForLeaveComponent>
    {
        /// <summary>
        /// The key is (int)DriverDayType, so each day type has exactly one slot.
        /// </summary>
        private readonly Dictionary<int, TimesheetAdditionForLeaveComponent> _nameToLeaveAddition;

        public TimesheetAdditionForLeavesContainer()
        {
            _nameToLeaveAddition = new Dictionary<int, TimesheetAdditionForLeaveComponent>();
        }

        /// <summary>
        /// On first use for a day type, a new component is built from the given addition. Later
        /// calls with the same day type return the stored component and ignore the new addition's
        /// data.
        /// </summary>
        public TimesheetAdditionForLeaveComponent GetOrCreateAdditionForLeave(TimesheetAdditionForLeave additionForLeave)
        {
            if (!_nameToLeaveAddition.ContainsKey((int)additionForLeave.DayType))
            {
                _nameToLeaveAddition.Add((int)additionForLeave.DayType, new TimesheetAdditionForLeaveComponent(additionForLeave));
            }

            return _nameToLeaveAddition[(int)additionForLeave.DayType];
        }

        /// <summary>
        /// The factory runs only when the slot is empty. The stored component's own DayType is not
        /// compared with the key, so the caller must supply a matching one.
        /// </summary>
        public TimesheetAdditionForLeaveComponent GetOrCreateAdditionForLeave(DriverDayType dayType, System.Func<TimesheetAdditionForLeaveComponent> amountsCreator)
        {
            if (!_nameToLeaveAddition.ContainsKey((int)dayType))
            {
                _nameToLeaveAddition.Add((int)dayType, amountsCreator());
            }

            return _nameToLeaveAddition[(int)dayType];
        }

        public bool ContainsAdditionForDayType(DriverDayType dayType)
        {
            return _nameToLeaveAddition.ContainsKey((int)dayType);
        }

        public bool TryGetAdditionForLeave(DriverDayType type, out TimesheetAdditionForLeaveComponent bonus)
        {
            return _nameToLeaveAddition.TryGetValue((int)type, out bonus);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if this day type already has a component. Use
        /// GetOrCreate when the slot may already be filled.
        /// </summary>
        public void AddAdditionForLeave(TimesheetAdditionForLeaveComponent additionForLeave)
        {
            _nameToLeaveAddition.Add((int)additionForLeave.DayType, additionForLeave);
        }

        /// <summary>
        /// Throws KeyNotFoundException when the day type is absent. TryGetAdditionForLeave avoids
        /// that.
        /// </summary>
        public TimesheetAdditionForLeaveComponent GetAdditionForLeave(DriverDayType dayType)
        {
            return _nameToLeaveAddition[(int)dayType];
        }

        public void RemoveAdditionForLeave(DriverDayType dayType)
        {
            _nameToLeaveAddition.Remove((int) dayType);
        }

        public void Clear()
        {
            _nameToLeaveAddition.Clear();
        }

        public IEnumerable<TimesheetAdditionForLeaveComponent> GetAllAdiitionForLeaves()
        {
            return _nameToLeaveAddition.Values;
        }

        /// <summary>
        /// Enumerates the live dictionary values. Changing the container during enumeration makes
        /// the enumerator throw.
        /// </summary>
        public IEnumerator<TimesheetAdditionForLeaveComponent> GetEnumerator()
        {
            return _nameToLeaveAddition.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
