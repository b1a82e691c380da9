/*
 * Builds trip parts for the minimal-wage calculation from the country visits whose source is
 * ShiftCountryToBorderCountryInOtherCountryEAT, walking each visit in one-day windows inside the
 * period. Each window's overlap with the visit is added to the duration of a rate obtained from
 * the base class, which finds or creates a part for the country and allowance. The base may then
 * move part of that duration into another rate where the allowance or the alimony deduction start
 * changes inside the window. The result is the base's shared part list, so repeated calls on one
 * instance keep adding to the same parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
 using ObvoRa.DataModel.Containers.Driver;
 using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Factories;
using static ObvoRa.DataModel.Timesheet.TimesheetEvents.ForeignCountryWorkTimeTimesheetEvent;
using ObvoRa.DataModel.Trips.Allowance;

namespace ObvoRa.DataModel.Trips.TripParts
{
    public class TripPartForMinimalWageGenerator : TripPartGeneratorBase<CountryVisit>
    {
        private readonly DateTime _periodStartDate;
        private readonly DateTime _periodEndDate;
        
        /// <summary>
        /// Passing Skip makes the base's sanitarity check return false, so rate splits keep the
        /// part's own country and never switch to europe.
        /// </summary>
        public TripPartForMinimalWageGenerator(ITripAllowanceLoader allowanceLoader, IModelCreator modelCreator, DateTime periodStartDate, DateTime periodEndDate, Country europe, Driver driver) : base(allowanceLoader, modelCreator, europe, driver, TripPartGenerationMode.Skip)
        {
            _periodStartDate = periodStartDate;
            _periodEndDate = periodEndDate;
        }

        public override IList<TripPart> GenerateTripParts(IList<CountryVisit> items)
        {
            // The day cursor below only moves forward, so the visits are taken in the order they
            // are given.
            var shiftCountryToBorderCountryInOtherCountryEAT = items.Where(x => x.Source == TripCountryChangeSource.ShiftCountryToBorderCountryInOtherCountryEAT).ToList();
            
            var timesheetDayBeginningWithFewHoursBefore = _periodStartDate;
            var i = 0;
            while (i < shiftCountryToBorderCountryInOtherCountryEAT.Count)
            {
                // When a whole day or more lies between the cursor and the visit's entry, the
                // cursor jumps to the entry itself. For example, a cursor at Jan 1 00:00 and an
                // entry at Jan 3 10:00 move the cursor to Jan 3 10:00, and later windows for this
                // visit start at 10:00.
                if (timesheetDayBeginningWithFewHoursBefore.AddDays(1) <= shiftCountryToBorderCountryInOtherCountryEAT[i].EnterDate)
                {
                    timesheetDayBeginningWithFewHoursBefore = shiftCountryToBorderCountryInOtherCountryEAT[i].EnterDate;
                }

                // The visit is skipped when it ended before the cursor, or when the cursor has
                // passed the period end.
                if (timesheetDayBeginningWithFewHoursBefore > shiftCountryToBorderCountryInOtherCountryEAT[i].LeaveDate ||
                    timesheetDayBeginningWithFewHoursBefore > _periodEndDate)
                {
                    i++;
                    continue;
                }

                var timesheetDayEndWithFewHourAfter = timesheetDayBeginningWithFewHoursBefore.AddDays(1);
                // The part covers the overlap of the visit with the window from the cursor to one
                // day later. For example, with a window of 00:00 to 24:00 and an entry at 10:00
                // that stays past midnight, the part runs from 10:00 to 24:00, which is 14 hours.
                var partStartDate = GetStartDate(shiftCountryToBorderCountryInOtherCountryEAT[i].EnterDate, timesheetDayBeginningWithFewHoursBefore);
                var partEndDate = GetEndDate(shiftCountryToBorderCountryInOtherCountryEAT[i].LeaveDate, timesheetDayEndWithFewHourAfter);
                var partLength = partEndDate - partStartDate;

                // The target country takes precedence, and the visit's own country is used when
                // there is no target.
                var country = shiftCountryToBorderCountryInOtherCountryEAT[i].TargetCountry ?? shiftCountryToBorderCountryInOtherCountryEAT[i].Country;
                var coutryRate = GetOrCreatePartRate(partStartDate, country);
                coutryRate.DurationForRate += partLength;
                TrySplitPartRateByRateValue(coutryRate, partStartDate, partEndDate);

                // If the next window would start after the visit's end, the loop moves on to the
                // next visit without moving the cursor, so that visit can reuse the same window
                // start.
                if (timesheetDayBeginningWithFewHoursBefore.AddDays(1) > shiftCountryToBorderCountryInOtherCountryEAT[i].LeaveDate)
                {
                    i++;
                }
                else
                {
                    timesheetDayBeginningWithFewHoursBefore = timesheetDayBeginningWithFewHoursBefore.AddDays(1);
                }
            }

            return _tripParts;
        }
        
        /// <summary>
        /// Returns the later of the country entry and the window start, capped at the period end.
        /// </summary>
        private DateTime GetStartDate(DateTime countryEnter, DateTime dayStart)
        {
            DateTime startDate;
            if (countryEnter < dayStart)
            {
                startDate = dayStart;
            }
            else
            {
                startDate = countryEnter;
            }
            if (startDate > _periodEndDate)
            {
                return _periodEndDate;
            }
            return startDate;
        }

        /// <summary>
        /// Returns the earlier of the country exit and the window end, capped at the period end.
        /// When both ends are capped, the part's length is zero.
        /// </summary>
        private DateTime GetEndDate(DateTime countryLeave, DateTime dayEnd)
        {
            DateTime endDate;
            if (countryLeave > dayEnd)
            {
                endDate = dayEnd;
            }
            else
            {
                endDate = countryLeave;
            }
            if(endDate > _periodEndDate)
            {
                return _periodEndDate;
            }
            return endDate;
        }
        
    }
}
