/*
 * Holds one duty interval with a crew flag and a type, derives its calendar date from the start
 * time converted to local, and maps the type to a percentage label.
 */
using System;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Timesheet
{
    public class DutyPeriod
    {
        public DateTime Date => DutyStartTime.ConvertToLocalTime().Date;
        public DateTime DutyStartTime { get; set; }
        public DateTime DutyEndTime { get; set; }
        public bool Crew { get; set; }
        public DutyPeriodType Type { get; set; }

        /// <summary>
        /// Only the two fifty-percent types give "D50%"; every other type gives "D100%".
        /// </summary>
        public string FormattedType => Type == DutyPeriodType.FromTimesheet50 || Type == DutyPeriodType.FromWorkTime50 ? "D50%" : "D100%"; 
        public DutyPeriod Copy()
        {
            return (DutyPeriod) MemberwiseClone();
        }
    }
}
