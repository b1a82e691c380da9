/*
 * Decides which timesheet components remain listed when lump-sum components are present.
 * GetCorrespondenceAmountComponentsForLumpSum maps a lump sum's AmountComponentType to the
 * component types it covers. ReplaceWthLumpSum and RemoveCoveredWithLumpSum use that map to edit a
 * caller-owned set of types in place. Both collect matches over all lump sums before changing the
 * set, so every lump sum is checked against the set as passed in.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetLumpSumToEventsMapping
    {
        /// <summary>
        /// Example: with components {Duty50, NightHoursWork} and a LumpSumDuty in lumpSums, Duty50
        /// matches, so it is removed and the lump sum's runtime type is added, leaving
        /// {NightHoursWork, that type}.
        /// </summary>
        public void ReplaceWthLumpSum(
            HashSet<Type> components,
            TimesheetAmountComponentsContainer lumpSums,
            bool includeAllAmountsLumpSum)
        {
            // Lump-sum types that covered at least one present component; a lump sum covering
            // nothing present is never added.
            List<Type> replacedElements = new List<Type>();
            List<Type> replaceElements = new List<Type>();

            foreach (TimesheetAmountComponentBase component in lumpSums)
            {
                foreach (Type correspondenceElement in GetCorrespondenceAmountComponentsForLumpSum(component))
                {
                    if (components.Contains(correspondenceElement))
                    {
                        replacedElements.Add(component.GetType());
                        replaceElements.Add(correspondenceElement);
                    }
                }
            }

            // Covered types are removed even when the lump sum covering them is filtered out
            // below, so with includeAllAmountsLumpSum false a
            // TimesheetLumpSumAllRatesAmountComponent hides its components without taking their
            // place.
            foreach (var element in replaceElements)
            {
                components.Remove(element);
            }

            foreach (var element in replacedElements)
            {
                // The all-rates lump sum is matched here by its class, not by AmountComponentType
                // as in the mapping method.
                if (includeAllAmountsLumpSum || !(element == (typeof(TimesheetLumpSumAllRatesAmountComponent))))
                {
                    // A lump sum matching several present types is recorded once per match; this
                    // check keeps a single entry in the set.
                    if (!components.Contains(element))
                    {
                        components.Add(element);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same matching as ReplaceWthLumpSum but only removes covered types and adds no
        /// lump-sum types; removal waits until every lump sum has been checked.
        /// </summary>
        public void RemoveCoveredWithLumpSum(HashSet<Type> components, TimesheetAmountComponentsContainer lumpSums)
        {
            List<Type> toRemove = new List<Type>();

            foreach (TimesheetAmountComponentBase component in lumpSums)
            {
                foreach (Type correspondenceElement in GetCorrespondenceAmountComponentsForLumpSum(component))
                {
                    if (components.Contains(correspondenceElement))
                    {
                        toRemove.Add(correspondenceElement);
                    }
                }
            }

            foreach (var c in toRemove)
            {
                components.Remove(c);
            }
        }

        public List<Type> GetCorrespondenceAmountComponentsForLumpSum(TimesheetAmountComponentBase lumpSum)
        {
            var result = new List<Type>();

            // All-rates covers the union of the lists below, 14 types in total: 2 duty, 1
            // night-work and 11 overtime-related.
            if(lumpSum.AmountComponentType == TimesheetAmountComponentType.LumpSumAllRates)
            {
                result.Add(typeof(TimesheetDuty100AmountComponent));
                result.Add(typeof(TimesheetDuty50AmountComponent));
                result.Add(typeof(TimesheetNightHoursWorkAmountComponent));
                result.Add(typeof(TimesheetOverPlanAmountComponent));
                result.Add(typeof(TimesheetOvertime100WithAdditionAmountComponent));
                result.Add(typeof(TimesheetOvertime50WithAdditionAmountComponent));
                result.Add(typeof(TimesheetOvertime50AmountComponent));
                result.Add(typeof(TimesheetOvertime100AmountComponent));
                result.Add(typeof(TimesheetAdditionForOvertime50AmountComponent));
                result.Add(typeof(TimesheetAdditionForOvertime100AmountComponent));
                result.Add(typeof(TimesheetAdditionForNotReturnedOvertime50AmountComponent));
                result.Add(typeof(TimesheetAdditionForNotReturnedOvertime100AmountComponent));
                result.Add(typeof(TimesheetWeekOvertimeAmountComponent));
                result.Add(typeof(TimesheetSundayOrHolidayWorkAmountComponent));
            } 
            else if (lumpSum.AmountComponentType == TimesheetAmountComponentType.LumpSumDuty
              || lumpSum.AmountComponentType == TimesheetAmountComponentType.LumpSumDuty50
              || lumpSum.AmountComponentType == TimesheetAmountComponentType.LumpSumDuty100)
            {
                // Duty, Duty50 and Duty100 lump sums each cover both duty components, not only the
                // matching percentage.
                result.Add(typeof(TimesheetDuty100AmountComponent));
                result.Add(typeof(TimesheetDuty50AmountComponent));
            }
            else if (lumpSum.AmountComponentType == TimesheetAmountComponentType.LumpSumNightWork)
            {
                result.Add(typeof(TimesheetNightHoursWorkAmountComponent));
            }
            else if (lumpSum.AmountComponentType == TimesheetAmountComponentType.LumpSumOvertime
             || lumpSum.AmountComponentType == TimesheetAmountComponentType.LumpSumOvertime50
             || lumpSum.AmountComponentType == TimesheetAmountComponentType.LumpSumOvertime100)
            {
                // Each overtime lump-sum variant likewise covers all eleven overtime, addition,
                // week-overtime and Sunday or holiday types.
                result.Add(typeof(TimesheetOverPlanAmountComponent));
                result.Add(typeof(TimesheetOvertime100WithAdditionAmountComponent));
                result.Add(typeof(TimesheetOvertime50WithAdditionAmountComponent));
                result.Add(typeof(TimesheetOvertime50AmountComponent));
                result.Add(typeof(TimesheetOvertime100AmountComponent));
                result.Add(typeof(TimesheetAdditionForOvertime50AmountComponent));
                result.Add(typeof(TimesheetAdditionForOvertime100AmountComponent));
                result.Add(typeof(TimesheetAdditionForNotReturnedOvertime50AmountComponent));
                result.Add(typeof(TimesheetAdditionForNotReturnedOvertime100AmountComponent));
                result.Add(typeof(TimesheetWeekOvertimeAmountComponent));
                result.Add(typeof(TimesheetSundayOrHolidayWorkAmountComponent));
            }

            // Any other component type yields an empty list, so it covers nothing in either
            // editing method.
            return result;
        }
    }
}
