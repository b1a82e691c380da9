/*
 * Keeps at most one additional-bonus component per bonus type, keyed by the type's integer value.
 * Components can be looked up, removed and enumerated.
 */
using System.Collections;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAdditionalBounsContainer : IEnumerable<TimesheetAdditionalBounsAmountComponent>
    {
        readonly Dictionary<int, TimesheetAdditionalBounsAmountComponent> _nameToAdditionalBonuses;

        public TimesheetAdditionalBounsContainer()
        {
            _nameToAdditionalBonuses = new Dictionary<int, TimesheetAdditionalBounsAmountComponent>();
        }

        /// <summary>
        /// Only the first bonus of a type creates a component. Later calls with the same type
        /// return that component unchanged and ignore their own rate and quantity.
        /// </summary>
        public TimesheetAdditionalBounsAmountComponent GetOrCreateAdditionalBonus(TimesheetAdditionalBonus bonus)
        {
            if (!_nameToAdditionalBonuses.ContainsKey((int)bonus.BonusType))
                _nameToAdditionalBonuses.Add((int)bonus.BonusType, new TimesheetAdditionalBounsAmountComponent(bonus));

            return _nameToAdditionalBonuses[(int) bonus.BonusType];
        }

        public bool TryGetAdditonalBonus(TimesheetAdditionalBonusType type, out TimesheetAdditionalBounsAmountComponent bonus)
        {
            return _nameToAdditionalBonuses.TryGetValue((int)type, out bonus);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when a component of the same bonus type is
        /// already stored.
        /// </summary>
        public void AddAdditionalBonus(TimesheetAdditionalBounsAmountComponent bonus)
        {
            _nameToAdditionalBonuses.Add((int)bonus.BonusType, bonus);
        }

        public void RemoveAdditionalBonus(TimesheetAdditionalBonus bonus)
        {
            // Removing a type that is not stored does nothing.
            _nameToAdditionalBonuses.Remove((int)bonus.BonusType);
        }

        public void Clear()
        {
            _nameToAdditionalBonuses.Clear();
        }

        /// <summary>
        /// Returns the live Values collection, so later changes show through. Modifying the
        /// container while enumerating it throws InvalidOperationException.
        /// </summary>
        public IEnumerable<TimesheetAdditionalBounsAmountComponent> GetAllAdditonalBonuses()
            => _nameToAdditionalBonuses.Values;

        public IEnumerator<TimesheetAdditionalBounsAmountComponent> GetEnumerator()
            => _nameToAdditionalBonuses.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
            => GetEnumerator();
    }
}
