/*
 * Two driver additional-rate variants built on DriverAdditionalRateBase. Each passes
 * RatesOptions.None to the base constructor and overrides AvailableOptions, and the second also
 * formats its Value as text.
 */
using System.Collections.Generic;
using System.Globalization;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverDuty100AdditionalRate : DriverAdditionalRateBase
    {
        public DriverDuty100AdditionalRate()
            : base(DriverAdditionalRateEntity.RatesOptions.None)
        {
        }

        /// <summary>
        /// A fresh list is built on every read, so a caller that edits the returned list changes
        /// nothing for later reads.
        /// </summary>
        public override List<DriverAdditionalRateEntity.RatesOptions> AvailableOptions => new List<DriverAdditionalRateEntity.RatesOptions>()
        {
            DriverAdditionalRateEntity.RatesOptions.None,
            DriverAdditionalRateEntity.RatesOptions.FourMinutesPerDay
        };
    }

    public class DriverEuWorkAdditionalData : DriverAdditionalRateBase
    {
        public DriverEuWorkAdditionalData()
            : base(DriverAdditionalRateEntity.RatesOptions.None)
        {
        }

        public override List<DriverAdditionalRateEntity.RatesOptions> AvailableOptions => new List<DriverAdditionalRateEntity.RatesOptions>()
        {
            DriverAdditionalRateEntity.RatesOptions.None
        };

        public override string ToString()
        {
            // Uses Polish number format with two decimals: a Value of 1234.5 gives 1 234,50, with
            // the culture's group separator and a comma before the decimals. A null Value gives an
            // empty string.
            return Value?.ToString("#,#0.00", CultureInfo.GetCultureInfo("pl-PL")) ?? string.Empty;
        }
    }

}
