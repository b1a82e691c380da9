/*
 * Holds one activity change: its time, activity, driving status, card status and slot flag, and
 * makes a shallow copy of itself.
 */
using System;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.DataModel.Containers.Driver
{
	public class DriverActivityChangeInfo
	{
		public DateTime EventTime { get; set; }
		public ActivityChangeInfoBase.ActivityType Activity { get; set; }
		public ActivityChangeInfoBase.DriveStatus DrivingStatus { get; set; }
		public ActivityChangeInfoBase.DriverCardStatus CardStatus { get; set; }
		public bool Slot { get; set; }

		/// <summary>
		/// Uses MemberwiseClone, so each property value is copied as it stands into a new instance.
		/// </summary>
		public DriverActivityChangeInfo Clone()
		{
			return (DriverActivityChangeInfo)MemberwiseClone();
		}
	}
}
