/*
 * Holds one big-endian 16-bit activity change word and splits it into bit fields: slot (bit 15),
 * driving status (bit 14), card status (bit 13), activity (bits 12–11) and time in minutes (bits
 * 10–0). Derived classes turn the raw bits into the abstract enum properties, and the *_ToString
 * helpers format them.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    public abstract class ActivityChangeInfoBase : IElementaryData
    {

        private short _data;
        /// <summary>
        /// Made once by building a derived ActivityChangeInfo and reading its fixed size, so this
        /// is always 2.
        /// </summary>
        private static readonly int _activityChangeInfoStructureSize = new ActivityChangeInfo().DataStructureSize;

        public int DataStructureSize
        {
            get { return 2; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            // Big-endian assembly into a signed short. The bit masks still work when the top bit
            // is set. For example, bytes 0x98 0x3C give 0x983C: slot 1, driving status 0, card
            // status 0, activity 3, time 60.
            _data = (short)(data[startPosition] << 8);
            _data += data[startPosition + 1];
            return DataStructureSize;
        }

        public bool slot
        {
            get { return (_data & 0x8000) != 0; } // 1000 0000 0000 0000
        }

        public bool drivingStatus
        {
            get { return (_data & 0x4000) != 0; } // 0100 0000 0000 0000
        }

        public bool cardStatus
        {
            get { return (_data & 0x2000) != 0; } // 0010 0000 0000 0000
        }

        /// <summary>
        /// The type of activity that begins at the time of change declared.
        /// </summary>
        /// <returns>
        /// 00 = break/rest,
        /// 01 = availability,
        /// 10 = work,
        /// 11 = driving
        /// </returns>
        public int activity
        {
            // Two bits, so the value is always in the range 0..3.
            get { return (_data & 0x1800) >> 11; } // 0001 1000 0000 0000
        }

        public int time
        {
            // Eleven bits, so the value is in the range 0..2047 minutes.
            get { return _data & 0x07FF; } // 0000 0111 1111 1111
        }

        public enum ActivityType
        {
            Rest,
            Availability,
            Work,
            Driving,
            NoData,
            Unknown,
            Other
        }

        public enum DriveStatus
        {
            Known,
            Unknown,
            Crew,
            Single,
            SingleCrewMember,
        }

        public enum DriverCardStatus
        {
            NotInserted,
            Inserted,
            Unknown
        }

        public string Slot_ToString()
        {
            return slot ? "Co-Driver" : "Driver";
        }

        public string DrivingStatus_ToString()
        {
            return DrivingStatus.ToString();
        }

        public string CardStatus_ToString()
        {
            // CardStatus == 0 tests for NotInserted, the first enum member.
            return CardStatus == 0 ? "Not Inserted" : "Inserted";
        }

        public string Activity_ToString()
        {
            // NoData becomes an empty string, so blank activities print as nothing.
            return (Activity == ActivityType.NoData) ? "" : Activity.ToString();
        }

      

        public string Time_ToString()
        {
            // Splits minutes into hours and minutes, for example 75 gives "01:15". Hours are not
            // wrapped at 24, so 2047 gives "34:07".
            int hours = time / 60;
            int mins = time - (hours * 60);

            return string.Format("{0:00}:{1:00}", hours, mins);
        }

        public static int GetActivityChangeInfoStructureSize()
        {
            return _activityChangeInfoStructureSize;
        }

        public abstract ActivityType Activity { get; }

        public abstract DriveStatus DrivingStatus { get; }

        public abstract DriverCardStatus CardStatus { get; }
    }
}
