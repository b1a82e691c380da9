/*
 * Turns the two-byte activity change word that the base class parses into activity, driving status
 * and card status values. In this variant the card status bit changes how the other bits are read.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    public class ActivityChangeInfo : ActivityChangeInfoBase
    {
        public override ActivityType Activity
        {
            get
            {
                // When the card status bit is set and the driving status bit is clear, the
                // activity bits are ignored. For example, word 0x2000 gives NoData, not Rest.
                if (cardStatus && !drivingStatus)
                    return ActivityType.NoData;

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
                // When the card status bit is set, the driving status bit chooses between Known
                // and Unknown. When it is clear, the same bit chooses between Crew and Single.
                if (cardStatus)
                {
                    if (drivingStatus)
                        return DriveStatus.Known;

                    return DriveStatus.Unknown;
                }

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
