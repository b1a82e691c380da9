/*
 * Stores returned overtime as a two-level map from overtime date to return date to a details
 * record, so one overtime day can be returned across several days. Storing the same pair again
 * adds to its value instead of replacing it. ClearCurrentValues keeps user-set records and drops
 * the rest, while ClearEmptySetByUserValues drops user-set records whose value is zero. Both
 * methods remove overtime dates left with no records. Readers get new sorted lists built from the
 * stored records.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ReturnedOvertime
    {
        /// <summary>
        /// Outer key is the overtime date; inner key is the date on which that overtime was
        /// returned.
        /// </summary>
        private readonly Dictionary<DateTime, Dictionary<DateTime, ReturnedOvertimeDetails>> _returnedOvertimeDetailsDictionary;

        public ReturnedOvertime()
        {
            _returnedOvertimeDetailsDictionary = new Dictionary<DateTime, Dictionary<DateTime, ReturnedOvertimeDetails>>();
        }

        /// <summary>
        /// Keys are copied with ToList before the loops because removing entries while enumerating
        /// a live dictionary would throw. Any overtime date whose inner map is empty afterwards is
        /// removed, even one that was already empty.
        /// </summary>
        public void ClearCurrentValues()
        {
            foreach (var overtimeDate in _returnedOvertimeDetailsDictionary.Keys.ToList())
            {
                foreach (var returnedDate in _returnedOvertimeDetailsDictionary[overtimeDate].Keys.ToList())
                {
                    if (!_returnedOvertimeDetailsDictionary[overtimeDate][returnedDate].IsSetByUser)
                    {
                        _returnedOvertimeDetailsDictionary[overtimeDate].Remove(returnedDate);
                    }
                }
                if (_returnedOvertimeDetailsDictionary[overtimeDate].Count==0)
                {
                    _returnedOvertimeDetailsDictionary.Remove(overtimeDate);
                }
            }
        }

        /// <summary>
        /// Drops only user-set records whose returned value is exactly zero. Non-zero user records
        /// and all automatic records remain.
        /// </summary>
        public void ClearEmptySetByUserValues()
        {
            foreach (var overtimeDate in _returnedOvertimeDetailsDictionary.Keys.ToList())
            {
                foreach (var returnedDate in _returnedOvertimeDetailsDictionary[overtimeDate].Keys.ToList())
                {
                    if (_returnedOvertimeDetailsDictionary[overtimeDate][returnedDate].IsSetByUser && _returnedOvertimeDetailsDictionary[overtimeDate][returnedDate].ReturnedOvertimeValue == TimeSpan.Zero)
                    {
                        _returnedOvertimeDetailsDictionary[overtimeDate].Remove(returnedDate);
                    }
                }
                if (_returnedOvertimeDetailsDictionary[overtimeDate].Count == 0)
                {
                    _returnedOvertimeDetailsDictionary.Remove(overtimeDate);
                }
            }
        }

        /// <summary>
        /// The returned value accumulates: storing 2h and then 1h for the same pair gives 3h.
        /// isSetByUser is applied only when the record is first created, so a later call cannot
        /// change the flag.
        /// </summary>
        public void StoreOvertimeReturnDate(DateTime overtimeDay,DateTime freeTimeForOvertimeDay,TimeSpan returnedOvertimeValue, bool isSetByUser=false)
        {
            if (!_returnedOvertimeDetailsDictionary.ContainsKey(overtimeDay))
            {
                _returnedOvertimeDetailsDictionary[overtimeDay] = new Dictionary<DateTime, ReturnedOvertimeDetails>();
            }
            if (!_returnedOvertimeDetailsDictionary[overtimeDay].ContainsKey(freeTimeForOvertimeDay))
            {
                _returnedOvertimeDetailsDictionary[overtimeDay][freeTimeForOvertimeDay] = new ReturnedOvertimeDetails()
                {
                    OvertimeDate = overtimeDay,
                    ReturnedDate =  freeTimeForOvertimeDay,
                    IsSetByUser = isSetByUser
                };
            }
            _returnedOvertimeDetailsDictionary[overtimeDay][freeTimeForOvertimeDay].ReturnedOvertimeValue+=returnedOvertimeValue;
        }

        /// <summary>
        /// Removes the record for the pair only if it exists and, unless includeSetByUser is true,
        /// only if it was not set by a user. An overtime date left with no records keeps its empty
        /// inner map until a later ClearCurrentValues or ClearEmptySetByUserValues removes it.
        /// </summary>
        public void ClearReturnedOvertimeForDay(DateTime overtimeDay, DateTime freeTimeForOvertimeDay, bool includeSetByUser)
        {
            if (!_returnedOvertimeDetailsDictionary.ContainsKey(overtimeDay))
            {
                return;
            }
            if (!_returnedOvertimeDetailsDictionary[overtimeDay].ContainsKey(freeTimeForOvertimeDay))
            {
                return;
            }
            if (!includeSetByUser && _returnedOvertimeDetailsDictionary[overtimeDay][freeTimeForOvertimeDay].IsSetByUser)
            {
                return;
            }
            _returnedOvertimeDetailsDictionary[overtimeDay].Remove(freeTimeForOvertimeDay);
        }

        /// <summary>
        /// Returns an empty list for an unknown date. All records under one date share the same
        /// OvertimeDate, so the stable sort keeps them in dictionary order.
        /// </summary>
        public List<ReturnedOvertimeDetails> GetReturnedOvertimeDetailsForDay(DateTime date)
        {
            if (!_returnedOvertimeDetailsDictionary.ContainsKey(date))
            {
                return new List<ReturnedOvertimeDetails>();
            }
            return _returnedOvertimeDetailsDictionary[date].Values.OrderBy(x => x.OvertimeDate).ToList();
        }

        /// <summary>
        /// Flattens the records of every overtime date into one list sorted by overtime date.
        /// Records with the same date stay in dictionary order because OrderBy is stable.
        /// </summary>
        public List<ReturnedOvertimeDetails> GetReturnedOvertimeDetails()
        {
            return _returnedOvertimeDetailsDictionary.Values.SelectMany(x => x.Values).OrderBy(x => x.OvertimeDate).ToList();
        }

        public class ReturnedOvertimeDetails
        {
            public DateTime OvertimeDate { get; set; }
            public DateTime ReturnedDate { get; set; }
            public TimeSpan ReturnedOvertimeValue { get; set; }
            public bool IsSetByUser { get; set; }
            public bool IsNewReturnedDay { get; set; }
        }
        
    }
}
