/*
 * Flattens a card's daily activity records into one list of timestamped activity changes, adding
 * each change's minute offset to its record's date. Records with no change list, or dated later
 * than the start of tomorrow, are skipped. Repeated zero-minute entries are filtered through
 * IsIncorrectChangeInfo.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class DriverActivityChangeInfoConverter
    {
        // Converts to a list of DriverActivityChangeInfo
        public static List<DriverActivityChangeInfo> ToDriverActivityChangeInfo(this CardActivityDailyRecordList activityDailyRecordList)
        {
            List<DriverActivityChangeInfo> driverActivityChangeInfoList = new List<DriverActivityChangeInfo>();

            for (int k = 0; k < activityDailyRecordList.Count; k++)
            {
                var record = activityDailyRecordList[k];

                DateTime recordDate = record.activityRecordDate.RawDate;
                ActivityChangeInfoList activityChangeInfo = record.activityChangeInfo;

                // A null change list drops only this record; the remaining days are still
                // converted.
                if (activityChangeInfo == null) { continue; }

                // skip if later than tomorrow
                var recordDateLocaltime = recordDate.ConvertToLocalTime();
                // The record date is converted with ConvertToLocalTime and compared strictly
                // against local midnight at the start of tomorrow, so a record at exactly that
                // midnight is kept and one a minute later is not.
                if (recordDateLocaltime > DateTime.Now.Date.AddDays(1)) { continue; }

                // find the time from the next valid record (filter all invalid "date/time 0")
                int startIndex = 0;
                // Advances to the last entry of a leading run of zero-minute entries, so that one
                // midnight change survives. Example: times 0, 0, 0, 120 give startIndex 2, and
                // indexes 0 and 1 are never read.
                while (startIndex + 1 < activityChangeInfo.Count && activityChangeInfo[startIndex + 1].time == 0)
                {
                    startIndex++;
                }

                for (int i = startIndex; i < activityChangeInfo.Count; i++)
                {
                    var changeInfo = activityChangeInfo[i];

                    if (IsIncorrectChangeInfo(i, startIndex, changeInfo))
                    {
                        continue;
                    }

                    // time is minutes from the record date, so 120 on a record dated 00:00 gives
                    // 02:00 that day.
                    DateTime eventTime = recordDate.AddMinutes(changeInfo.time);

                    DriverActivityChangeInfo driverActivityChangeInfo = new DriverActivityChangeInfo()
                    {
                        EventTime = eventTime,
                        Activity = changeInfo.Activity,
                        DrivingStatus = changeInfo.DrivingStatus,
                        CardStatus = changeInfo.CardStatus,
                        Slot = changeInfo.slot
                    };

                    driverActivityChangeInfoList.Add(driverActivityChangeInfo);
                }
            }

            return driverActivityChangeInfoList;
        }

        /// <summary>
        /// True only for zero-minute entries after startIndex, which the loop skips; the entry at
        /// startIndex itself is kept even when its time is 0.
        /// </summary>
        private static bool IsIncorrectChangeInfo(int activityIndex, int startIndex, ActivityChangeInfo activityChangeInfo)
        {
            // ignore activities after the start index with value 0, these are invalid activities
            if (activityIndex > startIndex && activityChangeInfo.time == 0)
            {
                return true;
            }

            return false;
        }
    }
}
