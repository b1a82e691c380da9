 /*
  * Converts activity change records from a vehicle unit into timestamped
  * VehicleSourceDriverActivityChangeInfo entries and groups them by card number. One public
  * overload takes first-generation collections and the other takes second-generation lists. Each
  * converts the minute offsets into times from the given start date and passes the flat list to
  * the matching SplitToDriverCardNumber overload. That method walks the card insertion and
  * withdrawal records and moves each change that falls inside a card's session, in the same slot
  * and with an Inserted card status, into that card's bucket. Changes left unclaimed are collected
  * together under the empty-string key.
  */
 using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class VehicleSourceDriverActivityChangeInfoConverter
    {
        /// <summary>
        /// A null change list gives an empty dictionary, and the card records are not looked at.
        /// Each change's time is a minute offset, so a time of 90 places the event 1 hour 30
        /// minutes after activityStartDate.
        /// </summary>
        public static Dictionary<string, List<VehicleSourceDriverActivityChangeInfo>> ToDriverActivityChangeInfo(
            this VuActivityChangeInfoList vuActivityChangeInfoList, VuCardIwRecordList vuCardIwRecordList, DateTime activityStartDate)
        {
            var driverActivityChangesInfo = new List<VehicleSourceDriverActivityChangeInfo>();
            if (vuActivityChangeInfoList == null)
            {
                return new Dictionary<string, List<VehicleSourceDriverActivityChangeInfo>>();
            }

            // Changes are copied in source order. The slot flag is kept as is and is later
            // compared against true for the co-driver slot.
            for (var i = 0; i < vuActivityChangeInfoList.Count; i++)
            {
                var vuActivityChangeInfo = vuActivityChangeInfoList[i];
                driverActivityChangesInfo.Add(
                    new VehicleSourceDriverActivityChangeInfo()
                    {
                        EventTime = activityStartDate.AddMinutes(vuActivityChangeInfo.time),
                        Activity = vuActivityChangeInfo.Activity,
                        DrivingStatus = vuActivityChangeInfo.DrivingStatus,
                        CardStatus = vuActivityChangeInfo.CardStatus,
                        Slot = vuActivityChangeInfo.slot,
                    });
            }

            return SplitToDriverCardNumber(driverActivityChangesInfo, vuCardIwRecordList);
        }

        /// <summary>
        /// Identical to the first overload except that it takes plain lists of second-generation
        /// records.
        /// </summary>
        public static Dictionary<string, List<VehicleSourceDriverActivityChangeInfo>> ToDriverActivityChangeInfo(
            this List<VuActivityChangeInfo> vuActivityChangeInfoList, List<TALBEZOFileReader.FileStructure.Structures.Vehicle.VuCardIwRecordSecondGen> vuCardIwRecordList, DateTime activityStartDate)
        {
            var driverActivityChangesInfo = new List<VehicleSourceDriverActivityChangeInfo>();
            if (vuActivityChangeInfoList == null)
            {
                return new Dictionary<string, List<VehicleSourceDriverActivityChangeInfo>>();
            }

            for (var i = 0; i < vuActivityChangeInfoList.Count; i++)
            {
                var vuActivityChangeInfo = vuActivityChangeInfoList[i];
                driverActivityChangesInfo.Add(
                    new VehicleSourceDriverActivityChangeInfo()
                    {
                        EventTime = activityStartDate.AddMinutes(vuActivityChangeInfo.time),
                        Activity = vuActivityChangeInfo.Activity,
                        DrivingStatus = vuActivityChangeInfo.DrivingStatus,
                        CardStatus = vuActivityChangeInfo.CardStatus,
                        Slot = vuActivityChangeInfo.slot,
                    });
            }

            return SplitToDriverCardNumber(driverActivityChangesInfo, vuCardIwRecordList);
        }

        /// <summary>
        /// Records are processed ordered by card number text, then by insertion time, and this
        /// order decides which card claims a change when sessions overlap. A null record list sends
        /// every change to the leftover bucket. The list passed in is consumed: matched changes are
        /// removed from it, and what remains becomes the leftover bucket.
        /// </summary>
        private static Dictionary<string, List<VehicleSourceDriverActivityChangeInfo>> SplitToDriverCardNumber(this List<VehicleSourceDriverActivityChangeInfo> activityChangeInfoList,
            VuCardIwRecordList vuCardIwRecordList)
        {
            var resultDictionary = new Dictionary<string, List<VehicleSourceDriverActivityChangeInfo>>();
            if (vuCardIwRecordList != null)
            {
                foreach (var record in vuCardIwRecordList.OrderBy(
                    i => i.Value.FullCardNumber.cardNumber.ToString()).ThenBy(i => i.Value.CardInsertionTime.RawDate))
                {
                    var driverNumber = record.Value.FullCardNumber.cardNumber.ToString();
                    bool slotType = record.Value.CardSlotNumber.Slot == CardSlotNumber.SlotNumber.CoDriverSlot;
                    var cardInsertionTime = record.Value.CardInsertionTime.RawDate;
                    // Event times have minute resolution, so the seconds are dropped from both
                    // ends of the session. An insertion at 08:15:42 becomes 08:15:00, which lets a
                    // change stamped 08:15 count as inside. A withdrawal at 17:30:20 becomes
                    // 17:30:00, and that bound stays inclusive.
                    cardInsertionTime = cardInsertionTime.AddSeconds(-cardInsertionTime.Second);
                    var cardRemoveTime = record.Value.CardWithdrawalTime.RawDate;
                    cardRemoveTime = cardRemoveTime.AddSeconds(-cardRemoveTime.Second);
                    // Only changes recorded with a card inserted in the matching slot are
                    // assigned. A change with any other card status never matches and always stays
                    // among the leftovers.
                    List<VehicleSourceDriverActivityChangeInfo> matchedDriverChanges = activityChangeInfoList.Where(
                        i => i.EventTime >= cardInsertionTime && i.EventTime <= cardRemoveTime && i.Slot == slotType && i.CardStatus == ActivityChangeInfoBase.DriverCardStatus.Inserted).ToList();
                    // Removing the claimed changes stops a later record, such as a second card
                    // whose session overlaps, from claiming the same change again.
                    matchedDriverChanges.ForEach(i => activityChangeInfoList.Remove(i));
                    // A card with several sessions gathers them all in one list, in session order.
                    // A record that matches nothing still creates its key, with an empty list.
                    if (resultDictionary.ContainsKey(driverNumber))
                    {
                        resultDictionary[driverNumber].AddRange(matchedDriverChanges);
                    }
                    else
                    {
                        resultDictionary.Add(driverNumber, matchedDriverChanges);
                    }
                }
            }
            // The remaining list object is stored without being copied. The empty key already
            // exists only when some card number text is empty, and then the leftovers are appended
            // to that card's entries.
            if (activityChangeInfoList.Any())
            {
                if (resultDictionary.ContainsKey(""))
                {
                    resultDictionary[""].AddRange(activityChangeInfoList);
                    return resultDictionary;
                }
                resultDictionary.Add("", activityChangeInfoList);
            }
            return resultDictionary;
        }

        /// <summary>
        /// Runs the same steps as the first-generation split, reading record fields directly
        /// instead of through Value.
        /// </summary>
        private static Dictionary<string, List<VehicleSourceDriverActivityChangeInfo>> SplitToDriverCardNumber(this List<VehicleSourceDriverActivityChangeInfo> activityChangeInfoList,
            List<TALBEZOFileReader.FileStructure.Structures.Vehicle.VuCardIwRecordSecondGen> vuCardIwRecordList)
        {
            var resultDictionary = new Dictionary<string, List<VehicleSourceDriverActivityChangeInfo>>();
            if (vuCardIwRecordList != null)
            {
                foreach (var record in vuCardIwRecordList.OrderBy(
                    i => i.FullCardNumber.cardNumber.ToString()).ThenBy(i => i.CardInsertionTime.RawDate))
                {
                    var driverNumber = record.FullCardNumber.cardNumber.ToString();
                    bool slotType = record.CardSlotNumber.Slot == ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.CardSlotNumber.SlotNumber.CoDriverSlot;
                    var cardInsertionTime = record.CardInsertionTime.RawDate;
                    cardInsertionTime = cardInsertionTime.AddSeconds(-cardInsertionTime.Second);
                    var cardRemoveTime = record.CardWithdrawalTime.RawDate;
                    cardRemoveTime = cardRemoveTime.AddSeconds(-cardRemoveTime.Second);
                    List<VehicleSourceDriverActivityChangeInfo> matchedDriverChanges = activityChangeInfoList.Where(
                        i => i.EventTime >= cardInsertionTime && i.EventTime <= cardRemoveTime && i.Slot == slotType && i.CardStatus == ActivityChangeInfoBase.DriverCardStatus.Inserted).ToList();
                    matchedDriverChanges.ForEach(i => activityChangeInfoList.Remove(i));
                    if (resultDictionary.ContainsKey(driverNumber))
                    {
                        resultDictionary[driverNumber].AddRange(matchedDriverChanges);
                    }
                    else
                    {
                        resultDictionary.Add(driverNumber, matchedDriverChanges);
                    }
                }
            }
            if (activityChangeInfoList.Any())
            {


                if (resultDictionary.ContainsKey(""))
                {
                    resultDictionary[""].AddRange(activityChangeInfoList);
                }
                else
                {
                    resultDictionary.Add("", activityChangeInfoList);
                }
            }
            return resultDictionary;
        }
    }
}
