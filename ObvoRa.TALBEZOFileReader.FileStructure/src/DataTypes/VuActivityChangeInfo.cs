/*
 * Gives the activity change word as read from the vehicle unit. Here activity and driving status
 * come from their own bits only.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    public class VuActivityChangeInfo : ActivityChangeInfoBase
    {
        public override ActivityType Activity
        {
            get
            {
                // The card status bit has no effect on the activity. The two activity bits map
                // straight to Rest, Availability, Work or Driving.
                switch (activity)
                {
                    case 0:
                        return ActivityType.Rest;
                    case 1:
                        return ActivityType.Availability;
                    case 2:
                        return ActivityType.Work;
                    case 3:
                        return ActivityType.Driving;
                    default:
                        return ActivityType.NoData;
                }
            }
        }

        public override DriveStatus DrivingStatus
        {
            get
            {
                // Only the driving status bit is read: set means Crew and clear means Single.
                // Known and Unknown are never returned.
                if (drivingStatus)
                    return DriveStatus.Crew;
                return DriveStatus.Single;
            }

        }

        public override DriverCardStatus CardStatus
        {
            get
            {
                // A clear card status bit reads as Inserted and a set bit as NotInserted.
                return cardStatus == false ? DriverCardStatus.Inserted : DriverCardStatus.NotInserted;
            }
        }
    }

}
