 /*
  * Turns card insertion and withdrawal data into zero-length card activities of type Inserted or
  * NotInserted. The first overload reads recorded insertion and withdrawal pairs and emits one
  * activity at each end, tagged with slot and related driver, and drops any activity that repeats
  * an earlier one's type, slot and start time. The second overload rebuilds the same kind of
  * activities from a stream of activity changes by tracking whether a card is currently in. It
  * builds each of those activities through NewCardActivity.
  */
 using ObvoRa.DataModel.Containers.Driver;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class CardActivityConverter
    {
        /// <summary>
        /// A null list yields an empty list, and records with a null CardNumber are skipped. Each
        /// remaining record adds at most two entries, in input order: Inserted at the insertion
        /// time and NotInserted at the withdrawal time. Each entry has StartTime equal to EndTime.
        /// </summary>
        public static List<VehicleSourceCardActivity> ToCardActivity(this List<DriverCardInsertionWithdrawal> driverCardInsertionWithdrawal)
        {
            var driverCardActivities = new List<VehicleSourceCardActivity>();
            if (driverCardInsertionWithdrawal == null)
            {
                return driverCardActivities;
            }

            foreach (var card in driverCardInsertionWithdrawal.Where(x => x.CardNumber != null))
            {
                var driverNumber = card.CardNumber.Value;
                var insertedActivity = new VehicleSourceCardActivity()
                {
                    Activity = DriverCardActivity.ActivityType.Inserted,
                    CardSlotNumber = card.CardSlotNumber,
                    StartTime = card.CardInsertionTime,
                    EndTime = card.CardInsertionTime,
                };

                var notInsertedActivity = new VehicleSourceCardActivity()
                {
                    Activity = DriverCardActivity.ActivityType.NotInserted,
                    CardSlotNumber = card.CardSlotNumber,
                    StartTime = card.CardWithdrawalTime,
                    EndTime = card.CardWithdrawalTime
                };

                // Each activity gets its own DriverCardNumber, built from the same number and the
                // record's issuing nation code.
                insertedActivity.SetRelatedDriver(new DriverCardNumber(driverNumber, card.CardIssuingNationCode), 0);
                notInsertedActivity.SetRelatedDriver(new DriverCardNumber(driverNumber, card.CardIssuingNationCode), 0);

                // The duplicate check compares only type, slot and start time, not the driver. If
                // two records both show an insertion into the driver slot at 08:00, only the first
                // record's Inserted entry is kept. Each check scans the whole list built so far.
                if (!driverCardActivities.Any(x =>
                    x.Activity == insertedActivity.Activity && x.CardSlotNumber == insertedActivity.CardSlotNumber &&
                    x.StartTime == insertedActivity.StartTime))
                {
                    driverCardActivities.Add(insertedActivity);
                }

                if (!driverCardActivities.Any(x =>
                    x.Activity == notInsertedActivity.Activity &&
                    x.CardSlotNumber == notInsertedActivity.CardSlotNumber &&
                    x.StartTime == notInsertedActivity.StartTime))
                {
                    driverCardActivities.Add(notInsertedActivity);
                }
            }
            return driverCardActivities;
        }

        /// <summary>
        /// Changes are sorted by EventTime and walked with one inserted flag that starts as not
        /// inserted, so only status transitions produce output and the slot is ignored. For
        /// example, Inserted at 08:00, Inserted at 09:00 and NotInserted at 10:00 give Inserted at
        /// 08:00 and NotInserted at 10:00. A leading NotInserted produces nothing.
        /// </summary>
        public static List<DriverCardActivity> ToCardActivity(this List<DriverActivityChangeInfo> driverChangeInfo)
        {
            var driverCardActivities = new List<DriverCardActivity>();
            bool cardIsInserted = false;
            // extract insert-withdraw card activities based on driver change times
            foreach (var activityChange in driverChangeInfo.OrderBy(i => i.EventTime).ToList())
            {
                if (cardIsInserted)
                {
                    if (activityChange.CardStatus == ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.DriverCardStatus.NotInserted)
                    {
                        cardIsInserted = false;
                        driverCardActivities.Add(NewCardActivity(DriverCardActivity.ActivityType.NotInserted, activityChange.EventTime));
                    }
                }
                else
                {
                    if (activityChange.CardStatus == ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.DriverCardStatus.Inserted)
                    {
                        cardIsInserted = true;
                        driverCardActivities.Add(NewCardActivity(DriverCardActivity.ActivityType.Inserted, activityChange.EventTime));
                    }
                }
            }

            return driverCardActivities;
        }

        /// <summary>
        /// Builds a point activity with StartTime and EndTime both set to the event time; slot and
        /// related driver are left unset.
        /// </summary>
        private static DriverCardActivity NewCardActivity(DriverCardActivity.ActivityType activityType, System.DateTime eventTime)
        {
            var insertionActivity = new DriverCardActivity
            {
                Activity = activityType,
                StartTime = eventTime,
                EndTime = eventTime
            };
            return insertionActivity;
        }
    }
}
