/*
 * Holds a driver's lump-sum rates. Overtime, night and duty can each be a money amount or a time
 * value: a 50 and 100 percent time pair for overtime and duty, and one hourly value for night.
 * Each Parse method reads one edited text into the matching parts and clears the other form. The
 * Formatted properties pick whichever form is set and turn it back into text. Clone makes a deep
 * copy of every part, and Copy does the same while scaling each part by one rate.
 */
using Caliburn.Micro;
using System;
using System.Globalization;
using System.Linq.Expressions;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverLumpSumRates : PropertyChangedBase, ICloneable
    {
        /// <summary>
        /// Every part starts as an object, not null. The Formatted properties, Clone and Copy
        /// depend on this, because they read each part's Value or call its methods without null
        /// checks.
        /// </summary>
        public DriverLumpSumRates()
        {
            AllRates = new DriverAmountLumpSum();
            OvertimeRate = new DriverAmountLumpSum();
            OvertimeFiftyPercentRate = new DriverTimeLumpSum();
            OvertimeOneHundredPercentRate = new DriverTimeLumpSum();
            NightRate = new DriverAmountLumpSum();
            NightHourRate = new DriverTimeLumpSum();
            DutyRate = new DriverAmountLumpSum();
            DutyFiftyPercentRate = new DriverTimeLumpSum();
            DutyOneHundredRate = new DriverTimeLumpSum();
        }

        public DriverAmountLumpSum AllRates { get; set; }

        public DriverAmountLumpSum OvertimeRate { get; set; }

        public DriverTimeLumpSum OvertimeFiftyPercentRate { get; set; }

        public DriverTimeLumpSum OvertimeOneHundredPercentRate { get; set; }

        public DriverAmountLumpSum NightRate { get; set; }

        public DriverTimeLumpSum NightHourRate { get; set; }

        public DriverAmountLumpSum DutyRate { get; set; }

        public DriverTimeLumpSum DutyFiftyPercentRate { get; set; }

        public DriverTimeLumpSum DutyOneHundredRate
        {
            get;
            set;
        }

        /// <summary>
        /// The amount comes first: if both forms are set, the hourly value is not shown. With
        /// neither set the result is an empty string.
        /// </summary>
        public string NightRateFormatted
        {
            get
            {
                if (NightRate.Value.HasValue)
                {
                    return NightRate.ToString();
                }
                if (NightHourRate.Value.HasValue)
                {
                    return NightHourRate.ToString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Shows the amount if it is set. Otherwise, if either time is set, both times are joined
        /// with a slash, and an unset one prints as 00:00 through DriverTimeLumpSum.ToString. For
        /// example, only the 50 percent part set to 1 h 30 min gives 01:30/00:00.
        /// </summary>
        public string DutyRateFormatted
        {
            get
            {
                if (DutyRate.Value.HasValue)
                {
                    return DutyRate.ToString();
                }
                if (DutyFiftyPercentRate.Value.HasValue || DutyOneHundredRate.Value.HasValue)
                {
                    return string.Format("{0}/{1}", DutyFiftyPercentRate.ToString(), DutyOneHundredRate.ToString());
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Follows the same rules as DutyRateFormatted, applied to the overtime parts.
        /// </summary>
        public string OvertimeRateFormatted
        {
            get
            {
                if (OvertimeRate.Value.HasValue)
                {
                    return OvertimeRate.ToString();
                }
                if (OvertimeFiftyPercentRate.Value.HasValue || OvertimeOneHundredPercentRate.Value.HasValue)
                {
                    return string.Format("{0}/{1}", OvertimeFiftyPercentRate.ToString(), OvertimeOneHundredPercentRate.ToString());
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Null or empty text clears the value. Other text is read with Polish number rules, which
        /// use a comma as the decimal separator, so 12,50 gives 12.50. Text that is not a number
        /// makes Decimal.Parse throw.
        /// </summary>
        public void ParseAllRates(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                AllRates.Value = null;
            }
            else
            {
                AllRates.Value = Decimal.Parse(value, CultureInfo.GetCultureInfo("pl-PL"));
            }
        }

        /// <summary>
        /// A slash marks the time form: 01:30/02:00 sets the 50 percent part to 1 h 30 min and the
        /// 100 percent part to 2 h. Any text without a slash is read as an amount. Whichever form
        /// is written, the parts of the other form are set to null, so only one form is held at a
        /// time.
        /// </summary>
        public void ParseDutyRate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                DutyRate.Value = null;
                DutyFiftyPercentRate.Value = null;
                DutyOneHundredRate.Value = null;
            }
            else if (value.Contains("/"))
            {
                DutyRate.Value = null;
                // Only the first two pieces around the slash are read, and any further pieces are
                // ignored. The times are parsed under the current culture. An empty side, as in
                // 01:00/, makes TimeSpan.Parse throw.
                DutyFiftyPercentRate.Value = TimeSpan.Parse(value.Split('/')[0]);
                DutyOneHundredRate.Value = TimeSpan.Parse(value.Split('/')[1]);
            }
            else
            {
                // Amounts use the same Polish number rules as ParseAllRates.
                DutyRate.Value = Decimal.Parse(value, CultureInfo.GetCultureInfo("pl-PL"));
                DutyFiftyPercentRate.Value = null;
                DutyOneHundredRate.Value = null;
            }
        }

        /// <summary>
        /// Works like ParseDutyRate, on the overtime amount and its 50 and 100 percent time pair.
        /// </summary>
        public void ParseOvertimeRate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                OvertimeRate.Value = null;
                OvertimeFiftyPercentRate.Value = null;
                OvertimeOneHundredPercentRate.Value = null;
            }
            else if (value.Contains("/"))
            {
                OvertimeRate.Value = null;
                OvertimeFiftyPercentRate.Value = TimeSpan.Parse(value.Split('/')[0]);
                OvertimeOneHundredPercentRate.Value = TimeSpan.Parse(value.Split('/')[1]);
            }
            else
            {
                OvertimeRate.Value = Decimal.Parse(value, CultureInfo.GetCultureInfo("pl-PL"));
                OvertimeFiftyPercentRate.Value = null;
                OvertimeOneHundredPercentRate.Value = null;
            }
        }

        /// <summary>
        /// Here a colon, not a slash, selects the time form, because night work has a single hourly
        /// value. For example, 02:00 sets a two-hour value and clears the amount, while 15,00 sets
        /// an amount of 15 and clears the time.
        /// </summary>
        public void ParseNightWorkRate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                NightRate.Value = null;
                NightHourRate.Value = null;
            }
            else if (value.Contains(":"))
            {
                NightRate.Value = null;
                NightHourRate.Value = TimeSpan.Parse(value);
            }
            else
            {
                NightRate.Value = Decimal.Parse(value, CultureInfo.GetCultureInfo("pl-PL"));
                NightHourRate.Value = null;
            }
        }

        /// <summary>
        /// MemberwiseClone alone would leave the clone sharing the nine part objects with this
        /// instance. Each part is therefore replaced by its own clone, so editing the copy leaves
        /// this object unchanged.
        /// </summary>
        public object Clone()
        {
            var clone = (DriverLumpSumRates)MemberwiseClone();

            clone.AllRates = AllRates.Clone();
            clone.OvertimeRate = OvertimeRate.Clone();
            clone.OvertimeFiftyPercentRate = OvertimeFiftyPercentRate.Clone();
            clone.OvertimeOneHundredPercentRate = OvertimeOneHundredPercentRate.Clone();
            clone.NightRate = NightRate.Clone();
            clone.NightHourRate = NightHourRate.Clone();
            clone.DutyRate = DutyRate.Clone();
            clone.DutyFiftyPercentRate = DutyFiftyPercentRate.Clone();
            clone.DutyOneHundredRate = DutyOneHundredRate.Clone();

            return clone;
        }

        /// <summary>
        /// Builds the same kind of separate copy, but each part comes from its own Copy with the
        /// given rate. For the time parts this multiplies the duration, so 02:00 with rate 0.5
        /// becomes 01:00.
        /// </summary>
        public DriverLumpSumRates Copy(decimal rate)
        {
            var clone = (DriverLumpSumRates)MemberwiseClone();

            clone.AllRates = AllRates.Copy(rate);
            clone.OvertimeRate = OvertimeRate.Copy(rate);
            clone.OvertimeFiftyPercentRate = OvertimeFiftyPercentRate.Copy(rate);
            clone.OvertimeOneHundredPercentRate = OvertimeOneHundredPercentRate.Copy(rate);
            clone.NightRate = NightRate.Copy(rate);
            clone.NightHourRate = NightHourRate.Copy(rate);
            clone.DutyRate = DutyRate.Copy(rate);
            clone.DutyFiftyPercentRate = DutyFiftyPercentRate.Copy(rate);
            clone.DutyOneHundredRate = DutyOneHundredRate.Copy(rate);

            return clone;
        }
    }
}
